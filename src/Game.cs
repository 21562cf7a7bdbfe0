using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Norrevex {
	/// <summary>
	/// Owns the window and the loop, and switches between the main menu and the help.
	/// </summary>
	internal class Game {
		public RenderWindow window;

		public MainMenu mainMenu = new MainMenu();
		public Help help = new Help();

		private Clock clock = new Clock();
		private Color menuBackground = new Color(230, 230, 220);

		public Game() {
			window = new RenderWindow(new VideoMode(800, 600), "Top-down game");
			window.SetFramerateLimit(60);
			window.Closed += (sender, e) => window.Close();
			window.KeyPressed += (sender, e) => {
				if (e.Code == Keyboard.Key.Escape) {
					window.Close();
				}
			};

			AssetManager.LoadAssets();
			InputManager.Instance.Initialize(window);

			mainMenu.Initialize(window);
			mainMenu.openHelp = OpenHelp;

			help.Initialize(window);
			help.returnToMainMenu = ReturnToMainMenu;
		}

		public void Run() {
			while (window.IsOpen) {
				window.DispatchEvents();
				Update(clock.Restart().AsSeconds());
				Draw();
				window.Display();
			}
		}

		public void Update(float deltaTime) {
		}

		private void Draw() {
			window.Clear(menuBackground);
			window.SetView(window.DefaultView);
			if (help.opened) {
				help.Draw(window);
			}
			else {
				mainMenu.Draw(window);
			}
		}

		private void OpenHelp() {
			mainMenu.opened = false;
			help.opened = true;
		}

		private void ReturnToMainMenu() {
			// Help hears Space all the time, so it only counts while the help is open.
			if (help.opened) {
				help.opened = false;
				mainMenu.opened = true;
			}
		}
	}
}

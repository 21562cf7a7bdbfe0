using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Norrevex {
	/// <summary>
	/// Owns the window and the loop, and switches between the main menu, the help and a round.
	/// </summary>
	internal class Game {
		public RenderWindow window;

		public MainMenu mainMenu = new MainMenu();
		public Help help = new Help();

		public Player player;
		public Hud hud;
		public View camera = new View(new Vector2f(0, 0), new Vector2f(400, 300));
		public bool playing;
		public float score;
		public int highscore;

		private const float PLAYER_MAX_HEALTH = 100;
		private const float GHOST_MAX_HEALTH = 180;
		private Vector2f playerStart = new Vector2f(3 * Map.TILESIZE, 3 * Map.TILESIZE);

		private Clock clock = new Clock();
		private Color menuBackground = new Color(230, 230, 220);
		private Color roundBackground = new Color(0, 0, 0);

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
			Map.Instance.LoadMap("sampleMap", Path.Combine(AssetManager.ASSET_PATH, "sampleMap.json"));

			mainMenu.Initialize(window);
			mainMenu.startGame = StartRound;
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
			if (!playing) {
				return;
			}
			score += deltaTime;
			player.Update(deltaTime);
			camera.Center = player.GetPosition();

			hud.score = score;
			hud.Update(deltaTime);
		}

		private void Draw() {
			if (playing) {
				window.Clear(roundBackground);
				window.SetView(camera);
				foreach (var tile in Map.Instance.maptiles) {
					tile.Draw(window);
				}
				foreach (var obstacle in Map.Instance.obstacles) {
					obstacle.Draw(window);
				}
				player.Draw(window);
				foreach (var tile in Map.Instance.drawAbovePlayerTilesList) {
					tile.Draw(window);
				}
				hud.Draw(window);
				return;
			}
			window.Clear(menuBackground);
			window.SetView(window.DefaultView);
			if (help.opened) {
				help.Draw(window);
			}
			else {
				mainMenu.Draw(window);
			}
		}

		private void StartRound() {
			mainMenu.opened = false;
			score = 0;

			player = new Player(Map.Instance.obstacles, playerStart, true);
			player.Initialize();

			hud = new Hud(PLAYER_MAX_HEALTH, PLAYER_MAX_HEALTH, GHOST_MAX_HEALTH, GHOST_MAX_HEALTH);
			hud.view = camera;
			hud.highscore = highscore;
			hud.Initialize();

			playing = true;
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

/*
 * Shows four fixed lines of text and turns Enter and H presses into the startGame and openHelp
 * callbacks, but only while opened is true. Game clears opened when a round or the help begins.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Norrevex {
	/// <summary>
	/// Main menu; while it is opened, Enter calls startGame and H calls openHelp.
	/// </summary>
	internal class MainMenu {
		public List<Text> menuTexts = new List<Text>();

		private Color fontFillColor = new Color(20, 20, 20);

		private const uint FONT_SIZE = 26;
		private const int GAP_BETWEEN = 50;
		private const int OFFSET_LEFT = 60;
		private const int OFFSET_TOP = 150;

		public Action startGame;
		public Action openHelp;

		public bool opened { get; set; } = true;

		public void Initialize(Window window) {
			menuTexts.Add(new Text("Main Menu", AssetManager.Fonts["defaultFont"]));
			menuTexts.Add(new Text("Press Enter to start", AssetManager.Fonts["defaultFont"]));
			menuTexts.Add(new Text("Press H for help", AssetManager.Fonts["defaultFont"]));
			menuTexts.Add(new Text("Press ESC to close the game", AssetManager.Fonts["defaultFont"]));

			// The handler stays subscribed for the window's life; only the opened check silences
			// it.
			window.KeyPressed += OnKeyPressed;
		}

		private void OnKeyPressed(object sender, KeyEventArgs e) {
			if (!opened) {
				return;
			}
			if (e.Code == Keyboard.Key.Enter) {
				startGame?.Invoke();
			}
			else if (e.Code == Keyboard.Key.H) {
				openHelp?.Invoke();
			}
		}

		public void Draw(RenderWindow window) {
			// Lines stack 50 pixels apart from y 150, giving 150, 200, 250 and 300.
			int lineTop = OFFSET_TOP;
			foreach (var text in menuTexts) {
				text.CharacterSize = FONT_SIZE;
				text.Position = new Vector2f(OFFSET_LEFT, lineTop);
				text.FillColor = fontFillColor;
				window.Draw(text);
				lineTop += GAP_BETWEEN;
			}
		}
	}
}

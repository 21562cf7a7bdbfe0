/*
 * Shows a fixed list of help lines and returns to the main menu on Space. Initialize fills the
 * list and hooks the window's key event, and Draw lays the lines out from top to bottom every
 * frame.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Norrevex {
	internal class Help {
		public List<Text> helpTexts = new List<Text>();

		private Color fontFillColor = new Color(20, 20, 20);

		private const uint FONT_SIZE = 22;
		private const int GAP_BETWEEN = 35;
		private const int OFFSET_LEFT = 25;
		private const int OFFSET_TOP = 25;

		public Action returnToMainMenu;

		public bool opened { get; set; } = false;

		public void Initialize(Window window) {
			helpTexts.Add(new Text("Escape the spirit by tracking it by your heart beats!", AssetManager.Fonts["defaultFont"]));
			helpTexts.Add(new Text("The spirit is about to die! Survive for three minutes!", AssetManager.Fonts["defaultFont"]));
			helpTexts.Add(new Text("Don't let yourself be hit. The spirit benefits from your pain!", AssetManager.Fonts["defaultFont"]));
			helpTexts.Add(new Text("Track the spirits health by its blue health bar.", AssetManager.Fonts["defaultFont"]));
			helpTexts.Add(new Text("Track your own health by looking at the red health bar.", AssetManager.Fonts["defaultFont"]));
			helpTexts.Add(new Text("Press Space to close Help", AssetManager.Fonts["defaultFont"]));

			// Space invokes returnToMainMenu if one is assigned; if none is assigned, the key
			// press does nothing.
			window.KeyPressed += CloseHelp;
		}

		private void CloseHelp(object sender, KeyEventArgs e) {
			if (e.Code == Keyboard.Key.Space) {
				returnToMainMenu?.Invoke();
			}
		}

		public void Draw(RenderWindow window) {
			// Size, position and color are reapplied on every draw, so the lines land 25 units
			// from the left edge at y = 25, 60, 95 and so on, 35 units apart.
			int lineTop = OFFSET_TOP;
			foreach (var text in helpTexts) {
				text.CharacterSize = FONT_SIZE;
				text.Position = new Vector2f(OFFSET_LEFT, lineTop);
				text.FillColor = fontFillColor;
				window.Draw(text);
				lineTop += GAP_BETWEEN;
			}
		}
	}
}

/*
 * Builds and draws the end-of-game screen. Initialize creates six centered lines of text from
 * hasWon, score and highscore, stacks them around the view's center and subscribes to the window's
 * key presses. After that, Draw renders the lines each frame, and pressing Space calls the
 * restartGame callback. view, window, score, highscore and hasWon must be set before Initialize,
 * because it reads them once and the texts never change afterwards.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Norrevex {
	internal class GameOver {
		private Text highscoreText = new Text();
		private Text scoreText = new Text();
		private Text thankYouText = new Text();
		private Text closeGameText = new Text();
		private Text playAgainText = new Text();
		public Text title = new Text();
		private List<Text> textElements = new List<Text>();

		public int highscore;
		public int score;

		public bool hasWon;

		private int baseOffset = 30;

		public bool opened = false;

		public View view;

		public RenderWindow window;

		public Action gameOver;
		public Action restartGame;

		public void Initialize() {
			title = new Text("", AssetManager.Fonts["defaultFont"]);
			title.DisplayedString = hasWon ? "You won!" : "You lost!";
			scoreText = new Text($"Reached Score: {score}", AssetManager.Fonts["defaultFont"]);
			highscoreText = new Text($"Highscore: {highscore}", AssetManager.Fonts["defaultFont"]);
			thankYouText = new Text("Thank you for playing 'A Spirit's Demise'! :)", AssetManager.Fonts["defaultFont"]);
			playAgainText = new Text("To play again, press SPACE", AssetManager.Fonts["defaultFont"]);
			closeGameText = new Text("To close the game, press ESC", AssetManager.Fonts["defaultFont"]);
			
			textElements.Add(title);
			textElements.Add(scoreText);
			textElements.Add(highscoreText);
			textElements.Add(thankYouText);
			textElements.Add(playAgainText);
			textElements.Add(closeGameText);

			// Space reaches restartGame through this handler, so restartGame must be assigned
			// before the player can press the key.
			window.KeyPressed += RestartGame;

			// Each text's origin is set to the center of its bounds. The title sits one offset
			// above the view center and every other line sits i offsets below it: with center Y at
			// 300, the title lands at 270, the score at 330 and the close hint at 450.
			for (int i = 0; i < textElements.Count; i++) {
				textElements[i].Origin = new Vector2f(textElements[i].GetGlobalBounds().Width/2, textElements[i].GetGlobalBounds().Height/2);

				if (i == 0) {
					textElements[i].Position = new Vector2f(view.Center.X, view.Center.Y - ((i + 1) * baseOffset));
				}
				else {
					textElements[i].Position = new Vector2f(view.Center.X, view.Center.Y + (i * baseOffset));
				}
			}
		}

		private void RestartGame(object sender, KeyEventArgs e) {
			if (e.Code == Keyboard.Key.Space) {
				restartGame();
			}
		}

		public void Draw(RenderWindow window) {
			foreach (var text in textElements) {
				window.Draw(text);
			}
		}
	}
}

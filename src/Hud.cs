/*
 * Draws the in-game overlay: score and highscore text at the top left of the view, and two health
 * trackers at the top right, ghost above player. Initialize loads the texts and sprites and needs
 * view assigned first. Update re-anchors everything to the view's current top-left corner each
 * frame and trims each filler sprite's width to the health fraction held in the two dictionaries.
 * Draw renders the sprites first, then the texts.
 */
using SFML.Graphics;
using SFML.System;


namespace MMP1_Norrevex {
	internal class Hud : GameObject {
		private uint baseCharSize = 16;

		private List<Sprite> hudElementSprites = new List<Sprite>();
		private List<Text> hudTexts = new List<Text>();

		/// <summary>
		/// Width and height are taken from the view once in Initialize; only Left and Top follow
		/// the view in Update.
		/// </summary>
		private FloatRect HudRect;

		public int highscore;
		private int highscoreTextPos = 30;
		private Text highscoreText;

		public float score;
		private Text scoreText;

		/// <summary>
		/// Both dictionaries hold the keys maxHealth and currHealth, added in the constructor and
		/// read in Update, so a new currHealth value shows on the bar at the next Update.
		/// </summary>
		public Dictionary<string, float> playerHealth = new();
		public Dictionary<string, float> ghostHealth = new();

		private Sprite ghostHealthTracker = new();
		private Sprite ghostHealthTrackerFiller = new();
		private Sprite playerHealthTracker = new();
		private Sprite playerHealthTrackerFiller = new();

		private float fillerMultiplier = .8f;
		private float fillerPosMultiplier = .18f;

		private float trackerScale = 1.5f;
		private float offSetLeft = 5;
		private float offSetRight = 50;

		public View view;

		public Hud(float playerHealthMax, float playerHealthCurr, float ghostHealthMax, float ghostHealthCurr) {
			playerHealth.Add("maxHealth", playerHealthMax);
			playerHealth.Add("currHealth", playerHealthCurr);

			ghostHealth.Add("maxHealth", ghostHealthMax);
			ghostHealth.Add("currHealth", ghostHealthCurr);
		}

		public override void Initialize() {
			HudRect = new FloatRect(0, 0, view.Size.X, view.Size.Y);

			scoreText = new Text($"Score: {score}", AssetManager.Fonts["defaultFont"]);
			scoreText.CharacterSize = baseCharSize;

			hudTexts.Add(scoreText);

			highscoreText = new Text($"Highscore: {highscore}", AssetManager.Fonts["defaultFont"]);
			highscoreText.CharacterSize = baseCharSize;

			hudTexts.Add(highscoreText);

			ghostHealthTracker = new Sprite(AssetManager.Textures["guiGhost"]);
			ghostHealthTrackerFiller = new Sprite(AssetManager.Textures["guiHealthFiller"]);
			ghostHealthTracker.Scale = new Vector2f(trackerScale, trackerScale);
			ghostHealthTrackerFiller.Scale = new Vector2f(trackerScale, trackerScale);

			playerHealthTracker = new Sprite(AssetManager.Textures["guiPlayer"]);
			playerHealthTrackerFiller = new Sprite(AssetManager.Textures["guiHealthFiller"]);
			playerHealthTracker.Scale = new Vector2f(trackerScale, trackerScale);
			playerHealthTrackerFiller.Scale = new Vector2f(trackerScale, trackerScale);

			// Each filler is added before its frame, so the frame sprite is drawn on top of it.
			hudElementSprites.Add(ghostHealthTrackerFiller);
			hudElementSprites.Add(ghostHealthTracker);
			hudElementSprites.Add(playerHealthTrackerFiller);
			hudElementSprites.Add(playerHealthTracker);
		}

		public override void Update(float deltaTime) {
			HudRect.Left = view.Center.X - view.Size.X / 2;
			HudRect.Top = view.Center.Y - view.Size.Y / 2;

			// The score is shown truncated to a whole number; the highscore text is set once in
			// Initialize and is not refreshed here.
			scoreText.DisplayedString = $"Score: {(int)score}";

			scoreText.Position = new Vector2f(HudRect.Left + offSetLeft, HudRect.Top);
			highscoreText.Position = new Vector2f(HudRect.Left + offSetLeft, HudRect.Top + highscoreTextPos);

			ghostHealthTracker.Position = new Vector2f(HudRect.Left + HudRect.Width - offSetRight, HudRect.Top);
			// The filler starts 18% of the frame's texture width in from the frame's left edge.
			// Its visible width is 80% of that texture width, scaled by current over max health.
			// With a 40-pixel frame and 50 of 100 health, the filler is shifted 7.2 units and
			// cropped to (int)(40 * 0.8 * 0.5) = 16 pixels.
			ghostHealthTrackerFiller.Position = ghostHealthTracker.Position + new Vector2f(ghostHealthTracker.TextureRect.Width * fillerPosMultiplier, 0);
			ghostHealthTrackerFiller.TextureRect = 
				new IntRect(ghostHealthTrackerFiller.TextureRect.Left,
				ghostHealthTrackerFiller.TextureRect.Top,
				(int)(ghostHealthTracker.TextureRect.Width * fillerMultiplier * ghostHealth["currHealth"] / ghostHealth["maxHealth"]),
				ghostHealthTrackerFiller.TextureRect.Height);

			// The player tracker uses the same layout, one highscore row (30 units) lower.
			playerHealthTracker.Position = new Vector2f(HudRect.Left + HudRect.Width - offSetRight, HudRect.Top + highscoreTextPos);
			playerHealthTrackerFiller.Position = playerHealthTracker.Position + new Vector2f(playerHealthTracker.TextureRect.Width * fillerPosMultiplier, 0);
			playerHealthTrackerFiller.TextureRect =
				new IntRect(playerHealthTrackerFiller.TextureRect.Left,
				playerHealthTrackerFiller.TextureRect.Top,
				(int)(playerHealthTracker.TextureRect.Width * fillerMultiplier * playerHealth["currHealth"] / playerHealth["maxHealth"]),
				playerHealthTrackerFiller.TextureRect.Height);

		}

		public override void Draw(RenderWindow window) {
			foreach (var element in hudElementSprites) {
				window.Draw(element);
			}

			foreach (var element in hudTexts) {
				window.Draw(element);
			}
		}
	}
}

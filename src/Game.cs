/*
 * Opens an 800 by 600 window and loads the assets, the map and the stored highscore. It then loops
 * until the window closes, each time dispatching events, updating with the frame's seconds and
 * drawing. Flags pick the screen: playing means a round, otherwise an opened game-over screen,
 * then an opened help, then the main menu. The menu, help and game-over screens call back into the
 * private round and screen methods through delegates set here. During a round the ghost's callback
 * lowers playerHealth, and the round ends once either health reaches zero.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Norrevex {
	/// <summary>
	/// Owns the window and the loop, and switches between the main menu, the help, a round and the
	/// game-over screen.
	/// </summary>
	internal class Game {
		public RenderWindow window;

		public MainMenu mainMenu = new MainMenu();
		public Help help = new Help();

		public Player player;
		public Ghost ghost;
		public Hud hud;
		public GameOver gameOver;
		/// <summary>
		/// This is half the window's size, so a round shows a 400 by 300 world area at twice the
		/// scale.
		/// </summary>
		public View camera = new View(new Vector2f(0, 0), new Vector2f(400, 300));
		public bool playing;
		public float score;
		public int highscore;
		public float playerHealth;
		public string highscoreFile = Path.Combine(AppContext.BaseDirectory, "highscore.txt");

		private const float PLAYER_MAX_HEALTH = 100;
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

			// Assets load first because the menu's texts and every sprite built later read the
			// loaded fonts and textures.
			AssetManager.LoadAssets();
			InputManager.Instance.Initialize(window);
			Map.Instance.LoadMap("sampleMap", Path.Combine(AssetManager.ASSET_PATH, "sampleMap.json"));
			// The tests expect 0 here when the file is missing or does not hold a number.
			highscore = FileReader.ReadFile(highscoreFile);

			mainMenu.Initialize(window);
			mainMenu.startGame = StartRound;
			mainMenu.openHelp = OpenHelp;

			help.Initialize(window);
			help.returnToMainMenu = ReturnToMainMenu;
		}

		public void Run() {
			while (window.IsOpen) {
				window.DispatchEvents();
				// Restart returns the time since the previous frame, so score and movement follow
				// real seconds.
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
			ghost.Update(deltaTime);
			camera.Center = player.GetPosition();

			hud.score = score;
			hud.ghostHealth["currHealth"] = ghost.health;
			hud.playerHealth["currHealth"] = playerHealth;
			hud.Update(deltaTime);

			if (ghost.health <= 0 || playerHealth <= 0) {
				// If both healths run out in the same frame, the ghost's check decides it, so the
				// round counts as a win.
				EndRound(ghost.health <= 0);
			}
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
				ghost.Draw(window);
				player.Draw(window);
				// Tiles drawn after the player cover it, and the HUD goes last, over everything.
				foreach (var tile in Map.Instance.drawAbovePlayerTilesList) {
					tile.Draw(window);
				}
				hud.Draw(window);
				return;
			}
			// Screens use the default view, so the round's moved camera does not shift them.
			window.SetView(window.DefaultView);
			// gameOver stays null until the first round ends.
			if (gameOver?.opened == true) {
				window.Clear(roundBackground);
				gameOver.Draw(window);
			}
			else if (help.opened) {
				window.Clear(menuBackground);
				help.Draw(window);
			}
			else {
				window.Clear(menuBackground);
				mainMenu.Draw(window);
			}
		}

		private void StartRound() {
			mainMenu.opened = false;
			score = 0;
			playerHealth = PLAYER_MAX_HEALTH;

			player = new Player(Map.Instance.obstacles, playerStart, true);
			player.Initialize();

			// The spirit starts in the far corner of the map.
			ghost = new Ghost(player, new Vector2f((Map.Instance.mapSizeX - 3) * Map.TILESIZE, (Map.Instance.mapSizeY - 3) * Map.TILESIZE));
			ghost.Initialize();
			// Health lives on Game, not on Player, and each hit takes HIT_DAMAGE from it.
			ghost.hitPlayer = () => playerHealth -= Ghost.HIT_DAMAGE;

			hud = new Hud(PLAYER_MAX_HEALTH, playerHealth, Ghost.MAX_HEALTH, ghost.health);
			hud.view = camera;
			hud.highscore = highscore;
			hud.Initialize();

			playing = true;
		}

		private void EndRound(bool hasWon) {
			playing = false;
			// The score is truncated, so 7.9 seconds scores 7, and an equal score does not rewrite
			// the file.
			int reachedScore = (int)score;
			if (reachedScore > highscore) {
				highscore = reachedScore;
				FileReader.UpdateFile(highscore, highscoreFile);
			}

			gameOver = new GameOver();
			gameOver.hasWon = hasWon;
			gameOver.score = reachedScore;
			gameOver.highscore = highscore;
			gameOver.view = window.DefaultView;
			gameOver.window = window;
			gameOver.restartGame = RestartGame;
			gameOver.Initialize();
			gameOver.opened = true;
		}

		private void RestartGame() {
			// Every game-over screen so far hears Space, so only the one on screen restarts.
			if (gameOver.opened) {
				gameOver.opened = false;
				StartRound();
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

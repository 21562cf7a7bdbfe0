using System.Reflection;
using SFML.Window;
using Xunit;

// The game's singletons (Map, InputManager) and its one window are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MMP1_Norrevex.Tests {
	internal static class Shared {
		private static readonly Lazy<Game> game = new(() => new Game());

		// One game for the whole run, as the program makes one: it opens the window and loads the assets.
		public static Game Game => game.Value;

		// Raises the window's key event as DispatchEvents would for a key from the keyboard.
		public static void Key(string eventName, Keyboard.Key key) {
			var handler = (EventHandler<KeyEventArgs>)typeof(Window).GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game.window);
			handler?.Invoke(Game.window, new KeyEventArgs(key));
		}

		public static void Press(Keyboard.Key key) => Key("KeyPressed", key);

		public static void Release(Keyboard.Key key) => Key("KeyReleased", key);

		// Back on the main menu, Enter starts a round as a player does; the highscore goes to a file of the test's own.
		public static Game StartRound(string highscoreFile = null) {
			Game.highscoreFile = highscoreFile ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			Game.gameOver?.opened = false;
			Game.mainMenu.opened = true;
			Press(Keyboard.Key.Enter);
			Release(Keyboard.Key.Enter);
			return Game;
		}
	}
}

using SFML.Window;

namespace MMP1_Norrevex {
	/// <summary>
	/// Tracks which keys are held, from the window's KeyPressed and KeyReleased events.
	/// </summary>
	internal class InputManager {
		private static InputManager instance;
		public static InputManager Instance => instance ??= new InputManager();

		private HashSet<Keyboard.Key> heldKeys = new HashSet<Keyboard.Key>();

		public void Initialize(Window window) {
			window.KeyPressed += (sender, e) => heldKeys.Add(e.Code);
			window.KeyReleased += (sender, e) => heldKeys.Remove(e.Code);
		}

		public bool GetKeyPressed(Keyboard.Key key) {
			return heldKeys.Contains(key);
		}
	}
}

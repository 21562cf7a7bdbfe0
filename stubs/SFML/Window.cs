// Stand-in for SFML.Net over Debian's CSFML 2.5 (libcsfml-window): only the types and members the game calls.
namespace SFML.Window {
	public static class Keyboard {
		// CSFML's sfKeyCode values.
		public enum Key { A = 0, D = 3, H = 7, S = 18, W = 22, Escape = 36, Space = 57, Enter = 58 }
	}

	public class KeyEventArgs(Keyboard.Key code) : EventArgs {
		public Keyboard.Key Code = code;
	}

	public record struct VideoMode(uint Width, uint Height, uint BitsPerPixel = 32);

	public abstract class Window(IntPtr handle) {
		protected readonly IntPtr handle = handle;

		public event EventHandler Closed;
		public event EventHandler<KeyEventArgs> KeyPressed;
		public event EventHandler<KeyEventArgs> KeyReleased;

		// Fills an sfEvent: its type first (sfEvtClosed 0, sfEvtKeyPressed 5, sfEvtKeyReleased 6), then a key event's code.
		protected abstract bool PollEvent(int[] sfEvent);

		public void DispatchEvents() {
			int[] sfEvent = new int[16];
			while (PollEvent(sfEvent)) {
				switch (sfEvent[0]) {
					case 0: Closed?.Invoke(this, EventArgs.Empty); break;
					case 5: KeyPressed?.Invoke(this, new KeyEventArgs((Keyboard.Key)sfEvent[1])); break;
					case 6: KeyReleased?.Invoke(this, new KeyEventArgs((Keyboard.Key)sfEvent[1])); break;
				}
			}
		}
	}
}

// Stand-in for SFML.Net over Debian's CSFML 2.5 (libcsfml-graphics): only the types and members the game calls.
using System.Runtime.InteropServices;
using System.Text;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics {
	public record struct IntRect(int Left, int Top, int Width, int Height) {
		/// <summary>
		/// Edges that only touch do not intersect, as in SFML.Net, but a negative width or height
		/// is not normalised here, whereas SFML.Net takes the min and max of each edge.
		/// </summary>
		public bool Intersects(IntRect other) =>
			Left < other.Left + other.Width && other.Left < Left + Width &&
			Top < other.Top + other.Height && other.Top < Top + Height;
	}

	public record struct FloatRect(float Left, float Top, float Width, float Height);

	public record struct Color(byte R, byte G, byte B, byte A) {
		public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
	}

	public class Texture {
		internal readonly IntPtr handle;

		/// <summary>
		/// A file that fails to load throws IOException in this stub, where SFML.Net throws its
		/// LoadingFailedException; the same holds for Font.
		/// </summary>
		public Texture(string filename) {
			handle = sfTexture_createFromFile(filename, IntPtr.Zero);
			if (handle == IntPtr.Zero) throw new IOException($"Failed to load texture {filename}");
		}

		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntPtr sfTexture_createFromFile(string filename, IntPtr area);
	}

	public class Font {
		internal readonly IntPtr handle;

		public Font(string filename) {
			handle = sfFont_createFromFile(filename);
			if (handle == IntPtr.Zero) throw new IOException($"Failed to load font {filename}");
		}

		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntPtr sfFont_createFromFile(string filename);
	}

	public class Sprite {
		/// <summary>
		/// SFML.Net's graphics objects are IDisposable and free their native object; this stub
		/// never releases the handle of a sprite, text, texture, font or view.
		/// </summary>
		internal readonly IntPtr handle = sfSprite_create();

		public Sprite() { }

		public Sprite(Texture texture) {
			sfSprite_setTexture(handle, texture.handle, true);
		}

		public Vector2f Position { get => sfSprite_getPosition(handle); set => sfSprite_setPosition(handle, value); }
		public Vector2f Origin { get => sfSprite_getOrigin(handle); set => sfSprite_setOrigin(handle, value); }
		public Vector2f Scale { set => sfSprite_setScale(handle, value); }
		public IntRect TextureRect { get => sfSprite_getTextureRect(handle); set => sfSprite_setTextureRect(handle, value); }

		public FloatRect GetGlobalBounds() => sfSprite_getGlobalBounds(handle);

		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntPtr sfSprite_create();
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, bool resetRect);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern Vector2f sfSprite_getPosition(IntPtr sprite);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern Vector2f sfSprite_getOrigin(IntPtr sprite);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfSprite_setOrigin(IntPtr sprite, Vector2f origin);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntRect sfSprite_getTextureRect(IntPtr sprite);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rectangle);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern FloatRect sfSprite_getGlobalBounds(IntPtr sprite);
	}

	public class Text {
		internal readonly IntPtr handle = sfText_create();
		private string displayedString = "";

		public Text() { }

		public Text(string str, Font font) {
			sfText_setFont(handle, font.handle);
			DisplayedString = str;
		}

		public string DisplayedString {
			get => displayedString;
			set {
				displayedString = value;
				sfText_setUnicodeString(handle, Encoding.UTF32.GetBytes(value + "\0"));
			}
		}
		public uint CharacterSize { set => sfText_setCharacterSize(handle, value); }
		public Color FillColor { set => sfText_setFillColor(handle, value); }
		public Vector2f Position { set => sfText_setPosition(handle, value); }
		public Vector2f Origin { set => sfText_setOrigin(handle, value); }

		public FloatRect GetGlobalBounds() => sfText_getGlobalBounds(handle);

		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntPtr sfText_create();
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfText_setFont(IntPtr text, IntPtr font);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfText_setUnicodeString(IntPtr text, byte[] utf32);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfText_setCharacterSize(IntPtr text, uint size);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfText_setFillColor(IntPtr text, Color color);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfText_setPosition(IntPtr text, Vector2f position);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfText_setOrigin(IntPtr text, Vector2f origin);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern FloatRect sfText_getGlobalBounds(IntPtr text);
	}

	public class View {
		internal readonly IntPtr handle;

		internal View(IntPtr handle) {
			this.handle = handle;
		}

		public View(Vector2f center, Vector2f size) : this(sfView_create()) {
			Center = center;
			sfView_setSize(handle, size);
		}

		public Vector2f Center { get => sfView_getCenter(handle); set => sfView_setCenter(handle, value); }
		public Vector2f Size => sfView_getSize(handle);

		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntPtr sfView_create();
		[DllImport("libcsfml-graphics.so.2.5")] private static extern Vector2f sfView_getCenter(IntPtr view);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfView_setCenter(IntPtr view, Vector2f center);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern Vector2f sfView_getSize(IntPtr view);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfView_setSize(IntPtr view, Vector2f size);
	}

	public class RenderWindow(VideoMode mode, string title) : SFML.Window.Window(sfRenderWindow_create(mode, title, 7, IntPtr.Zero)) {
		public bool IsOpen => sfRenderWindow_isOpen(handle);
		public View DefaultView => new(sfRenderWindow_getDefaultView(handle));

		public void SetFramerateLimit(uint limit) => sfRenderWindow_setFramerateLimit(handle, limit);
		public void Close() => sfRenderWindow_close(handle);
		public void Clear(Color color) => sfRenderWindow_clear(handle, color);
		public void SetView(View view) => sfRenderWindow_setView(handle, view.handle);
		public void Draw(Sprite sprite) => sfRenderWindow_drawSprite(handle, sprite.handle, IntPtr.Zero);
		public void Draw(Text text) => sfRenderWindow_drawText(handle, text.handle, IntPtr.Zero);
		public void Display() => sfRenderWindow_display(handle);

		protected override bool PollEvent(int[] sfEvent) => sfRenderWindow_pollEvent(handle, sfEvent);

		// style 7 is sfDefaultStyle: title bar, resize and close button.
		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntPtr sfRenderWindow_create(VideoMode mode, string title, uint style, IntPtr settings);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern bool sfRenderWindow_isOpen(IntPtr window);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern IntPtr sfRenderWindow_getDefaultView(IntPtr window);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfRenderWindow_setFramerateLimit(IntPtr window, uint limit);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfRenderWindow_close(IntPtr window);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfRenderWindow_clear(IntPtr window, Color color);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfRenderWindow_setView(IntPtr window, IntPtr view);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, IntPtr states);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, IntPtr states);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern void sfRenderWindow_display(IntPtr window);
		[DllImport("libcsfml-graphics.so.2.5")] private static extern bool sfRenderWindow_pollEvent(IntPtr window, int[] sfEvent);
	}
}

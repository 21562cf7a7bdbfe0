// Stand-in for SFML.Net over Debian's CSFML 2.5 (libcsfml-system): only the types and members the game calls.
using System.Runtime.InteropServices;

namespace SFML.System {
	public record struct Vector2f(float X, float Y) {
		public static Vector2f operator +(Vector2f a, Vector2f b) => new(a.X + b.X, a.Y + b.Y);
		public static Vector2f operator -(Vector2f a, Vector2f b) => new(a.X - b.X, a.Y - b.Y);
		public static Vector2f operator *(Vector2f v, float f) => new(v.X * f, v.Y * f);
	}

	public record struct Time(long Microseconds) {
		public float AsSeconds() => sfTime_asSeconds(this);

		[DllImport("libcsfml-system.so.2.5")] private static extern float sfTime_asSeconds(Time time);
	}

	public class Clock {
		/// <summary>
		/// The native clock is never freed here, unlike SFML.Net's disposable Clock.
		/// </summary>
		private readonly IntPtr handle = sfClock_create();

		public Time Restart() => sfClock_restart(handle);

		[DllImport("libcsfml-system.so.2.5")] private static extern IntPtr sfClock_create();
		[DllImport("libcsfml-system.so.2.5")] private static extern Time sfClock_restart(IntPtr clock);
	}
}

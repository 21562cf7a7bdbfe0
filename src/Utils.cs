/*
 * Scales a vector to length one, e.g. (3,4) to (0.6,0.8); a zero vector stays zero.
 */
using SFML.System;

namespace MMP1_Norrevex {
	internal static class Utils {
		public static Vector2f Normalize(Vector2f vector) {
			float length = MathF.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
			return length == 0 ? vector : new Vector2f(vector.X / length, vector.Y / length);
		}
	}
}

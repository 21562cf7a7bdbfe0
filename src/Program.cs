/*
 * Builds the game, then runs its loop until the window closes.
 */
namespace MMP1_Norrevex {
	internal static class Program {
		private static void Main() {
			new Game().Run();
		}
	}
}

/*
 * Checks that building the game loads every asset key, and that the menu and help switch only on
 * their own keys.
 */
using SFML.Window;
using Xunit;

namespace MMP1_Norrevex.Tests {
	public class StartTests {
		[Fact]
		public void StartLoadsEveryAsset() {
			_ = Shared.Game;
			Assert.Equal(new[] { "defaultFont" }, AssetManager.Fonts.Keys);
			Assert.Equal(new[] { "sampleMap", "player", "guiGhost", "guiPlayer", "guiHealthFiller", "ghost" }, AssetManager.Textures.Keys);
		}

		[Fact]
		public void HelpOpensFromMenuAndSpaceReturnsOnlyWhileOpen() {
			Game game = Shared.Game;
			game.mainMenu.opened = true;
			game.help.opened = false;

			// Space on the main menu does nothing, since ReturnToMainMenu acts only while the help
			// is open.
			Shared.Press(Keyboard.Key.Space);
			Assert.True(game.mainMenu.opened);
			Assert.False(game.help.opened);

			Shared.Press(Keyboard.Key.H);
			Assert.True(game.help.opened);
			Assert.False(game.mainMenu.opened);

			Shared.Press(Keyboard.Key.Space);
			Assert.False(game.help.opened);
			Assert.True(game.mainMenu.opened);
		}
	}
}

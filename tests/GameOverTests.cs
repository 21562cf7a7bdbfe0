/*
 * Drives rounds through Game.Update with fixed time steps and checks the ghost's drain, its hit
 * cooldown, how a round ends, when the highscore is saved and restarting with Space. Each test
 * starts its round from the main menu through Shared.StartRound, so state left by an earlier test
 * is reset.
 */
using SFML.Window;
using Xunit;

namespace MMP1_Norrevex.Tests {
	public class GameOverTests {
		[Fact]
		public void SpiritDrainsAndTakesHealthAtMostOnceASecond() {
			Game game = Shared.StartRound();
			game.ghost.ghost.Position = game.player.GetPosition();
			game.ghost.health = 170;

			// The ghost sits on the idle player and Normalize of a zero vector leaves it there.
			// Health drains to 169.9 and the cooldown starts at or below zero, so it hits: the
			// ghost is capped at 180 and the player drops from 100 to 80.
			game.Update(0.1f);
			Assert.Equal(80, game.playerHealth);
			Assert.Equal(180, game.ghost.health);
			Assert.Equal(80, game.hud.playerHealth["currHealth"]);

			// The cooldown is now at 0.5 and blocks a hit, so only the drain acts, taking 180 to
			// 179.5.
			game.Update(0.5f);
			Assert.Equal(80, game.playerHealth);
			Assert.Equal(179.5f, game.ghost.health);

			// The cooldown reaches zero, so the second hit lands.
			game.Update(0.5f);
			Assert.Equal(60, game.playerHealth);
		}

		[Theory]
		[InlineData(true, "You won!")]
		[InlineData(false, "You lost!")]
		public void RoundEndsWhenEitherHealthRunsOut(bool spiritRunsOut, string title) {
			Game game = Shared.StartRound();
			if (spiritRunsOut) {
				// A drain of 0.1 takes 0.05 below zero within one update.
				game.ghost.health = 0.05f;
			}
			else {
				game.playerHealth = 0;
			}
			game.Update(0.1f);

			Assert.False(game.playing);
			Assert.True(game.gameOver.opened);
			Assert.Equal(spiritRunsOut, game.gameOver.hasWon);
			Assert.Equal(title, game.gameOver.title.DisplayedString);
		}

		[Fact]
		public void HighscoreIsWrittenOnlyWhenBeaten() {
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			Game game = Shared.StartRound(file);
			// A score of 4 does not beat 5, so the file is never created.
			game.highscore = 5;
			game.score = 4;
			game.playerHealth = 0;
			game.Update(0.5f);
			Assert.False(File.Exists(file));

			game = Shared.StartRound(file);
			game.score = 7;
			game.playerHealth = 0;
			game.Update(0.5f);
			Assert.Equal(7, FileReader.ReadFile(file));
			Assert.Equal(7, game.gameOver.highscore);
			Assert.Equal(7, Shared.StartRound(file).hud.highscore);
			File.Delete(file);
		}

		[Fact]
		public void ReadFileOfMissingOrMalformedFileIsZero() {
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "twelve\n");
			Assert.Equal(0, FileReader.ReadFile(file));
			File.Delete(file);
			Assert.Equal(0, FileReader.ReadFile(file + ".missing"));
		}

		[Fact]
		public void SpaceRestartsOnlyWhileGameOverIsOpen() {
			Game game = Shared.StartRound();
			Player round = game.player;
			Shared.Press(Keyboard.Key.Space);
			Assert.Same(round, game.player);

			game.playerHealth = 0;
			game.Update(0.1f);
			Shared.Press(Keyboard.Key.Space);
			Assert.True(game.playing);
			Assert.False(game.gameOver.opened);
			Assert.NotSame(round, game.player);
			Assert.Equal(100, game.playerHealth);
			Assert.Equal(0, game.score);
		}
	}
}

/*
 * Checks a round's movement and camera, map loading from a small JSON grid, clamping and obstacle
 * sliding of the player, and the HUD's health bars. Most tests build objects directly but first
 * touch Shared.Game, so the window and assets exist before any sprite is made. Held keys are
 * simulated by raising the window's key events.
 */
using System.Reflection;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

namespace MMP1_Norrevex.Tests {
	public class RoundTests {
		[Fact]
		public void EnterStartsRoundThatFollowsThePlayer() {
			Game game = Shared.StartRound();
			Assert.True(game.playing);

			Shared.Press(Keyboard.Key.S);
			game.Update(0.5f);
			Shared.Release(Keyboard.Key.S);
			Assert.Equal(game.player.GetPosition(), game.camera.Center);
			// This is the start row's 48 plus the 37.5 expected from half a second holding S.
			Assert.Equal(48 + 37.5f, game.player.GetPosition().Y);
			Assert.Equal(0.5f, game.hud.score);
		}

		[Fact]
		public void LoadMapCutsEachLayerAtItsGridCell() {
			_ = Shared.Game;
			string file = Path.GetTempFileName();
			// The four layers hold seven non-zero ids; the asserts expect five as tiles, one as an
			// obstacle and one drawn above the player.
			File.WriteAllText(file, "{\"width\":2,\"height\":2,\"layers\":[{\"data\":[1,2,176,180]},{\"data\":[0,0,0,2]},{\"data\":[0,180,0,0]},{\"data\":[0,0,4,0]}]}");
			Map map = new Map();
			map.LoadMap("sampleMap", file);
			File.Delete(file);

			Assert.Equal(5, map.maptiles.Count);
			Assert.Equal(new IntRect(2800, 0, 16, 16), map.maptiles[2].maptile.TextureRect);
			Assert.Equal(new IntRect(48, 16, 16, 16), map.maptiles[3].maptile.TextureRect);
			Assert.Equal(new Vector2f(16, 16), map.maptiles[3].maptile.Position);
			Assert.Equal(new IntRect(16, 0, 16, 16), map.maptiles[4].maptile.TextureRect);
			Assert.Equal(new IntRect(16, 0, 16, 16), Assert.Single(map.obstacles).CollisionRect);
			Assert.Equal(new IntRect(48, 16, 16, 16), map.obstacles[0].obstacle.TextureRect);
			Assert.Equal(new Vector2f(0, 16), Assert.Single(map.drawAbovePlayerTilesList).maptile.Position);
		}

		[Fact]
		public void ReadMapFileOfMissingFileIsEmpty() {
			List<int[]> layers = FileReader.ReadMapFile("missing.json", out int width, out int height);
			Assert.Empty(layers);
			Assert.Equal(0, width);
			Assert.Equal(0, height);
		}

		[Fact]
		public void PlayerIsClampedToTheMapEdge() {
			_ = Shared.Game;
			Player player = new Player(new List<Obstacle>(), new Vector2f(-20, 1000), true);
			player.Initialize();
			player.Update(0.1f);
			Assert.Equal(new Vector2f(8, Map.Instance.mapSizeY * 16 - 12), player.GetPosition());
		}

		[Fact]
		public void ObstacleStopsOneAxisWhileTheOtherSlides() {
			_ = Shared.Game;
			// The feet end just above the obstacle's top edge.
			Obstacle obstacle = new Obstacle(new IntRect(0, 0, 16, 16), new Vector2f(64, 64));
			Player player = new Player(new List<Obstacle> { obstacle }, new Vector2f(72, 51), true);
			player.Initialize();
			Shared.Press(Keyboard.Key.S);
			Shared.Press(Keyboard.Key.D);
			player.Update(0.1f);
			Shared.Release(Keyboard.Key.S);
			Shared.Release(Keyboard.Key.D);
			Assert.Equal(51, player.GetPosition().Y);
			// Blocked on Y, the player still slides right by 7.5/√2, the diagonal step's X share.
			Assert.Equal(72 + 7.5f / MathF.Sqrt(2), player.GetPosition().X, 3);
		}

		[Fact]
		public void HudFillerWidthFollowsHealthRatio() {
			_ = Shared.Game;
			Hud hud = new Hud(100, 100, 180, 90);
			hud.view = new View(new Vector2f(200, 150), new Vector2f(400, 300));
			hud.Initialize();
			hud.playerHealth["currHealth"] = 25;
			hud.Update(0);
			// With a 32-pixel bar at 80 percent, 25 of 100 gives 6.4, truncated to 6, and 90 of
			// 180 gives 12.8, truncated to 12.
			Assert.Equal((int)(32 * 0.8f * 0.25f), Filler(hud, "playerHealthTrackerFiller"));
			Assert.Equal((int)(32 * 0.8f * 0.5f), Filler(hud, "ghostHealthTrackerFiller"));
		}

		private static int Filler(Hud hud, string name) {
			// The filler sprites are private, so reflection reads their texture width.
			var sprite = (Sprite)typeof(Hud).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hud);
			return sprite.TextureRect.Width;
		}
	}
}

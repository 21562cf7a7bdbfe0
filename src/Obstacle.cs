/*
 * A static map piece cut from the sampleMap texture that also blocks movement. CollisionRect is
 * fixed in the constructor from the integer-truncated position and the region's size, so moving
 * the sprite later leaves the collision area where it was.
 */
using SFML.Graphics;
using SFML.System;

namespace MMP1_Norrevex {
	internal class Obstacle : GameObject {
		public Sprite obstacle = new(AssetManager.Textures["sampleMap"]);
		public IntRect CollisionRect { get; private set; }

		public Obstacle(IntRect obstacleRect, Vector2f position) {
			obstacle.TextureRect = obstacleRect;
			obstacle.Position = position;
			CollisionRect = new IntRect(
				(int)obstacle.Position.X,
				(int)obstacle.Position.Y,
				obstacle.TextureRect.Width,
				obstacle.TextureRect.Height);
		}

		public override void Initialize() {

		}

		public override void Update(float deltaTime) {

		}

		public override void Draw(RenderWindow window) {
			window.Draw(obstacle);
		}
	}
}

/*
 * Wraps one sprite cut from the sampleMap texture: the constructor picks the texture region and
 * world position, Draw renders it, and it has no per-frame behavior.
 */
using SFML.Graphics;
using SFML.System;

namespace MMP1_Norrevex {
	internal class Maptile : GameObject {
		public Sprite maptile = new(AssetManager.Textures["sampleMap"]);
		public Maptile(IntRect maptileRect, Vector2f position) {
			maptile.TextureRect = maptileRect;
			maptile.Position = position;
		}

		public override void Initialize() {

		}

		public override void Update(float deltaTime) {

		}

		public override void Draw(RenderWindow window) {
			window.Draw(maptile);
		}
	}
}

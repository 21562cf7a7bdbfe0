using SFML.Graphics;
using SFML.System;

namespace MMP1_Norrevex {
	/// <summary>
	/// The dying spirit: it drifts through obstacles toward the player, loses one health a second
	/// and takes health from the player when it touches them, at most once a second.
	/// </summary>
	internal class Ghost : GameObject {
		public const float MAX_HEALTH = 180;
		public const float HIT_DAMAGE = 20;

		private const float MOVE_SPEED = 50f;
		private const float DRAIN_PER_SECOND = 1f;
		private const float HIT_COOLDOWN = 1f;

		public float health = MAX_HEALTH;
		private float hitCooldown;

		public Sprite ghost { get; private set; }
		private Player target;

		public Action hitPlayer;

		public Ghost(Player target, Vector2f position) {
			ghost = new Sprite(AssetManager.Textures["ghost"]);
			this.target = target;
			ghost.Position = position;
		}

		public override void Initialize() {
			ghost.Origin = new Vector2f(ghost.TextureRect.Width / 2, ghost.TextureRect.Height / 2);
		}

		public override void Update(float deltaTime) {
			health -= DRAIN_PER_SECOND * deltaTime;
			hitCooldown -= deltaTime;

			ghost.Position += Utils.Normalize(target.GetPosition() - ghost.Position) * MOVE_SPEED * deltaTime;

			FloatRect bounds = ghost.GetGlobalBounds();
			IntRect hitBox = new IntRect((int)bounds.Left, (int)bounds.Top, (int)bounds.Width, (int)bounds.Height);
			if (hitCooldown <= 0 && hitBox.Intersects(target.CollisionRect)) {
				hitCooldown = HIT_COOLDOWN;
				health = Math.Min(health + HIT_DAMAGE, MAX_HEALTH);
				hitPlayer?.Invoke();
			}
		}

		public override void Draw(RenderWindow window) {
			window.Draw(ghost);
		}
	}
}

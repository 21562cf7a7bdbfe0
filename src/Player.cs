/*
 * Controls the player character: reads WASD from InputManager, moves the sprite at a fixed speed,
 * keeps it inside the map, pushes it back out of obstacles and picks the animation frame from the
 * sprite sheet. Update runs these steps in a fixed order: it turns the previous run animation into
 * idle, applies input movement, rebuilds the feet-level collision box, resolves collisions, clears
 * the direction and then advances the animation. Nothing happens while playerEnabled is false.
 * Initialize must run before Update, because it sets the tile size, the first frame and the
 * origin.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Norrevex {
	internal class Player : GameObject {
		private const int PLAYER_TILING_X = 58;
		private const int PLAYER_TILING_Y = 20;

		private int pixelPerTileX;
		private int pixelPerTileY;

		private AnimationType currentAnimation;

		private int emptySpaceInSheet = 8;
		private int hitBoxHeight = 6;
		private int hitBoxOffsetY = 1;
		private int startingPosValue = 3;

		private readonly float animationSpeed = 8f;
		private float animationTimeIndex;

		private readonly int animationTypeFrameCount = 6;

		private const float MOVE_SPEED = 75f;

		public bool playerEnabled;

		public Vector2f currDirection { get; private set; } = new Vector2f(0, 0);
		public Vector2f lookDirection { get; private set; } = new Vector2f(0, 1);
		private Vector2f lastMoveDirection = new Vector2f(0, 0);

		public Sprite player { get; private set; }
		public IntRect CollisionRect { get; private set; }

		/// <summary>
		/// The constructor stores the caller's list object itself, so obstacles added to that list
		/// later are also checked.
		/// </summary>
		public List<Obstacle> obstacles = new List<Obstacle>();

		public Player(List<Obstacle> obstacles, Vector2f position, bool isEnabled) {
			player = new Sprite(AssetManager.Textures["player"]);
			this.obstacles = obstacles;
			player.Position = position;

			playerEnabled = isEnabled;
		}

		public override void Initialize() {
			pixelPerTileX = 16;
			pixelPerTileY = 24;

			// The first frame starts on the fourth 16-pixel column, at y = 8 - 1 = 7. The origin
			// at (8, 12) centers the 16x24 frame on Position.
			player.TextureRect = new IntRect(startingPosValue * pixelPerTileX, emptySpaceInSheet - hitBoxOffsetY, pixelPerTileX, pixelPerTileY);
			player.Origin = new Vector2f(pixelPerTileX / 2, pixelPerTileY / 2);

			// The collision box covers only the bottom of the frame: with Position (100, 100) its
			// left is 92, its top is 100 - 12 + 24 - 6 = 106, and it is 16 wide and 7 high.
			CollisionRect = new IntRect((int)(player.Position.X - player.Origin.X), (int)(player.Position.Y - player.Origin.Y + pixelPerTileY - hitBoxHeight), pixelPerTileX, hitBoxHeight + hitBoxOffsetY);
		}

		public override void Update(float deltaTime) {
			if (playerEnabled) {
				OrientationRunToIdle();

				PlayerMovement(deltaTime);

				// Rebuilt after movement so that the collision check sees this frame's position.
				CollisionRect = new IntRect((int)(player.Position.X - player.Origin.X), (int)(player.Position.Y - player.Origin.Y + pixelPerTileY - hitBoxHeight), pixelPerTileX, hitBoxHeight + hitBoxOffsetY);

				CheckCollision(deltaTime);

				// Cleared only after the collision step, because that step needs this frame's
				// direction to undo the move.
				currDirection = new Vector2f(0, 0);

				DoSpriteAnimation();

				// At 8 units per second with 6-frame strips, a strip loops every 0.75 seconds.
				animationTimeIndex += deltaTime * animationSpeed;

				// lastMoveDirection stays (0, 0) until the first key press, so this keeps
				// lookDirection facing down until then.
				if (lookDirection == new Vector2f(0, 0)) {
					lookDirection = new Vector2f(0, 1);
				}
			}
		}

		public override void Draw(RenderWindow window) {
			window.Draw(player);
		}

		public Vector2f GetPosition() {
			return player.Position;
		}

		public Vector2f GetSizes() {
			return new Vector2f(player.GetGlobalBounds().Width, player.GetGlobalBounds().Height);
		}

		/// <summary>
		/// Only the first overlapping obstacle is handled: the whole step is undone, each axis is
		/// retried on its own, and then the loop returns.
		/// </summary>
		private void CheckCollision(float deltaTime) {
			foreach (var item in obstacles) {
				if (CollisionRect.Intersects(item.CollisionRect)) {
					player.Position += currDirection * -1 * MOVE_SPEED * deltaTime;
					CheckForDiagonalCollision(deltaTime, item);
					return;
				}
			}
		}
		/// <summary>
		/// Reapplies the step one axis at a time, testing a box nudged by that direction component.
		/// Any axis whose box touches this obstacle or any other is undone, so moving diagonally
		/// into a vertical wall keeps the Y part of the step. The CollisionRect property is not
		/// updated here; it is rebuilt in the next Update.
		/// </summary>
		private void CheckForDiagonalCollision(float deltaTime, Obstacle obstacle) {   // "Wall sliding"
			Vector2f xDir = new Vector2f(currDirection.X, 0);
			Vector2f yDir = new Vector2f(0, currDirection.Y);

			// Check collision on the X axis
			player.Position += xDir * MOVE_SPEED * deltaTime;
			IntRect colRect = new IntRect((int)((player.Position.X - player.Origin.X) + xDir.X), (int)(player.Position.Y - player.Origin.Y + pixelPerTileY - hitBoxHeight)
				, pixelPerTileX, hitBoxHeight + hitBoxOffsetY);

			if (colRect.Intersects(obstacle.CollisionRect)) {
				player.Position += xDir * -1 * MOVE_SPEED * deltaTime;
			} else {
				foreach (var item in obstacles) {
					if (colRect.Intersects(item.CollisionRect)) {
						player.Position += xDir * -1 * MOVE_SPEED * deltaTime;
						break;
					}
				}
			}

			// Check collision on the Y axis
			player.Position += yDir * MOVE_SPEED * deltaTime;
			colRect = new IntRect((int)(player.Position.X - player.Origin.X), (int)((player.Position.Y - player.Origin.Y + pixelPerTileY - hitBoxHeight) + yDir.Y)
				, pixelPerTileX, hitBoxHeight + hitBoxOffsetY);

			if (colRect.Intersects(obstacle.CollisionRect)) {
				player.Position += yDir * -1 * MOVE_SPEED * deltaTime;
				return;
			} else
				foreach (var item in obstacles) {
					if (colRect.Intersects(item.CollisionRect)) {
						player.Position += yDir * -1 * MOVE_SPEED * deltaTime;
						return;
				}
			}
		}

		/// <summary>
		/// Each frame starts from the idle pose facing the same way. PlayerMovement sets a run
		/// animation again if a key is still held, so releasing all keys leaves the matching idle
		/// strip.
		/// </summary>
		private void OrientationRunToIdle() {
			if (currentAnimation == AnimationType.RunUp) {
				currentAnimation = AnimationType.IdleUp;
			}
			if (currentAnimation == AnimationType.RunDown) {
				currentAnimation = AnimationType.IdleDown;
			}

			if (currentAnimation == AnimationType.RunLeft) {
				currentAnimation = AnimationType.IdleLeft;
			}
			if (currentAnimation == AnimationType.RunRight) {
				currentAnimation = AnimationType.IdleRight;
			}
		}

		// Input and Movement
		private void PlayerMovement(float deltaTime) {
			// Later checks overwrite earlier ones: with W and S both held, S wins and the player
			// moves down; with A and D both held, D wins.
			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.W)) {
				currentAnimation = AnimationType.RunUp;
				currDirection = new Vector2f(0, 1) * -1;
				lastMoveDirection = currDirection;
			}
			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.A)) {
				currentAnimation = AnimationType.RunLeft;
				currDirection = new Vector2f(1, 0) * -1;
				lastMoveDirection = currDirection;
			}
			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.S)) {
				currentAnimation = AnimationType.RunDown;
				currDirection = new Vector2f(0, 1);
				lastMoveDirection = currDirection;
			}
			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.D)) {
				currentAnimation = AnimationType.RunRight;
				currDirection = new Vector2f(1, 0);
				lastMoveDirection = currDirection;
			}

			// The diagonal pairs are tested last so they override the single keys, and each uses
			// the vector returned by Utils.Normalize. Left diagonals show RunLeft and right
			// diagonals show RunRight.
			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.W) && InputManager.Instance.GetKeyPressed(Keyboard.Key.A)) {
				currentAnimation = AnimationType.RunLeft;
				currDirection = Utils.Normalize(new Vector2f(-1, -1));
				lastMoveDirection = currDirection;
			}
			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.W) && InputManager.Instance.GetKeyPressed(Keyboard.Key.D)) {
				currentAnimation = AnimationType.RunRight;
				currDirection = Utils.Normalize(new Vector2f(1, -1));
				lastMoveDirection = currDirection;
			}

			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.S) && InputManager.Instance.GetKeyPressed(Keyboard.Key.A)) {
				currentAnimation = AnimationType.RunLeft;
				currDirection = Utils.Normalize(new Vector2f(-1, 1));
				lastMoveDirection = currDirection;
			}
			if (InputManager.Instance.GetKeyPressed(Keyboard.Key.S) && InputManager.Instance.GetKeyPressed(Keyboard.Key.D)) {
				currentAnimation = AnimationType.RunRight;
				currDirection = Utils.Normalize(new Vector2f(1, 1));
				lastMoveDirection = currDirection;
			}

			// Check for borders
			if (!(player.Position.Y - player.Origin.Y > 0)) {
				player.Position = new Vector2f(player.Position.X, player.Origin.Y);
			}
			if (!(player.Position.X - player.Origin.X > 0)) {
				player.Position = new Vector2f(player.Origin.X, player.Position.Y);
			}
			if (!(player.Position.Y + player.Origin.Y < Map.Instance.mapSizeY * Map.TILESIZE)) {
				player.Position = new Vector2f(player.Position.X, (Map.Instance.mapSizeY * Map.TILESIZE) - player.Origin.Y);
			}
			if (!(player.Position.X + player.Origin.X < Map.Instance.mapSizeX * Map.TILESIZE)) {
				player.Position = new Vector2f((Map.Instance.mapSizeX * Map.TILESIZE) - player.Origin.X, player.Position.Y);
			}

			// MOVE_SPEED is in units per second, so at a deltaTime of 0.02 a straight step is 1.5
			// units.
			player.Position += currDirection * MOVE_SPEED * deltaTime;

			lookDirection = lastMoveDirection;
		}

		private void DoSpriteAnimation() {
			// The accumulated animation time wraps into frames 0 to 5: a time of 13.5 gives frame
			// 1.
			int frameIndex = (int)(animationTimeIndex % animationTypeFrameCount);

			int xVal = 0;
			int yVal = 0;

			int singlePixelShiftX = 16; // start position column of single sprite segment in sheet
			int singlePixelShiftY = 32;

			int idle = 1;
			int run = 2;

			// index of first frame of animation strip in sheet
			int[] baseSpritePos = { 0, 6, 12, 18 };

			// In the sheet, row 1 holds the idle strips and row 2 the run strips. Each direction is
			// a 6-frame strip.
			switch (currentAnimation) {
				case AnimationType.IdleDown:
					xVal = singlePixelShiftX * baseSpritePos[3];
					yVal = singlePixelShiftY * idle;
					break;

				case AnimationType.IdleLeft:
					xVal = singlePixelShiftX * baseSpritePos[2];
					yVal = singlePixelShiftY * idle;
					break;

				case AnimationType.IdleUp:
					xVal = singlePixelShiftX * baseSpritePos[1];
					yVal = singlePixelShiftY * idle;
					break;

				case AnimationType.IdleRight:
					xVal = singlePixelShiftX * baseSpritePos[0];
					yVal = singlePixelShiftY * idle;
					break;

				case AnimationType.RunDown:
					xVal = singlePixelShiftX * baseSpritePos[3];
					yVal = singlePixelShiftY * run;
					break;

				case AnimationType.RunLeft:
					xVal = singlePixelShiftX * baseSpritePos[2];
					yVal = singlePixelShiftY * run;
					break;

				case AnimationType.RunUp:
					xVal = singlePixelShiftX * baseSpritePos[1];
					yVal = singlePixelShiftY * run;
					break;

				case AnimationType.RunRight:
					xVal = singlePixelShiftX * baseSpritePos[0];
					yVal = singlePixelShiftY * run;
					break;
			}

			// For RunLeft at frame 2, the rectangle starts at x = 16 * 12 + 16 * 2 = 224 and y =
			// 32 * 2 + 8 - 1 = 71, and it keeps the 16x24 size set in Initialize.
			player.TextureRect = new IntRect(
				xVal + (singlePixelShiftX * frameIndex),
				yVal + emptySpaceInSheet - hitBoxOffsetY,
				player.TextureRect.Width,
				player.TextureRect.Height);
		}
	}
}

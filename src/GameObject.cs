using SFML.Graphics;

namespace MMP1_Norrevex {
	/// <summary>
	/// Base of everything in the game world: set up once, then updated and drawn every frame.
	/// </summary>
	internal abstract class GameObject {
		public abstract void Initialize();

		public abstract void Update(float deltaTime);

		public abstract void Draw(RenderWindow window);
	}
}

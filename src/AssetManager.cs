using SFML.Graphics;

namespace MMP1_Norrevex {
	/// <summary>
	/// Fonts and textures by key, loaded from the Assets folder beside the program.
	/// </summary>
	internal static class AssetManager {
		public static readonly string ASSET_PATH = Path.Combine(AppContext.BaseDirectory, "Assets");

		public static Dictionary<string, Font> Fonts = new();
		public static Dictionary<string, Texture> Textures = new();

		private static readonly string[] TEXTURE_KEYS = { "sampleMap", "player", "guiGhost", "guiPlayer", "guiHealthFiller", "ghost" };

		public static void LoadAssets() {
			Fonts["defaultFont"] = new Font(Path.Combine(ASSET_PATH, "DejaVuSans.ttf"));
			foreach (string key in TEXTURE_KEYS) {
				Textures[key] = new Texture(Path.Combine(ASSET_PATH, key + ".png"));
			}
		}
	}
}

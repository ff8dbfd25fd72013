using System.Collections.Generic;
using SFML.Graphics;

/// <summary>
/// Single shared store of fonts and textures by key; loading a key again replaces its asset.
/// </summary>
class AssetManager
{
	private static AssetManager instance;
	public Dictionary<string, Font> Fonts = new Dictionary<string, Font>();
	public Dictionary<string, Texture> Textures = new Dictionary<string, Texture>();
	public static AssetManager Instance
	{
		get
		{
			if (instance == null)
				instance = new AssetManager();
			return instance;
		}
	}

	public void LoadFont(string key, string path)
	{
		Fonts[key] = new Font(path);
	}

	public void LoadTexture(string key, string path)
	{
		Textures[key] = new Texture(path);
	}
}

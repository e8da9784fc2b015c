using UnityEngine;

public static class TextureHelper
{
	/// <summary>
	/// Takes the texture off the widget and unloads it.
	/// </summary>
	public static void UnloadTexture(UITexture tex)
	{
		Texture t = tex.mainTexture;
		tex.mainTexture = null;
		if (t != null)
		{
			Resources.UnloadAsset(t);
		}
	}
}

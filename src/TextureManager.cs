/*
 * A lazily created singleton that loads skill textures from Resources, so skill "Slash" loads
 * "Combo/Slash".
 */
using UnityEngine;

public class TextureManager
{
	static TextureManager instance;

	public static TextureManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new TextureManager();
			}
			return instance;
		}
	}

	public string GetComboPath(string skill)
	{
		return "Combo/" + skill;
	}

	public Texture2D GetCombo(string skill)
	{
		return Resources.Load<Texture2D>(GetComboPath(skill));
	}
}

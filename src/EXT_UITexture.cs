using PrivetorUtilities;

public class EXT_UITexture : UITexture
{
	/// <summary>
	/// Shows the texture at that path. Callers pass true for combo icons and false for panel art;
	/// nothing here treats them differently.
	/// </summary>
	public void setTexturePath(string path, bool b)
	{
		Utils.SetTexture(this, path);
	}
}

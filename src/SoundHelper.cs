/// <summary>
/// The game's sound switches and its shortcut for sound effects.
/// </summary>
public static class SoundHelper
{
	public static bool isMusicOn = true;
	public static bool isSFXOn = true;

	// Callers pass 1 or nothing as the second argument; it is unused here.
	public static void PlaySFX(string name, int unused = 1)
	{
		if (isSFXOn)
		{
			AudioManager.Instance.FabricPlaySound(name);
		}
	}

	public static void StopSFX(string name)
	{
		AudioManager.Instance.FabricStopSound(name);
	}
}

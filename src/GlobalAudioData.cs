using System.Collections.Generic;

/// <summary>
/// The audio banks (prefabs under Resources/Prefabs/Audio) that the game loads at start.
/// </summary>
public class GlobalAudioData : AudioDataAsset< GlobalAudioData >
{
	public List<string> startupPrefabs = new List<string>();
	public List<string> homePrefabs = new List<string>();
	public List<string> questPrefabs = new List<string>();
	public List<string> battlePrefabs = new List<string>();
}

using System;
using System.Collections.Generic;

/// <summary>
/// The music, ambience and footsteps of one quest stage; empty events fall back to defaults.
/// </summary>
[Serializable]
public class QuestStageAudioDataModel
{
	public string internalStageName;
	public string stageName;
	public string musicEvent;
	public string ambiencePrefab;
	public string ambienceEvent;
	public string footstepEvent;
}

public class QuestAudioData : AudioDataAsset< QuestAudioData >
{
	public List<QuestStageAudioDataModel> questStageAudioData = new List<QuestStageAudioDataModel>();
}

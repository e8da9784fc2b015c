using System;

/// <summary>
/// One audio command as the audio data assets hold it; AudioCommandInfo says which parameters each
/// type reads.
/// </summary>
[Serializable]
public class AudioCommandModel
{
	// Ordered as AudioCommandInfo's table lists them.
	public enum eAudioCommandType
	{
		PlayMusic,
		StopMusic,
		PauseMusic,
		ResumeMusic,
		SaveCurrentMusic,
		PlaySavedMusic,
		PlayAmbience,
		StopAmbience,
		SaveCurrentAmbience,
		PlaySavedAmbience,
		PlayOrResumeMusic,
		DuckMusic,
		UnDuckMusic,
		DuckAmbience,
		UnDuckAmbience,
		PlaySfx,
		StopSfx,
		PlayQuestStageMusic,
		PauseSound,
		ResumeSound,
		PlaySfxDelayed,
	}

	public enum eAudioCommandParamType
	{
		None,
		String,
		Float,
	}

	public eAudioCommandType _commandType;
	public string _param1ValueStr = string.Empty;
	public float _param1ValueFloat;
	public float _param2ValueFloat;
	public float _param3ValueFloat;
}

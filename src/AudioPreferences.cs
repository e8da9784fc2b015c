using UnityEngine;

/// <summary>
/// A class to manage the audio preference functionality.
/// </summary>
public class AudioPreferences
{
    // Editor prefs keys
    const string EDITOR_PREFS_KEY_SHOW_SOUND_LOG = "AUDIO_ShowSoundLog";
    /// <summary>
    /// The keys are declared, but Init loads nothing, so all three log switches start off until
    /// they are set.
    /// </summary>
    const string EDITOR_PREFS_KEY_SHOW_DEBUG_INFO_LOG = "AUDIO_ShowDebugInfoLog";
    const string EDITOR_PREFS_KEY_SHOW_VOLUME_UPDATE_LOG = "AUDIO_ShowVolumeUpdateLog";

    // Cached data
    bool _showSoundLog;
    /// <summary>
    /// All false by default, so logging stays silent unless a setter enables it.
    /// </summary>
    bool _showDebugInfoLog;
    bool _showVolumeUpdateLog;

    #region Getter/Setter Methods	
    /// <summary>
    /// Access to show sound log.
    /// </summary>
    public bool ShowSoundLog
    {
        get { return _showSoundLog; }
        set { _showSoundLog = value; }
    }

    /// <summary>
    /// Access to show debug info log.
    /// </summary>
    public bool ShowDebugInfoLog
    {
        get { return _showDebugInfoLog; }
        set { _showDebugInfoLog = value; }
    }

    /// <summary>
    /// Access to show volume updater.
    /// </summary>
    public bool ShowVolumeUpdateLog
    {
        get { return _showVolumeUpdateLog; }
        set { _showVolumeUpdateLog = value; }
    }

    #endregion

    /// <summary>
    /// Perform any initialization time operations here.
    /// </summary>
    public void Init()
    {
    }
}

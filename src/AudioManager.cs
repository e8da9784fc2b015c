using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A class to manage all audio functionality.
/// </summary>
public class AudioManager : PersistentSingleton< AudioManager >
{
	// Manager classes
	AudioPreferences _preferences;
	AudioGameStateManager _audioGameStateMgr;
	AudioCommands _commands;
	AudioVolumeFade _volumeFade;
    
	float _musSettingVolume;
	float _sfxSettingVolume;

	GameObject _audioPrefab;
	GameObject _audioGo;
	bool _isInitialized;
	QuestStageAudioDataModel _currentQuestStageData;
	
	/// <summary>
	/// Access the audio manager manager preferences component.
	/// </summary>
	public static AudioPreferences Preferences { get { return AudioManager.Instance._preferences; } }
	
	/// <summary>
	/// Access the audio manager game state manager component.
	/// </summary>
	public static AudioGameStateManager AudioGameStateMgr { get { return AudioManager.Instance._audioGameStateMgr; } }
	
	/// <summary>
	/// Access the audio manager commands component.
	/// </summary>
	public static AudioCommands Commands { get { return AudioManager.Instance._commands; } }	
	
	/// <summary>
	/// Access the audio manager volume fade component.
	/// </summary>
	public static AudioVolumeFade VolumeFade { get { return AudioManager.Instance._volumeFade; } }	
	
	/// <summary>
	/// Either 1 or 0; only the MusicOn setter assigns it.
	/// </summary>
	public static float MusSettingVolume
	{ 
		get
		{
			return PersistentSingleton< AudioManager >.Instance._musSettingVolume;
		}
	}
	
	public static float SfxSettingVolume
	{
		
		get
		{
			return PersistentSingleton< AudioManager >.Instance._sfxSettingVolume;
		}
	}
	
	/// <summary>
	/// Maps the on/off setting to full volume or silence; no values in between are set here.
	/// </summary>
	public bool MusicOn
	{ 
		set
		{
			if( value == true)
			{
				_musSettingVolume = 1f;
			}
			else
			{
				_musSettingVolume = 0f;
			}
		}
	}
	
	public bool SfxOn
	{ 
		set
		{
			if( value == true)
			{
				_sfxSettingVolume = 1f;
			}
			else
			{
				_sfxSettingVolume = 0f;
			}
		}
	}
	
	
	// Implement PersistentSingleton
	public override void Awake()
	{
		base.Awake();	
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// This method is called when loaded from a scene (e.g. scene transition)
	void OnEnable()
	{
	}
	
	// This method is called when unloaded from a scene (e.g. scene transition)
	void OnDisable()
	{
	}		
	
	void OnDestroy()
	{
	}		
		
	/// <summary>
	/// Perform any initialization time operations here.
	/// </summary>
	public void Init()
	{
		// Order matters: the state manager's Init logs through Instance.LogDebugInfo, which reads
		// _preferences, so preferences must exist first.
		_preferences = new AudioPreferences();
		_preferences.Init();

		_audioGameStateMgr = new AudioGameStateManager();
        _audioGameStateMgr.Init();

		_commands = new AudioCommands();
		_commands.Init();
		
		_volumeFade = new AudioVolumeFade();
		_volumeFade.Init();

		//Load the startup prefab to attach audio events
		StartCoroutine( LoadStartupPrefabs() );
		
        InitQuestAudioData();
        
        MusicOn = SoundHelper.isMusicOn;
        SfxOn = SoundHelper.isSFXOn;
	}
    
    private IEnumerator LoadStartupPrefabs()
    {
        // An Audio object already in the scene is reused instead of instantiating a second one.
        _audioGo = GameObject.Find("Audio");
        if (_audioGo != null)
            yield return 0;

        if (_audioPrefab == null)
        {
            _audioPrefab = Resources.Load("Prefabs/Audio/Audio", typeof(GameObject)) as GameObject;
        }

        // Reaching the warning branch also covers a failed Resources.Load, not only an already
        // present object.
        if (_audioGo == null && _audioPrefab != null)
        {
            _audioGo = Instantiate(_audioPrefab) as GameObject;
            if (_audioGo != null)
                DontDestroyOnLoad(_audioGo);
        }
        else
        {
            Debug.LogWarning("Audio game object already loaded!");
        }

        yield return 0;

        if (_audioGo != null)
        {
            // Loading music starts before the banks below load, so the event has to live in the
            // base Audio object.
            _commands.PlayBG("MUS/Loading");

            // Load all game prefabs...
            GlobalAudioData globalAudioData = GlobalAudioData.Instance;

            foreach (string prefabName in globalAudioData.startupPrefabs)
            {
                LoadAudioPrefab(prefabName);
            }

            foreach (string prefabName in globalAudioData.homePrefabs)
            {
                LoadAudioPrefab(prefabName);
            }

            foreach (string prefabName in globalAudioData.questPrefabs)
            {
                LoadAudioPrefab(prefabName);
            }

            foreach (string prefabName in globalAudioData.battlePrefabs)
            {
                LoadAudioPrefab(prefabName);
            }

            // Can't call fabric components if they haven't been initialized...
            if (Fabric.FabricManager.Instance == null)
            {
                yield break;
            }
        }
    }

    /// <summary>
    /// Get the prefab load display hierarchy position for the specified prefab.
    /// The returned string is eaither Audio_UI, Audio_SFX, Audio_MUS or Audio_AMB.
    /// That will display at the top of the component list.
    /// </summary>
    /// <param name="prefabName">Name of prefab to find position for</param>
    /// <returns>Prefab position string</returns>
    string GetHierarchyLoadPosition(string prefabName)
    {
        // Checks run in this order, so a name holding both tags, such as one with AMB_ and UI_,
        // files under Audio_AMB. Names with no tag fall back to Audio_SFX.
        if (prefabName.Contains("AMB_"))
        {
            return "Audio_AMB";
        }
        else if (prefabName.Contains("MUS_"))
        {
            return "Audio_MUS";
        }
        else if (prefabName.Contains("UI_"))
        {
            return "Audio_UI";
        }

        return "Audio_SFX";
    }
    
	/// <summary>
	/// Load specified audio prefab (if not already loaded).
    /// Load position is used to control settings data and sound compressor for each category of prefab.
	/// </summary>
	/// <param name="prefabName">Name of prefab to load</param>
	private void LoadAudioPrefab(string prefabName)
	{
        // A lookup by name skips objects that are already in the scene, so the same bank is never
        // instantiated twice.
        GameObject prefabGo = GameObject.Find(prefabName);
        if (prefabGo != null)
        {
            LogDebugInfo(string.Format("Prefab {0} already loaded", prefabName));
            return;
        }

		// If the game object has not already been created then load it from asset
        string resourceName = "Prefabs/Audio/" + prefabName;
		GameObject prefab = Resources.Load(resourceName, typeof(GameObject)) as GameObject;

		if (prefab != null)
		{
			prefabGo = Instantiate(prefab) as GameObject;
			if (prefabGo != null)
			{
				DontDestroyOnLoad(prefabGo);
			}
			else
			{
                Debug.LogError("Could not instantiate " + prefabName);
				Resources.UnloadAsset(prefab);
			}
		}
		else
		{
			Debug.LogError("Could not load prefab " + resourceName);
		}
			
		if (prefabGo != null)
		{
            string hierarchyDisplayPosition = GetHierarchyLoadPosition(prefabName);
            // Fabric must already be initialized; this call has no null check on
            // FabricManager.Instance.
            Fabric.FabricManager.Instance.LoadAsset(prefabGo, hierarchyDisplayPosition);
            LogDebugInfo(string.Format("Audio prefab {0} loaded at {1}", prefabName, hierarchyDisplayPosition));

            // Add all events with the same group id to the global event dictionary..
            AudioComponentInfo.AddEventsInGroup(hierarchyDisplayPosition + "_" + prefabName);
		}
	}

    private void UnloadAudioPrefab(string prefabName)
    {
        string hierarchyDisplayPosition = GetHierarchyLoadPosition(prefabName);
        string groupId = string.Format("{0}_{1}", hierarchyDisplayPosition, prefabName);
        AudioComponentInfo.RemoveEventsInGroup(groupId);

        // don't destroy objects as it causes accumulation of played voices, leading to 
        // random nulls and difficult to find crashes in the AMB
        Fabric.FabricManager.Instance.UnloadAsset(groupId, false);
    }

	// Update is called once per frame
	void Update ()
	{
		if( _volumeFade != null )
		{
			_volumeFade.Update();
		}
	}
	
	/// <summary>
	/// Play arena battle victory
	/// </summary>
	/// 
	public void OnPlayerBattleVictory()
	{
		LogDebugInfo("Arena battle victory");
		
		_commands.ExecuteAudioCommands( GameStateAudioTriggerData.Instance._arenaBattleVictoryAudioCommands ); 
	}
	
	
	/// <summary>
	/// Play Arena banttle defeat
	/// </summary>
	public void OnPlayerBattleDefeat()
	{
		LogDebugInfo("Arena battle defeat");
		
		_commands.ExecuteAudioCommands( GameStateAudioTriggerData.Instance._arenaBattleDefeatAudioCommands );
	}
	
	/// <summary>
	/// Play Quest battle victory
	/// </summary>
	public void OnBossBattleVictory()
	{
		LogDebugInfo("Quest battle victory");
		
		_commands.ExecuteAudioCommands( GameStateAudioTriggerData.Instance._questBattleVictoryAudioCommands );
	}
	
	
	/// <summary>
	/// Play Quest battle defeat
	/// </summary>
	public void OnBossBattleDefeat()
	{
		LogDebugInfo("Quest battle defeat");
		
		_commands.ExecuteAudioCommands( GameStateAudioTriggerData.Instance._questBattleDefeatAudioCommands );
	}
    	
    /// <summary>
    /// Keyed by internalStageName; the first entry wins for a duplicate name and later ones are
    /// skipped.
    /// </summary>
    Dictionary<string, QuestStageAudioDataModel> questStageAudioDataDict = new Dictionary<string, QuestStageAudioDataModel>();

    void InitQuestAudioData()
    {
        QuestAudioData questAudioData = QuestAudioData.Instance;

        if (questAudioData != null)
        {
            foreach (var questStageData in questAudioData.questStageAudioData)
            {
                if (!questStageAudioDataDict.ContainsKey(questStageData.internalStageName))
                {
                    questStageAudioDataDict.Add(questStageData.internalStageName, questStageData);
                }
            }
        }
    }

	public QuestStageAudioDataModel CurrentQuestStageData
    { 
        get
        {
            return _currentQuestStageData;
        }
    }

    public string CurrentQuestStageInternalName
    {
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                Debug.LogError("Quest stage internal name is invalid");
                return;
            }

			// Save current stage name for comparison do we have to restart bg music
        	string currentStageBgMusic = "";

			if( _currentQuestStageData != null )
			{
				currentStageBgMusic = _currentQuestStageData.musicEvent;
			}

			// Lookup stage data
            if ( !questStageAudioDataDict.TryGetValue(value, out _currentQuestStageData) )
            {
                Debug.LogError(string.Format("No dictionary entry for quest stage {0}", value));
                return;
            }

			LogDebugInfo(string.Format("Set quest stage data for {0}", value));

            // Music restarts only when the stage music was the one playing, so music from other
            // screens is not overridden.
            if ( !string.IsNullOrEmpty(currentStageBgMusic) && currentStageBgMusic.CompareTo(_commands.CurrentBgEventName) == 0)
            {
                _commands.PlayQuestStageMusic();
            }
        }
    }

	string currentAmbPrefab = string.Empty;

	/// <summary>
	/// Load the current quest stage ambience and start playing it
	/// </summary>
    public void LoadAndPlayQuestStageAmbience()
    {
        if (_currentQuestStageData != null)
        {
            string ambiencePrefab = _currentQuestStageData.ambiencePrefab;
            string ambienceEvent = _currentQuestStageData.ambienceEvent;

            if (string.IsNullOrEmpty(ambiencePrefab))
            {
                Debug.LogError(string.Format("Ambience prefab not set for quest stage {0}", _currentQuestStageData.stageName));
                return;
            }

            if (string.IsNullOrEmpty(ambienceEvent))
            {
                Debug.LogError(string.Format("Ambience event not set for quest stage {0}", _currentQuestStageData.stageName));
                return;
            }

            // The same prefab is not reloaded when only the ambience event changes; the event is
            // just posted again.
            if (ambiencePrefab.CompareTo(currentAmbPrefab) != 0)
            {
                PrivetorLab.Core.Coroutines.Run(LoadPrefabAndPlayAMBCoroutine(ambiencePrefab, ambienceEvent));
            }
            else
            {
                _commands.PlayAMB(ambienceEvent);
            }
        }
    }
    
	/// <summary>
	/// Load the quest stage ambience and then start playing AMB on the ambience audio channel
	/// </summary>
	/// <returns>The prefab and play a natural sounding delay seconds delay after load is executed.</returns>
	/// <param name="prefabName">The prefab to load</param>
	/// <param name="eventName">The audio event to post (start playback)</param>
    private IEnumerator LoadPrefabAndPlayAMBCoroutine(string prefabName, string eventName)
	{
		// Unload old AMB prefab
		if( ! string.IsNullOrEmpty(currentAmbPrefab) )
		{
			// Unloading runs as a separate delayed coroutine so the old ambience overlaps the new
			// one instead of cutting off.
			PrivetorLab.Core.Coroutines.Run(UnloadAudioPrefabCoroutine(currentAmbPrefab));
		}
		
		LogDebugInfo(string.Format("Loading audio prefab {0}", prefabName ));
        LoadAudioPrefab(prefabName);
        
        // Store current ambience prefab name
        currentAmbPrefab = prefabName;
        
        // Start AMB audio after a known prefab load delay
        yield return new WaitForSeconds(0.01f);
        
		LogDebugInfo(string.Format("Playing ambience audio event {0}", eventName ));
        _commands.PlayAMB(eventName);
    }

	/// <summary>
	/// Unload audio prefab coroutine 
	/// Used to wait for short period before unloading old AMB prefab (after start of new AMB) to avoid sudden hard cut off.
	/// This should not have any deleterious effect since we do unload and load in the same frame (quickly remove and replace).
	/// </summary>
	/// <param name="prefabName">The prefab to unload</param>
    private IEnumerator UnloadAudioPrefabCoroutine(string prefabName)
    {
    	// Give a little time for new AMB to start playing (wth overlap) before unloading old AMB prefab

		// 2 seconds is required in case we have a longer / longest vocal sample to play out
        yield return new WaitForSeconds(2.0f);

        LogDebugInfo(string.Format("UnLoading audio prefab {0}", prefabName ));
        UnloadAudioPrefab(prefabName);
    }

    public void PlayQuestAdvanceSfx()
    {
        if (_currentQuestStageData != null)
        {
            if (!string.IsNullOrEmpty(_currentQuestStageData.footstepEvent))
            {
                // footstepEvent is already namespaced with 'SFX/Quest/Advance/'
                SoundHelper.PlaySFX(_currentQuestStageData.footstepEvent,1);
            }
            else
            {
                // When a stage has no footstep event, the dirt footstep plays and a warning is
                // logged.
                SoundHelper.PlaySFX("SFX/Quest/Advance/Dirt",1);

                Debug.LogWarning(string.Format("Quest footstep event not set for quest stage {0}", _currentQuestStageData.stageName));
            }
        }
    }

    // Log a sound related message
    public void LogSound(string message)
    {
        // Ignore logging if sound logging is not enabled
        if (Versions.isDevelop && _preferences.ShowSoundLog)
        {
            Debug.Log(string.Format("AUDIO: {0:F2}  {1}", AudioSettings.dspTime, message));
        }
    }

    // Log a debug info message
    public void LogDebugInfo(string message)
    {
        // Ignore logging if debug info logging is not enabled
        if (Versions.isDevelop && _preferences.ShowDebugInfoLog)
        {
            Debug.Log(string.Format("AUDIO: {0:F2}  {1}", AudioSettings.dspTime, message));
        }
    }

    // Log a debug volume update message
    public void LogVolumeUpdate(string message)
    {
        // Ignore logging if debug info logging is not enabled
        if (Versions.isDevelop && _preferences.ShowVolumeUpdateLog)
        {
            Debug.Log(string.Format("AUDIO: {0:F2}  {1}", AudioSettings.dspTime, message));
        }
    }
		 
	/// <summary>
	/// Post a Fabric audio event that starts a sound playing.
	/// </summary>
	/// <param name='eventName'>Fabric event name.</param>
    public bool FabricPlaySound(string eventName)
    {
        bool result = false;

        // Returns false without posting when Fabric is not running or the event name is null or
        // empty.
        if (Fabric.EventManager.Instance != null && !string.IsNullOrEmpty(eventName))
        {
            result = Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.PlaySound);

            LogSound(string.Format("Play Sound: {0}", eventName));
        }
        
        return result;
    }

	/// <summary>
	/// Post a Fabric audio event that stops a sound playing.
	/// </summary>
	/// <param name='eventName'>Fabric event name.</param>
    public bool FabricStopSound(string eventName)
    {
        bool result = false;

        if (Fabric.EventManager.Instance != null && !string.IsNullOrEmpty(eventName))
        {
            result = Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.StopSound);

            LogSound(string.Format("Stop Sound: {0}", eventName));
        }
        
        return result;
    }
}

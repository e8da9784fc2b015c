/*
 * Carries out lists of audio commands. Each command type is dispatched to a method that plays,
 * stops, pauses, resumes, saves, ducks or delays music, ambience or other sound events through the
 * AudioManager singleton. Five string fields track the current, paused and saved music names and
 * the current and saved ambience names, with string.Empty meaning none. Methods read and update
 * these so that, for example, playing the same music event twice does not restart it. Fades, ducks
 * and delays start as coroutines through Coroutines.Run, and the name fields are updated at once
 * rather than when those coroutines finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrivetorLab.Core;

/// <summary>
/// The name fields belong to the instance, while every sound call goes to the single AudioManager
/// instance.
/// </summary>
public class AudioCommands
{
    /// <summary>
    /// Current music event, empty when none. PlayBG sets it, and StopBG and PauseBG clear it.
    /// </summary>
    private string bgEventName = string.Empty;
    /// <summary>
    /// Music event paused by PauseBG; ResumeBG clears it.
    /// </summary>
    private string pausedBgEventName = string.Empty;
    /// <summary>
    /// Music name captured by SaveCurrentBG for PlaySavedBG.
    /// </summary>
    private string bgEventNameSaved = string.Empty;
    /// <summary>
    /// Current ambience event, set by PlayAMB and cleared by StopAMB.
    /// </summary>
    private string ambEventName = string.Empty;
    /// <summary>
    /// Ambience name captured by SaveCurrentAMB for PlaySavedAMB.
    /// </summary>
    private string ambEventNameSaved = string.Empty;

    /// <summary>
    /// Names are added by PauseSound and removed by ResumeSound, so the set also blocks a second
    /// pause of the same event.
    /// </summary>
    private HashSet<string>	_pausedEventNames = new HashSet<string>();	// world audio events (ambience and sfx) that have been paused


    /// <summary>
    /// Read-only view of the current music name. It is empty while music is stopped or paused.
    /// </summary>
    public string CurrentBgEventName
    {
        get { return bgEventName; }
    }

    public void Init()
    {

    }

    /// <summary>
    /// Runs the commands one after another in list order, so each command sees the name fields left
    /// by the ones before it. For example, SaveCurrentMusic followed by PlayMusic saves the old
    /// name before it is replaced.
    /// </summary>
    public void ExecuteAudioCommands(List<AudioCommandModel> commands)
    {
        foreach (AudioCommandModel cmd in commands)
        {
            // Logs every command before it runs. It logs param1's string even for commands whose
            // first argument is a float, or that take no argument.
            PersistentSingleton<AudioManager>.Instance.LogDebugInfo("EXECUTE AUDIO COMMAND: " + cmd._commandType.ToString() + " " + cmd._param1ValueStr);

            // Each case passes the parameter fields that the matching AudioCommandInfo row
            // declares; for example, DuckMusic passes param1 as the duck amount and param2 as the
            // fade time. A type with no case reaches default and is skipped silently.
            switch (cmd._commandType)
            {
                case AudioCommandModel.eAudioCommandType.PlayMusic:
                    {
                        PlayBG(cmd._param1ValueStr);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.StopMusic:
                    {
                        StopBG();
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PauseMusic:
                    {
                        PauseBG(cmd._param1ValueStr, cmd._param2ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.ResumeMusic:
                    {
                        ResumeBG(cmd._param1ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.SaveCurrentMusic:
                    {
                        SaveCurrentBG();
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PlaySavedMusic:
                    {
                        PlaySavedBG();
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.DuckMusic:
                    {
                        DuckBG(cmd._param1ValueFloat, cmd._param2ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.UnDuckMusic:
                    {
                        UnDuckBG(cmd._param1ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PlayAmbience:
                    {
                        PlayAMB(cmd._param1ValueStr);
                        break;
                    }
                case AudioCommandModel.eAudioCommandType.StopAmbience:
                    {
                        StopAMB();
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.SaveCurrentAmbience:
                    {
                        SaveCurrentAMB();
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PlaySavedAmbience:
                    {
                        PlaySavedAMB();
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.DuckAmbience:
                    {
                        DuckAMB(cmd._param1ValueFloat, cmd._param2ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.UnDuckAmbience:
                    {
                        UnDuckAMB(cmd._param1ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PlaySfx:
                    {
                        SoundHelper.PlaySFX(cmd._param1ValueStr, 1);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.StopSfx:
                    {
                        SoundHelper.StopSFX(cmd._param1ValueStr);
                        break;
                    }
                
                case AudioCommandModel.eAudioCommandType.PlayOrResumeMusic:
                    {
                        PlayOrResumeBG(cmd._param1ValueStr, cmd._param2ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PlayQuestStageMusic:
                    {
                        PlayQuestStageMusic();
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PauseSound:
                    {
                        PauseSound(cmd._param1ValueStr, cmd._param2ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.ResumeSound:
                    {
                        ResumeSound(cmd._param1ValueStr, cmd._param2ValueFloat);
                        break;
                    }

                case AudioCommandModel.eAudioCommandType.PlaySfxDelayed:
                    {
                        PlaySfxDelayed(cmd._param1ValueStr, cmd._param2ValueFloat, cmd._param3ValueFloat);
                        break;
                    }

                default:
                    break;
            }
        }
    }

    #region Background music
    /// <summary>
    /// Makes name the current music and returns true only if FabricPlaySound was called and
    /// returned true. With nothing current it just plays; with a different current event it stops
    /// that one first. With the same name it makes no call and returns false, so repeating
    /// PlayMusic "A" while "A" plays does not restart it. bgEventName is set to name in every case,
    /// even when the play call fails.
    /// </summary>
    public bool PlayBG(string name)
    {
        bool play = false;
        if (string.IsNullOrEmpty(bgEventName))
        {
            play = PersistentSingleton<AudioManager>.Instance.FabricPlaySound(name);
        }
        else if (bgEventName.CompareTo(name) != 0)
        {
            PersistentSingleton<AudioManager>.Instance.FabricStopSound(bgEventName);
            play = PersistentSingleton<AudioManager>.Instance.FabricPlaySound(name);
        }

        bgEventName = name;
        return play;
    }

    void PlayLastBG()
    {
        if (!string.IsNullOrEmpty(bgEventName))
        {
            PlayBG(bgEventName);
        }
    }

    /// <summary>
    /// Records only the name, which is empty if no music is current; PlaySavedBG then does nothing.
    /// </summary>
    void SaveCurrentBG()
    {
        bgEventNameSaved = bgEventName;
    }

    /// <summary>
    /// Replays the saved name through PlayBG, so nothing restarts if that event is already current.
    /// </summary>
    void PlaySavedBG()
    {
        if (!string.IsNullOrEmpty(bgEventNameSaved))
        {
            PlayBG(bgEventNameSaved);
        }
    }

    /// <summary>
    /// Same as PlaySavedBG, but after delay seconds, through a coroutine.
    /// </summary>
    void PlaySavedBG(float delay)
    {
        Coroutines.Run(DelayPlaySavedBGCoroutine(delay));
    }

    /// <summary>
    /// bgEventNameSaved is checked before the wait and read again after it, so a SaveCurrentBG
    /// during the wait changes which event plays.
    /// </summary>
    IEnumerator DelayPlaySavedBGCoroutine(float delay)
    {
        if (!string.IsNullOrEmpty(bgEventNameSaved))
        {
            yield return new WaitForSeconds(delay);
            PlayBG(bgEventNameSaved);
        }
    }
	
	/// <summary>
	/// Clearing the name makes the next PlayBG start its event without stopping anything first.
	/// </summary>
	public void StopBG()
	{
		if(!string.IsNullOrEmpty(bgEventName))
		{
			PersistentSingleton<AudioManager>.Instance.FabricStopSound(bgEventName);
			bgEventName = string.Empty;

            // Don't need to stop the paused event as it will play again on resume
            // and the saved event can be stopped after it resumes
		}
	}
	
	/// <summary>
	/// Acts only when musicEventName is the current music; any other name is ignored. The fade-out
	/// runs as a coroutine, but the name moves to pausedBgEventName at once. ResumeBG therefore
	/// sees the pause immediately, and a PlayBG during the fade starts the new event without
	/// stopping the fading one.
	/// </summary>
	void PauseBG(string musicEventName, float fadeOutTime)
	{
		if(!string.IsNullOrEmpty(bgEventName) && bgEventName.CompareTo(musicEventName) == 0)
		{
			Coroutines.Run(AudioManager.VolumeFade.FadeOutAndPauseEventCoroutine(bgEventName, fadeOutTime));
			pausedBgEventName = bgEventName;
			bgEventName = string.Empty;
		}
	}
	
	/// <summary>
	/// Resumes whatever PauseBG last stored, and stops any different music that became current in
	/// the meantime. For example, with "A" paused and "B" playing, "B" is stopped, "A" fades in
	/// over fadeInTime and becomes current, and the paused name is cleared.
	/// </summary>
	void ResumeBG(float fadeInTime)
	{
        if (!string.IsNullOrEmpty(pausedBgEventName))
		{
            if (bgEventName.CompareTo(pausedBgEventName) != 0)
                PersistentSingleton<AudioManager>.Instance.FabricStopSound(bgEventName);

			Coroutines.Run(AudioManager.VolumeFade.ResumeAndFadeInEventCoroutine(pausedBgEventName, fadeInTime));
            bgEventName = pausedBgEventName;
            pausedBgEventName = string.Empty;
		}
	}
	
	/// <summary>
	/// Resumes only when the requested name equals the paused one. Otherwise PlayBG starts the
	/// requested event and the paused name is kept, so a later ResumeBG can still bring it back.
	/// </summary>
	void PlayOrResumeBG(string musicEventName, float fadeInTime)
	{
        if (pausedBgEventName.CompareTo(musicEventName) == 0)
		{
            ResumeBG(fadeInTime);
		}
		else
		{
            PlayBG(musicEventName);
		}
	}

    /// <summary>
    /// The set check stops a second pause of the same event from starting another fade-out. The
    /// name is recorded as soon as the fade starts.
    /// </summary>
    void PauseSound(string eventName, float fadeOutTime)
    {
        if (!_pausedEventNames.Contains(eventName))
        {
            Coroutines.Run(AudioManager.VolumeFade.FadeOutAndPauseEventCoroutine(eventName, fadeOutTime));
            _pausedEventNames.Add(eventName);
        }
    }

    /// <summary>
    /// Only events paused through PauseSound are resumed, and unknown names are ignored. Removing
    /// the name lets the event be paused again later.
    /// </summary>
    void ResumeSound(string eventName, float fadeInTime)
    {
        if (_pausedEventNames.Contains(eventName))
        {
            Coroutines.Run(AudioManager.VolumeFade.ResumeAndFadeInEventCoroutine(eventName, fadeInTime));
            _pausedEventNames.Remove(eventName);
        }
    }

    /// <summary>
    /// Starts a fade only when the music duck volume is not exactly equal to duckAmount. For
    /// example, at 0.5, DuckBG(0.5, 2) does nothing, while DuckBG(0.3, 2) fades toward 0.3 with
    /// fade time 2.
    /// </summary>
    void DuckBG(float duckAmount, float fadeTime)
    {
        if (AudioManager.VolumeFade.MusDuckingVolume != duckAmount)
        {
            Coroutines.Run(AudioManager.VolumeFade.DuckMusicVolumeCoroutine(duckAmount, fadeTime));
        }
    }

    /// <summary>
    /// Un-ducking is a duck back to 1.0, the top of the ducking range in AudioCommandInfo. It is
    /// skipped when the volume is already exactly 1.0.
    /// </summary>
    void UnDuckBG(float fadeTime)
    {
        if (AudioManager.VolumeFade.MusDuckingVolume != 1.0f)
        {
            Coroutines.Run(AudioManager.VolumeFade.DuckMusicVolumeCoroutine(1.0f, fadeTime));
        }
    }
	#endregion

    #region Ambience
    /// <summary>
    /// Ambience counterpart of DuckBG, checked against the ambience duck volume.
    /// </summary>
    void DuckAMB(float duckAmount, float fadeTime)
    {
        if (AudioManager.VolumeFade.AmbDuckingVolume != duckAmount)
        {
            Coroutines.Run(AudioManager.VolumeFade.DuckAmbienceVolumeCoroutine(duckAmount, fadeTime));
        }
    }

    /// <summary>
    /// Ambience counterpart of UnDuckBG, restoring 1.0.
    /// </summary>
    void UnDuckAMB(float fadeTime)
    {
        if (AudioManager.VolumeFade.AmbDuckingVolume != 1.0f)
        {
            Coroutines.Run(AudioManager.VolumeFade.DuckAmbienceVolumeCoroutine(1.0f, fadeTime));
        }
    }

    /// <summary>
    /// Follows the same rules as PlayBG for ambience. It plays when nothing is current, stops and
    /// replaces a different event, makes no call for the same name, and always records name as
    /// current.
    /// </summary>
    public bool PlayAMB(string name)
    {
        bool play = false;
        if (string.IsNullOrEmpty(ambEventName))
        {
            play = PersistentSingleton<AudioManager>.Instance.FabricPlaySound(name);
        }
        else if (ambEventName != name)
        {
            PersistentSingleton<AudioManager>.Instance.FabricStopSound(ambEventName);
            play = PersistentSingleton<AudioManager>.Instance.FabricPlaySound(name);
        }

        ambEventName = name;
        return play;
    }
	
	/// <summary>
	/// The name is cleared after stopping, so the next PlayAMB starts without stopping anything.
	/// </summary>
	void StopAMB()
	{
		if (!string.IsNullOrEmpty(ambEventName))
		{
			PersistentSingleton<AudioManager>.Instance.FabricStopSound(ambEventName);
			ambEventName = string.Empty;
		}
	}

    /// <summary>
    /// Records only the name, which can be empty; PlaySavedAMB then does nothing.
    /// </summary>
    void SaveCurrentAMB()
    {
        ambEventNameSaved = ambEventName;
    }

    /// <summary>
    /// Replays the saved ambience through PlayAMB, so nothing restarts if it is already current.
    /// </summary>
    void PlaySavedAMB()
    {
        if (!string.IsNullOrEmpty(ambEventNameSaved))
        {
            PlayAMB(ambEventNameSaved);
        }
    }
    #endregion

    /// <summary>
    /// Plays the music event of the AudioManager's current quest stage through PlayBG. With no
    /// stage data it does nothing. With an empty musicEvent it falls back to a fixed event name and
    /// logs a warning naming the stage.
    /// </summary>
    public void PlayQuestStageMusic()
    {
        if (PersistentSingleton<AudioManager>.Instance.CurrentQuestStageData != null)
        {
            if (!string.IsNullOrEmpty(PersistentSingleton<AudioManager>.Instance.CurrentQuestStageData.musicEvent))
            {
                PlayBG(PersistentSingleton<AudioManager>.Instance.CurrentQuestStageData.musicEvent);
            }
            else
            {
                PlayBG("MUS/Quest");
                Debug.LogWarning("Quest music event not set for quest stage " + PersistentSingleton<AudioManager>.Instance.CurrentQuestStageData.stageName);
            }
        }
    }

    /// <summary>
    /// Picks a delay with UnityEngine.Random.Range between minDelay and maxDelay, or uses minDelay
    /// when the two are equal. A delay of exactly 0 plays at once; any other delay waits in a
    /// coroutine. For example, 2 and 5 give a delay somewhere from 2 to 5 seconds, while 0 and 0
    /// play immediately.
    /// </summary>
    void PlaySfxDelayed(string eventName, float minDelay, float maxDelay)
    {
        float delayAmount;
        if (minDelay != maxDelay)
        {
            delayAmount = UnityEngine.Random.Range(minDelay, maxDelay);
        }
        else
        {
            delayAmount = minDelay;
        }

        if (delayAmount == 0.0f)
        {
            PersistentSingleton<AudioManager>.Instance.FabricPlaySound(eventName);
        }
        else
        {
            PersistentSingleton<AudioManager>.Instance.LogDebugInfo("PlaySfxDelayed " + eventName + " minDelay=" + minDelay + " maxDelay=" + maxDelay + " delayAmount=" + delayAmount);
            Coroutines.Run(DelayAndPlaySFX(eventName, delayAmount));
        }
    }

    /// <summary>
    /// Waits delayAmount seconds of scaled game time, then plays. The event is not recorded in any
    /// name field, so StopBG and StopAMB do not affect it.
    /// </summary>
    IEnumerator DelayAndPlaySFX(string eventName, float delayAmount)
    {
        yield return new WaitForSeconds(delayAmount);
        PersistentSingleton<AudioManager>.Instance.FabricPlaySound(eventName);
    }
}

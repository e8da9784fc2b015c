using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades events' components in and out, ducks music and ambience, and every frame sets each
/// registered component's volume from its initial volume, fade, ducking and the sound settings.
/// </summary>
public class AudioVolumeFade
{
	/// <summary>
	/// 1 is full volume.
	/// </summary>
	public float MusDuckingVolume { get; private set; }
	public float AmbDuckingVolume { get; private set; }

	/// <summary>
	/// The newest fade of each event, and the newest ducking of music and of ambience; an older one
	/// stops where it is, so that a resume during a fade-out also cancels its pause.
	/// </summary>
	Dictionary<string, int> _fadeIds = new Dictionary<string, int>();

	public void Init()
	{
		MusDuckingVolume = 1.0f;
		AmbDuckingVolume = 1.0f;
	}

	public IEnumerator FadeOutAndPauseEventCoroutine(string eventName, float fadeTime)
	{
		int fadeId = NextFade(eventName);
		yield return FadeEvent(eventName, 0.0f, fadeTime, fadeId);
		if (_fadeIds[eventName] == fadeId && Fabric.EventManager.Instance != null)
		{
			Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.PauseSound);
		}
	}

	public IEnumerator ResumeAndFadeInEventCoroutine(string eventName, float fadeTime)
	{
		if (Fabric.EventManager.Instance != null)
		{
			Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.UnpauseSound);
		}
		yield return FadeEvent(eventName, 1.0f, fadeTime, NextFade(eventName));
	}

	public IEnumerator DuckMusicVolumeCoroutine(float duckAmount, float fadeTime)
	{
		return Ramp("MUS ducking", MusDuckingVolume, duckAmount, fadeTime, v => MusDuckingVolume = v);
	}

	public IEnumerator DuckAmbienceVolumeCoroutine(float duckAmount, float fadeTime)
	{
		return Ramp("AMB ducking", AmbDuckingVolume, duckAmount, fadeTime, v => AmbDuckingVolume = v);
	}

	int NextFade(string eventName)
	{
		int fadeId;
		_fadeIds.TryGetValue(eventName, out fadeId);
		return _fadeIds[eventName] = fadeId + 1;
	}

	/// <summary>
	/// Each component's fade volume moves by its _volumeStep (per second of game time) and ends
	/// exactly on the target. Events with no registered components end at once.
	/// </summary>
	IEnumerator FadeEvent(string eventName, float target, float fadeTime, int fadeId)
	{
		List<AudioComponentInfo> infoList;
		if (!AudioComponentInfo.componentInfoByEventNameDict.TryGetValue(eventName, out infoList))
		{
			yield break;
		}

		foreach (AudioComponentInfo info in infoList)
		{
			info._volumeStep = fadeTime > 0.0f ? (target - info._fadeVolume) / fadeTime : 0.0f;
		}

		for (float t = 0.0f; t < fadeTime; t += Time.deltaTime)
		{
			yield return null;
			if (_fadeIds[eventName] != fadeId)
			{
				yield break;
			}
			foreach (AudioComponentInfo info in infoList)
			{
				info._fadeVolume += info._volumeStep * Time.deltaTime;
			}
		}

		foreach (AudioComponentInfo info in infoList)
		{
			info._fadeVolume = target;
			info._volumeStep = 0.0f;
		}
	}

	// Moves a value evenly from 'from' to 'to' over the time, ending exactly on 'to'.
	IEnumerator Ramp(string key, float from, float to, float fadeTime, Action<float> apply)
	{
		int fadeId = NextFade(key);
		for (float t = 0.0f; t < fadeTime; t += Time.deltaTime)
		{
			yield return null;
			if (_fadeIds[key] != fadeId)
			{
				yield break;
			}
			apply(from + (to - from) * Mathf.Clamp01((t + Time.deltaTime) / fadeTime));
		}
		apply(to);
	}

	public void Update()
	{
		foreach (KeyValuePair<string, List<AudioComponentInfo>> entry in AudioComponentInfo.componentInfoByEventNameDict)
		{
			bool isMusic = entry.Key.StartsWith("MUS/");
			float ducking = isMusic ? MusDuckingVolume : (entry.Key.StartsWith("AMB/") ? AmbDuckingVolume : 1.0f);
			float setting = isMusic ? AudioManager.MusSettingVolume : AudioManager.SfxSettingVolume;

			foreach (AudioComponentInfo info in entry.Value)
			{
				float volume = info._initialVolume * info._fadeVolume * ducking * setting;
				if (info._comp.Volume != volume)
				{
					info._comp.Volume = volume;
					AudioManager.Instance.LogVolumeUpdate(string.Format("Volume of {0} set to {1:F2}", entry.Key, volume));
				}
			}
		}
	}
}

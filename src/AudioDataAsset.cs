using UnityEngine;

/// <summary>
/// An audio data asset loaded once from Resources/Audio/, named after its class.
/// </summary>
public class AudioDataAsset< T > : ScriptableObject where T : ScriptableObject
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Resources.Load("Audio/" + typeof(T).Name, typeof(T)) as T;
			}
			return _instance;
		}
	}
}

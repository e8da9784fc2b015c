using UnityEngine;

/// <summary>
/// One live instance of T that outlives scene loads; asking for it makes one when there is none.
/// </summary>
public class PersistentSingleton< T > : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				_instance = go.AddComponent< T >();
			}
			return _instance;
		}
	}

	// The first instance is kept; any later one is destroyed.
	public virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
			DontDestroyOnLoad(gameObject);
		}
		else if (_instance != this)
		{
			Destroy(gameObject);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Measures the frame rate and runs timeouts; made on first use and kept for the whole game.
/// </summary>
public class FPSDisplay : PersistentSingleton< FPSDisplay >
{
	public delegate void TimeoutDelegate();

	float fps;
	List<KeyValuePair<float, TimeoutDelegate>> timeouts = new List<KeyValuePair<float, TimeoutDelegate>>();

	public static float currentFps
	{
		get { return Instance.fps; }
	}

	/// <summary>
	/// Calls back once delayMs milliseconds of game time have passed.
	/// </summary>
	public static void SetTimeout(int delayMs, TimeoutDelegate callback)
	{
		Instance.timeouts.Add(new KeyValuePair<float, TimeoutDelegate>(delayMs / 1000f, callback));
	}

	public override void Awake()
	{
		base.Awake();
		fps = 1f / Time.deltaTime;
	}

	void Update()
	{
		fps = 1f / Time.deltaTime;
		var due = new List<TimeoutDelegate>();
		for (int i = timeouts.Count - 1; i >= 0; i--)
		{
			float left = timeouts[i].Key - Time.deltaTime;
			if (left <= 0f)
			{
				due.Insert(0, timeouts[i].Value);
				timeouts.RemoveAt(i);
			}
			else
			{
				timeouts[i] = new KeyValuePair<float, TimeoutDelegate>(left, timeouts[i].Value);
			}
		}
		foreach (TimeoutDelegate callback in due)
		{
			callback();
		}
	}
}

using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with the engine's clocks reset.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
	}

	// A component as a scene holds it: inspector fields set before its Awake.
	protected static T Make<T>(Action<T> setup = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T comp = go.AddComponent<T>();
		if (setup != null) setup(comp);
		go.SetActive(true);
		return comp;
	}

	protected static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}
}

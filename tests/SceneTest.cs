using System;
using System.Collections.Generic;
using System.IO;
using PureMVC.Interfaces;
using PureMVC.Patterns;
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
		AudioComponentInfo.componentInfoByEventNameDict.Clear();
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

	// The game as the scene starts it: the scene prefab instantiated and its first frames run.
	protected static MainContainer StartGame()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Main"));
		Engine.Step();
		Engine.Step();
		return MainContainer._instance;
	}

	protected static void Send(string name, object body = null)
	{
		ApplicationFacade.Instance.SendNotification(name, body);
	}

	protected static CardBrowser Browser
	{
		get { return ((CardBrowserMediator)ApplicationFacade.Instance.RetrieveMediator("CardBrowserMediator")).innerView; }
	}

	// The notifications with these names that reach the facade from now on.
	protected static List<INotification> Record(params string[] names)
	{
		var recorder = new Recorder(names);
		ApplicationFacade.Instance.RegisterMediator(recorder);
		return recorder.seen;
	}

	class Recorder : Mediator
	{
		readonly string[] names;
		public readonly List<INotification> seen = new List<INotification>();

		public Recorder(string[] names) : base("Recorder " + string.Join(",", names), null)
		{
			this.names = names;
		}

		public override IList<string> ListNotificationInterests()
		{
			return new List<string>(names);
		}

		public override void HandleNotification(INotification notification)
		{
			seen.Add(notification);
		}
	}

	// What the game logs (and Fabric prints) while it acts.
	protected static string Capture(Action act)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}

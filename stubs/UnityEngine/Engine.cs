// Stand-in for the Unity engine's player loop: the frame driver that only the host side (tests, the
// example) calls, the engine messages sent by reflection, coroutines, Invoke and the text screen
// that takes the renderer's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Pending> calls = new List<Pending>();
		internal static double now;
		internal static int frame;
		public static float deltaTime = 1f / 60f;

		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public double at;
			public float repeat;
		}

		// One frame: Start where due, Update, Invoke, then coroutines.
		public static void Step()
		{
			frame++;
			now += deltaTime;
			List<Behaviour> live = LiveBehaviours();
			foreach (Behaviour b in live)
			{
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (Behaviour b in live)
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "Update");
			}
			foreach (Pending c in calls.ToArray())
			{
				if (c.at > now + 1e-6 || !calls.Contains(c)) continue;
				if (c.repeat > 0) c.at += c.repeat;
				else calls.Remove(c);
				Call(c.target, Find(c.target.GetType(), c.method, 0), new object[0]);
			}
			foreach (Coroutine r in routines.ToArray())
			{
				if (routines.Contains(r) && r.Ready()) r.Advance();
			}
		}

		public static void Run(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / deltaTime); n > 0; n--) Step();
		}

		// Empties the scene and the engine's clocks and caches between runs.
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) Object.Destroy(go);
			roots.Clear();
			routines.Clear();
			calls.Clear();
			now = 0;
			frame = 0;
			deltaTime = 1f / 60f;
			Screen.width = 960;
			Screen.height = 640;
			Resources.UnloadUnusedAssets();
		}

		static List<Behaviour> LiveBehaviours()
		{
			var found = new List<Behaviour>();
			foreach (GameObject root in roots.ToArray())
			{
				foreach (Transform t in root.activeInHierarchy ? root.transform.GetComponentsInChildren<Transform>() : new Transform[0])
				{
					foreach (Component c in t.gameObject.components)
					{
						if (c is Behaviour) found.Add((Behaviour)c);
					}
				}
			}
			return found;
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
		}

		// A component's end: OnDestroy if it woke, its coroutines and invokes dropped.
		internal static void Release(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken) Send(b, "OnDestroy");
			routines.RemoveAll(r => r.owner == c);
			calls.RemoveAll(x => x.target == c);
			c.destroyed = true;
		}

		internal static void Send(Behaviour b, string message)
		{
			MethodInfo m = Find(b.GetType(), message, 0);
			if (m != null) Call(b, m, new object[0]);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// A method of the class or its bases, private ones included, as Unity finds its messages.
		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount) found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static Coroutine Start(MonoBehaviour owner, string name, IEnumerator routine)
		{
			var r = new Coroutine { owner = owner, name = name };
			r.stack.Push(routine);
			routines.Add(r);
			r.Advance();
			return r;
		}

		// The active objects as an indented tree, with what their widgets show.
		public static string Draw()
		{
			var sb = new StringBuilder();
			foreach (GameObject root in roots.ToArray()) Draw(root, 0, sb);
			return sb.ToString();
		}

		static void Draw(GameObject go, int depth, StringBuilder sb)
		{
			if (!go.activeInHierarchy) return;
			sb.Append(' ', depth * 2).Append(go.name);
			foreach (Component c in go.components)
			{
				string shown = c.Describe();
				if (shown != null) sb.Append("  ").Append(shown);
			}
			sb.AppendLine();
			foreach (Transform t in go.transform.children.ToArray()) Draw(t.gameObject, depth + 1, sb);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object wait;
		double until;
		int frame;

		// Runs to the next yield that waits; a nested IEnumerator runs until it ends.
		internal void Advance()
		{
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					break;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				wait = top.Current;
				if (wait is IEnumerator)
				{
					stack.Push((IEnumerator)wait);
					continue;
				}
				frame = Engine.frame;
				if (wait is WaitForSeconds) until = Engine.now + ((WaitForSeconds)wait).seconds;
				return;
			}
			done = true;
			Engine.routines.Remove(this);
		}

		internal bool Ready()
		{
			if (Engine.frame <= frame) return false;
			if (wait is WaitForSeconds) return Engine.now + 1e-6 >= until;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}

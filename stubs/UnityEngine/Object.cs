// Stand-in for the Unity engine (UnityEngine.Object, Component, Behaviour, MonoBehaviour): only the
// members the game's scripts call. Instantiate copies as Unity serializes: public and [SerializeField]
// fields, references inside the copied tree pointed at the copies. The copy keeps the original's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[SerializeField] string mName;
		internal bool destroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return this == (o as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			Component comp = original as Component;
			// Only a GameObject or a Component can be copied here: any other Object, such as a
			// Material or a ScriptableObject, fails this cast and throws InvalidCastException,
			// whereas Unity's Instantiate clones it.
			GameObject source = comp != null ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(source, map, pairs);
			foreach (var pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			copy.EnterScene();
			return comp != null ? map[comp] : copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var copy = new GameObject(source.name, false);
			copy.activeSelf = source.activeSelf;
			foreach (Component c in source.components)
			{
				Component n = c is Transform ? copy.transform : copy.Attach(c.GetType());
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			map[source] = copy;
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, map, pairs).transform.SetParent(copy.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object v = f.GetValue(from);
				if (v is Delegate) continue;
				if (v is Array)
				{
					var a = (Array)v;
					var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
					v = n;
				}
				else if (v is IList && v.GetType().IsGenericType)
				{
					var n = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in (IList)v) n.Add(Remap(e, map));
					v = n;
				}
				f.SetValue(to, Remap(v, map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object mapped;
			return (object)o != null && map.TryGetValue(o, out mapped) ? mapped : v;
		}

		// Public fields and [SerializeField] ones, as Unity serializes them.
		internal static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute), false)) yield return f;
				}
			}
		}

		/// <summary>
		/// A component leaves its GameObject's list at once, so DestroyImmediate and DestroyObject
		/// act exactly like Destroy; Unity puts off Destroy until the current frame's updates are
		/// over. An Object that is neither a GameObject nor a Component, such as a Material, is
		/// left untouched here, where Unity would destroy it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.DestroyTree();
				return;
			}
			Component c = obj as Component;
			if (c != null && !c.destroyed)
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.enabled && c.gameObject.activeInHierarchy) Engine.Send(b, "OnDisable");
				Engine.Release(c);
				c.gameObject.components.Remove(c);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			Destroy(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		// There is one scene that is never unloaded, so every object already survives loads.
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// Self and active children, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			owner.Collect(found);
			return found.ToArray();
		}

		// What the text screen shows for this component; null shows nothing.
		internal virtual string Describe()
		{
			return null;
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool mEnabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (awoken && owner.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Start(this, null, routine);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object[] args = value == null ? new object[0] : new object[] { value };
			return Engine.Start(this, methodName, (IEnumerator)Engine.Find(GetType(), methodName, args.Length).Invoke(this, args));
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(r => r.owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.calls.Add(new Engine.Pending { target = this, method = methodName, at = Engine.now + time, repeat = repeatRate });
		}
	}
}

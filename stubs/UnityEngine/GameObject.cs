// Stand-in for the Unity engine (UnityEngine.GameObject, Transform): a scene of live objects where
// "active" means active in the hierarchy. Transforms have position and scale, no rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		bool live;

		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }
		public bool activeInHierarchy { get { return live; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public GameObject(string name) : this(name, true)
		{
		}

		// Prefab assets and copies under construction are made outside the scene.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)Attach(typeof(Transform));
			if (inScene) EnterScene();
		}

		internal void EnterScene()
		{
			ForTree(go => go.inScene = true);
			if (transform.parent == null) Engine.roots.Add(this);
			Refresh();
		}

		void ForTree(Action<GameObject> act)
		{
			act(this);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.ForTree(act);
		}

		internal Component Attach(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
			}
			Component c = Attach(type);
			Behaviour b = c as Behaviour;
			if (b != null && live) Engine.Wake(b);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		internal Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		internal void Collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T) found.Add((T)c);
			}
			foreach (Transform t in transform.children)
			{
				if (t.gameObject.activeSelf) t.gameObject.Collect(found);
			}
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Refresh();
		}

		// Awake/OnEnable on becoming active in the hierarchy, OnDisable on leaving it.
		internal void Refresh()
		{
			bool now = inScene && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.live);
			if (now == live) return;
			live = now;
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (now && live)
				{
					Engine.Wake(b);
				}
				else if (!now && b.awoken)
				{
					if (b.enabled) Engine.Send(b, "OnDisable");
					Engine.routines.RemoveAll(r => r.owner == b);
				}
			}
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Refresh();
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			activeSelf = false;
			Refresh();
			foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyTree();
			foreach (Component c in components.ToArray())
			{
				Engine.Release(c);
			}
			transform.SetParent(null);
			Engine.roots.Remove(this);
			destroyed = true;
		}

		/// <summary>
		/// A message that no component answers is ignored here, while Unity's default SendMessage
		/// logs an error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.Find(c.GetType(), methodName, 1) ?? Engine.Find(c.GetType(), methodName, 0);
				if (c is MonoBehaviour && m != null) Engine.Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
			}
		}

		// An active object by name, or by a path of names such as "Main/UI Root/Panel".
		public static GameObject Find(string name)
		{
			foreach (GameObject root in Engine.roots.ToArray())
			{
				GameObject found = root.FindPath(name, root.name);
				if (found != null) return found;
			}
			return null;
		}

		GameObject FindPath(string name, string path)
		{
			if (!live) return null;
			if (path == name || path.EndsWith("/" + name)) return this;
			foreach (Transform t in transform.children)
			{
				GameObject found = t.gameObject.FindPath(name, path + "/" + t.gameObject.name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting the parent keeps the local position and scale.
		public Transform parent
		{
			get { return mParent; }
			// Unity's parent setter instead keeps the world position, rotation and scale, and
			// changes the local values.
			set
			{
				SetParent(value);
				gameObject.Refresh();
			}
		}

		// The children, as they are when the loop starts.
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		internal void SetParent(Transform value)
		{
			if (mParent != null) mParent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			mParent = value;
			if (value != null) value.children.Add(this);
			else if (gameObject.inScene && !gameObject.destroyed) Engine.roots.Add(gameObject);
		}

		/// <summary>
		/// Read-only in this stub, while Unity's position can also be set.
		/// </summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
		}

		internal Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			return position + Vector3.Scale(lossyScale, p);
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Vector3 s = lossyScale;
				var inverse = new Vector3(1 / s.x, 1 / s.y, 1 / s.z);
				Vector3 p = position;
				return new Matrix4x4(inverse, new Vector3(-p.x * inverse.x, -p.y * inverse.y, -p.z * inverse.z));
			}
		}
	}
}

// Stand-in for the Fabric audio middleware and the sound device behind it: banks of components that
// answer events under the manager, and one printed line per sound played, stopped, paused or resumed.
using UnityEngine;

namespace Fabric
{
	public enum EventAction
	{
		PlaySound,
		StopSound,
		PauseSound,
		UnpauseSound,
	}

	// A sound; the device prints a line where it would change what is heard.
	public class Component : MonoBehaviour
	{
		public string Name;
		public float Volume = 1f;

		public bool IsPlaying { get; private set; }
		public bool IsPaused { get; private set; }

		internal void Apply(EventAction action, string eventName)
		{
			switch (action)
			{
				case EventAction.PlaySound:
					IsPlaying = true;
					IsPaused = false;
					break;
				case EventAction.StopSound:
					if (!IsPlaying) return;
					IsPlaying = false;
					IsPaused = false;
					break;
				case EventAction.PauseSound:
					if (!IsPlaying || IsPaused) return;
					IsPaused = true;
					break;
				case EventAction.UnpauseSound:
					if (!IsPaused) return;
					IsPaused = false;
					break;
			}
			Debug.Log(string.Format("Fabric: {0} {1} volume {2:F2}", action, eventName, Volume));
		}
	}

	// Makes the Fabric.Component on its object answer the named event.
	public class EventListener : MonoBehaviour
	{
		public string _eventName;
	}

	public class FabricManager : MonoBehaviour
	{
		public static FabricManager Instance { get; private set; }

		void Awake()
		{
			Instance = this;
		}

		// Puts the bank under the group's object and names its root component group_bank; the
		// bank's GameObject keeps its own name.
		public void LoadAsset(GameObject go, string group)
		{
			Transform parent = transform.children.Find(t => t.gameObject.name == group);
			if (parent == null)
			{
				parent = new GameObject(group).transform;
				parent.parent = transform;
			}
			go.transform.parent = parent;
			Component root = go.GetComponent<Component>();
			if (root == null) root = go.AddComponent<Component>();
			root.Name = group + "_" + go.name;
		}

		// Only banks still loaded (active) answer.
		public Component GetComponentByName(string name)
		{
			foreach (Component c in GetComponentsInChildren<Component>())
			{
				if (c.Name == name) return c;
			}
			return null;
		}

		public void UnloadAsset(string name, bool destroy)
		{
			Component bank = GetComponentByName(name);
			if (bank == null) return;
			if (destroy) Destroy(bank.gameObject);
			else bank.gameObject.SetActive(false);
		}
	}

	public class EventManager : MonoBehaviour
	{
		public static EventManager Instance { get; private set; }

		void Awake()
		{
			Instance = this;
		}

		// Applies the action to every loaded, enabled component listening for the event.
		public bool PostEvent(string eventName, EventAction action)
		{
			bool handled = false;
			if (FabricManager.Instance == null) return false;
			foreach (EventListener listener in FabricManager.Instance.GetComponentsInChildren<EventListener>())
			{
				Component comp = listener.GetComponent<Component>();
				if (listener._eventName == eventName && comp != null && comp.enabled)
				{
					comp.Apply(action, eventName);
					handled = true;
				}
			}
			return handled;
		}
	}
}

// Stand-in for NGUI 2's input (UICamera, UIEventListener, UIButtonMessage) and helpers (NGUIMath,
// NGUITools). UICamera.Click is the host's touch entry, in place of NGUI's raycast from a real touch.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;

	// NGUI forgets the touch with this id; the stand-in keeps no touches between clicks.
	public static void RemoveTouch(int id)
	{
	}

	// A tap on the object: no hit on an inactive object or a disabled collider.
	public static bool Click(GameObject go)
	{
		Collider c = go.collider;
		if (!go.activeInHierarchy || (c != null && !c.enabled)) return false;
		lastHit.transform = go.transform;
		go.SendMessage("OnClick");
		return true;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public object parameter;
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public static class NGUIMath
{
	// The widgets under child, each a unit square scaled by its transform, in root's space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds();
		Matrix4x4 toRoot = root.worldToLocalMatrix;
		var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			foreach (float corner in new[] { -0.5f, 0.5f })
			{
				Vector3 p = toRoot.MultiplyPoint(w.transform.TransformPoint(new Vector3(corner, corner, 0)));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds { center = Vector3.Lerp(min, max, 0.5f), size = new Vector3(max.x - min.x, max.y - min.y, max.z - min.z) };
	}
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

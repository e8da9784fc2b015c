using UnityEngine;

/// <summary>
/// Fits a screen laid out for the design size into the current screen's width.
/// </summary>
public class ScreenAdapter : MonoBehaviour
{
	public float designWidth = 960f;
	public float designHeight = 640f;

	public void ReAdjust()
	{
		float s = Mathf.Min(1f, Screen.width * designHeight / (Screen.height * designWidth));
		transform.localScale = new Vector3(s, s, 1f);
	}
}

using System;
using UnityEngine;

/// <summary>
/// Raises singleClickHandler when the object is tapped.
/// </summary>
public class UIClicker : MonoBehaviour
{
	public event EventHandler singleClickHandler;

	void OnClick()
	{
		if (singleClickHandler != null)
		{
			singleClickHandler(this, EventArgs.Empty);
		}
	}
}

using UnityEngine;

public static class HDebug
{
	/// <summary>
	/// A debug line, in development builds only.
	/// </summary>
	public static void Log(string message)
	{
		if (Versions.isDevelop)
		{
			Debug.Log(message);
		}
	}
}

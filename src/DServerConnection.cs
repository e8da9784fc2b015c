using System;
using System.Collections;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's connection to its API server (ApplicationVO.apiServer).
/// </summary>
public class DServerConnection
{
	public static bool enableFTEServer = false;

	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

	/// <summary>
	/// Asks the server and hands the answer to the callback; a failed request is logged and calls
	/// back nothing.
	/// </summary>
	public static void Request<T>(string request, string query, Action<T> callback)
	{
		PrivetorLab.Core.Coroutines.Run(Send(ApplicationVO.apiServer + request + "?" + query, callback));
	}

	static IEnumerator Send<T>(string url, Action<T> callback)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError("Server request " + url + " failed: " + www.error);
			yield break;
		}
		callback(JsonSerializer.Deserialize<T>(www.text, json));
	}
}

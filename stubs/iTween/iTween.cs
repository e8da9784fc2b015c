// Stand-in for the iTween animation library: ValueTo animates a value from/to over time with the ease
// and loop type, sending onupdate with the value to the object every frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	float from;
	float to;
	float time;
	EaseType easeType = EaseType.easeOutQuad;
	LoopType loopType;
	string onUpdate;
	float percentage;
	bool reverse;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Only from, to, time, easetype, looptype and onupdate are read, so iTween keys such as delay
	/// or oncomplete do nothing here, and easetype defaults to easeOutQuad rather than iTween's
	/// easeOutExpo.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = (float)args["from"];
		tween.to = (float)args["to"];
		tween.time = args.ContainsKey("time") ? (float)args["time"] : 1f;
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.ContainsKey("looptype")) tween.loopType = (LoopType)args["looptype"];
		tween.onUpdate = (string)args["onupdate"];
	}

	void Update()
	{
		percentage += Time.deltaTime / time;
		if (percentage >= 1f)
		{
			if (loopType == LoopType.none)
			{
				Send(reverse ? 0f : 1f);
				Destroy(this);
				return;
			}
			percentage -= 1f;
			if (loopType == LoopType.pingPong) reverse = !reverse;
		}
		Send(reverse ? 1f - percentage : percentage);
	}

	void Send(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInQuad: t = t * t; break;
			case EaseType.easeOutQuad: t = t * (2f - t); break;
			case EaseType.easeInOutQuad: t = t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t); break;
		}
		if (onUpdate != null) gameObject.SendMessage(onUpdate, from + (to - from) * t);
	}
}

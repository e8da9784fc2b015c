using System.Collections;
using UnityEngine;

namespace PrivetorLab.Core
{
	/// <summary>
	/// Runs coroutines for classes that are not MonoBehaviours, on a hidden persistent runner.
	/// </summary>
	public static class Coroutines
	{
		class Runner : PersistentSingleton< Runner >
		{
		}

		public static Coroutine Run(IEnumerator routine)
		{
			return Runner.Instance.StartCoroutine(routine);
		}
	}
}

using UnityEngine;

namespace PrivetorLab.Smogon.Common
{
	/// <summary>
	/// An effect of a battle scene (smoke, say); Stop takes it off the screen.
	/// </summary>
	public class EffectObject : MonoBehaviour
	{
		public void Stop()
		{
			gameObject.SetActive(false);
		}
	}
}

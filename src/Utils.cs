using System;
using UnityEngine;

namespace PrivetorUtilities
{
	public static class Utils
	{
		static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static int ToUnixTime(DateTime time)
		{
			return (int)(time.ToUniversalTime() - epoch).TotalSeconds;
		}

		// Optional labels may be left empty in the inspector, so a null label is skipped.
		public static void SetLabel(UILabel label, object value)
		{
			if (label != null)
			{
				label.text = value == null ? string.Empty : value.ToString();
			}
		}

		public static void SetTexture(UITexture tex, string path)
		{
			tex.mainTexture = Resources.Load<Texture2D>(path);
		}

		public static void clearAllChild(Transform parent)
		{
			foreach (Transform child in parent)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
	}
}

// Stand-in for 2D Toolkit's sprite base: the colour it is drawn with.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;

	internal override string Describe()
	{
		return color.ToString();
	}
}

using UnityEngine;

/*
	This Component is added to the Backgrounds to resize the Background according to the users device screen
*/
class AutoSizeBackground : MonoBehaviour
{
	/// <summary>
	/// Runs every frame so the scale follows screen size and orientation changes.
	/// </summary>
	void Update(){		
		float scalingFactor = 2.0f;
		// Screen width in units where the screen height is 2, e.g. 1920x1080 gives 2/1080*1920 =
		// 3.56.
		float screenWidthRatio = (scalingFactor / Screen.height) * Screen.width;		
		float x = screenWidthRatio /1136 ;
		float y = scalingFactor/ 768;
		// Uses the larger ratio so the background covers the screen on both axes: 3.56/1136 =
		// 0.00313 beats 2/768 = 0.0026.
		float factor = Mathf.Max(x, y);
		transform.localScale = new Vector3(factor,factor,1);
	}
}

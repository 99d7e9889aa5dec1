/*
 * Multiplies the main camera's orthographic size by 0.5625 divided by the screen's width-to-height
 * ratio at start.
 */
using UnityEngine;

public class ScaleRatio : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var targetRatio = 0.5625f;
		var screenRatio = (float) Screen.width / Screen.height;
		var scaleheight = targetRatio / screenRatio;
		Camera.main.orthographicSize *= scaleheight;
	
	}

}

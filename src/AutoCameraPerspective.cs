/*
 * Sets the camera's field of view once at start from the screen's width-to-height ratio. The ratio
 * picks one of several bands, and each band divides the ratio by its own inspector value.
 */
using UnityEngine;

public class AutoCameraPerspective : MonoBehaviour {

	
	public Camera camera;
	public float screenX;
	public float screenY;
	public float val5_4;
	public float val5_3;
	public float val4_3;
	public float val3_2;
	public float val16_10;
	public float val16_9;


	
	// Use this for initialization
	void Start () {
		screenX = Screen.width;
		screenY = Screen.height;
		// Bands run from 1.23 upward. For example, 1920x1080 gives about 1.78, which falls in the
		// last band, so the field of view becomes 1.78 / val16_9. Ratios below 1.23 match no band
		// and leave the field of view unchanged.
		if(screenX / screenY >= 1.23f && screenX / screenY < 1.3f)
		{
			camera.fieldOfView = (screenX / screenY) / (val5_4); 
		}
		else if(screenX / screenY >= 1.3f && screenX / screenY < 1.49f)
		{
			camera.fieldOfView = (screenX / screenY) / (val4_3); 
		}
		else if(screenX / screenY >= 1.49f && screenX / screenY < 1.58f)
		{
			camera.fieldOfView = (screenX / screenY) / (val3_2); 
		}
		else if(screenX / screenY >= 1.58f && screenX / screenY < 1.75f)
		{
			camera.fieldOfView = (screenX / screenY) / (val16_10); 
		}
		else if(screenX / screenY >= 1.75f)
		{
			camera.fieldOfView = (screenX / screenY) / (val16_9); 
		}
	}
}

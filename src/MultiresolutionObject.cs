/*
 * Applies the same x-only aspect correction as Multires to this sprite's scale and position, after
 * locking the screen to LandscapeLeft; MultiScaleX corrects only the x position of any given
 * object.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {
	public float x;
	public float y;
	SpriteRenderer render;
	// Use this for initialization
	void Start ()
	{
		x = 800;	
		y = 480;	
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		render = gameObject.GetComponent<SpriteRenderer> ();
		
		Vector3 v3Scale  = Camera.main.WorldToScreenPoint(render.transform.localScale);
		
		float width = Screen.width;
		float height = Screen.height;
		
		float X = transform.localScale.x;
		
		
		float sX = X * y/x * width /  height;
		
		
		
		transform.localScale = new Vector3 (sX, transform.localScale.y, transform.localScale.z);

		float pX = transform.localPosition.x * y/x * width /  height;
		
		
		transform.localPosition = new Vector3 (pX, transform.localPosition.y, transform.localPosition.z);




	}

	public static void MultiScaleX(GameObject obj)
	{
		// Evaluated left to right starting from a float, so no step does integer division; at
		// 800x480 the factor is exactly 1.
		float pX = obj.transform.localPosition.x * 480/800 * Screen.width /  Screen.height;
		
		
		obj.transform.localPosition = new Vector3 (pX, obj.transform.localPosition.y, obj.transform.localPosition.z);

	}

}

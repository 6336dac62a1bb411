/*
 * Adjusts this sprite once at start for the screen's shape: x scale and x position are multiplied
 * by (480/800)*(width/height), so at 1280x720 both grow by about 1.067 while y and z stay put.
 */
using UnityEngine;

public class Multires : MonoBehaviour {

	float x;
	float y;
	SpriteRenderer render;


	// Use this for initialization
	void Start () {

		x = 800;	
		y = 480;	


		float width = Screen.width;
		float height = Screen.height;
		
		Screen.orientation = ScreenOrientation.AutoRotation;
		
		render = gameObject.GetComponent<SpriteRenderer> ();
		
		Vector3 v3Scale  = Camera.main.WorldToScreenPoint(render.transform.localScale);
		
		float X = transform.localScale.x;
		
		
		float sX = X * y/x * width /  height;
		
		
		
		transform.localScale = new Vector3 (sX, transform.localScale.y, transform.localScale.z);
		
		float pX = transform.localPosition.x * y/x * width /  height;
		
		
		transform.localPosition = new Vector3 (pX, transform.localPosition.y, transform.localPosition.z);
	}
}

using UnityEngine;

public class BreakScript : MonoBehaviour {
	public Camera hudCamera;
	RaycastHit hit;
	Ray myRay;

	public Touch touch;
	int myTouchCount;

	public GameObject breakButton,breakpressed;





	// Use this for initialization
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	// Update is called once per frame
	void Update () 
	{
		for (int i=0;i<Input.touchCount;i++) 
		{
		        touch = Input.GetTouch (i);
				myRay = hudCamera.ScreenPointToRay (touch.position);

				// Touches that hit no collider are ignored in both phases. "handbrake" is 1 while
				// held and goes back to 0 only when the remembered touch ends over this object.
				if (Physics.Raycast (myRay, out hit))
				{
					if (touch.phase == TouchPhase.Began)
					{
						myTouchCount = i;
                      

						if (hit.collider.gameObject == gameObject)
						{

							PlayerPrefs.SetFloat("handbrake", 1f);	
						
						}
					}
				
				
				if (touch.phase == TouchPhase.Ended && i == myTouchCount && hit.collider.gameObject == gameObject)
					{
						PlayerPrefs.SetFloat("handbrake", 0);	

					}
			}
		}
	}
}

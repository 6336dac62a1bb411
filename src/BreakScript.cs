using UnityEngine;

public class BreakScript : MonoBehaviour {
	public Camera hudCamera;
	RaycastHit hit;
	Ray myRay;

	public Touch touch;
	int myFingerId;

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

				// "handbrake" is 1 while held and goes back to 0 when the finger that pressed this
				// object lifts, wherever it lifts.
				if (Physics.Raycast (myRay, out hit))
				{
					if (touch.phase == TouchPhase.Began)
					{
                      

						if (hit.collider.gameObject == gameObject)
						{
							myFingerId = touch.fingerId;

							PlayerPrefs.SetFloat("handbrake", 1f);	
						
						}
					}
				}
				
				
				if (touch.phase == TouchPhase.Ended && touch.fingerId == myFingerId)
					{
						PlayerPrefs.SetFloat("handbrake", 0);	

					}
		}
	}
}

/*
 * Runs the level timer and the throttle button each frame: gameCalculation counts mytime down and
 * picks an earning tier, then each touch is raycast through HudCamera so a press on this object
 * holds "throttle" at 1 in PlayerPrefs until that finger lifts. A mouse press on a
 * "setting"-tagged collider opens settingsss unless PauseMenuScript has set "pausemenu" to 1,
 * which it does while its pause dialog is up.
 */
using UnityEngine;

public class HudCameraScript : MonoBehaviour {

	public Camera HudCamera;
	public GameObject pauseButton;
	
	public GameObject cameraButton;
	public GameObject raceButton;
	public GameObject racepressed;


	public GameObject breakButton;
	public GameObject breakpressed;

	public GameObject handbreak;
	public GameObject handbreakpressed;


	public GameObject gearButton;
	public GameObject timeBar;
	public GameObject lifesNumber;
	public GameObject levelStrip;
	public GameObject controls;
	public GameObject help;
	public GameObject Vehicle;
	public GameObject Vehicle1;
	public GameObject Vehicle2;
	public GameObject Vehicle3;
	public GameObject Vehicle4;
	public AudioClip adio;
	public bool isPause;
	public bool gameOver;
	public float mytime;
	public float timeBarValue;
	public float totalTime;
	public int earning;

	/// <summary>
	/// Remembers which finger pressed the throttle so only that finger's release clears it; it
	/// starts at 1, so before any press a finger with id 1 ending anywhere still runs the release
	/// branch.
	/// </summary>
	private int myFingerId=1;
	RaycastHit hit;
	Ray myRay,ray;
	public Touch touch;
	public GameObject settingsss;
	bool consumeLifeFlag;
	void Awake()
	{
	}
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The starting mytime becomes the fixed denominator, so timeBarValue reads the share of
		// the level's time still left.
		totalTime = mytime;
		timeBarValue = 0.5229497f;
		consumeLifeFlag = true;
		if (PlayerPrefs.GetInt ("Level") == 1) {

		}
	}


	void Update () 
	{
		gameCalculation();
		for(int i=0; i < Input.touchCount;i++)
		{
			touch = Input.GetTouch (i);
			myRay = HudCamera.ScreenPointToRay (touch.position);

			if (Physics.Raycast (myRay, out hit))
			{
				if (touch.phase == TouchPhase.Began)
				{

					if (hit.collider.gameObject == gameObject) {
						myFingerId = touch.fingerId;
					
						PlayerPrefs.SetFloat ("throttle", 1f);	
						racepressed.SetActive (true);	
					}
				}
			}
				
				// Checked outside the raycast so a release off the button, or over no collider at
				// all, still drops throttle to 0 and hides racepressed.
				if (touch.phase == TouchPhase.Ended && touch.fingerId == myFingerId) 
				{
						PlayerPrefs.SetFloat ("throttle", 0);
						racepressed.SetActive (false);	
				}
		}
		myRay = HudCamera.ScreenPointToRay (Input.mousePosition);
		
		if (Physics.Raycast (myRay, out hit))
		{

			if(Input.GetMouseButtonUp (0) && !isPause)	
			{


			}
			if(Input.GetMouseButtonDown (0))	
				{
					if(PlayerPrefs.GetInt("pausemenu")==0)
					{
						if (hit.collider.tag=="setting")
						{
						settingsss.SetActive(true);	
						}
					}
				}else{

				}



			if(Input.GetMouseButtonUp(0))
			{
				


			}


		}
	}


	void touchBegainFunctions(RaycastHit mhit)
	{

	}
	void touchEndFunctions(RaycastHit mhit)
	{

	}

	/// <summary>
	/// Runs once per frame from Update: timeBarValue is the remaining mytime over totalTime.
	/// </summary>
	public void gameCalculation()
	{
		if (!isPause)	
		{
			mytime = mytime - Time.deltaTime;
			
			// Once gameOver is set, mytime keeps falling while unpaused but timeBarValue stays
			// frozen at its last value.
			if(!gameOver)
			{
				timeBarValue = mytime / totalTime;
			}
		}
		if (timeBarValue <= 0)
		{
			gameOver=true;
		}
		// Tiers are checked in order and share their bounds, so the later one wins: with totalTime
		// 60 and mytime 30, timeBarValue is 0.5, set first to 150 and then to 120. Above 0.9
		// earning keeps whatever it held before.
		if (timeBarValue <=0.9f && timeBarValue >= 0.5f)
		{
			earning = 150;	
		}
		if (timeBarValue <=0.5f && timeBarValue >= 0.3f)
		{
			earning = 120;	
		}
		if (timeBarValue <=0.3f && timeBarValue >= 0.0f)
		{
			earning = 90;	
		}

	}
	public void playBreakSound()
	{
	}
	public void playBusSound()
	{
	}	
	public void stopBusSound()
	{
	}
	public void setConsumeLifeFlag()
	{
		consumeLifeFlag = true;
	}
	public void gameOverFunction()
	{
		
	}



	public void BusStopFunction()
	{	

	}
	void startFunction()
	{		

	}
	void setLevelValues()
	{
		switch (PlayerPrefs.GetInt ("Level")) 	
		{
		case 0:
			break;
		case 1:	
				break;	
		case 2:
			break;
		case 3:
			break;
		case 4:		
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		case 9:
			break;
		case 10:	
			break;
		case 11:
			break;
		case 12:
			break;
		case 13:
			break;
		case 14:	
			break;	
		case 15:
			break;
		case 16:
			break;
		case 17:
			break;
		case 18:
			break;
		case 19:
			break;
		case 20:
			break;
		}
		
	}






}

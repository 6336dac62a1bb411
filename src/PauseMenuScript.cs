/*
 * Runs the in-level pause menu and HUD readouts: each frame it applies the volume setting, ends
 * mode-2 levels after 100 seconds, refreshes score, distance and speed from PlayerPrefs, and
 * passes a mouse release over a HudCamera collider to buttonFunctions. Pausing sets "pausemenu" to
 * 1 and Time.timeScale to 0; each way out resets both.
 */
using UnityEngine;
using System.Collections;

public class PauseMenuScript : MonoBehaviour 
{
	public GameObject batterylowIndicator;
	public Camera HudCamera;
	HudCameraScript hudScript;
	
	public GameObject pausebutton;
	public GameObject pausedialog;
	public GameObject mainMenuButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	public GameObject loading;
	RaycastHit hit;
	Ray myRay;
	public AudioClip adio;
	public AudioClip coinsound;
	public AudioClip lowbatterysound;
	public GameObject settingzz;
	public TextMesh score;
	public TextMesh distance;
	public TextMesh speedometer;
	int flag;
	
	
	
	
	void Awake()
	{
		AdmobAd.Instance ().LoadInterstitialAd (true);
	}
	
	
	
	
	// Use this for initialization
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	
		PlayerPrefs.SetInt ("cam", 0);
		pausebutton.SetActive (true);
		pausedialog.SetActive (false);
		settingzz.SetActive (false);	
		PlayerPrefs.SetInt("pausemenu",0);
		GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PlayerPrefs.GetInt ("volume") == 0) {
			audio.volume = 0;
		} else if (PlayerPrefs.GetInt ("volume") == 1) {
			audio.volume = 1f;
		}		
		
		
		if (PlayerPrefs.GetInt ("mode") == 2) {
			if (Time.timeSinceLevelLoad > 100) {
				PlayerPrefs.SetString ("GameOver", "TimeUp");	
				Application.LoadLevel ("Game Over");	
			}
		}
		
		
		// Score is distance*20 plus closecalls*20, cast to int: distance 3.5 with 2 close calls
		// gives 110.
		score.text = " " + (int)(PlayerPrefs.GetFloat ("distance") * 20 + PlayerPrefs.GetInt("closecalls")*20);	
		distance.text = " " + PlayerPrefs.GetFloat ("distance");	
		speedometer.text = PlayerPrefs.GetInt ("carspeed") + "";
		
		myRay = HudCamera.ScreenPointToRay (Input.mousePosition);
		
		if (Physics.Raycast (myRay, out hit))
		{

			if(Input.GetMouseButtonUp (0))	
			{	
				buttonFunctions(hit);
			}
		}
	}
	
	
	
	void buttonFunctions(RaycastHit mhit)
	{	
		if(PlayerPrefs.GetInt("pausemenu")==0)
		{
			if (mhit.collider.tag=="cam")
			{
				audio.PlayOneShot(adio);
				Debug.Log ("camera touched");
				// Toggles between 0 and 1; any other stored value is left unchanged.
				if(PlayerPrefs.GetInt ("cam")==0)  
				{
					PlayerPrefs.SetInt ("cam", 1);
				} 
				else if (PlayerPrefs.GetInt ("cam")==1)
				{
					PlayerPrefs.SetInt ("cam", 0);
				}
			}
		}
		
		
		if(mhit.collider.name=="pause")
		{
			
			PlayerPrefs.SetInt("pausemenu",1);	
			pausedialog.SetActive (true);
			audio.PlayOneShot(adio);	
			// Time.timeScale is global and survives scene loads, so every exit branch below sets
			// it back to 1.
			Time.timeScale=0.0f;
		}
		
		if(mhit.collider.name=="menu-01")
		{	
			PlayerPrefs.SetInt("pausemenu",0);
			audio.PlayOneShot(adio);	
			Time.timeScale=1f;
			Application.LoadLevel("Main Menu");
			
		}
		
		if(mhit.collider.name=="restart-01")
		{	
			PlayerPrefs.SetInt("pausemenu",0);

			audio.PlayOneShot(adio);	
			// Reset before the coroutine starts, since WaitForSeconds runs on scaled time and
			// would never finish at timeScale 0.
			Time.timeScale=1f;
			loading.SetActive(true );
			StartCoroutine("restart");
		}
		
		
		if(mhit.collider.name=="resume-01")
		{	
			PlayerPrefs.SetInt("pausemenu",0);
			audio.PlayOneShot(adio);	
			Time.timeScale=1f;
			pausedialog.SetActive (false);
		}
		
	}

	/// <summary>
	/// Waits 2 seconds with the loading panel shown, shows the interstitial ad, then reloads the
	/// current level.
	/// </summary>
	IEnumerator restart()
	{
		yield return new WaitForSeconds (2.0f);

		AdmobAd.Instance ().ShowInterstitialAd();
		Application.LoadLevel (Application.loadedLevel);
		AdsHandler.Instance.LoadAd ();
		StopCoroutine ("restart");
	}
}

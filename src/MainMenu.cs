/*
 * Runs the main menu. Each frame it sets the volume from PlayerPrefs, raycasts from the pointer
 * and, on mouse release, compares the hit object with each button. Play starts a coroutine that
 * waits, shows the interstitial requested in Awake and loads vehicle selection. Feedback calls an
 * Android Java class to compose an email, and the more-apps button opens a store page. Escape
 * slides the exit dialog in; its Yes button quits and its No button slides it back out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	
public AudioClip adio;

public GameObject playButton;
public GameObject moreappsButton;
public GameObject feedbackButton;
public GameObject exitDialog;
public GameObject exitDialogYesButton;
public GameObject exitDialogNoButton;

void Awake()
{

		AdmobAd.Instance().LoadInterstitialAd (true);

}
RaycastHit hit;
Ray myRay;

public GameObject trans;
public GameObject loading;


// Use this for initialization
	
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Clears the check flag on each menu visit; the selection screen clears it too.
		PlayerPrefs.SetInt("check",0);
		GoogleAnalytics.instance.LogScreen("Main Menu");
	}
	
	// Update is called once per frame
	void Update () {
		
		
	if(PlayerPrefs.GetInt("volume")==0)
			{
			audio.volume = 0;
			}
			else if(PlayerPrefs.GetInt("volume")==1)
			{
			audio.volume = 1;
			}
		

myRay = Camera.main.ScreenPointToRay (Input.mousePosition);


if(Physics.Raycast (myRay, out hit))

if(Input.GetMouseButtonUp(0))
{
buttonFunctions(hit);
}


// GetKey is true on every frame the key is held, so MoveTo is called again on each of those
// frames. A y of -10 is the shown position; the No button moves the dialog back to -15.
if(Input.GetKey (KeyCode.Escape))
{
trans.SetActive(true);
iTween.MoveTo(exitDialog,iTween.Hash("y",-10f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1f));
}
	}
	
	
	/// <summary>
	/// All buttons are tested against the single hit object, so at most one branch runs per click.
	/// </summary>
	void buttonFunctions(RaycastHit mhit)
	{
			if(mhit.collider.gameObject == playButton.gameObject)
			{
				audio.PlayOneShot(adio);
				loading.SetActive(true);
				StartCoroutine(Loading());
				
			}
			
			if(mhit.collider.gameObject == feedbackButton.gameObject)
			{
				audio.PlayOneShot(adio);
				SendFeedbackMail();
			}
			
			    if(mhit.collider.gameObject == moreappsButton.gameObject)
			{
				audio.PlayOneShot(adio);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
			}
			
			
		
			 if(mhit.collider.gameObject == exitDialogYesButton.gameObject)
			{
				audio.PlayOneShot(adio);
				if(Application.platform == RuntimePlatform.Android)
					{
					  Application.Quit();
					}
					else
					{
					   Application.Quit();
					}
				
			}
			
		     if(mhit.collider.gameObject == exitDialogNoButton.gameObject)
			{
				trans.SetActive(false);
				audio.PlayOneShot(adio);
				iTween.MoveTo(exitDialog,iTween.Hash("y",-15f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1f));
			}
	}
	/// <summary>
	/// Waits two seconds with the loading panel showing, then shows the interstitial and loads the
	/// Vehicle Selection scene.
	/// </summary>
	IEnumerator Loading()
	{
		yield return new WaitForSeconds(2);
		AdmobAd.Instance().ShowInterstitialAd ();
		Application.LoadLevel("Vehicle Selection");
		AdsHandler.Instance.LoadAd();
		StopCoroutine("Loading");
	}

	public void SendFeedbackMail()
	{
		// Uses Unity's Android bridge to get the Java class's static instance, then calls
		// sendEmail with four strings: subject, package name, version text and recipient.
		AndroidJavaClass jc = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
		AndroidJavaObject jo;
		jo = jc.CallStatic<AndroidJavaObject>("instance");
		jo.Call("sendEmail","Garbage Truck Simulator","com.galbenia.garbagetrucksimulator"," 1, 1.0 ","support@mail.example");
	}

}

/*
 * Shows the end-of-run screen. On start it clears three battery slots in PlayerPrefs and plays the
 * game-over clip. It then shows the time-up or crash panel, chosen by the stored GameOver string.
 * Next it adds this run's earnings to the saved totals and writes distance, close calls and
 * earnings into text meshes. Each frame it sets the volume from PlayerPrefs. On mouse release over
 * a collider, it passes the hit to the handler that restarts or returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOver : MonoBehaviour {

public AudioClip adio;
public GameObject crash;
public GameObject timeUp;
public GameObject levelComplete;
public GameObject buttons;
public GameObject restartButton;
public GameObject mainMenuButton;
public GameObject nextButton;
public GameObject loading;
public GameObject earningTxt;
public GameObject totalEarningTxt;
public GameObject coinTxt;
public GameObject levelTxt;
public AudioClip levelCompleteClip;
public AudioClip gameOverClip;
private AudioSource mAudioSource1;
private AudioSource mAudioSource2;
public AudioClip gameoverclip;
public AudioClip levelclearclip;
public int totalEarning;
void Awake()
{
     
		// Requests the interstitial now; the restart coroutine shows it after its two-second wait.
		AdmobAd.Instance().LoadInterstitialAd (true);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

}
		RaycastHit hit;
Ray myRay;


// Use this for initialization
void Start () {
	
	PlayerPrefs.SetInt("batterypowerused1",1);
	PlayerPrefs.SetInt("batterypower1",0);

	PlayerPrefs.SetInt("batterypowerused2",1);
	PlayerPrefs.SetInt("batterypower2",0);

	PlayerPrefs.SetInt("batterypowerused3",1);
	PlayerPrefs.SetInt("batterypower3",0);
	
  // Only the values TimeUp and Crash show a panel and sound. Any other string leaves both panels
  // hidden, but the earnings below are still updated.
  if(PlayerPrefs.GetString("GameOver")=="TimeUp")
  {
      GoogleAnalytics.instance.LogScreen("TimeUp = " + PlayerPrefs.GetString("level"));
	  
	  if(PlayerPrefs.GetInt("RateUs") == 0)
	  {
		  
	  }
	  
   audio.PlayOneShot(gameoverclip);
   timeUp.SetActive(true);
  }
  
  if(PlayerPrefs.GetString("GameOver")=="Crash")
  {
  GoogleAnalytics.instance.LogScreen("Crash = " + PlayerPrefs.GetString("level"));
  
  if(PlayerPrefs.GetInt("RateUs") == 0)
  {
	  
  }
  
  audio.PlayOneShot(gameoverclip);
  crash.SetActive(true);
  }
  
  // Adds the stored Earning value to totalmoney. This is a separate key from TotalEarning, which
  // is built below from distance and close calls.
  PlayerPrefs.SetInt("totalmoney",PlayerPrefs.GetInt("totalmoney") + PlayerPrefs.GetInt("Earning"));
  // Run earning is distance times 20 plus close calls times 20, truncated to int. For example,
  // distance 2.5 with 3 close calls gives 50 + 60 = 110, which is added to the previous
  // TotalEarning. Start runs on each load of this scene, so every visit adds a run's earning.
  totalEarning = PlayerPrefs.GetInt("TotalEarning") + (int)(PlayerPrefs.GetFloat("distance") * 20 + (PlayerPrefs.GetInt("closecalls") * 20)); 
  PlayerPrefs.SetInt("TotalEarning",totalEarning);
 
  levelTxt.transform.GetComponent<TextMesh>().text = ""+PlayerPrefs.GetFloat("distance")+" km";
  coinTxt.transform.GetComponent<TextMesh>().text = " "+PlayerPrefs.GetInt("closecalls");
  // Repeats the run-earning formula from above for display, so the two expressions must be kept in
  // step.
  earningTxt.transform.GetComponent<TextMesh>().text = ((int)(PlayerPrefs.GetFloat("distance") * 20 + (PlayerPrefs.GetInt("closecalls") * 20))).ToString();
  totalEarningTxt.transform.GetComponent<TextMesh>().text = " $ "+PlayerPrefs.GetInt("TotalEarning");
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
// The click check sits inside the raycast test, so a release with the pointer over no collider
// does nothing.
if(Physics.Raycast (myRay, out hit))

if(Input.GetMouseButtonUp(0))
{
buttonFunctions(hit);
}
}

void buttonFunctions(RaycastHit mhit)
{
	// The restart and main-menu checks are independent ifs, and a hit on any other collider
	// matches neither.
	if(mhit.collider.gameObject == restartButton.gameObject)
			{
				audio.PlayOneShot(adio);
				loading.SetActive(true);
				StartCoroutine(restart());
				
			}
	
	if(mhit.collider.gameObject == mainMenuButton.gameObject)
			{
				audio.PlayOneShot(adio);
				loading.SetActive(true);
				Application.LoadLevel("Main Menu");
			}
	
	
	

	
}


/// <summary>
/// Waits two seconds with the loading panel active, then shows the interstitial. It then loads the
/// scene whose name is stored under level, as set on the selection screen.
/// </summary>
IEnumerator restart()
{
yield return new WaitForSeconds(2);
AdmobAd.Instance().ShowInterstitialAd ();
Application.LoadLevel(PlayerPrefs.GetString("level"));
AdsHandler.Instance.LoadAd();
StopCoroutine("restart");
}

}

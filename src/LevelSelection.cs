/*
 * Runs the mode selection screen. Start logs the screen and zeroes cam, mode and check in
 * PlayerPrefs. Each frame Update sets the volume and raycasts from the pointer. A released click
 * on a tagged collider stores the traffic direction, mode and level name, then loads that scene.
 * The back button loads the Level Selection scene by name.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

public AudioClip adio;

public GameObject leftButton;
public GameObject rightButton;
public GameObject page1;
public GameObject page2;
public GameObject[]  Levels;

public GameObject backButton;
public GameObject nextButton;
public GameObject loading;
public GameObject iasAdd;
public int levelNum =1;
public int pageNo;
private int unlockLevelNum;
public GameObject lockDialog;
public GameObject lockDialogOkButton;


void Awake()
{

		AdmobAd.Instance().LoadInterstitialAd (true);

}
		RaycastHit hit;
Ray myRay;

// Use this for initialization
void Start () {
	 
	 Screen.sleepTimeout = SleepTimeout.NeverSleep;
	GoogleAnalytics.instance.LogScreen("mode Selection");
	// Zeroing mode here means the one-way and two-way choices leave mode at 0, because only
	// freemode and timemode overwrite it.
	PlayerPrefs.SetInt("cam",0);
	PlayerPrefs.SetInt("mode",0);
	PlayerPrefs.SetInt("check",0);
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
// A release is only acted on when the ray from the pointer hits some collider.
if(Physics.Raycast (myRay, out hit))

if(Input.GetMouseButtonUp(0))
{
buttonUpFunction(hit);
}

}


void buttonUpFunction(RaycastHit mhit)
{

if(mhit.collider.gameObject == backButton.gameObject)
			{
				audio.PlayOneShot(adio);
				Application.LoadLevel("Level Selection");
			}
			


// One-way and two-way differ only in trafficway (1 versus 0) and the scene loaded, Level1 or
// Level2.
if(mhit.collider.tag == "oneway")
			{
			    PlayerPrefs.SetInt("trafficway",1);
				loading.SetActive(true);
				audio.PlayOneShot(adio);
				// The GameOver restart button reloads the scene named by this value.
				PlayerPrefs.SetString("level","Level1");
				Application.LoadLevel("Level1");
				
			}
			
if(mhit.collider.tag == "twoway")
			{
			    PlayerPrefs.SetInt("trafficway",0);
				loading.SetActive(true);
				audio.PlayOneShot(adio);
				PlayerPrefs.SetString("level","Level2");
				Application.LoadLevel("Level2");
				
			}
			
	// Free mode and time mode both reuse Level1 with trafficway 1 and differ only in mode, 1 or 2.
	if(mhit.collider.tag == "freemode")
			{
			    PlayerPrefs.SetInt("trafficway",1);
				PlayerPrefs.SetInt("mode",1);
				loading.SetActive(true);
				audio.PlayOneShot(adio);
				PlayerPrefs.SetString("level","Level1");
				Application.LoadLevel("Level1");
				
				
			}
			
	if(mhit.collider.tag == "timemode")
			{
			    PlayerPrefs.SetInt("trafficway",1);
				PlayerPrefs.SetInt("mode",2);
				loading.SetActive(true);
				audio.PlayOneShot(adio);
				PlayerPrefs.SetString("level","Level1");
				Application.LoadLevel("Level1");
				
			}			
			

			
}

void nextButtonFunction()
{
}
}

// Plain stand-ins for the AdMob plug-in (AdmobAd) and the game's ad loader (AdsHandler): no ad service is
// reached; each request or show is one line on standard output.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd ();
	bool interstitialReady;

	public static AdmobAd Instance () => instance;

	public void LoadInterstitialAd (bool value)
	{
		interstitialReady = true;
		Engine.Say ("ad: interstitial requested");
	}

	public void ShowInterstitialAd ()
	{
		Engine.Say (interstitialReady ? "ad: interstitial shown" : "ad: no interstitial ready");
		interstitialReady = false;
	}
}

public class AdsHandler
{
	public static AdsHandler Instance = new AdsHandler ();

	public void LoadAd () => Engine.Say ("ad: ad requested");
}

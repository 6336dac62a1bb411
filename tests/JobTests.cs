/*
 * Drives the host's scenes through Host.Start and Host.Run and checks what the scripts print,
 * store in PlayerPrefs or do to objects. The constructor puts back the static state that an
 * earlier test may have changed and sends console output into a writer, and Play drains that
 * writer, so each call returns only the lines printed by its own commands. Scene objects and
 * coroutines need no reset here, since each load clears them. Most tests follow one path: set
 * prefs, load a scene, click, touch or wait, then assert on shown objects, texts and prefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>One test for each thing the scripts do, through the host's scenes and commands, then the rules they rest on.</summary>
public class JobTests
{
	/// <summary>
	/// Engine.Say writes through Console, so everything the scripts report lands here.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public JobTests ()
	{
		// Fresh prefs and touches, normal time scale and the host's default screen size, since
		// earlier tests may change each.
		PlayerPrefs.values.Clear ();
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		Screen.width = 1280;
		Screen.height = 720;
		Console.SetOut (output);
	}

	/// <summary>Loads the scene, runs the commands, and gives what was printed since the last call.</summary>
	string Play (string scene, params string[] commands)
	{
		// With a null scene the commands run on the scene already loaded.
		if (scene != null)
			Host.Start (scene);
		foreach (string command in commands)
			Host.Run (command);
		string printed = output.ToString ();
		// Clearing the buffer makes the next call return only newer lines.
		output.GetStringBuilder ().Clear ();
		return printed;
	}

	string Run (params string[] commands) => Play (null, commands);
	static GameObject Find (string name) => Host.Find (name);
	/// <summary>
	/// A missing name throws a NullReferenceException, failing the test.
	/// </summary>
	static bool Shown (string name) => Find (name).activeInHierarchy;
	static string Text (string name) => Find (name).GetComponent<TextMesh> ().text;
	/// <summary>
	/// Gives 0 for a key not set or holding a float or string.
	/// </summary>
	static int Pref (string key) => PlayerPrefs.GetInt (key);

	[Fact]
	public void PlayShowsLoadingThenAnInterstitialAndVehicleSelection ()
	{
		// Set beforehand so the assert below shows that the scene resets it.
		PlayerPrefs.SetInt ("check", 5);
		// "wait 1.9" is 95 frames, still short of the level change; the next five frames show the
		// ad and load Vehicle Selection, which the host builds as an empty scene.
		Assert.Contains ("analytics: screen Main Menu", Play ("Main Menu", "click playButton", "wait 1.9"));
		Assert.Equal (0, Pref ("check"));
		Assert.True (Shown ("loading"));
		Assert.Equal ("Main Menu", Application.loadedLevelName);
		Assert.Equal ("ad: interstitial shown\nad: ad requested\nlevel Vehicle Selection loaded\n", Run ("wait 0.1"));
	}

	[Fact]
	public void MoreAppsOpensTheStorePage ()
	{
		string printed = Play ("Main Menu", "set volume 1", "click moreappsButton");
		Assert.Contains ("sound adio at volume 1\nopen URL https://play.google.com/store/apps/developer?id=", printed);
	}

	[Fact]
	public void EscapeSlidesTheExitDialogInNoSlidesItBackAndYesQuits ()
	{
		// exitDialog starts at y = -15; after 35 frames of the slide, the easeOutBack curve has
		// passed its end value of -10.
		Play ("Main Menu", "key Escape", "wait 0.7");
		Transform dialog = Find ("exitDialog").transform;
		Assert.True (dialog.position.y > -10, "easeOutBack overshoots the target");
		// One second in, the tween has finished and sits exactly on -10.
		Run ("wait 0.3");
		Assert.True (Shown ("trans"));
		Assert.Equal (-10, dialog.position.y);
		Run ("click exitDialogNoButton", "wait 0.2");
		Assert.False (Shown ("trans"));
		Assert.True (dialog.position.y > -10, "easeInBack draws back first");
		Run ("wait 0.8");
		Assert.Equal (-15, dialog.position.y);
		Assert.EndsWith ("quit\n", Run ("click exitDialogYesButton"));
	}

	[Fact]
	public void FeedbackCallsTheAndroidMailPlugIn ()
	{
		string printed = Play ("Main Menu", "click feedbackButton");
		Assert.Contains ("android class com.oas.emailcompose.EmailActivity\n"
			+ "android com.oas.emailcompose.EmailActivity.instance()\n"
			+ "android com.oas.emailcompose.EmailActivity.sendEmail(\"", printed);
		Assert.Contains ("\", \" 1, 1.0 \", \"support@mail.example\")\n", printed);
	}

	[Theory]
	[InlineData ("Main Menu", "MainMenu")]
	[InlineData ("Mode Selection", "LevelSelection")]
	[InlineData ("Level1", "PauseMenuScript")]
	[InlineData ("Game Over", "GameOver")]
	public void VolumeZeroAndOneSetTheScreensSoundAndOtherValuesLeaveIt (string scene, string script)
	{
		// "wait 0.02" is a single frame, enough for the scene's Update to apply the stored volume.
		Play (scene, "set volume 0", "wait 0.02");
		AudioSource source = Find (script).GetComponent<AudioSource> ();
		Assert.Equal (0, source.volume);
		Run ("set volume 1", "wait 0.02");
		Assert.Equal (1, source.volume);
		Run ("set volume 7", "wait 0.02");
		Assert.Equal (1, source.volume);
	}

	[Theory]
	[InlineData ("oneway", 1, 0, "Level1")]
	[InlineData ("twoway", 0, 0, "Level2")]
	[InlineData ("freemode", 1, 1, "Level1")]
	[InlineData ("timemode", 1, 2, "Level1")]
	public void EachModeStoresItsChoiceAndLoadsItsLevel (string button, int trafficway, int mode, string level)
	{
		// Set beforehand so the next assert shows that loading the scene clears all three.
		PlayerPrefs.SetInt ("mode", 2);
		PlayerPrefs.SetInt ("check", 1);
		PlayerPrefs.SetInt ("cam", 1);
		Assert.Contains ("analytics: screen mode Selection", Play ("Mode Selection"));
		Assert.Equal (0, Pref ("mode") + Pref ("check") + Pref ("cam"));
		Assert.Contains ("level " + level + " loaded", Run ("click " + button));
		Assert.Equal (trafficway, Pref ("trafficway"));
		Assert.Equal (mode, Pref ("mode"));
		Assert.Equal (level, PlayerPrefs.GetString ("level"));
	}

	[Fact]
	public void ModeSelectionBackLoadsLevelSelection ()
	{
		Assert.Contains ("level Level Selection loaded", Play ("Mode Selection", "click backButton"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeRestartAndMenuLeaveIt ()
	{
		Play ("Level2", "click pause");
		Assert.Equal (1, Pref ("pausemenu"));
		Assert.True (Shown ("pausedialog"));
		Assert.Equal (0, Time.timeScale);
		Run ("click resume-01");
		Assert.False (Shown ("pausedialog"));
		Assert.Equal (1, Time.timeScale);
		Run ("click pause", "click restart-01");
		Assert.True (Shown ("loading"));
		Assert.StartsWith ("ad: interstitial shown\nad: ad requested\nlevel Level2 loaded\n", Run ("wait 2"));
		Run ("click pause", "click menu-01");
		Assert.Equal ("Main Menu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void CameraButtonTogglesTheCam ()
	{
		Play ("Level1", "click cam");
		Assert.Equal (1, Pref ("cam"));
		Run ("click cam");
		Assert.Equal (0, Pref ("cam"));
	}

	[Fact]
	public void HudShowsScoreDistanceAndSpeed ()
	{
		// "12.34" is stored as a float, and "3" and "80" as ints, by the host's set command.
		Play ("Level1", "set distance 12.34", "set closecalls 3", "set carspeed 80", "wait 0.02");
		Assert.Equal (" 306", Text ("score"));
		Assert.Equal (" 12.34", Text ("distance"));
		Assert.Equal ("80", Text ("speedometer"));
	}

	[Fact]
	public void TimeModeEndsAfterOneHundredSecondsOfPlayNotCountingThePause ()
	{
		// Each click takes two frames; while timeScale is 0 a frame adds no time, so the
		// five-second pause leaves Time.timeSinceLevelLoad short of 100 until the last wait.
		Play ("Main Menu", "set mode 2", "load Level1", "wait 99.9", "click pause", "wait 5", "click resume-01", "wait 0.04");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Run ("wait 0.1");
		Assert.Equal ("Game Over", Application.loadedLevelName);
		Assert.Equal ("TimeUp", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void ThrottleIsOnWhileTheRaceButtonIsTouched ()
	{
		// The began touch stays, as stationary, through later frames until one ends it.
		Play ("Level1", "touch raceButton began");
		Assert.Equal (1, PlayerPrefs.GetFloat ("throttle"));
		Assert.True (Shown ("racepressed"));
		Run ("touch raceButton ended");
		Assert.Equal (0, PlayerPrefs.GetFloat ("throttle"));
		Assert.False (Shown ("racepressed"));
		// Lifted off the button, and lifted while a second finger holds the handbrake.
		Run ("touch raceButton began", "touch gameplay ended");
		Assert.Equal (0, PlayerPrefs.GetFloat ("throttle"));
		Assert.False (Shown ("racepressed"));
		// A second finger, id 1, takes the break button before finger 0 lifts.
		Run ("touch raceButton began", "touch breakButton began 1", "touch raceButton ended");
		Assert.Equal (0, PlayerPrefs.GetFloat ("throttle"));
	}

	[Fact]
	public void HandbrakeIsOnWhileTheBreakButtonIsTouched ()
	{
		Play ("Level1", "touch breakButton began");
		Assert.Equal (1, PlayerPrefs.GetFloat ("handbrake"));
		Run ("touch breakButton ended");
		Assert.Equal (0, PlayerPrefs.GetFloat ("handbrake"));
		// Lifted off the button, and lifted after the finger that pressed the throttle first.
		Run ("touch breakButton began", "touch gameplay ended");
		Assert.Equal (0, PlayerPrefs.GetFloat ("handbrake"));
		Run ("touch raceButton began", "touch breakButton began 1", "touch raceButton ended", "touch breakButton ended 1");
		Assert.Equal (0, PlayerPrefs.GetFloat ("handbrake"));
	}

	[Fact]
	public void SettingsPanelOpens ()
	{
		Play ("Level1", "click setting");
		Assert.True (Shown ("settingsss"));
	}

	[Fact]
	public void WhilePausedTheCameraButtonAndTheSettingsPanelDoNothing ()
	{
		Play ("Level1", "click pause", "click cam", "click setting");
		Assert.Equal (0, Pref ("cam"));
		Assert.False (Shown ("settingsss"));
	}

	[Fact]
	public void TimeBarRunsDownThroughTheEarningBandsToGameOver ()
	{
		Play ("Level1", "wait 20");
		HudCameraScript hud = Find ("raceButton").GetComponent<HudCameraScript> ();
		// With mytime 60 from the host, 20 s (1000 frames) leaves 40/60, about 0.667, of the bar;
		// 40 s leaves 0.333, and 61 s is past the end.
		Assert.Equal (0.667, hud.timeBarValue, 2);
		Assert.Equal (150, hud.earning);
		Run ("wait 20");
		Assert.Equal (0.333, hud.timeBarValue, 2);
		Assert.Equal (120, hud.earning);
		Assert.False (hud.gameOver);
		Run ("wait 21");
		Assert.True (hud.gameOver);
		Assert.Equal (90, hud.earning);
	}

	[Fact]
	public void EarningBandsShareEndpointsAndTheBarKeepsWhatTimeRemains ()
	{
		Play ("Level1");
		HudCameraScript hud = Find ("raceButton").GetComponent<HudCameraScript> ();
		// gameCalculation is called directly on chosen bar values, 0.5 and 0.3, with isPause set.
		hud.isPause = true;
		hud.timeBarValue = 0.5f;
		hud.gameCalculation ();
		Assert.Equal (120, hud.earning);
		hud.timeBarValue = 0.3f;
		hud.gameCalculation ();
		Assert.Equal (90, hud.earning);
		hud.isPause = false;
		// One 0.02 s frame out of 0.03 s leaves 0.01/0.03 = 1/3 of the bar, not yet game over.
		hud.mytime = hud.totalTime = 0.03f;
		Run ("wait 0.02");
		Assert.Equal (1 / 3.0, hud.timeBarValue, 3);
		Assert.False (hud.gameOver);
	}

	[Fact]
	public void OnlyAVehicleHidesTheStretcher ()
	{
		// The body is tagged Player here and Vehicle in the second hit.
		Play ("Level1", "hit AnimationClose Player");
		Assert.False (Shown ("gameplay"));
		Assert.True (Shown ("strecher"));
		Run ("hit AnimationClose Vehicle");
		Assert.False (Shown ("strecher"));
	}

	[Fact]
	public void ObjectSpinsSpeedDegreesASecondAboutItsEnabledAxis ()
	{
		// 50 frames of 0.02 s at 90 degrees a second add 1.8 degrees each: 90 about y, none about
		// x or z.
		Play ("Level1", "wait 1");
		Vector3 rotation = Find ("ObjectRotation").transform.localEulerAngles;
		Assert.Equal (90, rotation.y, 2);
		Assert.Equal (0, rotation.x + rotation.z);
	}

	[Fact]
	public void MultiresolutionScalesXToTheScreensAspect ()
	{
		// The screen size is set before the load, with a null scene so no level is loaded yet.
		Play (null, "screen 1000 500");
		Play ("Main Menu");
		Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
		Transform multires = Find ("Multires").transform, other = Find ("MultiresolutionObject").transform;
		// The host places the objects at x = 200 and 300; both move by the same 1.2 as their x
		// scale, to 240 and 360.
		Assert.Equal (1.2, multires.localScale.x, 4);
		Assert.Equal (240, multires.localPosition.x, 3);
		Assert.Equal (1.2, other.localScale.x, 4);
		Assert.Equal (360, other.localPosition.x, 3);
		// Running Start again sets AutoRotation, and a second MultiScaleX moves 360 on to 432 (360
		// × 1.2) while the scale stays 1.2.
		Engine.Send (multires.GetComponent<Multires> (), "Start");
		Assert.Equal (ScreenOrientation.AutoRotation, Screen.orientation);
		MultiresolutionObject.MultiScaleX (other.gameObject);
		Assert.Equal (432, other.localPosition.x, 3);
		Assert.Equal (1.2, other.localScale.x, 4);
	}

	[Theory]
	[InlineData ("TimeUp", "timeUp")]
	[InlineData ("Crash", "crash")]
	[InlineData ("Won", "")]
	public void GameOverShowsItsPanelAndAddsTheTotals (string cause, string panel)
	{
		// For "Won" neither panel shows and no analytics line is printed.
		string printed = Play ("Main Menu", "set GameOver " + cause, "set distance 2.5", "set closecalls 3", "set Earning 150",
			"set totalmoney 50", "set TotalEarning 10", "set batterypower1 4", "set level Level2", "load Game Over");
		Assert.Equal (panel == "timeUp", Shown ("timeUp"));
		Assert.Equal (panel == "crash", Shown ("crash"));
		Assert.Equal (panel != "", printed.Contains ("analytics: screen " + cause + " = Level2\nsound gameoverclip"));
		// totalmoney is 50 + 150 = 200, and TotalEarning is 10 + 110 = 120, with 110 the earning
		// shown.
		Assert.Equal (200, Pref ("totalmoney"));
		Assert.Equal (120, Pref ("TotalEarning"));
		Assert.Equal (1, Pref ("batterypowerused1") - Pref ("batterypower1"));
		Assert.Equal ("2.5 km| 3|110| $ 120", string.Join ("|", Text ("levelTxt"), Text ("coinTxt"), Text ("earningTxt"), Text ("totalEarningTxt")));
	}

	[Fact]
	public void GameOverRestartsTheStoredLevelOrGoesToTheMainMenu ()
	{
		// The stored level is set after the scene loads and before the click.
		Play ("Game Over", "set level Level2", "click restartButton");
		Assert.True (Shown ("loading"));
		Assert.StartsWith ("ad: interstitial shown\nad: ad requested\nlevel Level2 loaded\n", Run ("wait 2"));
		Run ("load Game Over", "click mainMenuButton");
		Assert.Equal ("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void EachImageEffectBlitsThroughItsOwnMaterial ()
	{
		Play ("Level1");
		// Each effect's destination is the next one's source and the last draws to the screen;
		// Sepia Tone sets no material values.
		Assert.Equal ("blit frame -> texture1 through Sepia Tone\n"
			+ "blit texture1 -> texture2 through Twirl {_Angle = 50, _Center = (0.5, 0.5), _Radius = (0.3, 0.3)}\n"
			+ "blit texture2 -> screen through Vortex {_Angle = 50, _Center = (0.5, 0.5), _Radius = (0.4, 0.4)}\n", Run ("render"));
	}
}

// The example host: does the engine's part for the scripts in src/ and no more. It builds each scene in code
// with just the objects that the scripts use, fills the scripts' public fields as the inspector would, then
// reads commands from standard input, one a line, and runs frames of 1/50 s.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Main (string[] args)
	{
		// Command-line arguments are joined with spaces to name the first scene, so a scene such
		// as "Game Over" can be passed as two arguments; with none, the main menu loads.
		Start (args.Length > 0 ? string.Join (" ", args) : "Main Menu");
		// Commands run until standard input ends or a line reads "quit", ignoring surrounding
		// spaces.
		for (string line; (line = Console.ReadLine ()) != null && line.Trim () != "quit";)
		{
			// A failing command prints its message and the loop goes on; the inner exception is
			// shown because scripts are called through reflection, which wraps what they throw in
			// a TargetInvocationException.
			try { Run (line); }
			catch (Exception e) { Engine.Say ("error: " + (e.InnerException ?? e).Message); }
		}
	}

	public static void Start (string scene)
	{
		// The build callback must be set before the first load, since LoadPending calls it to make
		// the scene's objects.
		Engine.build = Build;
		Run ("load " + scene);
	}

	/// <summary>
	/// Names match without regard to case; with duplicate names the object added first wins, and a
	/// missing name gives null.
	/// </summary>
	public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => string.Equals (o.name, name, StringComparison.OrdinalIgnoreCase));

	public static void Run (string line)
	{
		// Empty entries are dropped, so runs of spaces count as one and a blank line does nothing.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		string rest = string.Join (" ", w.Skip (1));
		switch (w[0])
		{
		case "load":
			Application.LoadLevel (rest);
			// LoadLevel only records the level as pending; loading it here applies it at once
			// instead of at the end of a frame.
			Engine.LoadPending ();
			return;
		case "wait":
			// Seconds become a count of 0.02 s frames, rounded: "wait 1.9" runs 95 frames, and a
			// zero or negative time runs none.
			for (int i = (int)Math.Round (float.Parse (rest) / Engine.frameTime); i > 0; i--)
				Engine.Frame ();
			return;
		case "key":
			// The key is held for this one frame only, since each frame clears the key list; an
			// unknown key name throws and is reported by Main.
			Input.keys.Add (Enum.Parse<KeyCode> (rest));
			Engine.Frame ();
			return;
		case "set":
			string value = string.Join (" ", w.Skip (2));
			// The value is stored as an int when it parses as one, as a float only when it has a
			// dot, and otherwise as text: "set volume 1" stores 1, "set distance 12.34" stores
			// 12.34f, and "set level Level2" stores the string.
			if (int.TryParse (value, out int n))
				PlayerPrefs.SetInt (w[1], n);
			else if (value.Contains ('.') && float.TryParse (value, out float f))
				PlayerPrefs.SetFloat (w[1], f);
			else
				PlayerPrefs.SetString (w[1], value);
			return;
		case "screen":
			// No frame runs here, so scripts see the new size only when they next read it.
			Screen.width = int.Parse (w[1]);
			Screen.height = int.Parse (w[2]);
			return;
		case "prefs":
			foreach (var p in PlayerPrefs.values)
				Engine.Say (p.Key + " = " + p.Value);
			return;
		case "render":
			Render ();
			return;
		// These four commands act on an object named by the second word, and go on below after the
		// lookup.
		case "click": case "touch": case "hit": case "show":
			break;
		default:
			Engine.Say ("unknown command: " + w[0]);
			return;
		}
		// Only the second word is the name, so an object with a space in its name can't be
		// targeted.
		GameObject o = w.Length > 1 ? Find (w[1]) : null;
		if (o == null)
		{
			Engine.Say ("no object named " + rest);
			return;
		}
		// The object's world position serves as the pointer's screen point, which is where
		// Physics.Raycast finds that object's box.
		Vector3 at = o.transform.position;
		switch (w[0])
		{
		case "click":
			// A click takes two frames, press then release, since each frame clears both flags.
			Input.mousePosition = at;
			Input.mouseDown = true;
			Engine.Frame ();
			Input.mouseUp = true;
			Engine.Frame ();
			break;
		case "touch":
			// The finger defaults to 0, and the phase is matched without regard to case, so
			// "began" parses as Began.
			int finger = w.Length > 3 ? int.Parse (w[3]) : 0;
			Touch touch = new Touch { fingerId = finger, position = new Vector2 (at.x, at.y), phase = Enum.Parse<TouchPhase> (w[2], true) };
			// A touch replaces the one with the same finger, or is added; later frames keep it, as
			// Stationary, until one in which it ended, so "touch raceButton began" holds the
			// button through later waits.
			Input.touches = Input.touches.Any (t => t.fingerId == finger)
				? Input.touches.Select (t => t.fingerId == finger ? touch : t).ToArray () : Input.touches.Append (touch).ToArray ();
			Engine.Frame ();
			break;
		case "hit":
			// The colliding body carries only the tag from the third word; as a GameObject it
			// joins the scene's objects until the next load.
			Collision collision = new Collision { gameObject = new GameObject ("body") { tag = w[2] } };
			// OnCollisionEnter goes to every script on the object at once, without running a
			// frame.
			foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour> ())
				Engine.Send (s, "OnCollisionEnter", collision);
			break;
		case "show":
			Show (o);
			break;
		}
	}

	static void Show (GameObject o)
	{
		Transform t = o.transform;
		Engine.Say ($"{o.name}: {(o.activeInHierarchy ? "shown" : "hidden")}, position {t.position}, scale {t.localScale}, rotation {t.localEulerAngles}"
			+ (o.GetComponent<TextMesh> () is TextMesh m ? $", text \"{m.text}\"" : "")
			+ (o.GetComponent<AudioSource> () is AudioSource a ? $", volume {a.volume}" : ""));
		foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour> ())
			foreach (FieldInfo f in s.GetType ().GetFields ().Where (f => f.FieldType == typeof (float) || f.FieldType == typeof (int) || f.FieldType == typeof (bool)))
				Engine.Say ($"  {s.GetType ().Name}.{f.Name} = {f.GetValue (s)}");
	}

	/// <summary>The main camera draws a frame: each image effect's destination is the next one's source.</summary>
	static void Render ()
	{
		// With no image effects on the main camera nothing is drawn; with one, it draws straight
		// to the screen through a null destination.
		RenderTexture source = new RenderTexture { name = "frame" };
		ImageEffectBase[] effects = Camera.main.gameObject.GetComponents<ImageEffectBase> ();
		for (int i = 0; i < effects.Length; i++)
		{
			RenderTexture destination = i + 1 < effects.Length ? new RenderTexture { name = "texture" + (i + 1) } : null;
			Engine.Send (effects[i], "OnRenderImage", source, destination);
			source = destination;
		}
	}

	static GameObject Make (string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject (name);
		// The parent is set first so that x and y are taken relative to it.
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3 (x, y, 0);
		// An inactive object also hides its children, since activeInHierarchy checks each parent.
		o.SetActive (active);
		return o;
	}

	/// <summary>An object that the pointer can hit: a box collider of its scale.</summary>
	static GameObject Button (string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = Make (name, x, y, parent);
		o.tag = tag;
		// At the default scale of 1 the box is one unit wide and centred on the object, so a click
		// at its position hits it.
		o.AddComponent<Collider> ();
		return o;
	}

	static GameObject Cam (string name, string tag = "Untagged")
	{
		GameObject o = Make (name);
		o.tag = tag;
		o.AddComponent<Camera> ();
		return o;
	}

	/// <summary>
	/// Adds the script, to a new object named after it unless one is given, and fills its public fields as the
	/// inspector would: the object (or its component) named after the field, and a placeholder for each sound.
	/// </summary>
	static T Script<T> (GameObject o = null) where T : MonoBehaviour, new ()
	{
		// Without a given object, the new one is named after the script type, so Find can reach it
		// by that name.
		T script = (o ?? Make (typeof (T).Name)).AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields ())
		{
			// Fields match only objects that exist now, so each scene makes its named objects
			// before adding the scripts that use them.
			GameObject named = Find (f.Name);
			if (f.FieldType == typeof (AudioClip))
				f.SetValue (script, new AudioClip { name = f.Name });
			else if (named != null)
				f.SetValue (script, f.FieldType == typeof (GameObject) ? named : named.GetComponent (f.FieldType));
		}
		return script;
	}

	static void Build (string scene)
	{
		// A scene name with no case here builds nothing, so loading it gives an empty scene.
		switch (scene)
		{
		case "Main Menu":
			Cam ("Main Camera", "MainCamera");
			Button ("playButton", 0, 100);
			Button ("moreappsButton", 0, 50);
			Button ("feedbackButton", 0, 0);
			GameObject exitDialog = Make ("exitDialog", 0, -15);
			Button ("exitDialogYesButton", -100, 0, exitDialog);
			Button ("exitDialogNoButton", 100, 0, exitDialog);
			Make ("trans", active: false);
			Make ("loading", active: false);
			Script<Multires> (Make ("Multires", 200, 0)).gameObject.AddComponent<SpriteRenderer> ();
			Script<MultiresolutionObject> (Make ("MultiresolutionObject", 300, 0)).gameObject.AddComponent<SpriteRenderer> ();
			Script<MainMenu> ().gameObject.AddComponent<AudioSource> ();
			break;
		case "Mode Selection":
			Cam ("Main Camera", "MainCamera");
			Button ("backButton", 0, 0);
			Make ("loading", active: false);
			string[] modes = { "oneway", "twoway", "freemode", "timemode" };
			// The four mode buttons sit at x = 100, 200, 300 and 400, each tagged with its own
			// name.
			for (int i = 0; i < modes.Length; i++)
				Button (modes[i], 100 * (i + 1), 0, tag: modes[i]);
			Script<LevelSelection> ().gameObject.AddComponent<AudioSource> ();
			break;
		case "Level1": case "Level2":
			GameObject main = Cam ("Main Camera", "MainCamera");
			// Effects render in the order added: sepia tone, then twirl, then vortex.
			main.AddComponent<SepiaToneEffect> ().shader = new Shader { name = "Sepia Tone" };
			main.AddComponent<TwirlEffect> ().shader = new Shader { name = "Twirl" };
			main.AddComponent<VortexEffect> ().shader = new Shader { name = "Vortex" };
			Cam ("HudCamera");
			GameObject pause = Button ("pause", 0, 200);
			GameObject pausedialog = Make ("pausedialog");
			Button ("resume-01", 0, 100, pausedialog);
			Button ("restart-01", 0, 50, pausedialog);
			Button ("menu-01", 0, 0, pausedialog);
			Button ("cam", 100, 200, tag: "cam");
			Make ("loading", active: false);
			foreach (string text in new[] { "score", "distance", "speedometer" })
				Make (text).AddComponent<TextMesh> ();
			GameObject settings = Make ("settingsss", active: false);
			Button ("setting", 200, 200, tag: "setting");
			GameObject raceButton = Button ("raceButton", 300, 0);
			Make ("racepressed", parent: raceButton, active: false);
			Make ("strecher");
			Make ("gameplay");
			PauseMenuScript menu = Script<PauseMenuScript> ();
			menu.gameObject.AddComponent<AudioSource> ();
			// These two fields are set by hand because their names match no object.
			menu.pausebutton = pause;
			menu.settingzz = settings;
			Script<HudCameraScript> (raceButton).mytime = 60;
			Script<BreakScript> (Button ("breakButton", -300, 0));
			Script<AnimationClose> ();
			ObjectRotation rotation = Script<ObjectRotation> ();
			rotation.speed = 90;
			rotation.y = true;
			break;
		case "Game Over":
			Cam ("Main Camera", "MainCamera");
			foreach (string panel in new[] { "crash", "timeUp", "levelComplete", "loading" })
				Make (panel, active: false);
			Button ("restartButton", 0, 0);
			Button ("mainMenuButton", 100, 0);
			foreach (string text in new[] { "earningTxt", "totalEarningTxt", "coinTxt", "levelTxt" })
				Make (text).AddComponent<TextMesh> ();
			Script<GameOver> ().gameObject.AddComponent<AudioSource> ();
			break;
		}
	}
}

// A plain stand-in for the Unity engine (its 4.x API), not the engine: only the types and members that the
// scripts in src/ call, plus Engine, through which the example host adds objects, sets the frame's input and
// runs frames. There is no renderer, physics or sound: what a person would see or hear is one line on
// standard output. One screen pixel is one world unit, and a collider is a box of its object's scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString () => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => $"({x:0.###}, {y:0.###})";
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource> ();
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1), localEulerAngles;
		public Transform parent;
		public Vector3 position
		{
			// Unlike Unity, the world position is just the parents' positions added up; their
			// rotation and scale are ignored.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		/// <summary>
		/// Unlike Unity, Rotate adds the angles straight onto localEulerAngles, with no quaternion
		/// and no wrapping into 0 to 360.
		/// </summary>
		public void Rotate (float x, float y, float z) => localEulerAngles += new Vector3 (x, y, z);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine, null);
		public void StartCoroutine (string methodName) => Engine.Run (this, (IEnumerator)GetType ().GetMethod (methodName, Engine.anyMethod).Invoke (this, null), methodName);
		public void StopCoroutine (string methodName) => Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component { }
	public class SpriteRenderer : Component { }
	public class TextMesh : Component { public string text = ""; }
	public class AudioClip { public string name; }
	public class Collision { public GameObject gameObject; }
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }

	public class AudioSource : Component
	{
		public float volume = 1;
		public void PlayOneShot (AudioClip clip) => Engine.Say ($"sound {clip?.name} at volume {volume}");
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Where (o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
		public Ray ScreenPointToRay (Vector3 position) => new Ray { origin = position };
		/// <summary>
		/// Unlike Unity, no projection is done: the world point comes back unchanged as the screen
		/// point.
		/// </summary>
		public Vector3 WorldToScreenPoint (Vector3 position) => position;
	}

	public static class Physics
	{
		/// <summary>The nearest active collider whose box holds the ray's screen point.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			foreach (GameObject o in Engine.objects)
			{
				Vector3 p = o.transform.position, s = o.transform.localScale;
				if (o.GetComponent<Collider> () is Collider c && o.activeInHierarchy
					&& Math.Abs (ray.origin.x - p.x) <= s.x / 2 && Math.Abs (ray.origin.y - p.y) <= s.y / 2
					&& (hit.collider == null || p.z < hit.collider.transform.position.z))
					hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape }
	public struct Touch { public int fingerId; public Vector2 position; public TouchPhase phase; }

	/// <summary>
	/// The frame's input; the host sets it, and the one-frame parts are cleared after each frame. A touch stays,
	/// stationary, until a frame in which it ended.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keys = new List<KeyCode> ();
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp (int button) => button == 0 && mouseUp;
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetKey (KeyCode key) => keys.Contains (key);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
		public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves them between runs.
		/// </summary>
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		public static void SetInt (string key, int value) => values[key] = value;
		public static void SetFloat (string key, float value) => values[key] = value;
		public static void SetString (string key, string value) => values[key] = value;
		public static int GetInt (string key) => values.TryGetValue (key, out object v) && v is int i ? i : 0;
		public static float GetFloat (string key) => values.TryGetValue (key, out object v) && v is float f ? f : 0;
		public static string GetString (string key) => values.TryGetValue (key, out object v) && v is string s ? s : "";
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static string loadedLevelName;
		public static int loadedLevel => Engine.levels.IndexOf (loadedLevelName);
		/// <summary>
		/// The platform is fixed here, so code checking for Android takes its other branch.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		/// <summary>The level changes at the end of the frame.</summary>
		public static void LoadLevel (string name) => Engine.pending = name;
		public static void LoadLevel (int index) => LoadLevel (Engine.levels[index]);
		public static void OpenURL (string url) => Engine.Say ("open URL " + url);
		/// <summary>
		/// Unlike Unity's player, Quit only prints; the program keeps running.
		/// </summary>
		public static void Quit () => Engine.Say ("quit");
	}

	public enum ScreenOrientation { AutoRotation, LandscapeLeft }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class Debug
	{
		public static void Log (object message) => Engine.Say (message.ToString ());
	}

	public class Shader { public string name; }
	public class RenderTexture { public string name; }

	public class Material
	{
		public string name;
		public Dictionary<string, object> values = new Dictionary<string, object> ();
		public Material (Shader shader) { name = shader.name; }
		public void SetFloat (string key, float value) => values[key] = value;
		public void SetVector (string key, Vector2 value) => values[key] = value;
		public override string ToString () => name + (values.Count > 0 ? " {" + string.Join (", ", values.Select (v => v.Key + " = " + v.Value)) + "}" : "");
	}

	public static class Graphics
	{
		/// <summary>A null destination is the screen.</summary>
		public static void Blit (RenderTexture source, RenderTexture destination, Material material) =>
			Engine.Say ($"blit {source.name} -> {destination?.name ?? "screen"} through {material}");
	}

	/// <summary>The Android bridge, a device stand-in: each call is told, with its class and arguments.</summary>
	public class AndroidJavaObject
	{
		protected string className;
		public AndroidJavaObject (string className) { this.className = className; }
		public void Call (string methodName, params object[] args) =>
			Engine.Say ($"android {className}.{methodName}({string.Join (", ", args.Select (a => "\"" + a + "\""))})");
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { Engine.Say ("android class " + className); }
		public T CallStatic<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			return (T)(object)new AndroidJavaObject (className);
		}
	}

	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }

	/// <summary>The host's side of the stand-in: the scene's objects, the player loop, coroutines and level loads.</summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		/// <summary>Builds the named scene's objects; the host sets it.</summary>
		public static Action<string> build;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<string> levels = new List<string> ();
		internal static string pending;
		internal static double time, levelStart;
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public double resumeAt; }
		internal static List<Routine> routines = new List<Routine> ();

		public static void Say (string line) => Console.WriteLine (line);

		internal const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Calls the script's message method of that name, private or not, if it has one.</summary>
		public static void Send (MonoBehaviour script, string message, params object[] args) =>
			script.GetType ().GetMethod (message, anyMethod)?.Invoke (script, args);

		static void Call (string message, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour s in objects.ToList ().SelectMany (o => o.GetComponents<MonoBehaviour> ()))
				if (s.gameObject.activeInHierarchy && when (s))
					Send (s, message);
		}

		static void StartNewScripts () => Call ("Start", s => !s.started && (s.started = true));

		/// <summary>Loads the level asked for, if any: a new scene, then Awake and Start on each active script.</summary>
		public static void LoadPending ()
		{
			if (pending == null)
				return;
			string name = pending;
			pending = null;
			objects.Clear ();
			routines.Clear ();
			if (!levels.Contains (name))
				levels.Add (name);
			Application.loadedLevelName = name;
			levelStart = time;
			Say ("level " + name + " loaded");
			build (name);
			Call ("Awake", s => true);
			StartNewScripts ();
		}

		/// <summary>One frame: Start on scripts not yet started, Update, the coroutines due, then a level load.</summary>
		public static void Frame ()
		{
			// Unlike Unity, each frame lasts a fixed 0.02 s scaled by timeScale, so at a timeScale
			// of 0 time stands still.
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			StartNewScripts ();
			Call ("Update", s => s.started);
			foreach (Routine r in routines.ToList ())
				if (routines.Contains (r) && time >= r.resumeAt - 0.001)
					Step (r);
			Input.mouseDown = Input.mouseUp = false;
			Input.touches = Input.touches.Where (t => t.phase != TouchPhase.Ended).Select (t => t with { phase = TouchPhase.Stationary }).ToArray ();
			Input.keys.Clear ();
			LoadPending ();
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			if (r.body.MoveNext ())
				r.resumeAt = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			else
				routines.Remove (r);
		}
	}
}

// A small working replacement for iTween, the tween library: only the members that MainMenu calls. MoveTo
// moves the object's y to the target over the given time, frame by frame, along the named ease curve.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }

	// How far the "Back" curves overshoot, as a fraction of the distance.
	const float back = 1.70158f;
	float from, to, time, elapsed;
	EaseType easeType;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Replaces any tween that the object is running.</summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween> () ?? target.AddComponent<iTween> ();
		tween.from = target.transform.position.y;
		tween.to = (float)args["y"];
		tween.time = (float)args["time"];
		tween.easeType = (EaseType)args["easeType"];
		tween.elapsed = 0;
	}

	void Update ()
	{
		if (elapsed >= time)
			return;
		// Frame steps can fall a hair short of the end: within a millisecond of it counts as there.
		elapsed = elapsed + Time.deltaTime > time - 0.001f ? time : elapsed + Time.deltaTime;
		float p = elapsed / time, q = p - 1;
		float eased = easeType == EaseType.easeOutBack
			? 1 + (back + 1) * q * q * q + back * q * q
			: (back + 1) * p * p * p - back * p * p;
		Vector3 v = transform.position;
		transform.position = new Vector3 (v.x, elapsed < time ? from + (to - from) * eased : to, v.z);
	}
}

using UnityEngine;

public class AnimationClose : MonoBehaviour {

	public GameObject  strecher;
	public GameObject gameplay;
	// Use this for initialization
	void Start () {
		gameplay.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only bodies tagged "Vehicle" hide strecher; gameplay is hidden at Start and never shown
	/// here.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Vehicle")
		{
			Debug.Log("hit with collider");
			strecher.SetActive (false);
		}
		
	}
}

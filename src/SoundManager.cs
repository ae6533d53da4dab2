using UnityEngine;

public class SoundManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playSound(){
		// Needs an AudioSource on the same GameObject, or this throws.
		GetComponent<AudioSource>().Play ();
	}
}

using UnityEngine;

/// <summary>
/// Hides the object after time seconds; the count restarts each time it is enabled.
/// </summary>
public class DeactivateAfterTime : MonoBehaviour {
	float count;

	public float time = 6;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		count += Time.deltaTime;
		if (count >= time) {
			gameObject.SetActive (false);
		}
	}

	void OnEnable(){
		count = 0;
	}
}

using UnityEngine;

/// <summary>
/// Copies the target's world position every frame; target must be set, or Update throws.
/// </summary>
public class FollowPosition : MonoBehaviour {
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position = target.transform.position;
	
	}
}

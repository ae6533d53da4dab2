using UnityEngine;

/// <summary>
/// Destroys the object destructionTime seconds after Start; the count is not reset on re-enable.
/// </summary>
public class DestroyAfter : MonoBehaviour {
	float timer;

	public float destructionTime = 5.0f;

	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer >= destructionTime) {
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// A pooled coin: once enabled it moves to pos, and a moment later it is collected into the gold and hides itself.
/// </summary>
public class CoinController : MonoBehaviour {
	public double value;
	public Vector3 pos;
	public float collectDelay = 0.6f;

	void OnEnable () {
		transform.position = pos;
		Invoke ("Collect", collectDelay);
	}

	void Collect () {
		GoldSystemController.instance.AddGold (value);
		StatisticsController.instance.addStat ("coins", value);
		value = 0;
		gameObject.SetActive (false);
	}
}

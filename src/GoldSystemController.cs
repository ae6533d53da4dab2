/*
 * Holds the player's gold and writes it to JuicePrefs under GS_gold on every change. Spending goes
 * through AddGold with a negated amount.
 */
using UnityEngine;

/// <summary>
/// The player's gold, saved on every change.
/// </summary>
public class GoldSystemController : MonoBehaviour {
	public static GoldSystemController instance;

	public GameObject idlegoldbutton;

	double gold;

	void Awake () {
		instance = this;
		// A missing save starts the gold at 0.
		gold = JuicePrefs.GetDouble ("GS_gold", 0);
	}

	public double GetGold(){
		return gold;
	}

	public void AddGold(double amount){
		gold += amount;
		JuicePrefs.SetDouble ("GS_gold", gold);
	}

	public void SubstractGoldInmediate(double amount){
		AddGold (-amount);
	}
}

using UnityEngine;

/// <summary>
/// The team of helpers: their total DPS and levels, and the reset that prestige asks for.
/// </summary>
public class HelpersController : MonoBehaviour {
	public static HelpersController instance;

	public HelperClass[] helpers;

	void Awake () {
		instance = this;
		foreach (HelperClass helper in helpers) {
			helper.Load ();
		}
	}

	void Update () {
		if (HelperClass.doReset) {
			foreach (HelperClass helper in helpers) {
				helper.SetLevel (0);
			}
			HelperClass.doReset = false;
		}
	}

	public double GetTotalDPS(){
		double total = 0;
		foreach (HelperClass helper in helpers) {
			total += helper.GetDPS ();
		}
		return total;
	}

	public int getHelpersTotalLvls(){
		int total = 0;
		foreach (HelperClass helper in helpers) {
			total += helper.level;
		}
		return total;
	}

	public bool isCompleteTeamUnlocked(){
		foreach (HelperClass helper in helpers) {
			if (helper.level == 0) {
				return false;
			}
		}
		return true;
	}
}

/*
 * Keeps achievement counters in JuicePrefs under ACH_ keys. Count adds one and unlocks an
 * achievement only on the call where the count equals its goal. Crits are counted but have no
 * achievement. UpdateDPS stores the best DPS and unlocks when that best first reaches dpsGoal.
 */
using UnityEngine;

/// <summary>
/// Counts taps, kills, crits and cages, keeps the best DPS, and unlocks each achievement once when its count
/// reaches its goal.
/// </summary>
public class AchievementsController : MonoBehaviour {
	public static AchievementsController instance;

	public int killsGoal = 100;
	public int tapsGoal = 1000;
	public int critsGoal = 100;
	public int cagesGoal = 10;
	public double dpsGoal = 1000000;

	void Awake () {
		instance = this;
	}

	public void UpdateTaps(){
		Count ("ACH_taps", tapsGoal, PandaAchievement.Tap_Tap_Tap);
	}

	public void UpdateKills(){
		Count ("ACH_kills", killsGoal, PandaAchievement.MonsterSlayer);
	}

	public void UpdateCrits(){
		Count ("ACH_crits", critsGoal, null);
	}

	public void UpdateCages(){
		Count ("ACH_cages", cagesGoal, PandaAchievement.DefendersAssamble);
	}

	public void UpdateDPS(double dps){
		double best = JuicePrefs.GetDouble ("ACH_dps", 0);
		if (dps > best) {
			JuicePrefs.SetDouble ("ACH_dps", dps);
			// Unlocks only when this new best crosses the goal from below, so later records above
			// it never unlock again.
			if (best < dpsGoal && dps >= dpsGoal) {
				SocialFeatureManager.UnlockAchievement (PandaAchievement.EpicForestDefender);
			}
		}
	}

	void Count(string key, int goal, PandaAchievement? achievement){
		int count = JuicePrefs.GetInt (key, 0) + 1;
		JuicePrefs.SetInt (key, count);
		// Equality, not >=, means the unlock happens once. With tapsGoal 1000, only the 1000th tap
		// unlocks.
		if (count == goal && achievement.HasValue) {
			SocialFeatureManager.UnlockAchievement (achievement.Value);
		}
	}
}

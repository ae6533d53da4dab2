/*
 * Holds the current monster's type and health and the saved progress. SetMonsterHP picks the type,
 * derives the health from the level through PandaMath, applies the skin modifiers, and saves the
 * level and kill counts. DamageMonster subtracts and can show the damage as text, while Die plays
 * its animation and counts the kill statistics.
 */
using UnityEngine;

/// <summary>
/// The monster on screen: its type, health and the stage. The stage and kill count are saved whenever a new
/// monster is set.
/// </summary>
public class MonstersController : MonoBehaviour {
	public static MonstersController instance;

	public enum TypeOfMonster { Cage, Normal, MiniBoss, Boss }

	public const double HealthPerGold = 10;
	public const double MiniBossHealth = 4;
	public const double BossHealth = 8;

	public TypeOfMonster mType = TypeOfMonster.Normal;
	public int level = 1;
	public int maxMonsters = 10;
	public int monstersKilled;
	public int totalMonstersKilled;
	public bool isDead;
	public bool onBoss;
	public double currentMaxHealth;
	public int cageChance = 10;
	public Animator anim;

	double health;

	void Awake () {
		instance = this;
		level = JuicePrefs.GetInt ("MC_level", 1);
		monstersKilled = JuicePrefs.GetInt ("MC_killed", 0);
		totalMonstersKilled = JuicePrefs.GetInt ("MC_total", 0);
		SetMonsterHP ();
	}

	public double GetMonsterHP(){
		return health;
	}

	public void SetMonsterHP(){
		// Cage and Normal are rerolled on each call, while MiniBoss and Boss are kept.
		// Random.Range(0, 100) gives 0 to 99, so a cageChance of 10 gives a cage 10 times in 100.
		if (mType <= TypeOfMonster.Normal) {
			mType = Random.Range (0, 100) < cageChance ? TypeOfMonster.Cage : TypeOfMonster.Normal;
		}
		// The level's value from PandaMath is multiplied by HealthPerGold and floored. Mini bosses
		// then get 4 times that, and bosses 8 times.
		double hp = System.Math.Floor (PandaMath.GetFibonacciForLevel (level, 1, 1, 0.98, 0.95) * HealthPerGold);
		if (mType == TypeOfMonster.MiniBoss) {
			hp *= MiniBossHealth;
		} else if (mType == TypeOfMonster.Boss) {
			hp *= BossHealth;
		}
		if (SkinBonusController.instance != null) {
			// Bosses use bossHpModifier and other monsters use enemyHpModifier, each as a percent.
			// For example, 1000 HP with -15 becomes 850.
			float modifier = mType > TypeOfMonster.Normal ? SkinBonusController.instance.bossHpModifier : SkinBonusController.instance.enemyHpModifier;
			hp += hp * modifier / 100;
		}
		// Health is never set below 1, even when modifiers push hp to zero or below.
		currentMaxHealth = health = System.Math.Max (1, hp);
		JuicePrefs.SetInt ("MC_level", level);
		JuicePrefs.SetInt ("MC_killed", monstersKilled);
		JuicePrefs.SetInt ("MC_total", totalMonstersKilled);
	}

	public void DamageMonster(double damage, bool showText){
		// Health only decreases here and can fall below zero.
		health -= damage;
		if (showText) {
			DamageTextPanelController.instance.InstantiateDamageText (NumberToString.instance.Convert (damage));
		}
	}

	public void Hit(){
		anim.SetTrigger ("hit");
	}

	public void Die(){
		anim.SetTrigger ("die");
		StatisticsController.instance.addStat ("monsters", 1);
		if (mType == TypeOfMonster.Cage) {
			StatisticsController.instance.addStat ("cages", 1);
		} else if (mType > TypeOfMonster.Normal) {
			StatisticsController.instance.addStat ("bosses", 1);
		}
	}
}

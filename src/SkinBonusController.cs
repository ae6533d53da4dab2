/*
 * Builds four parallel bonus tables indexed by skin id (head, body, gun, set) and turns the
 * current skin selection into summed modifier fields that other code reads through the static
 * instance. setModifiers resets every field, then feeds the selected head, body and gun entries
 * through addModifier. It adds the set entry only when all three selections share one id. Start
 * fills the tables, so it must run before setModifiers is first called.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinBonusController : MonoBehaviour {
	/// <summary>
	/// Float fields sum the amount of every applied bonus of their type. For example, head 8 (dps
	/// 20) with gun 2 (dps 15) gives DpsModifier 35.
	/// </summary>
	public float DpsModifier;
	public float helpersDpsModifier;
	public float bossTimeModifier;
	/// <summary>
	/// Bool fields are switched on by their bonus type and ignore the amount, so gold_mountain's
	/// 300 is never stored.
	/// </summary>
	public bool goldMountain;
	public float goldDropModifier;
	public float criticalStrikeModifier;
	public float animalTruckChance;
	public bool pandaClones;
	public float bossHpModifier;
	public bool pandasFury;
	public float enemiesPerLevelModifier;
	public float enemyHpModifier;
	/// <summary>
	/// Accumulates bonuses whose type is bird_chance.
	/// </summary>
	public float tucanModifier;
	public bool magicCoconut;

	/// <summary>
	/// Entry i of every list belongs to skin id i, so all four lists must keep the same length and
	/// order.
	/// </summary>
	public List<SkinBonus> headBonusLibrary;
	public List<SkinBonus> bodyBonusLibrary;
	public List<SkinBonus> gunBonusLibrary;
	public List<SkinBonus> setBonusLibrary;

	/// <summary>
	/// Assigned in Start and read by SkinController's Start, so it must be set before that read
	/// happens.
	/// </summary>
	public static SkinBonusController instance;
	// Use this for initialization
	void Start () {
		instance = this;
		// Index 0 of each table is no_bonus, which addModifier ignores, so skin id 0 adds nothing.
		// Negative amounts such as boss_hp -15 lower the summed field.
		headBonusLibrary.Add(new SkinBonus("no_bonus",0));//0
		bodyBonusLibrary.Add(new SkinBonus("no_bonus",0));
		gunBonusLibrary.Add(new SkinBonus("no_bonus",0));
		setBonusLibrary.Add(new SkinBonus("no_bonus",0));

		headBonusLibrary.Add(new SkinBonus("dps",20));//1
		bodyBonusLibrary.Add(new SkinBonus("helpers_dps",30));
		gunBonusLibrary.Add(new SkinBonus("boss_time",3));
		setBonusLibrary.Add(new SkinBonus("gold_mountain",300));

		headBonusLibrary.Add(new SkinBonus("boss_hp",-15));//2
		bodyBonusLibrary.Add(new SkinBonus("enemy_hp",-10));
		gunBonusLibrary.Add(new SkinBonus("dps",15));
		setBonusLibrary.Add(new SkinBonus("helpers_dps",30));

		headBonusLibrary.Add(new SkinBonus("boss_time",5));//3
		bodyBonusLibrary.Add(new SkinBonus("helpers_dps",20));
		gunBonusLibrary.Add(new SkinBonus("gold_drop",20));
		setBonusLibrary.Add(new SkinBonus("critical_strike",25));

		headBonusLibrary.Add(new SkinBonus("boss_hp",-15));//4
		bodyBonusLibrary.Add(new SkinBonus("boss_time",4));
		gunBonusLibrary.Add(new SkinBonus("critical_strike",15));
		setBonusLibrary.Add(new SkinBonus("pandas_fury",60));

		headBonusLibrary.Add(new SkinBonus("gold_drop",25));//5
		bodyBonusLibrary.Add(new SkinBonus("critical_strike",15));
		gunBonusLibrary.Add(new SkinBonus("animal_truck",10));
		setBonusLibrary.Add(new SkinBonus("panda_clones",50));

		headBonusLibrary.Add(new SkinBonus("gold_drop",15));//6
		bodyBonusLibrary.Add(new SkinBonus("helpers_dps",10));
		gunBonusLibrary.Add(new SkinBonus("dps",20));
		setBonusLibrary.Add(new SkinBonus("enemies_per_lvl",-2));

		headBonusLibrary.Add(new SkinBonus("magic_coconut",50));//7
		bodyBonusLibrary.Add(new SkinBonus("gold_drop",10));
		gunBonusLibrary.Add(new SkinBonus("boss_time",5));
		setBonusLibrary.Add(new SkinBonus("boss_hp",-20));

		headBonusLibrary.Add(new SkinBonus("dps",20));//8
		bodyBonusLibrary.Add(new SkinBonus("gold_drop",15));
		gunBonusLibrary.Add(new SkinBonus("boss_time",4));
		setBonusLibrary.Add(new SkinBonus("bird_chance",20));

		headBonusLibrary.Add(new SkinBonus("dps",15));//9
		bodyBonusLibrary.Add(new SkinBonus("boss_hp",-20));
		gunBonusLibrary.Add(new SkinBonus("critical_strike",10));
		setBonusLibrary.Add(new SkinBonus("dps",30));

		headBonusLibrary.Add(new SkinBonus("boss_time",5));//10
		bodyBonusLibrary.Add(new SkinBonus("enemy_hp",-15));
		gunBonusLibrary.Add(new SkinBonus("gold_drop",15));
		setBonusLibrary.Add(new SkinBonus("gold_drop",30));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Recomputes the modifiers from the stored selection. With head, body and gun all set to 5,
	/// this gives gold_drop 25, critical_strike 15 and animal_truck 10, and because the ids match,
	/// pandaClones becomes true.
	/// </summary>
	public void setModifiers(){
		// addModifier only adds, so without this reset every call would stack onto the previous
		// totals.
		clearModifiers ();
		// Stored ids are used directly as indexes and must lie within the lists as built in Start
		// (0 to 10).
		addModifier ( bodyBonusLibrary[ JuicePrefs.GetInt("BodySkinSelected",0)]);
		addModifier ( headBonusLibrary [ JuicePrefs.GetInt("HeadSkinSelected",0)]);
		addModifier ( gunBonusLibrary [ JuicePrefs.GetInt("GunSkinSelected",0)]);
		// Head is compared with both body and gun, so the set bonus applies only when all three
		// ids are equal.
		if(	JuicePrefs.GetInt("BodySkinSelected",0) == JuicePrefs.GetInt("HeadSkinSelected",0) &&
		  JuicePrefs.GetInt("HeadSkinSelected",0) == JuicePrefs.GetInt("GunSkinSelected",0))
			{
			addModifier (setBonusLibrary [JuicePrefs.GetInt("HeadSkinSelected",0)]);
			}
	}

	public void clearModifiers(){
		DpsModifier = 0;
		helpersDpsModifier = 0;
		bossTimeModifier = 0;
		goldMountain = false;
		goldDropModifier = 0;
		criticalStrikeModifier = 0;
		animalTruckChance = 0;
		pandaClones = false;
		bossHpModifier = 0;
		pandasFury = false;
		enemiesPerLevelModifier = 0;
		enemyHpModifier = 0;
		tucanModifier = 0;
		magicCoconut = false;

	}

	/// <summary>
	/// Matches the type string exactly. Unknown types, including no_bonus, leave every field
	/// unchanged.
	/// </summary>
	public void addModifier(SkinBonus bonus){
		if(bonus.type == "dps"){
			DpsModifier += bonus.amount;
		}else if(bonus.type == "helpers_dps"){
			helpersDpsModifier += bonus.amount;
		}else if(bonus.type == "boss_time"){
			bossTimeModifier += bonus.amount;
		}else if(bonus.type == "gold_mountain"){
			goldMountain = true;
		}else if(bonus.type == "gold_drop"){
			goldDropModifier += bonus.amount;
		}else if(bonus.type == "critical_strike"){
			criticalStrikeModifier += bonus.amount;
		}else if(bonus.type == "animal_truck"){
			animalTruckChance += bonus.amount;
		}else if(bonus.type == "panda_clones"){
			pandaClones = true;
		}else if(bonus.type == "boss_hp"){
			bossHpModifier += bonus.amount;
		}else if(bonus.type == "pandas_fury"){
			pandasFury = true;
		}else if(bonus.type == "enemies_per_lvl"){
			enemiesPerLevelModifier += bonus.amount;
		}else if(bonus.type == "enemy_hp"){
			enemyHpModifier += bonus.amount;
		}else if(bonus.type == "bird_chance"){
			tucanModifier += bonus.amount;
		}else if(bonus.type == "magic_coconut"){
			magicCoconut = true;
		}

	}
}

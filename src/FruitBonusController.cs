using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds bonus modifiers plus the skin bonus lists; clearModifiers zeroes the modifiers but leaves
/// the lists.
/// </summary>
public class FruitBonusController : MonoBehaviour {
	//bonus base a ser usado en el minijuego de la frutas
	public float DpsModifier;
	public float bossDamageModifier;
	public float goldDropModifier;
	public float criticalStrikeModifier;
	public float criticalDamageModifier;
	public float animalTruckChance;
	public float cooldownModifier;
	public float enemiesPerLevelModifier;
	public float skillDurationModifier;
	public List<SkinBonus> headBonusLibrary;
	public List<SkinBonus> bodyBonusLibrary;
	public List<SkinBonus> gunBonusLibrary;
	public List<SkinBonus> setBonusLibrary;
	public static FruitBonusController instance;
	// Use this for initialization
	void Start () {
		// instance is set in Start, so callers during Awake still see null.
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void clearModifiers(){
		DpsModifier = 0;
		bossDamageModifier = 0;
		goldDropModifier = 0;
		criticalStrikeModifier = 0;
		criticalDamageModifier = 0;
		animalTruckChance = 0;
		cooldownModifier = 0;
		enemiesPerLevelModifier = 0;
		skillDurationModifier = 0;
	}
}

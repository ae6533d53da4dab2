/// <summary>
/// The game's formulas: upgrade costs and damage, monster gold, and the bonuses of skins, fruit and flowers.
/// </summary>
public static class PandaMath {
	public const float PandaDamageBase = 1;
	public const float PandaDamageBaseCost = 5;
	public const float TapCritDamageMin = 2;
	public const float TapCritDamageMax = 4;

	public const double UpgradeCostGrowth = 1.074;
	public const double UpgradeDamageGrowth = 1.02;
	public const double EffectivenessStep = 0.1;
	public const double MonsterGold = 3;
	public const double BossGoldFactor = 5;
	public const double CageGoldFactor = 2;
	public const double GoldAllBonus = 1;
	public const double MonsterGoldBonus = 1;
	public const double BossGoldBonus = 2;
	public const double CageGoldBonus = 3;
	public const double FlowerDamageBonus = 0.1;
	public const float BaseCritChance = 5;
	public const float CritDamage = 1;
	public const float CritDamageOnBoss = 1.5f;

	public static double GetUpgradeCost(int level, double baseCost){
		return System.Math.Floor (baseCost * System.Math.Pow (UpgradeCostGrowth, level - 1));
	}

	public static double GetUpgradeDamage(int level, double baseDamage){
		return baseDamage * level * System.Math.Pow (UpgradeDamageGrowth, level);
	}

	public static double IncreasedEfectiveness(int level){
		return 1 + level * EffectivenessStep;
	}

	public static double DecreasedEfectiveness(int level){
		return 1 / (1 + level * EffectivenessStep / 10);
	}

	/// <summary>
	/// The level-th term of the sequence that starts first, second and goes on as a times the last plus b times
	/// the one before.
	/// </summary>
	public static double GetFibonacciForLevel(int level, double first, double second, double a, double b){
		if (level <= 1) {
			return first;
		}
		double before = first, last = second;
		for (int i = 2; i < level; i++) {
			double next = a * last + b * before;
			before = last;
			last = next;
		}
		return last;
	}

	public static double GetGoldBonus(bool isBoss, bool isCage){
		return MonsterGold * (isBoss ? BossGoldFactor : 1) * (isCage ? CageGoldFactor : 1);
	}

	public static double GetGoldAllBonus(){
		return GoldAllBonus;
	}

	public static double GetGoldMonstereBonus(){
		return MonsterGoldBonus;
	}

	public static double GetGoldBossBonus(){
		return BossGoldBonus;
	}

	public static double GetGoldCageBonus(){
		return CageGoldBonus;
	}

	public static double GetTapDamageBonus(){
		return SkinBonusController.instance.DpsModifier / 100;
	}

	public static double DamageAllBonus(){
		return 1 + MagicFlowerSystemController.instance.GetFlowers () * FlowerDamageBonus;
	}

	public static float CurrentCritChance(){
		return BaseCritChance + SkinBonusController.instance.criticalStrikeModifier + FruitBonusController.instance.criticalStrikeModifier * 100;
	}

	public static float CurrentCritDamage(){
		return CritDamage;
	}

	public static float CurrentCritDamageOnBoss(){
		return CritDamageOnBoss;
	}
}

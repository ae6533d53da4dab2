/// <summary>
/// One helper of the team: a saved level and the DPS it gives, raised by the skins' helpersDpsModifier.
/// Prestige sets doReset, and HelpersController then puts every helper back to level 0 once.
/// </summary>
[System.Serializable]
public class HelperClass {
	public static bool doReset;

	public string id;
	public double baseDps = 1;
	public int level;

	public void Load(){
		level = JuicePrefs.GetInt ("Helper_" + id + "_lvl", 0);
	}

	public void SetLevel(int newLevel){
		level = newLevel;
		JuicePrefs.SetInt ("Helper_" + id + "_lvl", level);
	}

	public double GetDPS(){
		double dps = level * baseDps;
		return dps + dps * SkinBonusController.instance.helpersDpsModifier / 100;
	}
}

using UnityEngine;

/// <summary>
/// The magic flowers that prestige and big bosses give; each raises all damage through PandaMath.
/// </summary>
public class MagicFlowerSystemController : MonoBehaviour {
	public static MagicFlowerSystemController instance;

	int flowers;

	void Awake () {
		instance = this;
		flowers = JuicePrefs.GetInt ("MF_flowers", 0);
	}

	public int GetFlowers(){
		return flowers;
	}

	public void AddFlowers(int amount){
		flowers += amount;
		JuicePrefs.SetInt ("MF_flowers", flowers);
		StatisticsController.instance.addStat ("flowers", amount);
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The magic beans, the currency of skills and skins: saved, shown on beansText, and the gains counted in the
/// statistic beans.
/// </summary>
public class MagicBeanSystemController : MonoBehaviour {
	public static MagicBeanSystemController instance;

	public Text beansText;

	int beans;

	void Awake () {
		instance = this;
		beans = JuicePrefs.GetInt ("MB_beans", 0);
		beansText.text = beans.ToString ();
	}

	public int GetTotalBeans(){
		return beans;
	}

	/// <summary>
	/// A negative amount spends.
	/// </summary>
	public void AddBeans(int amount){
		beans += amount;
		JuicePrefs.SetInt ("MB_beans", beans);
		beansText.text = beans.ToString ();
		if (amount > 0) {
			StatisticsController.instance.addStat ("beans", amount);
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Gold skills. The Money Shot, bought with gold at a price that doubles with each use, makes every tap pay
/// MoneShotValue of a kill's gold for a while; prestige puts the prices back to their base.
/// </summary>
public class SkillsManager : MonoBehaviour {
	public static SkillsManager instance;

	public bool MoneyShotActive;
	public double MoneShotValue = 0.25;
	public double moneyShotBasePrice = 50;
	public float moneyShotDuration = 30;

	void Awake () {
		instance = this;
	}

	public double GetMoneyShotPrice(){
		return JuicePrefs.GetDouble ("SK_MoneyShotPrice", moneyShotBasePrice);
	}

	public void BuyMoneyShot(){
		double price = GetMoneyShotPrice ();
		if (!MoneyShotActive && GoldSystemController.instance.GetGold () >= price) {
			GoldSystemController.instance.SubstractGoldInmediate (price);
			JuicePrefs.SetDouble ("SK_MoneyShotPrice", price * 2);
			StartCoroutine (MoneyShot ());
		}
	}

	IEnumerator MoneyShot(){
		MoneyShotActive = true;
		yield return new WaitForSeconds (moneyShotDuration + moneyShotDuration * FruitBonusController.instance.skillDurationModifier);
		MoneyShotActive = false;
	}

	public void resetSkillPrices(){
		JuicePrefs.SetDouble ("SK_MoneyShotPrice", moneyShotBasePrice);
	}
}

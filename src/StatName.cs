/*
 * Each time it is enabled, shows the stored name for code followed by a colon.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatName : MonoBehaviour {

	public Text uitext;
	public string code;

	// Use this for initialization
	void OnEnable () {

		uitext.text = StatisticsController.instance.getStatName (code) +  ":";
	
	}
	

}

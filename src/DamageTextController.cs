using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pooled floating damage number. Enabling it replays the "hit" animation and hides it again
/// 1.1 s later.
/// </summary>
public class DamageTextController : MonoBehaviour {

	public Animator TextAnim;
	public Text DamageText;
	public int initialfontsize = 50;
	// Use this for initialization
	void Awake () {
		// Read once from the prefab, before the first use sets any size, so crits, which are 1.5
		// times larger, can be reset on the next use.
		initialfontsize = DamageText.fontSize;
	}

	void OnEnable () {
		DamageText.fontSize = initialfontsize;
		transform.localScale = Vector3.one;
		TextAnim.SetTrigger ("hit");
		Invoke ("Deactivate", 1.1f);
	}

	public void setText(string damage, bool crit){
		if (crit) {
			DamageText.fontSize = (int)(initialfontsize * 1.5f);
			DamageText.fontStyle = FontStyle.BoldAndItalic;
		} else {
			DamageText.fontSize = initialfontsize;
			DamageText.fontStyle = FontStyle.Bold;
		}

		// A random leading or trailing space shifts centred text slightly, so repeated hits do not
		// stack exactly.
		if (Random.Range (0, 10) > 5) {
			if (Random.Range (0, 10) > 5) {
				DamageText.text = damage + " ";
			} else {
				DamageText.text = " " + damage;
			}
		} else {
			DamageText.text = damage;
		}
	}

	void Deactivate(){
		gameObject.SetActive (false);
	}
}

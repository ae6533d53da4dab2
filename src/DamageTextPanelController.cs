using UnityEngine;

/// <summary>
/// Pool of damage texts. Child 0 is reserved for fury damage, and the ring below cycles through
/// children 1 to n-1.
/// </summary>
public class DamageTextPanelController : MonoBehaviour {
	public static DamageTextPanelController instance;

	public DamageTextController[] TextDamage;

	int current = 1;
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start(){
		TextDamage = new DamageTextController[transform.childCount];
		for (int i = 0; i < TextDamage.Length; i++) {
			TextDamage [i] = transform.GetChild (i).GetComponent<DamageTextController> ();
		}
	}

	/// <summary>
	/// Este metodo instancia el objeto indicado con el texto indicado
	/// </summary>
	/// <param name="damage">texto a mostrar</param>
	public void InstantiateDamageText(string damage, bool crit = false){
		// Activated before setText so that OnEnable's font reset runs first and the crit size set
		// afterwards is kept.
		TextDamage[current].gameObject.SetActive (true);
		TextDamage [current].setText (damage, crit);
		current++;
		if (current == TextDamage.Length) {
			// Wraps to 1, not 0, to skip the fury slot.
			current = 1;
		}
	}

	public void InstanciateFuryDamage(string damage, bool crit = false){
		TextDamage[0].gameObject.SetActive (true);
		TextDamage [0].setText (damage, crit);
	}
}

using UnityEngine;

/// <summary>
/// The first-run hint to tap the monster, hidden once the monster has been tapped.
/// </summary>
public class TutorialController : MonoBehaviour {
	public static TutorialController instance;

	public bool tappedMonster;
	public GameObject tapMonsterHint;

	void Awake () {
		instance = this;
		tappedMonster = JuicePrefs.GetInt ("TutorialclickedTapMonster", 0) == 1;
	}

	void Update () {
		tapMonsterHint.SetActive (!tappedMonster);
	}
}

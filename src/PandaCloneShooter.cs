using UnityEngine;

/// <summary>
/// The panda clone beside the player's panda, shown while the skins' pandaClones bonus is on.
/// </summary>
public class PandaCloneShooter : MonoBehaviour {
	public static PandaCloneShooter instance;

	public GameObject panda;

	void Awake () {
		instance = this;
	}

	void Update () {
		panda.SetActive (SkinBonusController.instance.pandaClones);
	}
}

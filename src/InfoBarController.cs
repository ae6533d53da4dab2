using UnityEngine;

/// <summary>
/// The info bar: on its next Update it shows or hides the prestige button that GameManager asked for.
/// </summary>
public class InfoBarController : MonoBehaviour {
	public static bool activateButton;
	public static bool deactivateButton;

	public GameObject prestigeButton;

	void Update () {
		if (activateButton) {
			prestigeButton.SetActive (true);
			activateButton = false;
		}
		if (deactivateButton) {
			prestigeButton.SetActive (false);
			deactivateButton = false;
		}
	}
}

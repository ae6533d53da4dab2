using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message on its panel; the panel hides itself through DeactivateAfterTime.
/// </summary>
public class NotificationController : MonoBehaviour {
	public static NotificationController instance;

	public GameObject panel;
	public Text message;

	void Awake () {
		instance = this;
	}

	public void SetNotification(string text){
		message.text = text;
	}

	public void Show(){
		panel.SetActive (true);
	}
}

/*
 * Acts as a filter tab: selecting it hides one group of skin buttons, shows another and moves the
 * highlight aura to itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinFilter : MonoBehaviour {

	public GameObject[] enabledButtons;
	public GameObject[] disableButtons;
	public GameObject[] disableAura;
	public GameObject aura;

	/// <summary>
	/// When set, this tab applies its filter on Start.
	/// </summary>
	public bool isSelected;
	// Use this for initialization
	void Start () {
		if(isSelected){
			selectButton();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void selectButton(){
		Debug.Log ("Filtering");
		foreach(GameObject buttonObj in disableButtons){
			// Each hidden button is refreshed before it is deactivated.
			buttonObj.GetComponent<SkinButton>().updateButton();
			buttonObj.SetActive(false);
		}
		foreach(GameObject buttonObj in enabledButtons){
			buttonObj.SetActive(true);
		}
		// Turns off other tabs' aura images so that only this tab's aura shows.
		foreach(GameObject buttonObj in disableAura){
			buttonObj.GetComponent<Image>().enabled = false;
		}
		aura.GetComponent<Image>().enabled = true;

	}
}

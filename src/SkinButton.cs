/*
 * Shows one skin shop entry. Start, which updateButton re-runs, enables the button's own Image as
 * a selection highlight when its id is selected for its slot. Start also shows or hides the owned
 * marker from the stored purchase flags. Clicking forwards the entry to SkinController.selectSkin.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinButton : MonoBehaviour {
	public int id;
	public int type;//0,1,2,3 = head,body,gun,set
	public GameObject ownedSprite;
	public Image iconSprite;
	public Text itemName;
	public Text itemStats;
	public Text itemPrice;
	// Use this for initialization
	void Start () {
		// Each slot compares this id against its own stored selection, read with default 0.
		if(type == 0){
			if(JuicePrefs.GetInt("HeadSkinSelected",0) == id){
				GetComponent<Image>().enabled = true;
			}else{
				GetComponent<Image>().enabled = false;
			}
		}else if(type == 1){
			if(JuicePrefs.GetInt("BodySkinSelected",0) == id){
				GetComponent<Image>().enabled = true;
			}else{
				GetComponent<Image>().enabled = false;
			}
		}else if(type == 2){
			if(JuicePrefs.GetInt("GunSkinSelected",0) == id){
				GetComponent<Image>().enabled = true;
			}else{
				GetComponent<Image>().enabled = false;
			}
		}else if(type == 3){
			// A set button is highlighted only when head, body and gun all hold this id.
			if(JuicePrefs.GetInt("HeadSkinSelected",0) == id &&
				 JuicePrefs.GetInt("BodySkinSelected",0) == id &&
				JuicePrefs.GetInt("GunSkinSelected",0) == id){
			Debug.Log ("Enabling skin combo button id # " +id);
				GetComponent<Image>().enabled = true;
			}else{
				GetComponent<Image>().enabled = false;
			}
		}

		// The purchase key is built from id and type, so id 4 of type 2 reads "Skin4.2Bought". Any
		// non-zero value means owned.
		if(JuicePrefs.GetInt("Skin"+id+"."+type+"Bought",0) != 0){
			activateCheckSprite();
		}else{
			deactivateCheckSprite();
		}
		// For set buttons this overrides the result above: the set counts as owned only when
		// pieces 0, 1 and 2 are all bought, so buying the three pieces separately also marks it.
		if(type == 3){
			bool allPiecesBought = true;
			for(int i = 0; i<3; i++){
				if(JuicePrefs.GetInt("Skin"+id+"."+i+"Bought",0) == 0){
					allPiecesBought = false;
				}
			}
			if(allPiecesBought)
				activateCheckSprite();
			else
				deactivateCheckSprite();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void toggleSelection(){
		GetComponent<Image>().enabled = !GetComponent<Image>().enabled;
	}
	public void enableSelection(){
		GetComponent<Image>().enabled = true;
	}
	public void disableSelection(){
		GetComponent<Image>().enabled = false;
	}

	public void selectSkin(){
		// Passes showPrompt as true, so the controller opens the buy prompt when this skin is not
		// yet owned.
		SkinController.instance.selectSkin (id, type,iconSprite,itemName.text,itemStats.text,itemPrice.text, true);
	}

	/// <summary>
	/// Refreshes the highlight and owned marker after selections or purchases change.
	/// </summary>
	public void updateButton(){
		Start();
	}

	public void activateCheckSprite(){
		ownedSprite.SetActive(true);
	}
	
	public void deactivateCheckSprite(){
		ownedSprite.SetActive(false);
	}
}

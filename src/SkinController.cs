/*
 * Drives the skin selection screen and the character's look. The instance with
 * windowSelectionPanda becomes instance and handles previews, buying and bonus text; any other
 * becomes playerInstance, whose sprites are refreshed when the window toggles. Choosing a skin
 * previews and stores it at once, keeping the prior selection in static fields so cancelBuy can
 * restore it. buySkin then marks the skin owned and charges beans.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SkinController : MonoBehaviour {
	
	/// <summary>
	/// Each element needs a SpriteRenderer. Indexes 0, 1, 2, 4, 5 and 7 belong to the body, 3 to
	/// the head and 6 to the gun, so at least eight elements are needed.
	/// </summary>
	public GameObject[] components;

	/// <summary>
	/// Sprite arrays are indexed by skin id, the same ids used by the bonus tables.
	/// </summary>
	public Sprite[] torsos;
	public Sprite[] piernasIz;
	public Sprite[] piernasDer;
	public Sprite[] cabezas;
	public Sprite[] brazosIz;
	public Sprite[] brazosDer;
	public Sprite[] armas;
	public Sprite[] manos;

	private List<Sprite[]> skins;

	public GameObject[] skinButtons;
	public GameObject characterSelectionWindow;
	public static SkinController instance = null; 

	public static SkinController playerInstance;

	public Text magicBeans;

	public Text bonusText;

	public GameObject skinBuyingPrompt;

	public Button yesBuyButton;
	public Image skinSelectedIcon;
	public Text itemName;
	public Text itemStats;
	public Text itemPrice;

	/// <summary>
	/// Selection captured by selectSkin before it changes anything; cancelBuy restores from these.
	/// </summary>
	private static int lastHead;
	private static int lastBody;
	private static int lastGun;

	/// <summary>
	/// Skin awaiting purchase, set by selectSkin and read by buySkin.
	/// </summary>
	private static int buyingSkinID;
	private static int buyingSkinType;

	public bool windowSelectionPanda;

	public static SkinBonusController skinBonusController;

	public GameObject buyBeansPrompt;

	// Use this for initialization
	void Start () {
		if(windowSelectionPanda){
			skinBonusController = SkinBonusController.instance;
			skinBonusController.setModifiers();
			instance = this;
			setBonusText();
		}else{
			playerInstance = this;	
		}
	}

	void Awake(){
		// Skin 0's three pieces and its set are marked bought on every Awake, so the default skin
		// always counts as owned.
		JuicePrefs.SetInt("Skin"+0+"."+0+"Bought",1);
		JuicePrefs.SetInt("Skin"+0+"."+1+"Bought",1);
		JuicePrefs.SetInt("Skin"+0+"."+2+"Bought",1);
		JuicePrefs.SetInt("Skin"+0+"."+3+"Bought",1);
		// Applies the stored selection to the sprites before any Start runs.
		enableBody (JuicePrefs.GetInt ("BodySkinSelected", 0));
		enableHead(JuicePrefs.GetInt ("HeadSkinSelected", 0));
		enableGun(JuicePrefs.GetInt ("GunSkinSelected", 0));
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void enableBody(int i){
		components [ 0].GetComponent<SpriteRenderer> ().sprite = torsos [i];
		components [ 1].GetComponent<SpriteRenderer> ().sprite = piernasIz [i];
		components [ 2].GetComponent<SpriteRenderer> ().sprite = piernasDer [i];
		components [ 4].GetComponent<SpriteRenderer> ().sprite = brazosIz [i];		
		components [ 5].GetComponent<SpriteRenderer> ().sprite = brazosDer [i];
		components [ 7].GetComponent<SpriteRenderer> ().sprite = manos [i];
	}
	void enableHead(int i){
		
		components [ 3].GetComponent<SpriteRenderer> ().sprite = cabezas[i];	
	}
	void enableGun(int i){
		
		components [ 6].GetComponent<SpriteRenderer> ().sprite = armas [i];
		}
	
	void selectBody(int i){
		JuicePrefs.SetInt ("BodySkinSelected", i);
	}
	void selectHead(int i){
		JuicePrefs.SetInt ("HeadSkinSelected", i);
	}
	void selectGun(int i){
		JuicePrefs.SetInt ("GunSkinSelected", i);
	}

	/// <summary>
	/// Saves the selection even for unowned skins, so the preview persists. The prior ids are
	/// captured first so that cancelBuy can revert. Type 3 applies one id to all three slots.
	/// </summary>
	public void selectSkin(int id, int type, Image icon, string name, string specs, string price, bool showPrompt){
		buyingSkinID = id;
		buyingSkinType = type;
		lastBody = JuicePrefs.GetInt ("BodySkinSelected", 0);
		lastHead = JuicePrefs.GetInt ("HeadSkinSelected", 0);
		lastGun = JuicePrefs.GetInt ("GunSkinSelected", 0);
		if(type == 0){
			enableHead(id);
			selectHead(id);
		}else if(type == 1){
			enableBody(id);
			selectBody(id);
		}else if(type == 2){
			enableGun(id);
			selectGun(id);
		}else if(type == 3){
			enableGun(id);
			enableHead(id);
			enableBody(id);
			selectGun(id);
			selectHead(id);
			selectBody(id);
		}
		
		// Buttons are refreshed before setBonusText because it reads their highlight Images.
		foreach(GameObject skin in skinButtons){
			skin.GetComponent<SkinButton>().updateButton();
		}
		setBonusText ();
		skinBonusController.setModifiers();
		if(showPrompt){
			// The prompt opens only for an unowned skin. Selecting an owned skin ends here.
			if(JuicePrefs.GetInt ("Skin" + id + "." + type + "Bought", 0) == 0){
				skinSelectedIcon.sprite = icon.sprite;
				skinBuyingPrompt.SetActive(true);
				itemName.text = name;
				itemStats.text = specs;
				itemPrice.text = price;
			}
		}
	}

	public void buySkin(){

		// The price is parsed from the prompt's text. When beans fall short, only the buy beans
		// prompt opens and the previewed selection stays.
		if(int.Parse (itemPrice.text) <= MagicBeanSystemController.instance.GetTotalBeans()){
			int id = buyingSkinID;
			int type = buyingSkinType;
			if(type == 0){
				selectHead(id);
			}else if(type == 1){
				selectBody(id);
			}else if(type == 2){
				selectGun(id);
			}else if(type == 3){
				selectGun(id);
				selectHead(id);
				selectBody(id);
			}
			// A set purchase writes keys 0 to 3, so each piece button and the set key itself show
			// as owned.
			if(type != 3)
				JuicePrefs.SetInt ("Skin" + id + "." + type + "Bought", 1 );
			else{
				for(int i = 0;i <= 3; i++){
					JuicePrefs.SetInt ("Skin" + id + "." + i + "Bought", 1 );
				}
			}
			
			foreach(GameObject skin in skinButtons){
				skin.GetComponent<SkinButton>().updateButton();
			}
			setBonusText();
			MagicBeanSystemController.instance.AddBeans(-int.Parse (itemPrice.text));
			skinBuyingPrompt.SetActive(false);
		}else{
			buyBeansPrompt.SetActive(true);

		}
	}

	/// <summary>
	/// Relies on playerInstance having run its Start. The player's sprites are rebuilt from the
	/// stored selection on every toggle.
	/// </summary>
	public void toggleCharacterSelectionWindow(){
		GameManager.instance.getBonuses ();
		playerInstance.enableBody (JuicePrefs.GetInt ("BodySkinSelected", 0));
		playerInstance.enableHead (JuicePrefs.GetInt ("HeadSkinSelected", 0));
		playerInstance.enableGun (JuicePrefs.GetInt ("GunSkinSelected", 0));
		characterSelectionWindow.SetActive(!characterSelectionWindow.activeSelf);
		setBonusText ();
	}

	/// <summary>
	/// Reapplies and re-saves the selection captured by the last selectSkin call.
	/// </summary>
	public void cancelBuy(){
		enableBody (lastBody);
		enableHead (lastHead);
		enableGun (lastGun);
		selectGun (lastGun);
		selectHead (lastHead);
		selectBody (lastBody);
		foreach(GameObject skin in skinButtons){
			skin.GetComponent<SkinButton>().updateButton();
		}
		setBonusText ();
		skinBonusController.setModifiers();
		skinBuyingPrompt.SetActive(false);
	}

	/// <summary>
	/// Joins the stats text of every highlighted button with non-empty stats. Two entries "A" and
	/// "B" give "A | " and then "A | B", because the separator is cleared for the last item.
	/// </summary>
	public void setBonusText(){
		bonusText.text = string.Empty;

		List<string> list = new List<string>();

		foreach(GameObject button in skinButtons){
			if(button.GetComponent<Image>().enabled && button.GetComponent<SkinButton>().itemStats.text != string.Empty){
				Debug.Log(button.GetComponent<SkinButton>().itemStats.text);
				list.Add(button.GetComponent<SkinButton>().itemStats.text);
			}
		}
		int i = 0;
		string sep = " | ";
		foreach(string s in list){
			if( i == (list.Count -1) ){
				sep = string.Empty;
			}
			bonusText.text += s + sep;
			i++;
		}
	}

	/// <summary>
	/// Waits five seconds, then rebuilds the bonus text.
	/// </summary>
	IEnumerator delayedInfoText(){
		yield return new WaitForSeconds(5);
		setBonusText ();
	}
}

using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Friends high-score board. It fetches the app's scores and then the user's friends, and builds
/// one panel per friend who has a score, plus the player's own panel.
/// </summary>
public class FacebookPanelController : MonoBehaviour {
	public GameObject loginButton;
	public GameObject personsPanel;
	public GameObject mePanel;
	public GameObject friendPanel;

	int myScore;
	int myPrestiges;

	public static FacebookPanelController instance = null;

	Texture2D profilePic;
	Sprite profilePicSprite;

	// The players string returned on the scores query
	private string players;
	// The friends string returned on the friends query
	private string friends;

	public List<GameObject> FriendsAdded;
	public List<GameObject> FriendsAux;

	// Use this for initialization
	void Start () {
		FriendsAdded = new List<GameObject> ();
		instance = this;
		friendPanel.SetActive (false);
		mePanel.SetActive (false);


		// Starting init here does not refresh this panel; the login button stays until the player
		// logs in.
		if (FacebookManager.instance != null) {
			if (FacebookManager.instance.isInit) {
				if (FB.IsLoggedIn) {
					loginButton.SetActive (false);
					personsPanel.SetActive (true);
					getInfo ();
				} else {
					loginButton.SetActive (true);
					personsPanel.SetActive (false);
				}
			} else {
				FacebookManager.instance.CallFBInit ();
				loginButton.SetActive (true);
				personsPanel.SetActive (false);
			}
		} else {
			loginButton.SetActive (true);
			personsPanel.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void login(){
		    if (!FB.IsLoggedIn)
			{
				FacebookManager.instance.Login(loginCallback);
			}
	}
	public void loginCallback(FBResult result){
		if (FB.IsLoggedIn) {
			loginButton.SetActive (false);
			personsPanel.SetActive (true);
			getInfo();
		}
	}

	public void sendInfo(){
		Dictionary<string, string> parameters;
		parameters = new Dictionary<string, string>();
		// Posts the stored max_lvl as the player's score, with 1 as the default.
		parameters.Add("score", JuicePrefs.GetInt("max_lvl",1).ToString());

		FB.API ("/me/scores", Facebook.HttpMethod.POST, null, parameters);
	}
	
	public void getInfo() {
		//first destroy all friends instantiated
		foreach (GameObject friend in FriendsAdded) {
			Destroy (friend);
		}

		FriendsAdded = new List<GameObject> ();
		FB.API ("/YOUR_FACEBOOK_APP_ID/scores", Facebook.HttpMethod.GET,getPlayersInfo);
		mePanel.SetActive (false);
	}
	public void setMyInfo(FBResult result){
	}

	public void getPlayersInfo(FBResult result){
		Debug.Log ("All: " + result.Text);
		players = result.Text;
		// The friends request is chained after the scores request, so players is set before
		// getFriendsInfo parses it.
		FB.API ("/me/friends?fields=id,name", Facebook.HttpMethod.GET, getFriendsInfo);

	}
	
	//get the info to put on friends
	public void getFriendsInfo(FBResult result) {
		Debug.Log ("Friends: " + result.Text);
		friends = result.Text;

		Dictionary<string, object> friendsData = Json.Deserialize(friends) as Dictionary<string, object>;
		Dictionary<string, object> playerData = Json.Deserialize(players) as Dictionary<string, object>;
		// A failed request answers no JSON; then there is no board to build.
		if (friendsData == null || playerData == null) {
			return;
		}
		List<object> listOfFriends = (List<object>)friendsData["data"];

		List<object> listOfPlayers = (List<object>)playerData["data"];

		
		Debug.Log ("Friends total: " + listOfFriends.Count);
		bool me =false;
		// Matches every friend against every score entry. The player's own entry is found inside
		// the same loop, so it needs at least one friend to be reached.
		foreach (object friend in listOfFriends) {
			var friendEntry = (Dictionary<string, object>) friend;
			//search my friend on players list and get info
				foreach (object player in listOfPlayers) {
					var playerEntry = (Dictionary<string, object>) player;
					var user = (Dictionary<string, object>) playerEntry["user"];
					Debug.Log ("Friend: " + friendEntry["id"] +  " User: " + user["id"]);

					if (((string) friendEntry["id"]).Equals(((string) user["id"]))){
						GameObject friendPanelOBJ =
							Instantiate(friendPanel, friendPanel.transform.position, friendPanel.transform.rotation);
						friendPanelOBJ.transform.SetParent(friendPanel.transform.parent);
			
						friendPanelOBJ.transform.localScale = friendPanel.transform.localScale;
						friendPanelOBJ.SetActive(true);
						friendPanelOBJ.GetComponent<FacebookPersonObject>().setInfo((string) friendEntry["id"],
						                                                          (string) friendEntry["name"],
						                                                          2,
						                                                          double.Parse(playerEntry["score"].ToString()),
						                                                          0);
						FriendsAdded.Add(friendPanelOBJ);
					} else if (!me && FB.UserId.Equals((string) user["id"])) {
						//check if changes in highScore
						myScore = JuicePrefs.GetInt ("max_lvl", 1);
						int nowScore = (int)(double.Parse(playerEntry["score"].ToString()));
						if(nowScore > myScore){
							myScore = nowScore;
						}
						JuicePrefs.SetInt("max_lvl", myScore);
						GameObject mePanelOBJ =
							Instantiate(mePanel, mePanel.transform.position, mePanel.transform.rotation);
						mePanelOBJ.transform.SetParent(mePanel.transform.parent);
						mePanelOBJ.transform.localScale = mePanel.transform.localScale;
						mePanelOBJ.SetActive(true);
						myPrestiges = JuicePrefs.GetInt("prestiges", 0);
						mePanelOBJ.GetComponent<FacebookPersonObject>().setInfo("me",
						                                                      "Me",
						                                                      1,
						                                                      myScore,
						                                                      myPrestiges);
						mePanelOBJ.GetComponent<FacebookPersonObject>().isMe = true;
						FriendsAdded.Add(mePanelOBJ);


						// Re-posts the merged score to the server.
						sendInfo();
						me = true;
					}
				} 

		}

		// With no entry of its own found, the player's panel shows the saved max_lvl, which is
		// then posted to the server.
		if(!me){
			myScore = JuicePrefs.GetInt ("max_lvl", 1);
			JuicePrefs.SetInt("max_lvl", myScore);
			GameObject mePanelOBJ =
				Instantiate(mePanel, mePanel.transform.position, mePanel.transform.rotation);
			mePanelOBJ.transform.SetParent(mePanel.transform.parent);
			mePanelOBJ.transform.localScale = mePanel.transform.localScale;
			mePanelOBJ.SetActive(true);
			myPrestiges = JuicePrefs.GetInt("prestiges", 0);
			mePanelOBJ.GetComponent<FacebookPersonObject>().setInfo("me",
			                                                      "Me",
			                                                      1,
			                                                      myScore,
			                                                      myPrestiges);
			mePanelOBJ.GetComponent<FacebookPersonObject>().isMe = true;
			FriendsAdded.Add(mePanelOBJ);
			
			
			sendInfo();
			me = true;
		}
		// Sorts descending by score, so the highest score comes first.
		Quicksort (FriendsAdded, 0, FriendsAdded.Count - 1);
		Trim (FriendsAdded);
		
		Debug.Log ("Animating Facebook panel");
		GetComponent<Animator> ().Play ("facebook_animation", -1, 0);
		//hide template
		friendPanel.SetActive (false);
	}

	/// <summary>
	/// In-place Hoare quicksort on score over [left, right], highest first. An empty list gives right = -1 and
	/// would index out of range, but the player's panel is always added first.
	/// </summary>
	private static void Quicksort(List<GameObject> elements, int left, int right)
	{
		int i = left, j = right;
		GameObject pivot = elements[(left + right) / 2];
		while (i <= j)
		{
			while (elements[i].GetComponent<FacebookPersonObject>().score > pivot.GetComponent<FacebookPersonObject>().score)
			{
				i++;
			}
			
			while (elements[j].GetComponent<FacebookPersonObject>().score < pivot.GetComponent<FacebookPersonObject>().score)
			{
				j--;
			}
			
			if (i <= j)
			{
				// Swap
				GameObject tmp = elements[i];
				elements[i] = elements[j];
				elements[j] = tmp;
				
				i++;
				j--;
			}
		}
		
		// Recursive calls
		if (left < j)
		{
			Quicksort(elements, left, j);
		}
		
		if (i < right)
		{
			Quicksort(elements, i, right);
		}
	}

	private void Trim(List<GameObject> elements){
		// Every list is windowed, so the ranks shown always run from 1.
		if (elements.Count > 0) {
			int myIndex = 0;
			foreach (GameObject element in elements) {
				if(element.GetComponent<FacebookPersonObject>().isMe){
					break;
				}
				myIndex++;
			}
			int start = 0;
			// Chooses up to 5 entries around the player: the last five if the player is near the
			// end, the first five if near the start, otherwise two on each side.
			if(myIndex >= elements.Count - 3){
				start = Mathf.Max(0, elements.Count - 5);
			} else if(myIndex <= 2){
				start = 0;
			} else {
				start = myIndex - 2;
			}
			FriendsAux = new List<GameObject>();
			for(int i=0; i < 5 && start + i < elements.Count; i++){
				// The panels in the window are kept, so their pictures still load, and put last in
				// rank order; ranks restart at 1 within the window.
				GameObject friendPanelOBJ = elements[start + i];
				friendPanelOBJ.transform.SetAsLastSibling();
				
				friendPanelOBJ.GetComponent<FacebookPersonObject>().position.text =  (i + 1).ToString();
				FriendsAux.Add(friendPanelOBJ);
			}

			foreach(GameObject element in FriendsAdded){
				if(!FriendsAux.Contains(element)){
					Destroy(element);
				}
			}
			FriendsAdded = FriendsAux;
		}
	}
}

/*
 * Fills one row of a friends leaderboard. setInfo writes the name, rank, high score and prestige
 * texts, keeps the score as a double for sorting, and requests the profile picture for the given
 * id. The picture arrives in two steps: ProfilePhotoCallback reads the image address from the
 * returned JSON, and the DownloadImage coroutine fetches it and makes it the row's sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FacebookPersonObject : MonoBehaviour {
	public Image profilePicture;
	public Text personName;
	public Text position;
	public Text highScore;
	public Text prestiges;

	/// <summary>
	/// Holds the same value as the high score text; the leaderboard sort compares this field.
	/// </summary>
	public double score;

	/// <summary>
	/// Marks the player's own row, which the leaderboard window is placed around.
	/// </summary>
	public bool isMe = false;

	// Use this for initialization
	void Start () {
	}
	
	// Called once per frame
	void Update () {
	}

	public void setInfo(string id, string userName, int userPosition, double userHighScore, double userPrestiges){
		personName.text = userName;
		position.text = userPosition.ToString();
		highScore.text = userHighScore.ToString();
		prestiges.text = userPrestiges.ToString();
		score = userHighScore;
		//query picture uploading
		FB.API(id + "/picture?redirect=false&type=square", Facebook.HttpMethod.GET, ProfilePhotoCallback);
	}
	
	//Called back when facebook finishes profile picture query 
	private void ProfilePhotoCallback(FBResult result) {
			Debug.Log("Profile: " + result.Text);
			Dictionary<string, object> imageData = MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
			// With redirect=false, the reply is JSON whose data object holds the url.
			Dictionary<string, object> image = imageData["data"] as Dictionary<string, object>;
			StartCoroutine(DownloadImage(image["url"].ToString()));
	}
	
	private IEnumerator DownloadImage(string url) {
		//does not load if URL starts with backslash
		url = url.Replace("\\", string.Empty);
		
		Debug.Log("Acessing profile picture: " +  url);
		WWW www = new WWW(url);
		yield return www;
		Texture2D texture = www.texture;
		
		Debug.Log ("Setting profile picture");
		// The sprite covers the whole downloaded texture and uses the image's own pivot.
		profilePicture.sprite = Sprite.Create (
			texture, 
				new Rect (0, 0, texture.width, texture.height), 
				profilePicture.rectTransform.pivot);
	}
}

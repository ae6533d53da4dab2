/*
 * Wraps the Facebook SDK in one object that persists across scene loads and is reached through the
 * static instance. Awake destroys the object on any platform other than Android, iPhone and the
 * Windows or Mac editors; Start then calls FB.Init, whose completion sets isInit and logs an app
 * activation. Login, logout, feed, API, pay and deep-link helpers call the SDK directly, and
 * several of them route results into Callback, which keeps a readable lastResponse.
 * UpdateLocalUserInfo saves the user's gender and minimum age into JuicePrefs, and FBShare posts a
 * feed story with fixed links.
 */
using UnityEngine;
using System.Collections;

public class FacebookManager : MonoBehaviour
{
	public static FacebookManager instance;
	private Texture2D lastResponseTexture;
	
	private string status = "Ready";
	private string lastResponse = string.Empty;

	public string username = string.Empty;
	public string userFirstName = string.Empty;
	public string userFullName = string.Empty;
	public string userID = string.Empty;
	
	public bool hasTriedFBShare;
	public bool isInit;
	
	public bool IncludeFeedProperties = false;
	
	public string FeedToId = string.Empty;
	public string FeedLink = string.Empty;
	public string FeedLinkName = string.Empty;
	public string FeedLinkCaption = string.Empty;
	public string FeedLinkDescription = string.Empty;
	public string FeedPicture = string.Empty;
	public string FeedMediaSource = string.Empty;
	public string FeedActionName = string.Empty;
	public string FeedActionLink = string.Empty;
	public string FeedReference = string.Empty;
	/// <summary>
	/// Passed to FB.Feed only while IncludeFeedProperties is true; otherwise the feed gets null
	/// properties.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, string[]> FeedProperties = new System.Collections.Generic.Dictionary<string, string[]>();
	
	public string PayProduct = string.Empty;
	
	public string ApiQuery = string.Empty;
	
	public float PlayerLevel = 1;

	public System.Collections.Generic.Dictionary<string, string> profile;

	public string facebookQuery = "/me?fields=id,name,first_name";

	public void CallFBInit()
	{
		// OnInitComplete is the completion handler here, so this overload is the one that sets
		// isInit and calls ActivateApp.
		FB.Init(OnInitComplete, OnHideUnity, null);
	}
	/// <summary>
	/// With a caller's callback, OnInitComplete is not used, so isInit stays as it was and no
	/// activation is logged by this class.
	/// </summary>
	public void CallFBInit(Facebook.InitDelegate callback)
	{
		FB.Init(callback, OnHideUnity, null);
	}
	
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit = true;
		
		CallFBPublishInstall();
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	private void CallFBLogin(Facebook.FacebookDelegate callback)
	{
		// Asks for email, publishing and friends-list permissions in one request.
		FB.Login("email,publish_actions,user_friends", callback);
	}

	private void CallFBLogin()
	{
		FB.Login("email,publish_actions,user_friends", LoginCallback);
	}
	
	/// <summary>
	/// Only an error or a cancelled login writes lastResponse; a successful login leaves it
	/// unchanged.
	/// </summary>
	private void LoginCallback(FBResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!FB.IsLoggedIn)
		{
			lastResponse = "Login cancelled by Player";
		}
		else
		{
		}
	}
	
	private void CallFBLogout()
	{
		FB.Logout();
	}
	
	private void CallFBPublishInstall()
	{
		FB.ActivateApp();
	}
	
	private void CallFBFeed()
	{
		System.Collections.Generic.Dictionary<string, string[]> properties = null;
		
		if (IncludeFeedProperties)
		{
			properties = FeedProperties;
		}		
		FB.Feed(
			toId: FeedToId,
			link: FeedLink,
			linkName: FeedLinkName,
			linkCaption: FeedLinkCaption,
			linkDescription: FeedLinkDescription,
			picture: FeedPicture,
			mediaSource: FeedMediaSource,
			actionName: FeedActionName,
			actionLink: FeedActionLink,
			reference: FeedReference,
			properties: properties,
			callback: Callback);
	}
	
	private void CallFBPay()
	{
		// Buys the PayProduct item with the "purchaseitem" action and a quantity of 1.
		FB.Canvas.Pay(PayProduct,"purchaseitem",1);
	}
	
	private void CallFBAPI()
	{
		Facebook.HttpMethod method = Facebook.HttpMethod.GET;
		
		FB.API(ApiQuery, method, Callback);
	}
	
	private void CallFBGetDeepLink()
	{
		FB.GetDeepLink(Callback);
	}

	/// <summary>
	/// The event carries the current PlayerLevel, which is then increased, so the first call
	/// reports 1, the next 2, and so on.
	/// </summary>
	public void CallAppEventLogEvent()
		{
			var parameters = new System.Collections.Generic.Dictionary<string, object>();
			parameters["fb_level"] = "Player Level";
			FB.AppEvents.LogEvent("fb_mobile_level_achieved", PlayerLevel, parameters);
			PlayerLevel++;
		}
	
	public void Logout()
	{
		CallFBLogout();
		status = "Logout called";
	}
	public void Login()
	{
		CallFBLogin();
		status = "Login called";
	}	
	public void Login(Facebook.FacebookDelegate callback)
	{
		CallFBLogin(callback);
		status = "Login called";
	}
	
	/// <summary>
	/// The branch is chosen from the current ApiQuery field, not from the request that produced
	/// this result.
	/// </summary>
	private void Callback(FBResult result)
	{
		lastResponseTexture = null;
		
		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty(result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!ApiQuery.Contains("/picture"))
		{
			lastResponse = "Success Response:\n" + result.Text;
		}
		else
		{
			lastResponseTexture = result.Texture;
			lastResponse = "Success Response:\n";
		}
	}
	
	private System.Collections.IEnumerator TakeScreenshot()
	{
		// Waiting for the end of the frame lets ReadPixels copy the finished frame.
		yield return new WaitForEndOfFrame();
		
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		// Apply commits the pixels read into the texture before they are encoded to PNG.
		tex.Apply();
		byte[] screenshot = tex.EncodeToPNG();
		
		var wwwForm = new WWWForm();
		// The PNG goes in a multipart form field named "image", which the POST below sends to
		// me/photos.
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");
		
		FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
	}
	
	private void LabelAndTextField(string label, ref string text)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(label, GUILayout.MaxWidth(150));
		text = GUILayout.TextField(text);
		GUILayout.EndHorizontal();

	}
	
	private bool IsHorizontalLayout()
	{
		// Only LandscapeLeft counts as horizontal; LandscapeRight returns false.
		return Screen.orientation == ScreenOrientation.LandscapeLeft;
	}

	void Awake()
	{
		// The object survives scene loads, and any later FacebookManager that wakes takes over
		// instance.
		DontDestroyOnLoad(this);
		instance = this;

		if (Application.platform != RuntimePlatform.Android &&
			Application.platform != RuntimePlatform.IPhonePlayer &&
			Application.platform != RuntimePlatform.WindowsEditor &&
			Application.platform != RuntimePlatform.OSXEditor) {
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start ()
	{
		CallFBInit();
	}

	void Update()
	{
	}
	
	public void UpdateLocalUserInfo()
	{
		FB.API("/me?fields=id,first_name,gender,age_range", Facebook.HttpMethod.GET, UpdateLocalUserInfoCallback);
	}
	private void UpdateLocalUserInfoCallback(FBResult result)
	{
		// An empty error string counts as success.
		if (!string.IsNullOrEmpty(result.Error)){
			Debug.LogError(result.Error);
			// Let's just try again, a little later
			Invoke("UpdateLocalUserInfo", 5f);
			return;
		}
		SimpleJSON.JSONNode jsonData = SimpleJSON.JSON.Parse(result.Text);

		// Only the lower bound of age_range is kept, saved as FB_MIN_AGE next to the gender.
		int userAge = jsonData["age_range"]["min"].AsInt;
		JuicePrefs.SetString("FB_GENDER",jsonData["gender"]);
		JuicePrefs.SetInt("FB_MIN_AGE",userAge);
	}
	
	public void FBShare(Facebook.FacebookDelegate callback = null)
	{
		string[] titles = new string[]{"New game! Forest Defenders: Panda's Fury!!", "Forest Defenders: Panda's Fury"};
		// Random.Range with int arguments excludes the upper bound, so each of the two titles is
		// equally likely.
		FBShare(titles[Random.Range(0,titles.Length)], "https://www.facebook.com/games/?fbs=-1&app_id=YOUR_FACEBOOK_APP_ID", "Help Panda save the forest and become #1!!\n[PLAY NOW]", callback);
	}
	
	public void FBShare(string title, string caption, string body, Facebook.FacebookDelegate callback = null)
	{
		string pictureLink = "https://images.example/share.png";
		string link = "http://www.studio.example/";

		// The two calls differ only in whether the callback argument is passed.
		if (callback == null) {
			FB.Feed (
				link: link,
				linkName: title,
				linkCaption: caption,
				linkDescription: body,
				picture: pictureLink
			);
		} else {
			FB.Feed (
				link: link,
				linkName: title,
				linkCaption: caption,
				linkDescription: body,
				picture: pictureLink,
				callback: callback
			);
		}
	}
}

/*
 * Sets up Google Play Games when the scene starts, and signs the player in then only if a saved
 * "GPGAuthDone" flag is 1. Achievements and leaderboard scores go through Unity's Social API, and
 * only while the local user is signed in. The two Show methods open the platform UI when the
 * player is signed in; otherwise they set the flag and start sign-in, so the player has to tap
 * again once it succeeds. After a successful sign-in the achievement list is loaded and its count
 * is logged.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public enum PandaAchievement {
	MonsterSlayer,
	Tap_Tap_Tap,
	DefendersAssamble,
	VeggieLover,
	EpicForestDefender
}

public class SocialFeatureManager : MonoBehaviour {

	public static SocialFeatureManager current;

	/// <summary>
	/// Indexed by a PandaAchievement cast to int, so the order must match the enum; for example,
	/// VeggieLover (3) picks the fourth entry.
	/// </summary>
	private static string [] PandaAchievements = new string[] { "YOUR_ACHIEVEMENT_ID_MONSTER_SLAYER", "YOUR_ACHIEVEMENT_ID_TAP_TAP_TAP", 
		"YOUR_ACHIEVEMENT_ID_DEFENDERS_ASSEMBLE", "YOUR_ACHIEVEMENT_ID_VEGGIE_LOVER", "YOUR_ACHIEVEMENT_ID_EPIC_FOREST_DEFENDER" };
	private static string[] PandaAchievementsNames = new string[] {"Monster Slayer", "Tap! Tap! Tap!", "Defenders Assemble", "Veggie Lover", "Epic Forest Defender" };
	private int score;

	void Start()
	{
		// Saved highest level, or 0 when nothing was stored.
		score = JuicePrefs.GetInt("Game.MaxLevel", 0);
		current = this;
		// Keeps this object across scene loads so that current stays usable.
		DontDestroyOnLoad (this);
		// Create client configuration
		PlayGamesClientConfiguration config = new
			PlayGamesClientConfiguration.Builder()
				.EnableSavedGames().Build();
		
		// Initialize and activate the platform
		PlayGamesPlatform.InitializeInstance(config);
		// Makes Play Games the active Social platform, so the Social.* calls below go to it.
		PlayGamesPlatform.Activate();
		
		AuthenticateUser();
	}
	
	// Authentication
	public void AuthenticateUser()
	{
		// Signs in automatically only once a Show method has set the flag; on a first launch
		// nothing happens here.
		if (JuicePrefs.GetInt ("GPGAuthDone", 0) == 1) {
			Debug.Log("Authenticating user.");
			PlayGamesPlatform.Instance.Authenticate((success) => {
				Debug.Log((success == true) ? "GPG Successfully authenticated" : "GPG Authentication failed.");
				ProcessAuthentication(success);
			});
		}
	}
	
	// Sign out
	public void LogOutUser()
	{
		PlayGamesPlatform.Instance.SignOut();
	}
	
	// Unlock or Increment Achievements
	public static void UnlockAchievement(PandaAchievement a)
	{
		// Progress of 100 percent marks the achievement complete; when the user is not signed in,
		// the report is dropped, not queued.
		if(isAuthenticated()) {
			// Unlock or increment an achievement
			Social.ReportProgress(PandaAchievements[(int)a],100, (success) => {
			if(success)
				Debug.Log("success");
			else
				Debug.Log("failed");
			});
		}
	}
	
	// Post to Leaderboard
	public static void PostToLeaderBoard(int s)
	{
		string leaderboardID = string.Empty;
		leaderboardID = "YOUR_LEADERBOARD_ID_TOP_DEFENDERS";
		
		if(isAuthenticated())
		{
			// Post score to leaderboard
			Social.ReportScore( s, leaderboardID, (success) => {
				if(success)
					Debug.Log("success");
				else
					Debug.Log("failed");
			});
		}
	}


	// Authenticate and Show LeaderBoards UI
	public void ShowLeaderBoard()
	{
		if(isAuthenticated())
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		else {
			// Persists the flag so that later launches sign in from Start; the leaderboard is not
			// opened after this sign-in.
			JuicePrefs.SetInt("GPGAuthDone", 1);
			AuthenticateUser();
		}
	}

	// Authenticate and Show Achievement
	public void ShowAchievementsUI()
	{
		// show achievements
		if( isAuthenticated()) {
		
			PlayGamesPlatform.Instance.ShowAchievementsUI();
				
		} else {
			JuicePrefs.SetInt("GPGAuthDone", 1);
			AuthenticateUser();
		}
	}
	
	public static bool isAuthenticated()
	{
		return Social.localUser.authenticated;
	}
	
	private void ProcessAuthentication(bool success) {

		if (success) {
			Debug.Log ("Authenticated, checking achievements");

			// Request loaded achievements, and register a callback to process them
			Social.LoadAchievements (ProcessLoadedAchievements);
		} else {
			Debug.Log("Failed to authenticate");
		}
	}
	
	/// <summary>
	/// An empty array is logged as an error; nothing else is done with the list.
	/// </summary>
	private void ProcessLoadedAchievements (IAchievement[] achievements) {
		if (achievements.Length == 0) {
			Debug.Log ("Error: no achievements found");
		} else {
			Debug.Log ("Got " + achievements.Length + " achievements");
		}
	}

}

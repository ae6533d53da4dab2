// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): a local player, leaderboards and achievements kept for the session.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public bool savedGames;

		public class Builder {
			bool savedGames;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { savedGames = savedGames }; }
		}
	}
}

namespace GooglePlayGames {
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		class Achievement : IAchievement {
			public string id { get; set; }
			public double percentCompleted { get { return 100; } }
			public bool completed { get { return true; } }
		}

		public static PlayGamesPlatform Instance { get; private set; }
		public PlayGamesClientConfiguration configuration;
		public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		public readonly List<string> unlocked = new List<string>();
		bool signedIn;

		static PlayGamesPlatform() {
			Host.OnReset += () => {
				Instance = null;
				Social.Active = null;
			};
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			if (Instance == null) {
				Instance = new PlayGamesPlatform();
			}
			Instance.configuration = configuration;
		}

		public static PlayGamesPlatform Activate() {
			if (Instance == null) {
				InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
			}
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback) {
			signedIn = true;
			callback(true);
		}

		public void SignOut() { signedIn = false; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (signedIn && progress >= 100 && !unlocked.Contains(achievementID)) {
				unlocked.Add(achievementID);
			}
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (signedIn && (!bestScores.TryGetValue(board, out long best) || score > best)) {
				bestScores[board] = score;
			}
			callback(signedIn);
		}

		public void LoadAchievements(Action<IAchievement[]> callback) {
			callback(unlocked.Select(id => (IAchievement)new Achievement { id = id }).ToArray());
		}

		public void ShowLeaderboardUI() {
			Console.WriteLine("Leaderboards:" + (bestScores.Count == 0 ? " no scores yet" : string.Empty));
			foreach (KeyValuePair<string, long> board in bestScores) {
				Console.WriteLine("  " + board.Key + ": best " + board.Value);
			}
		}

		public void ShowAchievementsUI() {
			Console.WriteLine("Achievements unlocked:" + (unlocked.Count == 0 ? " none yet" : string.Empty));
			foreach (string id in unlocked) {
				Console.WriteLine("  " + id);
			}
		}
	}
}

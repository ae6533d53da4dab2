// Stand-in for the Unity engine's UI, EventSystems, Audio, SceneManagement and SocialPlatforms modules.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text;
		public int fontSize = 14;
		public FontStyle fontStyle;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Behaviour {
		public static EventSystem current;

		void OnEnable() { current = this; }

		/// <summary>Buttons are pressed by the host's own calls, so a touch is never over one.</summary>
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>At the end of the frame, destroys all but DontDestroyOnLoad objects and builds the scene.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
			Host.RequestScene(sceneBuildIndex);
			return new AsyncOperation();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface IAchievement {
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface ILocalUser {
		bool authenticated { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
	}

	/// <summary>Forwards to the active platform; with none, nobody is signed in and every report fails.</summary>
	public static class Social {
		class NoUser : ILocalUser {
			public bool authenticated { get { return false; } }
		}

		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active != null ? Active.localUser : new NoUser(); } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (Active != null) Active.ReportProgress(achievementID, progress, callback); else callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (Active != null) Active.ReportScore(score, board, callback); else callback(false);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) {
			if (Active != null) Active.LoadAchievements(callback); else callback(new IAchievement[0]);
		}
	}
}

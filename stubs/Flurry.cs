// Stand-in for Flurry analytics (Analytics.Flurry): records the session and the events in order and writes them to the debug log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics {
	public class Flurry {
		static Flurry instance;
		public string sessionKey;
		public readonly List<string> events = new List<string>();

		static Flurry() { Host.OnReset += () => instance = null; }

		public static Flurry Instance { get { return instance ?? (instance = new Flurry()); } }

		public void StartSession(string androidApiKey, string iosApiKey) {
			sessionKey = Application.platform == RuntimePlatform.Android ? androidApiKey : iosApiKey;
			Debug.Log("Flurry session started");
		}

		public void LogEvent(string eventName) { LogEvent(eventName, null); }

		public void LogEvent(string eventName, Dictionary<string, string> parameters) {
			string entry = parameters == null ? eventName : eventName + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value));
			events.Add(entry);
			Debug.Log("Flurry event: " + entry);
		}
	}
}

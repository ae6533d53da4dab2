// Stand-in for the Facebook SDK (FB, FBResult, Facebook.*): sign-in and the social graph come from the JSON file named by FACEBOOK_GRAPH, answered on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook {
	public enum HttpMethod { GET, POST, DELETE }
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult {
	public string Text;
	public string Error;
	public Texture2D Texture;
}

/// <summary>
/// The graph file holds "me" (id, name, first_name, gender, age_range, and a score if the user has one) and
/// "friends" (id, name and, for those who have one, a score). Posted scores are kept for the session. Callbacks
/// are answered on the next frame, as a network answer comes.
/// </summary>
public static class FB {
	static JsonObject graph;
	static int posts;
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static int activations;
	public static readonly List<string> feed = new List<string>();
	public static readonly List<string> loggedEvents = new List<string>();

	static FB() {
		Host.OnReset += () => {
			IsLoggedIn = false;
			UserId = null;
			graph = null;
			activations = posts = 0;
			feed.Clear();
			loggedEvents.Clear();
		};
	}

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null, string authResponse = null) {
		if (onInitComplete != null) {
			onInitComplete();
		}
	}

	public static void Login(string scope = "", Facebook.FacebookDelegate callback = null) {
		string path = Environment.GetEnvironmentVariable("FACEBOOK_GRAPH");
		if (string.IsNullOrEmpty(path) || !File.Exists(path)) {
			Answer(callback, null, "No Facebook account on this device (set FACEBOOK_GRAPH to a graph file)");
			return;
		}
		graph = (JsonObject)JsonNode.Parse(File.ReadAllText(path));
		IsLoggedIn = true;
		UserId = (string)graph["me"]["id"];
		Answer(callback, new JsonObject { ["user_id"] = UserId, ["granted_scopes"] = scope }.ToJsonString(), null);
	}

	public static void Logout() {
		IsLoggedIn = false;
		UserId = null;
	}

	public static void ActivateApp() { activations++; }

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
		Dictionary<string, string[]> properties = null, Facebook.FacebookDelegate callback = null) {
		if (!IsLoggedIn) {
			Answer(callback, null, "Not logged in");
			return;
		}
		feed.Add(linkName + " | " + linkDescription + " | " + link);
		Console.WriteLine("Posted to Facebook: " + linkName);
		Answer(callback, new JsonObject { ["id"] = UserId + "_" + (++posts) }.ToJsonString(), null);
	}

	public static void GetDeepLink(Facebook.FacebookDelegate callback) { Answer(callback, string.Empty, null); }

	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, WWWForm formData) {
		API(query, method, callback, (Dictionary<string, string>)null);
	}

	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback = null, Dictionary<string, string> formData = null) {
		if (!IsLoggedIn) {
			Answer(callback, null, "Not logged in");
			return;
		}
		string[] parts = query.Split('?');
		string[] path = parts[0].Trim('/').Split('/');
		JsonObject me = (JsonObject)graph["me"];
		JsonArray friends = graph["friends"] as JsonArray ?? new JsonArray();
		JsonNode answer = null;
		if (path.Length == 1 && path[0] == "me" && method == Facebook.HttpMethod.GET) {
			string fields = parts.Length > 1 ? parts[1].Replace("fields=", string.Empty) : string.Join(",", me.Select(p => p.Key));
			JsonObject fieldsOf = new JsonObject();
			foreach (string field in fields.Split(',')) {
				if (me[field] != null) {
					fieldsOf[field] = me[field].DeepClone();
				}
			}
			answer = fieldsOf;
		} else if (path.Length == 2 && path[0] == "me" && path[1] == "friends") {
			answer = Data(friends.Select(f => new JsonObject { ["id"] = f["id"].DeepClone(), ["name"] = f["name"].DeepClone() }));
		} else if (path.Length == 2 && path[1] == "scores" && method == Facebook.HttpMethod.GET) {
			answer = Data(new[] { me }.Concat(friends).Where(p => p["score"] != null).Select(p => new JsonObject {
				["user"] = new JsonObject { ["id"] = p["id"].DeepClone(), ["name"] = p["name"].DeepClone() },
				["score"] = p["score"].DeepClone() }));
		} else if (path.Length == 2 && path[0] == "me" && path[1] == "scores" && method == Facebook.HttpMethod.POST) {
			me["score"] = int.Parse(formData["score"]);
			answer = new JsonObject { ["success"] = true };
		} else if (path.Length == 2 && path[1] == "picture") {
			string id = path[0] == "me" ? UserId : path[0];
			answer = new JsonObject { ["data"] = new JsonObject { ["url"] = "https://pictures.invalid/" + id + ".png" } };
		} else if (path.Length == 2 && path[0] == "me" && path[1] == "photos" && method == Facebook.HttpMethod.POST) {
			answer = new JsonObject { ["id"] = UserId + "_photo_" + (++posts) };
		}
		Answer(callback, answer == null ? null : answer.ToJsonString(), answer == null ? "Unsupported request: " + method + " " + query : null);
	}

	static JsonObject Data(IEnumerable<JsonObject> items) { return new JsonObject { ["data"] = new JsonArray(items.ToArray<JsonNode>()) }; }

	static void Answer(Facebook.FacebookDelegate callback, string text, string error) {
		if (callback != null) {
			Host.Later(() => callback(new FBResult { Text = text, Error = error }));
		}
	}

	public static class Canvas {
		/// <summary>A billing stand-in: nothing is ever paid.</summary>
		public static void Pay(string product, string action = "purchaseitem", int quantity = 1, Facebook.FacebookDelegate callback = null) {
			Answer(callback, null, "Payments are not available");
		}
	}

	public static class AppEvents {
		public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) {
			loggedEvents.Add(logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : string.Empty));
		}
	}
}

// Stand-in for SimpleJSON (SimpleJSON.JSON, JSONNode): hands on to System.Text.Json; a missing key gives an empty node whose AsInt is 0.
using System.Text.Json.Nodes;

namespace SimpleJSON {
	public class JSONNode {
		readonly JsonNode node;

		internal JSONNode(JsonNode node) { this.node = node; }

		public JSONNode this[string key] { get { return new JSONNode(node is JsonObject o ? o[key] : null); } }

		public int AsInt {
			get {
				if (node is JsonValue v) {
					if (v.TryGetValue(out int i)) return i;
					if (v.TryGetValue(out double d)) return (int)d;
					if (v.TryGetValue(out string s) && int.TryParse(s, out i)) return i;
				}
				return 0;
			}
		}

		public static implicit operator string(JSONNode n) {
			if (n == null || n.node == null) return string.Empty;
			return n.node is JsonValue v && v.TryGetValue(out string s) ? s : n.node.ToJsonString();
		}

		public override string ToString() { return this; }
	}

	public static class JSON {
		public static JSONNode Parse(string json) { return new JSONNode(JsonNode.Parse(json)); }
	}
}

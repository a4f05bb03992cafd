// Stand-in for SimpleJSON, handing on to System.Text.Json. A missing key, a bad index or text that isn't
// JSON gives an empty node: Count 0, printed as "".
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		readonly JsonNode node;

		internal JSONNode(JsonNode node) { this.node = node; }

		public JSONNode this[string key]
		{
			get { JsonObject o = node as JsonObject; return new JSONNode(o != null && o.ContainsKey(key) ? o[key] : null); }
		}

		public JSONNode this[int index]
		{
			get { JsonArray a = node as JsonArray; return new JSONNode(a != null && index >= 0 && index < a.Count ? a[index] : null); }
		}

		public int Count
		{
			get { return node is JsonArray ? ((JsonArray)node).Count : node is JsonObject ? ((JsonObject)node).Count : 0; }
		}

		/// <summary>JSON text: a string prints with its quotes.</summary>
		public override string ToString() { return node == null ? "" : node.ToJsonString(Plain); }

		/// <summary>A string's own text; another value's JSON text.</summary>
		public static implicit operator string(JSONNode n)
		{
			string s;
			return n.node is JsonValue && ((JsonValue)n.node).TryGetValue(out s) ? s : n.ToString();
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			try { return new JSONNode(JsonNode.Parse(text)); }
			catch (System.Exception) { return new JSONNode(null); }
		}
	}
}

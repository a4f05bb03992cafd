// Stand-in for the Facebook SDK (a sign-in service, not rebuilt). Behind it is a small in-memory graph:
// accounts (id, first name, friends, picture address) that the host registers, the account the login dialog
// signs in (none: the login ends cancelled), and the app requests sent between accounts. Callbacks run at once.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Facebook;

public sealed class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	class Account { public string id, firstName, picture; public HashSet<string> friends = new HashSet<string>(); }
	class Request { public string id, message, from, to; }

	static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
	static readonly List<Request> requests = new List<Request>();
	static Account user;
	static int lastId;

	/// <summary>The id of the account the login dialog signs in; null cancels it.</summary>
	public static string loginChoice;

	/// <summary>The host's part: an account of the graph, friends with each listed account already there.</summary>
	public static void Register(string id, string firstName, string picture, params string[] friends)
	{
		Account account = new Account { id = id, firstName = firstName, picture = picture };
		accounts[id] = account;
		foreach (string f in friends.Where(accounts.ContainsKey))
		{
			account.friends.Add(f);
			accounts[f].friends.Add(id);
		}
	}

	/// <summary>The messages of the requests the account has received, in order.</summary>
	public static List<string> RequestsTo(string id) { return requests.Where(r => r.to == id).Select(r => r.message).ToList(); }

	internal static void Reset()
	{
		accounts.Clear();
		tokens.Clear();
		requests.Clear();
		user = null;
		loginChoice = null;
	}

	/// <summary>The account id and its friends' ids for an access token; null for an unknown token.</summary>
	internal static List<string> Circle(string accessToken)
	{
		string id;
		return tokens.TryGetValue(accessToken ?? "", out id) ? new[] { id }.Concat(accounts[id].friends).ToList() : null;
	}

	internal static string Picture(string id) { Account a; return accounts.TryGetValue(id, out a) ? a.picture : null; }

	public static bool IsLoggedIn { get { return user != null; } }

	public static string AccessToken { get { return user == null ? "" : tokens.First(t => t.Value == user.id).Key; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) { onInitComplete(); }

	public static void Login(string scope, FacebookDelegate callback)
	{
		accounts.TryGetValue(loginChoice ?? "", out user);
		if (user != null && !tokens.ContainsValue(user.id)) tokens["token" + ++lastId] = user.id;
		callback(new FBResult(user == null ? "{\"cancelled\":true}" : JsonSerializer.Serialize(new { access_token = AccessToken }), null));
	}

	public static void Logout() { user = null; }

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		API(query, method, callback, null);
	}

	/// <summary>Answers "ID?fields=first_name" (me: the signed-in user), "me/apprequests" and "/ID?method=delete".</summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		string[] parts = query.TrimStart('/').Split('?');
		string path = parts[0] == "me" && user != null ? user.id : parts[0];
		string args = parts.Length > 1 ? parts[1] : "";
		object answer = null;
		Account account;
		if (user != null)
		{
			if (args == "method=delete" && requests.RemoveAll(r => r.id == path) > 0) answer = true;
			else if (path == "me/apprequests")
				answer = new { data = requests.Where(r => r.to == user.id).Select(r => new { id = r.id, message = r.message, from = new { name = accounts[r.from].firstName, id = r.from } }) };
			else if (args == "fields=first_name" && accounts.TryGetValue(path, out account))
				answer = new { first_name = account.firstName, id = account.id };
		}
		if (callback == null) return;
		callback(answer == null
			? new FBResult("{\"error\":{\"message\":\"Unsupported request\"}}", user == null ? "Not logged in" : "Unsupported request: " + query)
			: new FBResult(JsonSerializer.Serialize(answer), null));
	}

	public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data, string title, FacebookDelegate callback)
	{
		List<string> ids = new List<string>();
		foreach (string id in to.Where(accounts.ContainsKey))
		{
			ids.Add((++lastId).ToString());
			requests.Add(new Request { id = ids.Last(), message = message, from = user.id, to = id });
		}
		if (callback != null) callback(new FBResult(JsonSerializer.Serialize(new { request = ids, to = to }), null));
	}

	/// <summary>The friend picker: the signed-in user picks every friend not excluded, up to the maximum.</summary>
	public static void AppRequest(string message, OGActionType actionType, string objectId, string filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		IEnumerable<string> picked = user.friends.Except(excludeIds ?? new string[0]);
		AppRequest(message, actionType, objectId, picked.Take(maxRecipients ?? int.MaxValue).ToArray(), data, title, callback);
	}
}

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod { GET }
	public enum OGActionType { Send, AskFor }

	namespace MiniJSON
	{
		public static class Json
		{
			/// <summary>Objects come back as dictionaries, arrays as lists; text that isn't JSON gives null.</summary>
			public static object Deserialize(string json)
			{
				try
				{
					using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
				}
				catch (System.Exception) { return null; }
			}

			static object Convert(JsonElement e)
			{
				switch (e.ValueKind)
				{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
				}
			}
		}
	}
}

// Stand-in for the App42 cloud SDK (a game's server, not rebuilt): score boards and JSON document storage,
// kept in memory and shared by every service object. The Facebook board asks the Facebook stand-in who the
// token's user and friends are. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public static class App42Log
	{
		public static void Console(string message) { UnityEngine.Debug.Log("App42: " + message); }
	}

	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception e);
	}

	public class App42Exception : Exception
	{
		public App42Exception(string message) : base(message) { }
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class Game
	{
		readonly string name;
		readonly IList<Score> scores;

		internal Game(string name, IList<Score> scores)
		{
			this.name = name;
			this.scores = scores;
		}

		public string GetName() { return name; }
		public IList<Score> GetScoreList() { return scores; }

		public class Score
		{
			internal string game, userName, scoreId;
			internal double value;

			public string GetUserName() { return userName; }
			public double GetValue() { return value; }
			public string GetScoreId() { return scoreId; }
			/// <summary>The user's Facebook profile: the user name is taken as the Facebook id.</summary>
			public FacebookProfile GetFacebookProfile() { return new FacebookProfile(userName, FB.Picture(userName)); }
		}

		public class FacebookProfile
		{
			readonly string id, picture;
			internal FacebookProfile(string id, string picture) { this.id = id; this.picture = picture; }
			public string GetId() { return id; }
			public string GetPicture() { return picture; }
		}
	}

	public class ScoreBoardService
	{
		internal static readonly List<Game.Score> scores = new List<Game.Score>();

		/// <summary>
		/// The keys are ignored in this stub, unlike App42, which authenticates calls with them.
		/// </summary>
		public ScoreBoardService(string apiKey, string secretKey) { }

		public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack callBack)
		{
			Game.Score score = new Game.Score { game = gameName, userName = userName, value = gameScore, scoreId = "score" + (scores.Count + 1) };
			scores.Add(score);
			callBack.OnSuccess(new Game(gameName, new List<Game.Score> { score }));
		}

		public void GetTopNRankers(string gameName, int max, App42CallBack callBack) { Top(gameName, max, null, callBack); }

		/// <summary>The best scores of the token's user and friends.</summary>
		public void GetTopNRankersFromFacebook(string gameName, string fbAccessToken, int max, App42CallBack callBack)
		{
			List<string> circle = FB.Circle(fbAccessToken);
			if (circle == null) callBack.OnException(new App42Exception("Invalid Facebook access token"));
			else Top(gameName, max, circle, callBack);
		}

		/// <summary>Each user's best score on the game, highest first, at most max; none: an exception.</summary>
		static void Top(string gameName, int max, List<string> users, App42CallBack callBack)
		{
			List<Game.Score> best = scores.Where(s => s.game == gameName && (users == null || users.Contains(s.userName)))
				.GroupBy(s => s.userName).Select(g => g.OrderByDescending(s => s.value).First())
				.OrderByDescending(s => s.value).Take(max).ToList();
			if (best.Count == 0) callBack.OnException(new App42Exception("No scores found for game " + gameName));
			else callBack.OnSuccess(new Game(gameName, best));
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class Storage
	{
		readonly IList<JSONDocument> docs;
		internal Storage(IList<JSONDocument> docs) { this.docs = docs; }
		public IList<JSONDocument> GetJsonDocList() { return docs; }

		public class JSONDocument
		{
			internal string db, collection, json;
			public string GetJsonDoc() { return json; }
		}
	}

	public class StorageService
	{
		internal static readonly List<Storage.JSONDocument> documents = new List<Storage.JSONDocument>();

		/// <summary>
		/// As with the score board service, the keys are ignored here, unlike App42, which
		/// authenticates calls with them.
		/// </summary>
		public StorageService(string apiKey, string secretKey) { }

		/// <summary>Replaces the collection's documents whose key holds the value with json, or adds it.</summary>
		public void SaveOrUpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string json, App42CallBack callBack)
		{
			documents.RemoveAll(d => Holds(d, dbName, collectionName, key, value));
			Storage.JSONDocument doc = new Storage.JSONDocument { db = dbName, collection = collectionName, json = json };
			documents.Add(doc);
			callBack.OnSuccess(new Storage(new List<Storage.JSONDocument> { doc }));
		}

		public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack)
		{
			List<Storage.JSONDocument> found = documents.Where(d => Holds(d, dbName, collectionName, key, value)).ToList();
			if (found.Count == 0) callBack.OnException(new App42Exception("No document found for " + key + " " + value));
			else callBack.OnSuccess(new Storage(found));
		}

		static bool Holds(Storage.JSONDocument d, string dbName, string collectionName, string key, string value)
		{
			JsonObject o = JsonNode.Parse(d.json) as JsonObject;
			return d.db == dbName && d.collection == collectionName && o != null && o.ContainsKey(key) && (string)o[key] == value;
		}
	}
}

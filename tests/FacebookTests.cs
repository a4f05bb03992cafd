using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class FacebookTests : SceneTest
{
	static FacebookConnection SignIn(string id)
	{
		// A GameObject converts to false when none is found. A repeated call therefore reuses the
		// scene from the first call instead of building a second connection.
		FacebookConnection fb = N("-FacebookGO") ? Get<FacebookConnection>("-FacebookGO") : Scenes.MainMenu();
		// Logging out first lets the one scene switch from one user to another, as Mailbox does.
		FB.Logout();
		FB.loginChoice = id;
		fb.CallFBLogin();
		return fb;
	}

	[Fact]
	public void StartStoresPowerUpsEncryptedFlagsThreeStarLevelsAndKeepsOneConnection()
	{
		MadLevel.levelNames = new[] { "level1", "level2" };
		foreach (string star in new[] { "star_1", "star_2", "star_3" })
			MadLevelProfile.SetLevelBoolean("level1", star, true);
		MadLevelProfile.SetLevelBoolean("level2", "star_1", true);
		// level2 has only one star, so its stored 1 should be cleared to 0. level1 has all three
		// stars and should become 1.
		PlayerPrefs.SetInt("level2", 1);
		FacebookConnection fb = Scenes.MainMenu();
		foreach (string power in new[] { "rainbowSlime", "bombSlime", "multiSlime" })
		{
			// Each power-up count is stored encrypted: the raw string differs from "2", while
			// Decrypt gives "2".
			Assert.NotEqual("2", PlayerPrefs.GetString(power));
			Assert.Equal("2", fb.Decrypt(PlayerPrefs.GetString(power)));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
		Assert.Equal(0, PlayerPrefs.GetInt("level2"));
		FB.Register("1001", "Ann", "");
		FB.loginChoice = "1001";
		fb.CallFBLogin();
		// A second -FacebookGO loaded after sign-in must destroy itself within a step without
		// taking a player name, and the first one must stay.
		GameObject copy = Host.Make("-FacebookGO");
		copy.AddComponent<FacebookConnection>();
		copy.AddComponent<sendData>();
		Host.Load(copy);
		Host.Step();
		Assert.False(copy);
		Assert.Equal("", copy.GetComponent<FacebookConnection>().playerName);
		Assert.True(fb);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StartSignsInWhenEnabledOnlyIfTheCheckedPageAnswers(bool reachable)
	{
		// Binding to port 0 picks a free local port. After Stop, the URL points at nothing unless
		// the listener below is started.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		using (HttpListener page = new HttpListener())
		{
			if (reachable)
			{
				page.Prefixes.Add(url);
				page.Start();
				// Answers a single request with a page whose body carries the itemscope markup.
				Task.Run(async () =>
				{
					HttpListenerContext context = await page.GetContextAsync();
					byte[] body = Encoding.UTF8.GetBytes("<html itemscope itemtype=\"http://schema.org/WebPage\"><body></body></html>");
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				});
			}
			FB.Register("1001", "Ann", "");
			FB.loginChoice = "1001";
			PlayerPrefs.SetInt("fbEnabled", 1);
			GameObject go = Host.Make("-FacebookGO");
			FacebookConnection fb = go.AddComponent<FacebookConnection>();
			go.AddComponent<sendData>();
			fb.connectionCheckURL = url;
			Host.Load(go);
			// With fbEnabled set, loading the object signs in only when the check URL answers.
			// Otherwise nobody is logged in and the player name stays empty.
			Assert.Equal(reachable, FB.IsLoggedIn);
			Assert.Equal(reachable ? "Ann" : "", fb.playerName);
		}
	}

	[Theory]
	[InlineData("1001", "Login was successful!")]
	[InlineData(null, "Login cancelled by Player")]
	public void TheLoginButtonSignsInAndReturnsToLevelSelect(string choice, string status)
	{
		FB.Register("1001", "Ann", "");
		FB.loginChoice = choice;
		FacebookConnection fb = Scenes.MainMenu();
		FBLoginButton button = Get<FBLoginButton>("FBLoginButton");
		button.levelDetailsPanel = N("levelDetailsPanel");
		// The back button gets BackToLevelSelect, so the panel checks below show that the tap
		// returned to level select.
		button.closeLevelDetailsPanel = Host.Make("BackButton", N("MainMenu"));
		button.closeLevelDetailsPanel.AddComponent<BackToLevelSelect>();
		Tap("FBLoginButton");
		Host.Run(0.4f);
		bool signedIn = choice != null;
		Assert.Equal(status, Get<UILabel>("FBstatusLabel").text);
		Assert.Equal(signedIn ? "Ann" : "", fb.playerName);
		Assert.Equal(signedIn ? "1001" : "", fb.playerFbId);
		Assert.Equal(signedIn, N("Mailbox").activeSelf);
		// fbEnabled becomes 1 whether or not the login went through.
		Assert.Equal(1, PlayerPrefs.GetInt("fbEnabled"));
		Assert.False(N("levelDetailsPanel").activeSelf);
		Assert.True(N("levelSelectPanel").activeSelf);
		// Turning the button off and on reruns its enable handling. That handling must hide the
		// button only when someone is signed in.
		button.gameObject.SetActive(false);
		button.gameObject.SetActive(true);
		Assert.Equal(!signedIn, button.gameObject.activeSelf);
	}

	[Fact]
	public void NeedToInitSignsInOnStartOnce()
	{
		FB.Register("1001", "Ann", "");
		FB.loginChoice = "1001";
		PlayerPrefs.SetInt("needToInit", 1);
		Scenes.MainMenu();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("needToInit"));
		Assert.Equal(1, PlayerPrefs.GetInt("fbEnabled"));
	}

	[Fact]
	public void LevelSelectPanelsSwitchTheirObjects()
	{
		FacebookConnection fb = Scenes.MainMenu();
		string[] names = { "levelButtonsPanel", "levelSelectPanel", "levelDetailsPanel", "mainMenuPanel", "backToMenuButton", "levelSelectBackground" };
		// Runs a change, then writes the six objects' active flags in names order as 1s and 0s.
		// For example, 011001 means level select, level details and the background are shown.
		System.Func<System.Action, string> after = change =>
		{
			change();
			return string.Concat(names.Select(n => N(n).activeSelf ? "1" : "0"));
		};
		Assert.Equal("011001", after(fb.ShowLevelDetailsPanel));
		Assert.Equal("110011", after(fb.HideLevelDetailsPanel));
		Assert.Equal("100101", after(fb.HideLevelSelectPanel));
		Assert.Equal("110011", after(fb.ShowLevelSelectPanel));
		Assert.Equal("110010", after(fb.HideBackground));
		Assert.Equal("110011", after(fb.ShowBackground));
	}

	[Fact]
	public void AskingForALifeReachesEveryFriend()
	{
		FB.Register("1001", "Ann", "");
		FB.Register("1002", "Ben", "", "1001");
		FB.Register("1003", "Cid", "", "1002");
		// Asking from the middle user reaches both the friend it named and the user that named it,
		// so friendship works in both directions.
		SignIn("1002").AskForLife();
		Assert.Equal(new[] { "I need a life!" }, FB.RequestsTo("1001"));
		Assert.Equal(new[] { "I need a life!" }, FB.RequestsTo("1003"));
	}

	/// <summary>Ben sends Ann a life and asks her for one; Ann signs in and opens her mailbox.</summary>
	static FacebookConnection Mailbox()
	{
		FB.Register("1001", "Ann", "");
		FB.Register("1002", "Ben", "", "1001");
		FacebookConnection fb = SignIn("1002");
		fb.Sendlife(new[] { "1001" });
		fb.AskForLife();
		// The first user signs in last, so the shared connection, which is also the returned fb,
		// ends up belonging to them.
		SignIn("1001").ReturnAvailableLifeRequests();
		return fb;
	}

	[Fact]
	public void TheMailboxListsEachRequestWithItsSenderAndIds()
	{
		Mailbox();
		// Entries are named by kind plus grid position: the received life first, then the ask.
		Assert.Equal(new[] { "receivedHelp0", "needsHelp1" }, N("MailboxGrid").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal("Ben", N("receivedHelp0").transform.FindChild("RequestReceivedLife").GetComponent<UILabel>().text);
		Assert.Equal("Here, take this life!", N("receivedHelp0").transform.FindChild("Message").GetComponent<UILabel>().text);
		Assert.Equal("Ben", N("needsHelp1").transform.FindChild("RequestNeedLife").GetComponent<UILabel>().text);
		Assert.Equal("I need a life!", N("needsHelp1").transform.FindChild("Message").GetComponent<UILabel>().text);
		Assert.Equal("1002", N("needsHelp1").transform.FindChild("Send").FindChild("facebookID").GetComponent<UILabel>().text);
		// The two requests must carry different lifeID values.
		Assert.NotEqual(N("receivedHelp0").transform.FindChild("Collect").FindChild("lifeID").GetComponent<UILabel>().text,
			N("needsHelp1").transform.FindChild("Send").FindChild("lifeID").GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData(3, 4)]
	[InlineData(4, 5)]
	[InlineData(5, 5)]
	public void CollectingALifeAddsOneBelowFive(int lives, int after)
	{
		PlayerPrefs.SetInt("playerLives", lives);
		Mailbox();
		Host.Step();
		// OnPress with false is sent straight to the Collect child, the same message Tap sends to
		// named objects.
		N("receivedHelp0").transform.FindChild("Collect").gameObject.SendMessage("OnPress", false);
		Host.Run(0.4f);
		Assert.Equal(after, PlayerPrefs.GetInt("playerLives"));
		Assert.Equal(after.ToString(), Get<UILabel>("Lives").text);
		// At five lives the collect is refused: the entry stays and the life message is still
		// addressed to the first user.
		Assert.Equal(lives == 5, N("receivedHelp0") != null);
		Assert.Equal(lives == 5, FB.RequestsTo("1001").Contains("Here, take this life!"));
		// Going from four to five lives must stamp both fullLifeAt and nextLifeAt with the current
		// time, within five seconds.
		if (lives == 4)
			foreach (string stamp in new[] { "fullLifeAt", "nextLifeAt" })
				Assert.InRange((System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString(stamp))).TotalSeconds, 0, 5);
	}

	[Fact]
	public void SendingALifeAnswersTheAskAndRemovesIt()
	{
		Mailbox();
		N("needsHelp1").transform.FindChild("Send").gameObject.SendMessage("OnPress", false);
		Host.Run(0.4f);
		// Sending answers the ask with a life to the asker, then removes both the ask and its
		// entry.
		Assert.Equal(new[] { "Here, take this life!" }, FB.RequestsTo("1002"));
		Assert.DoesNotContain("I need a life!", FB.RequestsTo("1001"));
		Assert.Null(N("needsHelp1"));
	}
}

/*
 * Checks score submission, the global and friends leaderboards, and how a login reconciles saved
 * level progress, using the main menu's FacebookConnection and its sendData. Each score is stored
 * under whatever playerFbId is set when SubmitScore runs. The global board's results are read back
 * from Debug.messages. Profile rebuilds the MadLevelProfile data held in the _default__levels
 * preference, so a case can capture a local or online progress string.
 */
using System.IO;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class ScoresTests : SceneTest
{
	[Fact]
	public void SubmittedScoresAreLoggedBestFirstAndAnEmptyLevelOnlyLogs()
	{
		FacebookConnection fb = Scenes.MainMenu();
		fb.playerFbId = "1001";
		fb.SubmitScore("level1", "Ann", 1500);
		fb.playerFbId = "1002";
		fb.SubmitScore("level1", "Ben", 2500);
		// Clearing the earlier messages leaves only GetGlobalScore's output, which logs ids best
		// score first.
		Debug.messages.Clear();
		fb.GetGlobalScore();
		Assert.Equal(new[] { "userName is : 1002", "userName is : 1001" }, Debug.messages.Where(m => m.StartsWith("userName")));
		Assert.Contains("score is : 2500", Debug.messages);
		fb.levelName = "level9";
		// A level with no scores ends with an Exception line.
		fb.GetGlobalScore();
		Assert.StartsWith("Exception : ", Debug.messages.Last());
	}

	[Fact]
	public void TheFriendsBoardShowsThePlayerAndFriendsBestScores()
	{
		string annPicture = Path.GetTempFileName(), benPicture = Path.GetTempFileName();
		File.WriteAllBytes(annPicture, new byte[] { 1 });
		File.WriteAllBytes(benPicture, new byte[] { 2 });
		FB.Register("1001", "Ann", annPicture);
		FB.Register("1002", "Ben", benPicture, "1001");
		FB.Register("1003", "Cid", "");
		FB.loginChoice = "1001";
		FacebookConnection fb = Scenes.MainMenu();
		fb.CallFBLogin();
		foreach (string[] score in new[] { new[] { "1001", "100" }, new[] { "1002", "300" }, new[] { "1002", "200" }, new[] { "1003", "900" } })
		{
			fb.playerFbId = score[0];
			// Each score goes under the id set just before it. One friend submits twice, so only
			// their higher 300 should show, and the non-friend's 900 must not appear.
			fb.SubmitScore("level1", "", int.Parse(score[1]));
		}
		// The third row's stale label must be blanked, because only two rows are filled.
		Get<UILabel>("player3name").text = "stale";
		fb.GetFacebookFriendsScore();
		Host.Step();
		Assert.Equal(new[] { "Ben", "300", "Ann", "100", "", "" }, new[] { "player1name", "player1score", "player2name", "player2score", "player3name", "player3score" }.Select(l => Get<UILabel>(l).text));
		Assert.Equal(new[] { true, true, false }, new[] { "rank1", "rank2", "rank3" }.Select(r => N(r).activeSelf));
		// Each photo holds the bytes of that user's picture file in its own row. The empty third
		// row gets no texture.
		Assert.Equal(new byte[] { 2 }, Get<UITexture>("player1photo").mainTexture.data);
		Assert.Equal(new byte[] { 1 }, Get<UITexture>("player2photo").mainTexture.data);
		Assert.Null(Get<UITexture>("player3photo").mainTexture);
	}

	/// <summary>A profile of the given levels, each completed with three stars.</summary>
	static string Profile(params string[] levels)
	{
		// Clearing the stored string and reloading starts from nothing, so the returned string
		// reflects only the given levels.
		PlayerPrefs.SetString("_default__levels", "");
		MadLevelProfile.Reload();
		foreach (string level in levels)
		{
			MadLevelProfile.SetCompleted(level, true);
			foreach (string star in new[] { "star_1", "star_2", "star_3" })
				MadLevelProfile.SetLevelBoolean(level, star, true);
		}
		return PlayerPrefs.GetString("_default__levels");
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 1)]
	[InlineData(1, 1)]
	public void SignInKeepsTheProgressThatHasMoreCompletedLevels(int local, int online)
	{
		MadLevel.levelNames = new[] { "level1", "level2", "level3" };
		FB.Register("1001", "Ann", "");
		FB.loginChoice = "1001";
		FacebookConnection fb = Scenes.MainMenu();
		// The online copy completes levels from the end and the local copy from the start, so the
		// two strings never match.
		string onlineData = Profile(MadLevel.levelNames.Reverse().Take(online).ToArray());
		// Stores the online progress that the sign-in compares against.
		fb.GetComponent<sendData>().SaveData("1001", onlineData);
		string localData = Profile(MadLevel.levelNames.Take(local).ToArray());
		Tap("FBLoginButton");
		Host.Run(0.4f);
		string kept = online > local ? onlineData : localData;
		Assert.Equal(kept, PlayerPrefs.GetString("_default__levels"));
		// Taking the online copy writes level3 as 1, sets needToInit and loads scene 0. Keeping
		// the local copy does none of these, and a tie keeps the local copy.
		Assert.Equal(online > local ? 1 : 0, PlayerPrefs.GetInt("level3"));
		Assert.Equal(online > local ? 1 : 0, PlayerPrefs.GetInt("needToInit"));
		Assert.Equal(online > local ? "0" : "", Application.loadedLevelName);
		Assert.True(fb.openMailbox.activeSelf);
		Assert.False(fb.facebookConnectButton.activeSelf);
		Profile();
		// Loading after a cleared profile shows what the sign-in stored. The local copy is stored
		// only when it has strictly more levels, so on a tie the stored copy stays the online one.
		fb.GetComponent<sendData>().LoadData("1001");
		Assert.Equal(local > online ? localData : onlineData, PlayerPrefs.GetString("_default__levels"));
	}
}

using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class CompletionTests : SceneTest
{
	[Theory]
	[InlineData(49, 0)]
	[InlineData(50, 1)]
	[InlineData(80, 2)]
	[InlineData(100, 3)]
	public void WinningRecordsTheStarsOfTheScoreBand(int score, int stars)
	{
		GameManager gm = Level("level1");
		gm.score = score;
		Get<UIInput>("StarsInput").value = "two";
		N("CompleteButton").SendMessage("CompleteTheLevel");
		Assert.Equal(Enumerable.Range(1, 3).Select(s => s <= stars), Enumerable.Range(1, 3).Select(s => MadLevelProfile.GetLevelBoolean("level1", "star_" + s, false)));
		Assert.True(MadLevelProfile.GetLevelBoolean("level1", "completed", false));
		Assert.Equal(stars == 3 ? 10 : 0, Unibiller.GetCurrencyBalance("gems"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ASignedInWinSubmitsTheScoreAndSavesProgressAndALossNothing(bool won)
	{
		FB.Register("1001", "Ann", "");
		FB.loginChoice = "1001";
		GameManager gm = Level("level1");
		Get<FacebookConnection>("-FacebookGO").CallFBLogin();
		gm.score = 90;
		Get<SendLevelComplete>("CompleteButton").gameWon = won;
		N("CompleteButton").SendMessage("CompleteTheLevel");
		Assert.Equal(won, PlayerPrefs.GetString("_default__levels").Contains("completed"));
		PlayerPrefs.SetString("_default__levels", "");
		Debug.messages.Clear();
		Get<FacebookConnection>("-FacebookGO").GetGlobalScore();
		Assert.Equal(won, Debug.messages.Contains("score is : 90"));
		Get<FacebookConnection>("-FacebookGO").GetComponent<sendData>().LoadData("1001");
		Assert.Equal(won, PlayerPrefs.GetString("_default__levels").Contains("completed"));
	}

	[Fact]
	public void AFirstThreeStarWinShowsTheStarsOneByOneAndTheAwardOnce()
	{
		GameManager gm = Level("level1");
		Play();
		PlayerPrefs.SetInt("RateAt", 1);
		gm.score = 100;
		N("CompleteButton").SendMessage("CompleteTheLevel");
		N("WinPanel").SetActive(true);
		Assert.Equal(2, PlayerPrefs.GetInt("RateAt"));
		Func<string> shown = () => string.Concat(new[] { "oneStar", "twoStar", "threeStarAward", "awardCoins", "NextButton" }.Select(n => N(n).activeSelf ? "1" : "0"));
		Host.Run(0.5f);
		Assert.Equal("10000", shown());
		Host.Run(0.4f);
		Assert.Equal("11000", shown());
		Host.Run(0.4f);
		Assert.Equal("11100", shown());
		Host.Run(0.4f);
		Assert.Equal("11110", shown());
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
		Host.Run(2f);
		Assert.Equal("11111", shown());
		N("CompleteButton").SendMessage("CompleteTheLevel");
		Assert.Equal(10, Unibiller.GetCurrencyBalance("gems"));
	}

	[Theory]
	[InlineData("RateButton")]
	[InlineData("CloseRateButton")]
	public void TheRateWindowComesAtTheSetWinCountAndItsButtonsCloseIt(string button)
	{
		GameManager gm = Level("level1");
		Play();
		Get<RateGame>("RateButton").marketURL = "market://game";
		PlayerPrefs.SetInt("RateAt", 2);
		gm.score = 60;
		N("WinPanel").SetActive(true);
		Host.Run(2.5f);
		Assert.True(N("rateUsWindow").activeSelf);
		Assert.False(N("NextButton").activeSelf);
		Assert.False(Get<Collider>("Shop").enabled);
		Assert.False(Get<Collider>("Plus").enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("RateAt"));
		Tap(button);
		Host.Run(0.4f);
		bool rated = button == "RateButton";
		Assert.Equal(rated ? 1 : 0, PlayerPrefs.GetInt("Rated"));
		Assert.Equal(rated ? new[] { "market://game" } : new string[0], Application.openedURLs);
		Assert.False(N("rateUsWindow").activeSelf);
		Assert.True(Get<Collider>("Shop").enabled && Get<Collider>("Plus").enabled);
		Assert.True(N("MainMenuButton").activeSelf && N("RestartButton").activeSelf && N("NextButton").activeSelf);
	}

	/// <summary>The win panel open, with the banner showing, and the named end button tapped.</summary>
	static AdmobVNTIS TapEndButton(string levelName, int lives, string button)
	{
		Level(levelName);
		Play();
		PlayerPrefs.SetInt("playerLives", lives);
		AdmobVNTIS admob = Get<AdmobVNTIS>("AdmobVNTISObject");
		admob.showBanner();
		N("WinPanel").SetActive(true);
		Host.Run(2f);
		Tap(button);
		Host.Run(0.4f);
		return admob;
	}

	[Fact]
	public void QuitGoesToTheMainMenuWithoutTheBanner()
	{
		AdmobVNTIS admob = TapEndButton("level1", 0, "MainMenuButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("MapEnable"));
		Assert.False(admob.bannerShown);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void RestartReloadsTheLevelOnlyWithLivesLeft(int lives)
	{
		AdmobVNTIS admob = TapEndButton("level1", lives, "RestartButton");
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(lives == 0, admob.bannerShown);
		Assert.Equal(lives == 0, N("WinPanel") != null);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void NextLevelLoadsTheFollowingLevelOnlyWithLivesLeft(int lives)
	{
		TapEndButton("level3", lives, "NextButton");
		Assert.Equal(lives > 0 ? "level4" : "level3", Get<FacebookConnection>("-FacebookGO").levelName);
		Assert.Equal(lives > 0 ? "loader" : "level3", Application.loadedLevelName);
		if (lives == 0)
		{
			Host.Run(0.3f);
			Assert.True(Get<Collider>("NextButton").enabled);
		}
	}

	[Theory]
	[InlineData(typeof(clickToHideBanner), "False 0 0  0", "")]
	[InlineData(typeof(clickToShowBanner), "True 0 0  0", "384 216")]
	[InlineData(typeof(clickToShowMargin), "True 0.3 0.3  0", "")]
	[InlineData(typeof(clickToShowMarginAndThenAlign), "True 0.1 0 ALIGN_PARENT_BOTTOM 0", "")]
	[InlineData(typeof(clickToShowRules), "True 0 0 ALIGN_PARENT_LEFT,CENTER_VERTICAL 0", "")]
	[InlineData(typeof(clicktoloadinterstitial), "True 0 0  1", "")]
	public void AdButtonsAskTheAdPlugIn(Type script, string asked, string text)
	{
		GameObject ads = Host.Make("AdmobVNTISObject");
		AdmobVNTIS admob = ads.AddComponent<AdmobVNTIS>();
		admob.bannerShown = true;
		GameObject interstitials = Host.Make("AdmobVNTISInterstitialObject");
		AdmobVNTIS_Interstitial interstitial = interstitials.AddComponent<AdmobVNTIS_Interstitial>();
		GameObject button = Host.Make("AdButton");
		button.AddComponent(script);
		button.AddComponent<GUIText>();
		Screen.width = 1280;
		Screen.height = 720;
		Host.Load(ads, interstitials, button);
		Host.Step();
		button.SendMessage("OnMouseDown");
		Assert.Equal(asked, admob.bannerShown + " " + admob.marginX + " " + admob.marginY + " " + string.Join(",", admob.rules) + " " + interstitial.interstitialsShown);
		Assert.Equal(text, button.GetComponent<GUIText>().text);
	}
}

/*
 * Plays level scenes through Scenes.Level and the base Level and Play helpers, and checks the goal
 * panel, timer, pause menu, score bar, board matching and lives. Scenes.Level takes board rows as
 * strings of colour digits. Board reads gm.board back in the same form. Goals reaches the
 * WinningConditions on GameManagerPanel, so a case can change the goals after the scene is built
 * and before Host.Step runs it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	static WinningConditions Goals() { return Get<WinningConditions>("GameManagerPanel"); }

	[Fact]
	public void LevelStartShowsGoalsLevelNumberSavedSoundAndTheIntro()
	{
		// Going through the main menu with level7 must show "Level 7" in the number label.
		Level("level7");
		Goals().isScoreGame = true;
		Goals().scoreToReach = 500;
		// Saved sound and music of 0 must disable both audio sources and show the on buttons
		// instead of the off ones.
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.SetInt("music", 0);
		Host.Step();
		Assert.Equal("Level 7", Get<UILabel>("LevelNumber").text);
		Assert.Equal("You have [32cd32]60[-] seconds\nGet at least [32cd32]500[-] points", Get<UILabel>("TargetText").text);
		Assert.False(Get<AudioSource>("WaterSound").enabled);
		Assert.False(Get<AudioSource>("Music").enabled);
		Assert.True(N("fxOnButton").activeSelf);
		Assert.False(N("fxOffButton").activeSelf);
		Assert.True(N("musicOnButton").activeSelf);
		Assert.False(N("musicOffButton").activeSelf);
		Assert.False(N("PauseMenu").activeSelf);
		Assert.False(N("PauseButton").activeSelf);
		Assert.False(Get<tk2dUICamera>("tk2dCamera").enabled);
		Assert.True(N("FadeIntro").activeSelf);
		// After 0.6 s the intro is partway through its fade, with alpha between 0.1 and 0.9.
		Host.Run(0.6f);
		Assert.InRange(Get<UIPanel>("FadeIntro").alpha, 0.1f, 0.9f);
	}

	[Theory]
	[InlineData(1, "Bring [32cd32]1[-] candy to the bottom")]
	[InlineData(3, "Bring [32cd32]3[-] candies to the bottom")]
	public void TreasureGoalCountsCandiesAndNoSavedSoundLeavesTheSources(int treasures, string goal)
	{
		// Calling Scenes.Level directly skips the main menu, so no level name is set and the
		// number label stays empty.
		Scenes.Level("1");
		Goals().isTimerGame = false;
		Goals().isTreasureGame = true;
		Goals().numOfTreasures = treasures;
		// With no saved sound settings, the sources keep their own state, so Music disabled here
		// stays disabled.
		Get<AudioSource>("Music").enabled = false;
		Host.Step();
		Assert.Equal(goal, Get<UILabel>("TargetText").text);
		Assert.False(Get<AudioSource>("Music").enabled);
		Assert.True(Get<AudioSource>("WaterSound").enabled);
		Assert.Equal("", Get<UILabel>("LevelNumber").text);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ClosingTheGoalPanelStartsTheTimerOrTheTutorialFirst(bool tutorial)
	{
		Scenes.Level("1");
		Get<CloseWinCondition>("PlayButton").showTutorialScreen = tutorial;
		// 1.3 s lets the intro finish. Time then stays at scale 0 until the goal panel is closed.
		Host.Run(1.3f);
		Assert.Equal(0f, Time.timeScale);
		Tap("PlayButton");
		// The goal panel is still showing 0.7 s after the tap and is gone by 0.9 s.
		Host.Run(0.7f);
		Assert.True(N("GameTargetPanel").activeSelf);
		Host.Run(0.2f);
		Assert.False(N("GameTargetPanel").activeSelf);
		Assert.Equal(tutorial, N("Tutorial").activeSelf);
		Assert.Equal(!tutorial, N("PauseButton").activeSelf);
		Assert.Equal(!tutorial, Get<tk2dUICamera>("tk2dCamera").enabled);
		// When the tutorial comes first, the timer has not started and timeLeft is 0. Otherwise
		// the timer has started at the 60 s given.
		Assert.Equal(tutorial ? 0 : 60, Goals().timeLeft);
		if (tutorial)
		{
			Tap("CloseTutorial");
			Host.Run(0.9f);
			Assert.False(N("Tutorial").activeSelf);
			Assert.True(N("PauseButton").activeSelf);
			Assert.True(Get<tk2dUICamera>("tk2dCamera").enabled);
		}
		Host.Run(1f);
		// In both cases, one more second brings the timer to 59.
		Assert.Equal(59, Goals().timeLeft);
	}

	[Fact]
	public void TheTimerCountsGameSecondsAndHoldsWhilePaused()
	{
		GameObject panel = Host.Make("GameManagerPanel");
		WinningConditions goals = panel.AddComponent<WinningConditions>();
		goals.TimeGiven = 3;
		Host.Load(panel);
		goals.StartCoroutine("timer");
		Host.Run(1f);
		Assert.Equal(2, goals.timeLeft);
		// The five seconds at scale 0 do not count. After resuming, timeLeft stops at 0 rather
		// than going below it.
		Time.timeScale = 0f;
		Host.Run(5f);
		Assert.Equal(2, goals.timeLeft);
		Time.timeScale = 1f;
		Host.Run(5f);
		Assert.Equal(0, goals.timeLeft);
	}

	[Fact]
	public void PauseFreezesAndShowsTheGoalsAndResumeUndoesIt()
	{
		GameManager gm = Scenes.Level("1");
		Goals().isScoreGame = true;
		Goals().scoreToReach = 500;
		Play();
		gm.score = 120f;
		Host.KeyDown(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(N("PauseMenu").activeSelf);
		Assert.False(N("PauseButton").activeSelf);
		Assert.False(Get<tk2dUICamera>("tk2dCamera").enabled);
		// Less than a second has passed since play, so 60 seconds are still left. The score is
		// shown against scoreToReach.
		Assert.Equal("Time left: [32cd32]60[-] seconds\nScore: [32cd32]120[-] of 500 points", Get<UILabel>("Objectives").text);
		Assert.Equal(0.75f, Get<UISprite>("BackgroundFade").alpha);
		Tap("ResumeButton");
		Host.Run(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(N("PauseMenu").activeSelf);
		Assert.True(N("PauseButton").activeSelf);
		Assert.True(Get<tk2dUICamera>("tk2dCamera").enabled);
		Assert.Equal(0f, Get<UISprite>("BackgroundFade").alpha);
	}

	[Fact]
	public void ScoreBarPlacesTheStarMarksAndFollowsTheScore()
	{
		GameObject panel = Host.Make("GameManagerPanel");
		GameManager gm = panel.AddComponent<GameManager>();
		gm.onestarAward = 1000;
		gm.twostarAward = 2000;
		gm.threestarAward = 4000;
		GameObject go = Host.Make("ScoreBar");
		UISlider slider = go.AddComponent<UISlider>();
		ScoreProgressBar bar = go.AddComponent<ScoreProgressBar>();
		bar.gm = gm;
		bar.maxPosition = 400f;
		bar.oneStar = Host.Make("1", go);
		bar.twoStar = Host.Make("2", go);
		bar.threeStar = Host.Make("3", go);
		Host.Load(panel, go);
		// Each mark sits at its award divided by the three-star award, times maxPosition:
		// 1000/4000 × 400 = 100, 2000/4000 × 400 = 200, and 4000/4000 × 400 = 400.
		Assert.Equal(new[] { 100f, 200f, 400f }, new[] { bar.oneStar, bar.twoStar, bar.threeStar }.Select(s => s.transform.localPosition.x));
		slider.value = 0.3f;
		// At score 0, UpdateBar leaves the slider at 0.3. At score 1000 it sets 1000/4000 = 0.25.
		bar.UpdateBar();
		Assert.Equal(0.3f, slider.value);
		gm.score = 1000f;
		bar.UpdateBar();
		Assert.Equal(0.25f, slider.value);
	}

	/// <summary>
	/// Writes each square's colour digit, or a dot for an empty square, in board order.
	/// </summary>
	static string Board(GameManager gm) { return string.Concat(gm.board.Select(p => p ? "" + p.GetComponent<Piece>().colour : ".")); }

	[Fact]
	public void FinishingClearsRunsOfThreeScoresThemAndMovesTheBar()
	{
		// The runs are the top row's 1s, the third row's 3s, and the vertical 3s and 4s in the
		// right two columns. Because they overlap, eleven pieces clear, and the score of 110
		// matches ten per piece, like the 30 for three further down.
		GameManager gm = Scenes.Level("1112", "2234", "3334", "5634");
		Host.Step();
		// OnClick is sent straight to FinishButton. After one step, the template of every piece
		// type must have createdByMatch set.
		N("FinishButton").SendMessage("OnClick");
		Host.Step();
		Assert.All(new[] { typeof(NormalPiece), typeof(HorizontalPiece), typeof(VerticalPiece), typeof(BombPiece), typeof(SpecialFive), typeof(SpecialSix) },
			type => Assert.True(((Piece)gm.pieceManager.GetComponent(type)).createdByMatch));
		Assert.Equal("...222......56..", Board(gm));
		Assert.Equal(110f, gm.score);
		Assert.Equal(1.1f, Get<UISlider>("ScoreBar").value, 3);
	}

	[Fact]
	public void OnlyPiecesOfMatchingTypesMakeRuns()
	{
		GameManager gm = Scenes.Level("111", "222");
		GameObject bomb = Host.Make("Bomb", N("GameManagerPanel"));
		bomb.AddComponent<BombPiece>().colour = 1;
		// The bomb replaces the middle 1 of the first row. When only NormalPiece is enabled, the
		// all-normal second row clears and the row holding the bomb stays.
		gm.board[1] = bomb;
		Get<FinishMyLevel>("FinishButton").DisableMatching();
		gm.CheckTheWholeBboard();
		Assert.Equal("111222", Board(gm));
		gm.pieceManager.GetComponent<NormalPiece>().createdByMatch = true;
		gm.CheckTheWholeBboard();
		Assert.Equal("111...", Board(gm));
		Assert.Equal(30f, gm.score);
	}

	[Fact]
	public void LivesStartAtFiveAndRefillOneAtATimeUpToFive()
	{
		Scenes.MainMenu();
		Host.Step();
		Assert.Equal("5", Get<UILabel>("Lives").text);
		PlayerPrefs.SetInt("playerLives", 3);
		// The due time is a minute past. Starting SetLivesTimer adds one life at once and moves
		// nextLifeAt 1800 s on from the old due time, not from now.
		System.DateTime due = System.DateTime.Now.AddMinutes(-1);
		PlayerPrefs.SetString("nextLifeAt", due.ToString());
		Get<LifeCalculator>("PlayerInfoPanel").StartCoroutine("SetLivesTimer");
		Assert.Equal("4", Get<UILabel>("Lives").text);
		Assert.Equal(due.AddSeconds(1800).ToString(), PlayerPrefs.GetString("nextLifeAt"));
		// Each step with nextLifeAt overdue adds a life. Starting from four, the two steps stop at
		// five.
		for (int i = 0; i < 2; i++)
		{
			PlayerPrefs.SetString("nextLifeAt", due.ToString());
			Host.Step();
		}
		Assert.Equal(5, PlayerPrefs.GetInt("playerLives"));
	}
}

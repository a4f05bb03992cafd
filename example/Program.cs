// Starts the game on the engine stand-in: the main menu and a sign-in, then one level played through, with
// frames stepped and buttons tapped as the engine and a player would, printing what the player sees.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Finds the scene object by name through Host.Named and returns its component of type T.
	/// </summary>
	static T Get<T>(string name) { return Host.Named(name).GetComponent<T>(); }

	static void Tap(string name)
	{
		Console.WriteLine("> tap " + name);
		// Buttons act on release: OnPress with false is what starts their click coroutine, as in
		// SendLife.
		Host.Named(name).SendMessage("OnPress", false);
	}

	public static void Main()
	{
		Host.Reset();
		MadLevelManager.MadLevel.levelNames = new[] { "level1", "level2", "level3" };
		FB.Register("1001", "Ann", "ann.png");
		// Ben is listed with Ann's id, so Register links the two as friends both ways; Ann must be
		// registered first for that link to be made.
		FB.Register("1002", "Ben", "ben.png", "1001");
		// The login dialog signs in Ann's account; left null, the login would end cancelled.
		FB.loginChoice = "1001";

		FacebookConnection fb = Scenes.MainMenu();
		Host.Step();
		Console.WriteLine("Main menu. Lives: " + Get<UILabel>("Lives").text);
		Tap("FBLoginButton");
		Host.Run(0.5f);
		Console.WriteLine("Facebook: " + Get<UILabel>("FBstatusLabel").text + " Hello " + fb.playerName + ". Mailbox shown: " + Host.Named("Mailbox").activeSelf);

		// Loads the level held in levelName, which Scenes.MainMenu sets to level1.
		Application.LoadLevel(fb.levelName);
		Host.Step();
		// Four rows of four colour digits give a board four cells wide and sixteen cells long.
		GameManager gm = Scenes.Level("1112", "2234", "3334", "5634");
		Host.Step();
		Console.WriteLine("Loaded " + Application.loadedLevelName + ": " + Get<UILabel>("LevelNumber").text + ". Goal: " + Get<UILabel>("TargetText").text);
		// This is longer than the one-second fadeInTime that Scenes.Level gives the intro.
		Host.Run(1.5f);
		Console.WriteLine("Intro faded; play button shown: " + Host.Named("PlayButton").activeSelf + ", time scale " + Time.timeScale);
		Tap("PlayButton");
		Host.Run(1f);
		Console.WriteLine("Goal panel closed; pause button shown: " + Host.Named("PauseButton").activeSelf);

		Console.WriteLine("> tap FinishButton");
		// FinishButton is built without the press animation the other buttons get, and takes
		// OnClick instead of OnPress.
		Host.Named("FinishButton").SendMessage("OnClick");
		Host.Step();
		Console.WriteLine("Board checked. Score: " + gm.score + ", score bar at " + Get<UISlider>("ScoreBar").value);

		Tap("PauseButton");
		Host.Run(0.5f);
		Console.WriteLine("Paused. " + Get<UILabel>("Objectives").text);
		Tap("ResumeButton");
		Host.Run(0.5f);
		Console.WriteLine("Resumed; pause menu shown: " + Host.Named("PauseMenu").activeSelf);

		Console.WriteLine("> level complete");
		Host.Named("CompleteButton").SendMessage("CompleteTheLevel");
		// The win panel is made hidden, so it is shown here as a won level would show it.
		Host.Named("WinPanel").SetActive(true);
		Host.Run(4f);
		Console.Write("Stars shown:");
		foreach (string star in new[] { "oneStar", "twoStar", "threeStar", "threeStarAward" })
			if (Host.Named(star).activeSelf) Console.Write(" " + star);
		Console.WriteLine(". Gems: " + Unibiller.GetCurrencyBalance("gems") + ". Next level button shown: " + Host.Named("NextButton").activeSelf);
		Tap("NextButton");
		Host.Run(0.5f);
		Console.WriteLine("Loaded " + Application.loadedLevelName + " for " + fb.levelName + ".");
	}
}

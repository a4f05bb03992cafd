// The scenes the scripts run in, built as Unity loads them: each object made with its components, its fields
// wired, and the scene activated last. Scenes are not written for the engine stand-in; this is the host's part.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Makes the object under parent, or at the root when parent is null, and adds the components
	/// in the order given.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] parts)
	{
		GameObject go = Host.Make(name, parent);
		foreach (Type t in parts) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Returns the same object, so a newly made object can be hidden inline before it is wired
	/// anywhere.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Sets a public instance field by name through reflection; a misspelled or non-public name
	/// makes GetField return null, and the call then throws a NullReferenceException.
	/// </summary>
	static void Wire(object script, string field, object value) { script.GetType().GetField(field).SetValue(script, value); }

	/// <summary>A button: its script, with the press animation it plays.</summary>
	static T Button<T>(string name, GameObject parent) where T : Component
	{
		// The Animation is added before the script so it can be wired into the script's
		// pressAnimation field, which every button script must declare publicly.
		GameObject go = Make(name, parent, typeof(Animation), typeof(T));
		T script = go.GetComponent<T>();
		Wire(script, "pressAnimation", go.GetComponent<Animation>());
		return script;
	}

	static GameObject Panel(string name, GameObject parent)
	{
		GameObject go = Make(name, parent, typeof(Animation));
		// Gives the panel a half-second clip named PanelFlyOutToLeft for its scripts to play.
		go.GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "PanelFlyOutToLeft");
		return go;
	}

	/// <summary>A mailbox entry prefab: the sender's name, the message, and the button with the ids it needs.</summary>
	static GameObject Entry(string name, string button, Type script, params string[] ids)
	{
		GameObject entry = Host.Prefab(name);
		// The sender's name label is named after the prefab itself, for example a RequestNeedLife
		// label inside RequestNeedLife.
		Make(name, entry, typeof(UILabel));
		Make("Message", entry, typeof(UILabel));
		GameObject go = Make(button, entry, typeof(Animation), script);
		Wire(go.GetComponent(script), "pressAnimation", go.GetComponent<Animation>());
		// The id labels go under the button, where SendLife reads them with FindChild;
		// RequestNeedLife gets lifeID and facebookID, and RequestReceivedLife gets only lifeID.
		foreach (string id in ids) Make(id, go, typeof(UILabel));
		return entry;
	}

	/// <summary>
	/// The main menu, with "-FacebookGO" (FacebookConnection and sendData), which stays across levels: sign-in,
	/// the lives mailbox, the lives panel, the level select panels, the friends board and the ads.
	/// </summary>
	public static FacebookConnection MainMenu()
	{
		GameObject facebookGO = Make("-FacebookGO", null, typeof(FacebookConnection), typeof(sendData));
		FacebookConnection fb = facebookGO.GetComponent<FacebookConnection>();
		GameObject menu = Make("MainMenu", null);
		fb.max = 5;
		fb.winsToShowRate = 3;
		fb.levelName = "level1";
		Make("FBstatusLabel", menu, typeof(UILabel));
		fb.facebookConnectButton = Button<FBLoginButton>("FBLoginButton", menu).gameObject;
		// The mailbox starts hidden; its grid and close button are its children.
		fb.openMailbox = Hidden(Make("Mailbox", menu));
		fb.mailboxGrid = Make("MailboxGrid", fb.openMailbox, typeof(UIGrid));
		CloseMailbox close = Button<CloseMailbox>("CloseMailbox", fb.openMailbox);
		close.mailbox = fb.openMailbox;
		close.mailboxGrid = fb.mailboxGrid.transform;
		fb.requestNeedLife = Entry("RequestNeedLife", "Send", typeof(SendLife), "lifeID", "facebookID");
		fb.requestReceivedLife = Entry("RequestReceivedLife", "Collect", typeof(CollectLife), "lifeID");
		foreach (string panel in new[] { "levelSelectPanel", "levelDetailsPanel", "mainMenuPanel", "backToMenuButton", "levelSelectBackground", "levelButtonsPanel" })
			Wire(fb, panel, Make(panel, menu));
		// These are five friend board slots, wired to the fields player1name through player5name,
		// their scores and photos, and the hidden rank marks rank1 to rank5.
		for (int i = 1; i <= 5; i++)
		{
			Wire(fb, "player" + i + "name", Make("player" + i + "name", menu, typeof(UILabel)));
			Wire(fb, "player" + i + "score", Make("player" + i + "score", menu, typeof(UILabel)));
			Wire(fb, "player" + i + "photo", Make("player" + i + "photo", menu, typeof(UITexture)));
			Wire(fb, "rank" + i, Hidden(Make("rank" + i, menu)));
		}
		LifeCalculator lives = Make("PlayerInfoPanel", menu, typeof(LifeCalculator)).GetComponent<LifeCalculator>();
		// Lives is the label Program reads; LifeCalculator.Start fills it from PlayerPrefs, with 5
		// on a first run.
		lives.livesLabel = Make("Lives", lives.gameObject, typeof(UILabel)).GetComponent<UILabel>();
		lives.nextLifeLabel = Make("NextLife", lives.gameObject, typeof(UILabel)).GetComponent<UILabel>();
		Make("AdmobVNTISObject", menu, typeof(AdmobVNTIS));
		Host.Load(facebookGO, menu);
		return fb;
	}

	/// <summary>
	/// A level: GameManagerPanel with its board (rows of colour digits, '.' for an empty cell) and goals, the goal
	/// panel with its intro fade, the tutorial, the pause menu, the score bar, the complete button and the win panel.
	/// </summary>
	public static GameManager Level(params string[] rows)
	{
		GameObject level = Make("Level", null);
		GameObject panel = Make("GameManagerPanel", level, typeof(GameManager), typeof(WinningConditions));
		GameManager gm = panel.GetComponent<GameManager>();
		WinningConditions goals = panel.GetComponent<WinningConditions>();
		gm.onestarAward = 50;
		gm.twostarAward = 80;
		gm.threestarAward = 100;
		// This object holds one component of each of the six piece types. GameManager looks up a
		// board piece's type here to read createdByMatch, so each type placed on the board needs
		// its component on this object.
		gm.pieceManager = Make("PieceManager", panel, typeof(NormalPiece), typeof(HorizontalPiece), typeof(VerticalPiece), typeof(BombPiece), typeof(SpecialFive), typeof(SpecialSix));
		// The width comes from the first row. A shorter later row makes the lookup below throw
		// IndexOutOfRangeException, and extra characters in a longer row are ignored.
		gm.boardWidth = rows[0].Length;
		gm.board = new GameObject[rows.Length * gm.boardWidth];
		for (int i = 0; i < gm.board.Length; i++)
		{
			// Cell i lies in row i / width and column i % width: with rows 1112, 2234, 3334 and
			// 5634, cell 6 is row 1, column 2, which holds '3'.
			char cell = rows[i / gm.boardWidth][i % gm.boardWidth];
			if (cell == '.') continue;
			gm.board[i] = Make("Piece" + i, panel, typeof(NormalPiece));
			// The digit's value becomes the colour, so '3' gives 3; every board piece is a
			// NormalPiece.
			gm.board[i].GetComponent<Piece>().colour = cell - '0';
		}
		goals.isTimerGame = true;
		// This is a 60-second timer goal, which CheckObjectiveStatus reports as the Time left line
		// for the pause menu.
		goals.TimeGiven = 60;

		ScoreProgressBar bar = Make("ScoreBar", level, typeof(UISlider), typeof(ScoreProgressBar)).GetComponent<ScoreProgressBar>();
		bar.gm = gm;
		bar.maxPosition = 400f;
		bar.oneStar = Make("BarStar1", bar.gameObject);
		bar.twoStar = Make("BarStar2", bar.gameObject);
		bar.threeStar = Make("BarStar3", bar.gameObject);
		// CheckTheWholeBboard ends by calling UpdateBar on this bar, so a level without a score
		// bar would throw after the pieces are cleared.
		gm.scoreBar = bar;

		GameObject camera = Make("tk2dCamera", level, typeof(tk2dUICamera));
		GameObject fade = Make("BackgroundFade", level, typeof(UISprite));
		fade.GetComponent<UISprite>().alpha = 0f;
		PauseButton pause = Button<PauseButton>("PauseButton", level);
		// The pause menu starts hidden and carries FXToggle, whose four sound buttons are its
		// children.
		GameObject pauseMenu = Hidden(Make("PauseMenu", level, typeof(FXToggle)));
		FXToggle toggle = pauseMenu.GetComponent<FXToggle>();
		foreach (string button in new[] { "fxOnButton", "fxOffButton", "musicOnButton", "musicOffButton" })
			Wire(toggle, button, Make(button, pauseMenu));
		pause.pauseMenuPanel = pauseMenu;
		pause.mytk2dCamera = camera;
		pause.objectivesList = Make("Objectives", pauseMenu, typeof(UILabel)).GetComponent<UILabel>();
		pause.myWinCondition = goals;
		pause.backgroundFade = fade;
		pause.fadeInTime = 0.3f;
		// Resume shares the pause button's camera, fade and 0.3-second fade time, and is handed
		// the pause button itself.
		ResumeGame resume = Button<ResumeGame>("ResumeButton", pauseMenu);
		resume.pauseMenuPanel = pauseMenu;
		resume.pauseButton = pause.gameObject;
		resume.mytk2dCamera = camera;
		resume.backgroundFade = fade;
		resume.fadeInTime = 0.3f;
		Button<QuitLevelButton>("QuitButton", pauseMenu);

		// The tutorial starts hidden and, like the goal panel, carries the fly-out clip from
		// Panel.
		GameObject tutorial = Hidden(Panel("Tutorial", level));
		CloseTutorial closeTutorial = Button<CloseTutorial>("CloseTutorial", tutorial);
		closeTutorial.mytk2dCamera = camera;
		closeTutorial.pauseButton = pause.gameObject;
		closeTutorial.tutorialScreen = tutorial;
		// Closing the goal panel or the tutorial is what starts the timer on this
		// WinningConditions.
		closeTutorial.gameManagerPanel = goals;

		GameObject goalPanel = Panel("GameTargetPanel", level);
		CloseWinCondition play = Button<CloseWinCondition>("PlayButton", goalPanel);
		// The play button starts hidden; the intro below is handed it through playButton.
		play.gameObject.SetActive(false);
		play.gameTargetPanel = goalPanel;
		play.mytk2dCamera = camera;
		play.pauseButton = pause.gameObject;
		play.tutorialScreen = tutorial;
		play.gameManagerPanel = goals;
		// The intro starts hidden with a one-second fade, and WinTarget is given it with
		// enableFadeIntroPanel set.
		FadeInLevel intro = Hidden(Make("FadeIntro", level, typeof(UIPanel), typeof(FadeInLevel))).GetComponent<FadeInLevel>();
		intro.fadeInTime = 1f;
		intro.playButton = play.gameObject;
		WinTarget target = goalPanel.AddComponent<WinTarget>();
		target.myMaster = toggle;
		target.pauseMenuPanel = pauseMenu;
		target.winningTargetText = Make("TargetText", goalPanel, typeof(UILabel)).GetComponent<UILabel>();
		target.curentLevelNumber = Make("LevelNumber", goalPanel, typeof(UILabel)).GetComponent<UILabel>();
		target.winning = goals;
		target.mytk2dCamera = camera;
		target.pauseButton = pause.gameObject;
		target.myAudioSource = Make("Music", level, typeof(AudioSource));
		target.waterSound = Make("WaterSound", level, typeof(AudioSource));
		target.gameTargetPanel = goalPanel;
		target.fadeIntroPanel = intro.gameObject;
		target.enableFadeIntroPanel = true;

		FinishMyLevel finish = Make("FinishButton", level, typeof(FinishMyLevel)).GetComponent<FinishMyLevel>();
		finish.gm = gm;
		finish.pieceManager = gm.pieceManager;
		SendLevelComplete complete = Make("CompleteButton", level, typeof(SendLevelComplete)).GetComponent<SendLevelComplete>();
		complete.starsInput = Make("StarsInput", level, typeof(UIInput)).GetComponent<UIInput>();
		complete.gameWon = true;
		Make("Shop", level, typeof(Collider));
		Make("Plus", level, typeof(Collider));
		Make("AdmobVNTISObject", level, typeof(AdmobVNTIS));
		// The win panel is built into the level before the level is loaded, so its objects load
		// with the rest.
		WinPanel(level);
		Host.Load(level);
		return gm;
	}

	/// <summary>The win panel, hidden until the level is won: StarRating, the stars, the rate window and the end buttons.</summary>
	static void WinPanel(GameObject level)
	{
		StarRating stars = Hidden(Make("WinPanel", level, typeof(StarRating))).GetComponent<StarRating>();
		// Each part is both a public field of StarRating and a hidden child of the win panel.
		foreach (string part in new[] { "oneStar", "twoStar", "threeStar", "awardCoins", "threeStarBgAward", "threeStarAward", "rateUsWindow" })
			Wire(stars, part, Hidden(Make(part, stars.gameObject)));
		stars.threeStarBg = Make("threeStarBg", stars.gameObject);
		stars.specialFXSpawn = Host.Prefab("StarFX");
		stars.specialFXSpawn.AddComponent<KillSpecialFX>().killTime = 1f;
		stars.mainMenuButton = Hidden(Button<QuitLevelButton>("MainMenuButton", stars.gameObject).gameObject);
		stars.restartLevelButton = Hidden(Button<RestartCurentLevel>("RestartButton", stars.gameObject).gameObject);
		stars.nextLevelButton = Hidden(Button<StartNextLevel>("NextButton", stars.gameObject).gameObject);
		// Only the restart and next buttons get colliders; the main menu button has none.
		stars.restartLevelButton.AddComponent<Collider>();
		stars.nextLevelButton.AddComponent<Collider>();
		// Both rate window buttons receive the same four objects, read back from StarRating's
		// fields, so this must run after those fields are wired above.
		foreach (Component end in new Component[] { Button<RateGame>("RateButton", stars.rateUsWindow), Button<CloseRateWindow>("CloseRateButton", stars.rateUsWindow) })
			foreach (string part in new[] { "rateUsWindow", "mainMenuButton", "restartLevelButton", "nextLevelButton" })
				Wire(end, part, stars.GetType().GetField(part).GetValue(stars));
	}
}

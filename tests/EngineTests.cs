using UnityEngine;
using Xunit;

public class EngineTests : SceneTest
{
	[Fact]
	public void CloseMailboxEmptiesAndHidesTheMailboxAfterThePress()
	{
		GameObject mailbox = Host.Make("Mailbox");
		GameObject grid = Host.Make("Grid", mailbox);
		Host.Make("Entry1", grid);
		Host.Make("Entry2", grid);
		CloseMailbox close = Button<CloseMailbox>("Close");
		close.mailbox = mailbox;
		close.mailboxGrid = grid.transform;
		Host.Load(mailbox, close.gameObject);
		Tap("Close");
		// The entries are still there 0.2 s after the tap and gone by 0.4 s, so clearing happens
		// in that window and not on the tap itself.
		Host.Run(0.2f);
		Assert.NotNull(N("Entry1"));
		Host.Run(0.2f);
		Assert.Null(N("Entry1"));
		Assert.Null(N("Entry2"));
		Assert.False(mailbox.activeSelf);
		Assert.Equal(new[] { "Button" }, close.pressAnimation.played);
	}

	[Theory]
	[InlineData("myFadeOut", 1f)]
	[InlineData("noFade", 0f)]
	public void FadeInLevelFadesOutThenShowsPlayAndStopsTime(string routine, float fadeTime)
	{
		GameObject go = Host.Make("Fade");
		UIPanel panel = go.AddComponent<UIPanel>();
		FadeInLevel fade = go.AddComponent<FadeInLevel>();
		fade.fadeInTime = 1f;
		fade.playButton = Host.Make("Play");
		Host.Load(go);
		// The routine is started by name. Each case pairs a routine with the length of its fade (1
		// s, or none), so the first check lands just before the fade ends.
		fade.StartCoroutine(routine);
		Host.Run(fadeTime);
		Assert.True(panel.alpha > 0f);
		Assert.False(fade.playButton.activeSelf);
		Host.Run(0.2f);
		Assert.Equal(0f, panel.alpha);
		Assert.True(fade.playButton.activeSelf);
		// Once the play button shows, time must be stopped and the Fade object destroyed.
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(N("Fade"));
	}

	[Fact]
	public void KillSpecialFXRemovesItsObjectAfterKillTimeOfGameTime()
	{
		GameObject fx = Host.Make("FX");
		fx.AddComponent<KillSpecialFX>().killTime = 1f;
		Host.Load(fx);
		// The three seconds at time scale zero must not count toward killTime, so the object lives
		// until between 0.9 s and 1.1 s of scaled time.
		Time.timeScale = 0f;
		Host.Run(3f);
		Time.timeScale = 1f;
		Host.Run(0.9f);
		Assert.NotNull(N("FX"));
		Host.Run(0.2f);
		Assert.Null(N("FX"));
	}

	[Fact]
	public void DespawnRockRemovesARockOnceBelowMinus75()
	{
		GameObject rock = Host.Make("Rock");
		rock.AddComponent<despawnRock>();
		// A rock at exactly -75 is kept. Only a y below that removes it, which is checked at -75.5
		// on the next step.
		rock.transform.position = new Vector3(0f, -75f, 0f);
		Host.Load(rock);
		Host.Step();
		Assert.NotNull(N("Rock"));
		rock.transform.position = new Vector3(0f, -75.5f, 0f);
		Host.Step();
		Assert.Null(N("Rock"));
	}

	[Fact]
	public void RandomAnimationStartPlaysFromAPointBelow20()
	{
		GameObject go = Host.Make("Sprite");
		tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<RandomAnimationStart>();
		Host.Load(go);
		Assert.InRange(animator.startedAt, 0f, 19.9999f);
	}

	[Fact]
	public void SetButtonSizePlaysThePressOnAwake()
	{
		GameObject go = Host.Make("Button");
		Animation press = go.AddComponent<Animation>();
		go.AddComponent<SetButtonSize>();
		Host.Load(go);
		Assert.Equal(new[] { "Button" }, press.played);
	}

	[Fact]
	public void LoadDataPlaysThePressAndResetsTheScale()
	{
		Scenes.MainMenu();
		loadData button = Button<loadData>("Load");
		// The scale starts at 2, so the later check for 1 shows that the press resets it.
		button.transform.localScale = new Vector3(2f, 2f, 2f);
		Host.Load(button.gameObject);
		Tap("Load");
		Host.Run(0.4f);
		Assert.Equal(new[] { "Button" }, button.pressAnimation.played);
		Assert.Equal(1f, button.transform.localScale.x);
		// The button must also find the main menu's -FacebookGO and hold it in facebookGO.
		Assert.Same(N("-FacebookGO"), button.facebookGO);
	}
}

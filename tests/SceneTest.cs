using UnityEngine;
using Xunit;

// The engine stand-in is one static world, as the engine is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh stand-in world.</summary>
public abstract class SceneTest
{
	protected SceneTest() { Host.Reset(); }

	protected static GameObject N(string name) { return Host.Named(name); }

	protected static T Get<T>(string name) { return Host.Named(name).GetComponent<T>(); }

	protected static void Tap(string name) { Host.Named(name).SendMessage("OnPress", false); }

	/// <summary>The main menu, then the level loaded from it, as the game reaches a level.</summary>
	protected static GameManager Level(string levelName, params string[] rows)
	{
		Scenes.MainMenu().levelName = levelName;
		Application.LoadLevel(levelName);
		Host.Step();
		return Scenes.Level(rows.Length > 0 ? rows : new[] { "1" });
	}

	/// <summary>The level started, its intro over and its goal panel closed.</summary>
	protected static void Play()
	{
		Host.Run(1.3f);
		Tap("PlayButton");
		Host.Run(0.9f);
	}

	/// <summary>A button's script on its own object, with the press animation it plays.</summary>
	protected static T Button<T>(string name) where T : Component
	{
		GameObject go = Host.Make(name);
		Animation press = go.AddComponent<Animation>();
		T script = go.AddComponent<T>();
		script.GetType().GetField("pressAnimation").SetValue(script, press);
		return script;
	}
}

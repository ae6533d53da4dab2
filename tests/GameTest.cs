using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine and an empty save folder, and loads the example's scenes as the program does.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "tapper-tests", Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Environment.SetEnvironmentVariable("FACEBOOK_GRAPH", Path.Combine(AppContext.BaseDirectory, "graph.json"));
		Reset();
	}

	void Reset() {
		Host.Reset();
		Application.persistentDataPath = dataPath;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
	}

	/// <summary>Loads the splash and runs until the main scene is up.</summary>
	protected void StartGame() {
		Host.LoadScene(0);
		Host.Run(5.5f);
	}

	/// <summary>Closes the game and starts it again on the same saves.</summary>
	protected void Restart() {
		Reset();
		StartGame();
	}

	protected static GameManager Game { get { return GameManager.instance; } }
	protected static MonstersController Monster { get { return MonstersController.instance; } }
	protected static double Gold { get { return GoldSystemController.instance.GetGold(); } }

	/// <summary>A typed command of the example, as a player enters it.</summary>
	protected static void Do(string command) { Assert.True(Program.Press(command.Split(' '))); }

	/// <summary>Touches the monster for one frame.</summary>
	protected static void Tap() {
		Host.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
		Host.Step(1 / 30f);
	}

	/// <summary>Forces every tap to be critical (true) or normal (false).</summary>
	protected static void Crits(bool always) { FruitBonusController.instance.criticalStrikeModifier = always ? 2 : -2; }

	/// <summary>Kills the monster on screen with one tap and waits for the next one.</summary>
	protected static void Kill() {
		Game.damage = 1e12;
		Tap();
		Host.Run(1);
	}

	public void Dispose() {
		Host.Reset();
		if (Directory.Exists(dataPath)) {
			Directory.Delete(dataPath, true);
		}
	}
}

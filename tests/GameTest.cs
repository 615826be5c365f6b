using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, with fresh prefs, and ends with no script exception.</summary>
public abstract class GameTest : IDisposable
{
	protected StringWriter Log = new StringWriter();

	protected GameTest()
	{
		// Fresh prefs for each test, so saved coins, arenas or rating counters never carry over.
		PlayerPrefs.DeleteAll();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.systemLanguage = SystemLanguage.English;
		Muneris.VirtualStore.VirtualStore.AnswerPaid = false;
		Game.Mode = GameModes.Arcade;
		Game.PlayerSide = PlayerSides.P1;
		// Captured output lets tests assert on the "Dialog:", "OpenURL:" and "Event:" lines.
		Console.SetOut(Log);
		Program.Boot();
	}

	public void Dispose() { Assert.Empty(Host.Errors); }

	protected static void Frames(float seconds)
	{
		// One frame per 1/30 s, so Frames(1) runs about 30 frames.
		for (float t = 0; t < seconds; t += 1f / 30) Host.Frame();
	}

	/// <summary>Registers the scene of a level and goes there as the game does.</summary>
	protected static void Open(int level, Action build)
	{
		Host.Level(level, "Level" + level, build);
		Game.Manager.LoadLevel(level);
		Program.Settle();
		Assert.Equal(level, Application.loadedLevel);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
}

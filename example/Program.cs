using System;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. It loads level 0, runs frames until the main menu is in, then
/// sends each command-line word to the loaded level as a button press ("OnShop", "OnItemSelect:3"
/// with a parameter, "Escape" for the back key), running frames until the fades and loading are
/// done after each. It ends after the last word, or when the game quits.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Boot();
		foreach (string word in args)
		{
			if (Host.Quitting) break;
			Debug.Log("> " + word);
			Press(word);
			if (Host.Quitting) Debug.Log("Quit; saved: Run " + PlayerPrefs.GetInt("Run") + ", Inventory " + PlayerPrefs.GetString("Inventory") + ", Arenas " + PlayerPrefs.GetString("Arenas") + ", MusicVolume " + PlayerPrefs.GetFloat("MusicVolume"));
			else if (Game.Manager) Debug.Log("  level " + Application.loadedLevel + ", version label \"" + Game.Manager.VersionLabel.text + "\"");
		}
	}

	/// <summary>Starts the game as Unity does: level 0, then the frames until the main menu is in.</summary>
	public static void Boot()
	{
		Host.Reset();
		Host.Level(0, "Boot", Scenes.Boot);
		Host.Level(1, "MainMenu", Scenes.MainMenu);
		Application.LoadLevel(0);
		Host.Frame();
		Settle();
	}

	/// <summary>One button press (or the back key), then the frames until fades and loading are done.</summary>
	public static void Press(string word)
	{
		if (word == "Escape") Host.Press(KeyCode.Escape);
		else
		{
			string[] parts = word.Split(':');
			if (parts.Length > 1) Host.SendToAll(parts[0], parts[1], true);
			else Host.SendToAll(parts[0], null, false);
		}
		Settle();
	}

	/// <summary>Runs a second of frames, then on while a fade, a load or a level change is under way.</summary>
	public static void Settle()
	{
		for (int i = 0; i < 2000 && Host.Frame(); i++)
			if (i >= 30 && Game.Manager && !Game.Manager.isFading && !Game.Manager.isLoading && Application.loadedLevel > 0) return;
	}
}

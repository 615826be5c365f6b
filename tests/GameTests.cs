/*
 * Covers the arena, audio, rating, peer, notice, localization and quit paths of the game managers.
 * Most tests change state, then call Application.Quit and Program.Boot, and check that PlayerPrefs
 * brought the state back. Dialogs and events are read from the Console output that GameTest
 * captures in Log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
	[Fact]
	public void ArenasLookUpAndKeepTheirUnlockedStates()
	{
		Arena arena = Arena.Manager;
		Assert.Equal("Space Station", arena.GetName(2));
		// Arena index 2 maps to level 7, and index 1 maps to level 6, which LoadArena loads below.
		Assert.Equal(7, arena.GetIndex(2));
		Assert.Same(arena.arenas[1], Arena.Arenas["Desert Canyon"]);
		Assert.False(arena.GetArena(2).Unlocked);
		arena.arenas[2].Unlocked = true;
		Application.Quit();
		Program.Boot();
		Assert.True(Arena.Manager.arenas[2].Unlocked);
		// Only the first arena is read from this one-element string; arena 1 still reads as
		// unlocked.
		PlayerPrefs.SetString("Arenas", "0");
		Program.Boot();
		Assert.False(Arena.Manager.arenas[0].Unlocked);
		Assert.True(Arena.Manager.arenas[1].Unlocked);
		Game.Manager.LoadArena("1");
		Program.Settle();
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void AudioPlaysMutesAndKeepsItsSettings()
	{
		AudioClip clip = new AudioClip { name = "Theme", length = 1f };
		Assert.Equal(0.5f, Audio.musicVolume);
		Audio.PlayMusic(clip, true);
		Assert.True(Audio.defaultEmitter.isPlaying && Audio.defaultEmitter.loop);
		Audio.Manager.Mute(true);
		Assert.True(Audio.defaultEmitter.mute);
		Audio.PlaySound(clip, false);
		// A one-shot sound adds a second AudioSource child, which is removed after the clip's 1 s
		// length.
		Assert.Equal(2, Audio.Manager.GetComponentsInChildren<AudioSource>().Length);
		Frames(1.1f);
		Assert.Single(Audio.Manager.GetComponentsInChildren<AudioSource>());
		// Text after the colon is passed as the message's argument.
		Program.Press("OnMusicUpdate:0.2");
		Assert.Equal(0.2f, Audio.defaultEmitter.volume);

		Audio.musicEnabled = false;
		Application.Quit();
		Program.Boot();
		Assert.Equal(0.2f, Audio.musicVolume);
		Assert.False(Audio.musicEnabled);
		Audio.PlayMusic(clip, true);
		// The saved musicEnabled = false survives the reboot, and PlayMusic then leaves the
		// emitter silent.
		Assert.False(Audio.defaultEmitter.isPlaying);
	}

	/// <summary>
	/// Splitting on the marker gives one more part than there are dialogs, e.g. two dialogs give
	/// three parts.
	/// </summary>
	int Dialogs() { return Log.ToString().Split("Dialog: ").Length - 1; }

	[Fact]
	public void RatingIsAskedAfterEnoughPlayAndAYesStopsIt()
	{
		Game.RequestRating(false);
		Assert.Equal(0, Dialogs());
		// At 15 battles the prompt appears and the counter resets to 0; a "no" answer does not
		// disable later prompts.
		PlayerPrefs.SetInt("BattlesCompleted", 15);
		Game.RequestRating(false);
		Assert.Contains("Dialog: Do you like this app?", Log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("BattlesCompleted"));
		DialogManager.Instance.Answer(false);
		Assert.Equal(0, PlayerPrefs.GetInt("RequestRatingDisabled"));

		// Three missions also trigger the prompt; a "yes" logs userRated, opens the store page and
		// stops unforced prompts, while RequestRating(true) still shows one.
		PlayerPrefs.SetInt("MissionsCompleted", 3);
		Game.RequestRating(false);
		DialogManager.Instance.Answer(true);
		Assert.Equal(2, Dialogs());
		Assert.Contains("Event: userRated", Log.ToString());
		Assert.Contains("OpenURL: market://details?id=com.example.arenagame", Log.ToString());
		PlayerPrefs.SetInt("BattlesCompleted", 15);
		Game.RequestRating(false);
		Assert.Equal(2, Dialogs());
		Game.RequestRating(true);
		Assert.Equal(3, Dialogs());
	}

	[Fact]
	public void PeerConnectsAndADisconnectOrPauseReturnsToMultiplayer()
	{
		Game.isConnected = false;
		Game.Manager.OnPeerConnected("peer-1");
		Assert.True(Game.isConnected);
		Assert.Equal("peer-1", Game.RemoteID);
		Assert.Equal(PlayerSides.P1, Game.PlayerSide);
		// Outside Multiplayer mode a disconnect sends the game back to the main menu, level 1.
		Game.Manager.onPeerDisconnect("peer-1");
		Program.Settle();
		Assert.False(Game.isConnected);
		Assert.Equal(1, Application.loadedLevel);

		Game.Mode = GameModes.Multiplayer;
		Game.Manager.OnPeerConnected("peer-1");
		Game.Manager.onDeviceConnectError("peer-1");
		Assert.False(Game.isConnected);
		// In Multiplayer mode pausing returns to level 5, and a disconnect there reloads that
		// scene.
		Game.Manager.OnApplicationPause(true);
		Program.Settle();
		Assert.Equal(5, Application.loadedLevel);
		Game.Manager.onPeerDisconnect("peer-1");
		Program.Settle();
		Assert.Contains("Reloading scene.", Log.ToString());
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void NoticesShowTheirButtonsAndCoinsAreSavedAndNotified()
	{
		Transform notice = Game.Manager.NotificationUI;
		// The three flags switch the YES, NO and OK buttons in that order.
		Game.Manager.ShowDialog("Hello", true, false, true);
		Assert.Equal("Hello", notice.Find("UI Panel/Label").GetComponent<UILabel>().text);
		Assert.Equal(new[] { true, false, true }, new[] { "YES", "NO", "OK" }.Select(b => notice.Find("UI Panel/Buttons/" + b).gameObject.activeSelf));
		Program.Press("OnOk");
		Assert.False(notice.gameObject.activeSelf);
		// DisableUI shows the notice object but keeps its panel hidden; EnableUI hides the notice
		// again.
		Game.Manager.DisableUI();
		Assert.True(notice.gameObject.activeSelf);
		Assert.False(notice.Find("UI Panel").gameObject.activeSelf);
		Game.Manager.EnableUI();
		Assert.False(notice.gameObject.activeSelf);

		int coins = Game.Coins;
		// Coins are written through SecurePrefs at once, and the notice reports the amount.
		Game.Manager.AddCoins(250);
		Assert.Equal(coins + 250, SecurePrefs.GetInt("Coins"));
		Assert.Equal("You received 250", notice.Find("UI Panel/Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ALanguageThatNamesADialogFontSwitchesTheLabels()
	{
		GameObject font = new GameObject("ThaiFont");
		font.AddComponent<UIFont>();
		Host.Asset("Fonts/ThaiFont", font);
		// The language file names a font asset under DlgFont, which the label switch looks up
		// under "Fonts/".
		Host.Asset("Thai", new TextAsset { text = "DlgFont = ThaiFont\nOkay = Thai Okay" });
		ItemController item = null;
		Open(3, () => {
			item = Scenes.Add<ItemController>("Item");
			item.itemName = Scenes.Label("Name", item.transform);
			item.itemQuantity = Scenes.Label("Quantity", item.transform);
		});
		Assert.Equal("DlgFont", item.itemName.font.name);
		Localization.instance.currentLanguage = "Thai";
		Assert.Equal("ThaiFont", item.itemName.font.name);
		Assert.Equal("ThaiFont", item.itemQuantity.font.name);
		Assert.Equal("Thai Okay", Game.OkayText);
	}

	[Fact]
	public void QuitButtonQuitsAndTheManagersSave()
	{
		Item.Manager.Items[5].Quantity = 3;
		Arena.Manager.arenas[3].Unlocked = true;
		Audio.soundVolume = 0.3f;
		// Only "Exit" quits; on quitting, Run, the inventory, the arena unlocks and the volumes
		// are written, and the arenas read [1, 1, 0, 1] because arenas 0 and 1 start unlocked and
		// 3 was unlocked here.
		Game.Manager.QuitCallback("Cancel");
		Assert.False(Host.Quitting);
		Game.Manager.QuitCallback("Exit");
		Assert.True(Host.Quitting);
		Assert.Equal(1, PlayerPrefs.GetInt("Run"));
		Assert.Equal(3, ArrayPrefs.GetIntArray("Inventory")[5]);
		Assert.Equal(new[] { 1, 1, 0, 1 }, ArrayPrefs.GetIntArray("Arenas"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundVolume"));
	}
}

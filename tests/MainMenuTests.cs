/*
 * Starts each test in the booted main menu and drives it with Program.Press, which sends a named
 * message, optionally with a value after a colon, or the Escape key. Menu looks up the controller
 * on each use because loading a level replaces it.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	MainMenuController Menu { get { return (MainMenuController)Object.FindObjectOfType(typeof(MainMenuController)); } }

	[Theory]
	[InlineData("OnArcade", 4, GameModes.Arcade)]
	[InlineData("OnSurvival", 18, GameModes.Survival)]
	[InlineData("OnMulti", 5, GameModes.Multiplayer)]
	[InlineData("OnStory", 9, GameModes.Story)]
	public void ModeButtonsLoadTheirLevelAndSetTheMode(string button, int level, GameModes mode)
	{
		Program.Press(button);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(mode, Game.Mode);
	}

	[Fact]
	public void ShopAndHomeLoadTheirLevels()
	{
		// The return trip goes through LoadLevel(1), because OnHome is a main menu button.
		Program.Press("OnShop");
		Assert.Equal(10, Application.loadedLevel);
		Game.Manager.LoadLevel(1);
		Program.Settle();
		Program.Press("OnHome");
		Assert.Equal(12, Application.loadedLevel);
	}

	[Fact]
	public void OptionsShowTheVersionAndBackOrTheBackKeyHideIt()
	{
		Program.Press("OnOptions");
		Assert.True(Menu.optionsUI.activeSelf);
		Assert.Equal("English 1.0.0", Game.Manager.VersionLabel.text);
		// The first Escape closes the options and clears the version label; a second Escape on the
		// main panel quits.
		Program.Press("Escape");
		Assert.True(Menu.mainUI.activeSelf);
		Assert.False(Menu.optionsUI.activeSelf);
		Assert.Equal("", Game.Manager.VersionLabel.text);
		Program.Press("Escape");
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void SaleBannersOpenAfterAMomentAndGoBack()
	{
		Menu.StartCoroutine("DisplaySaleBanner");
		Program.Settle();
		// The banner pref is written as soon as the coroutine starts, while the banner itself
		// appears about 1.5 s later in place of the main panel.
		Assert.Equal(1, PlayerPrefs.GetInt("1YearSaleBanner"));
		Frames(1.5f);
		Assert.True(Menu.saleBanner.activeSelf);
		Assert.False(Menu.mainUI.activeSelf);
		Program.Press("Escape");
		Assert.True(Menu.mainUI.activeSelf);

		Menu.StartCoroutine("DisplayNewYearSaleBanner");
		Frames(2.5f);
		Assert.True(Menu.newYearSaleBanner.activeSelf);
		// Clicking the new-year banner opens the shop, level 10, and sets OpenIAP to 1.
		Program.Press("OnNewYearBannerClicked");
		Assert.Equal(10, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("OpenIAP"));
	}

	[Fact]
	public void LinksOpenOnlyWhenOnline()
	{
		// Offline, none of the three link buttons opens a URL or logs the support event.
		Application.internetReachability = NetworkReachability.NotReachable;
		Program.Press("OnMoreApps");
		Program.Press("OnPrivacy");
		Program.Press("OnSupport");
		Assert.DoesNotContain("OpenURL", Log.ToString());
		Assert.DoesNotContain("customersupport", Log.ToString());
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Program.Press("OnPrivacy");
		Program.Press("OnSupport");
		Assert.Contains("OpenURL: http://www.samplegames.example/privacy.html", Log.ToString());
		Assert.Contains("Event: customersupport", Log.ToString());
	}

	[Fact]
	public void SlidersSetTheVolumes()
	{
		Program.Press("OnMusicUpdate:0.25");
		Program.Press("OnSoundUpdate:0.5");
		Assert.Equal(0.25f, Audio.musicVolume);
		Assert.Equal(0.5f, Audio.soundVolume);
	}
}

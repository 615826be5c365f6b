/*
 * Checks the main menu, level 1, that Program.Boot leaves after a fresh start, and Game.Manager's
 * level loading, reloading and panel fades. The tests use Program.Settle to finish pending
 * transitions.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsTheMainMenuWithPrefsAndStrings()
	{
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("English", Game.Locale);
		Assert.Equal(99998888, Game.Coins);
		Assert.False(Game.Manager.isFading);
		Assert.Equal(Color.clear, Game.Manager.FadeUI.GetComponent<UISprite>().color);
		Assert.Equal("No internet connection.", Game.Manager.NoInternetText);
		Frames(5);
		Assert.True(PlayerPrefs.HasKey("FirstPlayTime"));

		// Quit, then a preset coin count and a Korean system language before the next boot, show
		// that prefs and locale are read on each boot; the version text joins locale and version.
		Application.Quit();
		PlayerPrefs.SetInt("Coins", 40);
		Application.systemLanguage = SystemLanguage.Korean;
		Program.Boot();
		Assert.Equal(40, Game.Coins);
		Assert.Equal(1, Game.Run);
		Assert.Equal("Korean 1.0.0", Game.Manager.VersionText);
	}

	[Fact]
	public void LoadLevelFadesOutShowsLoadingAndEndsIt()
	{
		Game.Manager.LoadLevel(10);
		// After 0.6 s the fade-out has finished and the loading UI is up with a percent label.
		Frames(0.6f);
		Assert.True(Game.Manager.isLoading);
		Assert.True(Game.Manager.LoadingUI.gameObject.activeSelf);
		Assert.EndsWith("%", Game.Manager.LoadingLabel.text);
		Program.Settle();
		Assert.Equal(10, Application.loadedLevel);
		Assert.False(Game.Manager.isLoading);
		Assert.False(Game.Manager.LoadingUI.gameObject.activeSelf);
		Assert.Equal(States.Title, Game.State);
	}

	[Fact]
	public void ReloadInSurvivalShowsTheNodeProgress()
	{
		Game.Mode = GameModes.Survival;
		Survival.CurrentNodeIndex = 1;
		Survival.CurrentNodeProgress = 2;
		Game.Manager.ReloadLevel();
		Frames(0.6f);
		// In Survival mode the loading screen shows node progress as "2/5" and hides the percent
		// label.
		Assert.Equal("2/5", Game.Manager.SurvivalProgress.text);
		Assert.False(Game.Manager.LoadingLabel.enabled);
		Program.Settle();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Object.FindObjectOfType(typeof(MainMenuController)));
	}

	[Fact]
	public void FadeToObjectSwapsPanelsAndFadeObjectHidesOne()
	{
		GameObject main = Find("Main"), options = Find("Options");
		// Options is null here because GameObject.Find skips inactive objects; the panel is
		// reached through the menu's reference instead.
		Assert.Null(options);
		MainMenuController menu = (MainMenuController)Object.FindObjectOfType(typeof(MainMenuController));
		Game.Manager.FadeToObject(menu.mainUI, menu.optionsUI);
		Program.Settle();
		Assert.False(main.activeSelf);
		Assert.True(menu.optionsUI.activeSelf);
		Game.Manager.FadeObject(menu.optionsUI);
		Program.Settle();
		Assert.False(menu.optionsUI.activeSelf);
	}
}

/*
 * Builds the Ultimatrix scene, level 11, with detail and upgrade panels, stat labels, an ad button
 * and a rewards popup registered as a prefab. The tests then check character selection, panel
 * swaps, ad rewards and how the popup renders coins or a stat item.
 */
using UnityEngine;
using Xunit;

public class RosterTests : GameTest
{
	UltimatrixController roster;
	UIAnimatedButton adButton;

	// The Ultimatrix scene: details and upgrades panels, the stat labels, the ad button and the rewards popup prefab.
	void OpenRoster()
	{
		Open(11, () => {
			roster = Scenes.Add<UltimatrixController>("Ultimatrix");
			roster.DetailsUI = Scenes.Make("Details", roster.transform);
			roster.UpgradesUI = Scenes.Make("Upgrades", roster.transform);
			roster.UpgradesUI.SetActive(false);
			roster.Name = Scenes.Label("Name", roster.DetailsUI.transform); roster.Level = Scenes.Label("Level", roster.DetailsUI.transform);
			roster.Health = Scenes.Label("Health", roster.DetailsUI.transform); roster.Attack = Scenes.Label("Attack", roster.DetailsUI.transform);
			roster.Defense = Scenes.Label("Defense", roster.DetailsUI.transform); roster.Break = Scenes.Label("Break", roster.DetailsUI.transform);
			roster.Portrait = Scenes.Add<UISprite>("Portrait", roster.DetailsUI.transform); roster.Type = Scenes.Add<UISprite>("Type", roster.DetailsUI.transform);
			roster.popUp = Popup();
			adButton = Scenes.Add<UIAnimatedButton>("Ad Button");
			adButton.Label = Scenes.Label("Label", adButton.transform).gameObject;
			adButton.target = roster.gameObject;
			adButton.functionName = "OnAdsSelect";
			adButton.gameObject.AddComponent<randomRewards>();
		});
	}

	static GameObject Popup()
	{
		RewardsPopUp popup = Scenes.Add<RewardsPopUp>("Rewards Popup");
		popup.label = Scenes.Label("Text", popup.transform);
		// %1 and %2 are filled on show: a coin reward puts "\n800" in %1 and clears %2, while an
		// item reward leaves the text empty.
		popup.label.text = "You got%1 coins!%2";
		popup.plusLabel = Scenes.Make("Plus", popup.transform);
		popup.att = Scenes.Make("Attack", popup.transform);
		popup.def = Scenes.Make("Defense", popup.transform);
		popup.bre = Scenes.Make("Break", popup.transform);
		popup.plusLabel.SetActive(false);
		// Registered as a prefab, so shown copies are named "Rewards Popup(Clone)".
		Host.Prefab(popup.gameObject);
		return popup.gameObject;
	}

	[Fact]
	public void SelectingAnUnlockedAlienShowsItAndUpgradeAndStatsSwapPanels()
	{
		OpenRoster();
		Assert.Equal("Blaze", roster.Name.text);
		roster.gameObject.SendMessage("OnCharacterSelect", 1);
		Assert.Equal(new[] { "Prism", "1", "100", "4", "6", "2", "Prism Portrait", "DefenseType" },
			new[] { roster.Name.text, roster.Level.text, roster.Health.text, roster.Attack.text, roster.Defense.text, roster.Break.text, roster.Portrait.spriteName, roster.Type.spriteName });
		Assert.Equal(1, Game.P1Index);
		Assert.Equal("Prism", Game.Manager.P1.Name);
		Assert.Contains(Audio.Manager.GetComponentsInChildren<AudioSource>(), s => s.clip && s.clip.name == "Prism" && s.isPlaying);

		// Choosing character 5 leaves the name and P1Index on Prism.
		Program.Press("OnCharacterSelect:5");
		Assert.Equal("Prism", roster.Name.text);
		Assert.Equal(1, Game.P1Index);

		Program.Press("OnUpgrade");
		Assert.True(roster.UpgradesUI.activeSelf);
		Assert.False(roster.DetailsUI.activeSelf);
		// Escape first returns from upgrades to details; from details it loads the main menu.
		Program.Press("Escape");
		Assert.True(roster.DetailsUI.activeSelf);
		Program.Press("Escape");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AdRewardsGiveItemsOrCoinsShowThePopupAndPickTheNextReward()
	{
		OpenRoster();
		int coins = Game.Coins;
		Program.Press("OnAdsSelect:23");
		Frames(2.1f);
		Assert.Equal(1, Item.Manager.Items[23].Quantity);
		GameObject popup = Find("Rewards Popup(Clone)");
		Assert.True(popup.transform.Find("Defense").gameObject.activeSelf);
		// After a reward the button draws its next param from the three stat items or the two coin
		// rewards.
		Assert.Contains(adButton.param, new[] { 22, 23, 24, -2, -1 });
		popup.SendMessage("okClose");
		Host.Frame();

		Program.Press("OnAdsSelect:-2");
		Assert.Equal(coins + 800, Game.Coins);
		Frames(2.1f);
		popup = Find("Rewards Popup(Clone)");
		Assert.Contains("\n800", popup.GetComponent<RewardsPopUp>().label.text);
		popup.SendMessage("okClose");
		Host.Frame();
		Assert.Null(Find("Rewards Popup(Clone)"));
		// -2 pays 800 coins and -1 pays 100, giving the +900; the same total after Boot shows each
		// award is saved at once.
		Program.Press("OnAdsSelect:-1");
		Assert.Equal(coins + 900, Game.Coins);
		Program.Boot();
		Assert.Equal(coins + 900, Game.Coins);
	}

	[Theory]
	[InlineData(800, "You got\n800 coins!", "Plus", false)]
	[InlineData(22, "", "Attack", true)]
	[InlineData(24, "", "Break", true)]
	public void RewardsPopupShowsCoinsOrTheStatOfTheItem(int reward, string text, string shown, bool plus)
	{
		GameObject prefab = Popup();
		// Set on the prefab before Instantiate, so the copy carries it into its first frame.
		prefab.GetComponent<RewardsPopUp>().numCoin = reward;
		RewardsPopUp popup = ((GameObject)Object.Instantiate(prefab)).GetComponent<RewardsPopUp>();
		Host.Frame();
		Assert.Equal(text, popup.label.text);
		Assert.Equal(plus, popup.plusLabel.activeSelf);
		foreach (string stat in new[] { "Attack", "Defense", "Break" })
			if (plus) Assert.Equal(stat == shown, popup.transform.Find(stat).gameObject.activeSelf);
	}
}

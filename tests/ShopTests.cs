/*
 * Drives the shop scene through button messages and checks the panels, labels, coins and saved
 * prefs that each purchase leaves behind. OpenShop rebuilds level 10 from scratch and keeps
 * handles to the shop and its three buy panels in the fields, so each test calls it before
 * anything else. SetCoins seeds the balance both in memory and in SecurePrefs. Buys are then
 * checked against Game.Coins, the stored "Coins" and "Inventory" values, and whether NoticeUI or
 * CoinsUI came up.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Set only by OpenShop; they are null until it has run.
	/// </summary>
	ShopController shop;
	ItemBuyController items;
	MissionBuyController missions;
	StatBuyController stats;

	// The shop scene (level 10): the shop controller on "HeroTime" tagged "ShopControl", its panels, and the store's listener.
	void OpenShop()
	{
		Open(10, () => {
			shop = Scenes.Add<ShopController>("HeroTime");
			shop.tag = "ShopControl";
			Scenes.Add<MunerisEventManager>("Muneris");
			shop.CategoriesUI = Scenes.Make("Categories", shop.transform);
			shop.CoinsUI = Scenes.Make("Coins", shop.transform);
			shop.AliensUI = Scenes.Make("Aliens", shop.transform);
			shop.NoticeUI = Scenes.Make("Notice", shop.transform);
			shop.FreeCoinButton = Scenes.Make("Free Coins", shop.transform);
			items = Scenes.Add<ItemBuyController>("Items", shop.transform);
			items.Name = Scenes.Label("Name", items.transform); items.Price = Scenes.Label("Price", items.transform);
			items.Qty = Scenes.Label("Qty", items.transform); items.Desc = Scenes.Label("Desc", items.transform);
			items.Coins = Scenes.Label("Coins", items.transform); items.Pic = Scenes.Add<UISprite>("Pic", items.transform);
			missions = Scenes.Add<MissionBuyController>("Missions", shop.transform);
			missions.Name = Scenes.Label("Name", missions.transform); missions.Price = Scenes.Label("Price", missions.transform);
			missions.Desc = Scenes.Label("Desc", missions.transform); missions.Coins = Scenes.Label("Coins", missions.transform);
			missions.Pic = Scenes.Add<UISprite>("Pic", missions.transform); missions.Buy = Scenes.Make("Buy", missions.transform);
			stats = Scenes.Add<StatBuyController>("Stats", shop.transform);
			stats.Name = Scenes.Label("Name", stats.transform); stats.Price = Scenes.Label("Price", stats.transform);
			stats.Qty = Scenes.Label("Qty", stats.transform); stats.Desc = Scenes.Label("Desc", stats.transform);
			stats.Coins = Scenes.Label("Coins", stats.transform); stats.Pic = Scenes.Add<UISprite>("Pic", stats.transform);
			shop.ItemsUI = items.gameObject; shop.MissionsUI = missions.gameObject; shop.StatsUI = stats.gameObject;
			// Every panel except the categories starts hidden, so a test begins at the category
			// menu and each later panel check sees only what a press turned on.
			foreach (GameObject panel in new[] { shop.CoinsUI, shop.AliensUI, shop.ItemsUI, shop.MissionsUI, shop.StatsUI, shop.NoticeUI })
				panel.SetActiveRecursively(false);
		});
	}

	/// <summary>
	/// Writes the balance in two places so the in-game value and the saved one start equal; the buy
	/// checks later compare both.
	/// </summary>
	void SetCoins(int coins)
	{
		Game.Coins = coins;
		SecurePrefs.SetInt("Coins", coins);
	}

	[Fact]
	public void CategoriesOpenTheirPanelsAndBackReturns()
	{
		OpenShop();
		// Each category must open its own panel and hide the menu, and Escape must reverse that; a
		// null from Find means the object is not active.
		foreach (string category in new[] { "Aliens", "Items", "Missions", "Stats", "Coins" })
		{
			Program.Press("On" + category);
			Assert.True(Find(category).activeSelf);
			Assert.Null(Find("Categories"));
			Program.Press("Escape");
			Assert.True(Find("Categories").activeSelf);
			Assert.Null(Find(category));
		}
		Assert.False(shop.FreeCoinButton.activeSelf);
		// Escape from the category menu leaves the shop and lands on level 1.
		Program.Press("Escape");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void OpenIapFlagOpensTheCoinShop()
	{
		// The flag must be saved before the scene opens; Settle lets the shop read it, jump
		// straight to the coin panel and reset it to 0.
		PlayerPrefs.SetInt("OpenIAP", 1);
		OpenShop();
		Program.Settle();
		Assert.True(shop.CoinsUI.activeSelf);
		Assert.False(shop.CategoriesUI.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("OpenIAP"));
		// Escape from a panel opened by the flag still returns to the menu rather than leaving the
		// scene.
		Program.Press("Escape");
		Assert.True(shop.CategoriesUI.activeSelf);
	}

	[Fact]
	public void ItemShopShowsAndBuysItemsAndNoticesTooFewCoins()
	{
		OpenShop();
		Program.Press("OnItems");
		Program.Press("OnItemSelect:3");
		Assert.Equal("Special Charge", items.Name.text);
		Assert.Equal("Adds one special charge.", items.Desc.text);
		Assert.Equal("200", items.Price.text);
		Assert.Equal("x0", items.Qty.text);
		Assert.Equal("Special Charge Portrait", items.Pic.spriteName);
		// Item 3 costs 200, so two buys take 450 down to 50 and leave two in slot 3 of the saved
		// inventory.
		SetCoins(450);
		Program.Press("OnItemBuy");
		Program.Press("OnItemBuy");
		Assert.Equal(50, Game.Coins);
		Assert.Equal("50", items.Coins.text);
		Assert.Equal(50, SecurePrefs.GetInt("Coins"));
		Assert.Equal("x2", items.Qty.text);
		Assert.Equal(2, ArrayPrefs.GetIntArray("Inventory")[3]);

		// With 50 coins a third buy changes nothing and shows the notice instead.
		Program.Press("OnItemBuy");
		Assert.Equal(50, Game.Coins);
		Assert.True(shop.NoticeUI.activeSelf);
		Program.Press("Escape");
		Assert.False(shop.NoticeUI.activeSelf);
		// Answering yes to the notice moves to the coin panel and hides the item panel.
		Program.Press("OnItemBuy");
		Program.Press("OnYes");
		Assert.False(shop.NoticeUI.activeSelf);
		Assert.True(shop.CoinsUI.activeSelf);
		Assert.False(items.gameObject.activeSelf);

		// Leaving and reopening the items panel resets the selection to the first item; a 100-coin
		// buy of it then spends everything and leaves Items[8] at 0.
		foreach (string word in new[] { "Escape", "OnMissions", "Escape", "OnItems" }) Program.Press(word);
		Assert.Equal("Health Potion", items.Name.text);
		SetCoins(100);
		Program.Press("OnItemBuy");
		Assert.Equal(new[] { 0, 1, 0 }, new[] { Game.Coins, Item.Manager.Items[0].Quantity, Item.Manager.Items[8].Quantity });
	}

	[Fact]
	public void MissionShopUnlocksThePackOnce()
	{
		OpenShop();
		Program.Press("OnMissions");
		Program.Press("OnItemSelect:9");
		Assert.Equal("Mission Pack 2", missions.Name.text);
		Assert.True(missions.Buy.activeSelf);
		// Pack 9 costs 1000 (1500 down to 500). It unlocks missions 7 to 10 on top of missions 0
		// to 2, which are always unlocked, and then hides its Buy button, even when it is selected
		// again.
		SetCoins(1500);
		Program.Press("OnBuyMission");
		Assert.Equal(500, Game.Coins);
		Assert.False(missions.Buy.activeSelf);
		for (int i = 0; i < 15; i++)
			Assert.Equal(i < 3 || (i >= 7 && i <= 10), Campaign.Manager.Missions[i].Unlocked);
		Assert.True(ArrayPrefs.GetBool("Mission10Unlocked"));
		Program.Press("OnItemSelect:9");
		Assert.False(missions.Buy.activeSelf);

		// After pack 9 is bought, pack 13 also shows no Buy button, while pack 10 still does; 500
		// coins are too few for it, so the buy only raises the notice.
		Program.Press("OnItemSelect:13");
		Assert.False(missions.Buy.activeSelf);
		Program.Press("OnItemSelect:10");
		Assert.True(missions.Buy.activeSelf);
		Program.Press("OnBuyMission");
		Assert.Equal(500, Game.Coins);
		Assert.True(shop.NoticeUI.activeSelf);
	}

	/// <summary>
	/// Each row gives a pack index and the inclusive range of missions it unlocks; missions 0 to 2
	/// are expected to be unlocked in every case.
	/// </summary>
	[Theory]
	[InlineData(8, 3, 6)]
	[InlineData(10, 11, 14)]
	[InlineData(11, 3, 10)]
	[InlineData(12, 7, 14)]
	[InlineData(13, 0, 14)]
	public void EachMissionPackUnlocksItsMissions(int pack, int first, int last)
	{
		OpenShop();
		Program.Press("OnMissions");
		Program.Press("OnItemSelect:" + pack);
		Program.Press("OnBuyMission");
		for (int i = 0; i < 15; i++)
			Assert.Equal(i < 3 || (i >= first && i <= last), Campaign.Manager.Missions[i].Unlocked);
	}

	[Fact]
	public void StatShopBuysStatItems()
	{
		OpenShop();
		Program.Press("OnStats");
		// Opening the stats panel selects "Mega Up" first.
		Assert.Equal("Mega Up", stats.Name.text);
		Program.Press("OnItemSelect:22");
		Assert.Equal("Attack Up", stats.Name.text);
		Assert.Equal("500", stats.Price.text);
		// Attack Up costs 500, so 600 leaves 100 and one in inventory slot 22; a second buy is
		// refused with the notice.
		SetCoins(600);
		Program.Press("OnBuyStat");
		Assert.Equal(100, Game.Coins);
		Assert.Equal("x1", stats.Qty.text);
		Assert.Equal(1, ArrayPrefs.GetIntArray("Inventory")[22]);
		Program.Press("OnBuyStat");
		Assert.Equal(100, Game.Coins);
		Assert.True(shop.NoticeUI.activeSelf);
	}

	[Fact]
	public void CoinPurchaseUnpaidRestoresTheShopAndPaidAddsCoins()
	{
		OpenShop();
		Program.Press("OnCoins");
		// UI is disabled before the store answers, and an unpaid answer must leave the
		// notification hidden, log the failure and still let Escape bring back the menu.
		Program.Press("OnBuyCoins");
		Game.Manager.DisableUI();
		Muneris.VirtualStore.VirtualStore.Purchase("package1");
		Assert.False(Game.Manager.NotificationUI.gameObject.activeSelf);
		Assert.Contains("Event: Customer Purchase Failed item=13500 Coins", Log.ToString());
		Program.Press("Escape");
		Assert.True(shop.CategoriesUI.activeSelf);

		SetCoins(100);
		// With AnswerPaid set, package1 adds 13500 to the 100 already held, giving 13600 in memory
		// and in prefs.
		Muneris.VirtualStore.VirtualStore.AnswerPaid = true;
		Muneris.VirtualStore.VirtualStore.Purchase("package1");
		Assert.Equal(13600, Game.Coins);
		Assert.Equal(13600, SecurePrefs.GetInt("Coins"));
		Assert.Equal("You received 13500", Game.Manager.NotificationUI.Find("UI Panel/Label").GetComponent<UILabel>().text);
	}
}

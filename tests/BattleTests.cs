using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	static readonly string[] CameraTags = { "Intro", "Attack1Cam", "Attack2Cam", "Attack3Cam", "BreakCam", "SpecialCam" };
	BattleController battle;

	static Camera Tagged(string tag) { return GameObject.FindWithTag(tag).GetComponent<Camera>(); }

	// A battle scene: the main camera, each player's tagged cameras (off), the camera manager and the battle controls.
	void OpenBattle(System.Action more = null)
	{
		Open(3, () => {
			Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
			foreach (string player in new[] { "P1", "P2" })
				foreach (string tag in CameraTags)
				{
					Camera camera = Scenes.Add<Camera>(player + tag);
					camera.tag = player + tag;
					camera.enabled = false;
				}
			Scenes.Add<Cam>("Cameras");
			battle = Scenes.Add<BattleController>("Battle");
			if (more != null) more();
		});
	}

	[Fact]
	public void BattleTurnResolvesThreeExchangesThenEndsTheTurn()
	{
		OpenBattle();
		battle.Initialize();
		Assert.Equal(100f, Game.Manager.P2Health);
		battle.OnAttack();
		battle.StartCoroutine(battle.EnemyAction(ActionTypes.Break));
		Assert.Equal(94f, Game.Manager.P2Health);
		Assert.True(Tagged("P1Attack1Cam").enabled);
		Assert.False(Camera.main.enabled);
		battle.OnThrow();
		battle.StartCoroutine(battle.EnemyAction(ActionTypes.Defend));
		Assert.Equal(92f, Game.Manager.P2Health);
		Assert.True(Tagged("P1BreakCam").enabled);
		battle.OnAttack();
		battle.StartCoroutine(battle.EnemyAction(ActionTypes.Defend));
		Assert.Equal(94f, Game.Manager.P1Health);
		Assert.True(Tagged("P2Attack3Cam").enabled);
		Assert.Equal(BattleStates.Select, battle.BattleState);
		Frames(1.1f);
		Assert.Equal(BattleStates.EndTurn, battle.BattleState);
		Assert.True(Camera.main.enabled);
		Assert.False(Tagged("P2Attack3Cam").enabled);
		Frames(1.1f);
		Assert.Equal(BattleStates.Select, battle.BattleState);
	}

	[Fact]
	public void ExchangeRulesAttackBeatsBreakBeatsDefendBeatsAttack()
	{
		ActionTypes[] all = { ActionTypes.None, ActionTypes.Attack, ActionTypes.Defend, ActionTypes.Break };
		string wins = "";
		foreach (ActionTypes a in all)
			foreach (ActionTypes b in all)
				if (BattleController.Beats(a, b)) wins += a + ">" + b + " ";
		Assert.Equal("Attack>None Attack>Break Defend>None Defend>Attack Break>None Break>Defend ", wins);
	}

	[Fact]
	public void CamerasSwitchPerPlayerAndRunTheIntermission()
	{
		OpenBattle();
		Cam.Manager.OnCamera(1, 1);
		Assert.True(Camera.main.enabled);
		Cam.Manager.Initialize();
		for (int player = 1; player <= 2; player++)
			for (int id = 1; id <= 5; id++)
			{
				Cam.Manager.OnCamera(id, player);
				Assert.True(Tagged("P" + player + CameraTags[id]).enabled);
				Assert.Same(Tagged("P" + player + CameraTags[id]), Cam.ActiveCamera);
			}
		Cam.Manager.OpenMain();
		Assert.False(Tagged("P2SpecialCam").enabled);
		Assert.Same(Camera.main, Cam.ActiveCamera);
		Cam.Manager.StartCoroutine(Cam.Manager.OpenIntermission());
		Frames(3.1f);
		Assert.True(Tagged("P1Intro").enabled);
		Assert.False(Camera.main.enabled);
		Frames(3f);
		Assert.True(Tagged("P2Intro").enabled);
		Cam.Manager.CloseIntermission();
		Assert.False(Tagged("P2Intro").enabled);
		Frames(3f);
		Assert.True(Camera.main.enabled);
	}

	[Fact]
	public void ItemsInBattleApplyAndCountDownAndTheInventoryIsKept()
	{
		Item.Manager.Items[0].Quantity = 2;
		ItemController button = null;
		OpenBattle(() => {
			button = Scenes.Add<ItemController>("Item");
			button.itemName = Scenes.Label("Name", button.transform);
			button.itemQuantity = Scenes.Label("Quantity", button.transform);
			button.itemIcon = Scenes.Add<UISprite>("Icon", button.transform);
		});
		Assert.Equal(new[] { "Health Potion", "x2", "Health Potion" }, new[] { button.itemName.text, button.itemQuantity.text, button.itemIcon.spriteName });
		Game.Manager.P1Health = 50;
		button.gameObject.SendMessage("OnUse");
		Host.Frame();
		Assert.Equal(75f, Game.Manager.P1Health);
		Assert.Equal("x1", button.itemQuantity.text);
		Assert.Contains("used=Health Potion", Log.ToString());

		Game.Manager.P2Health = 10;
		Item.Manager.RemoteUse("0");
		Assert.Equal(35f, Game.Manager.P2Health);
		Assert.Equal(1, Item.Manager.Items[0].Quantity);

		Application.Quit();
		Program.Boot();
		Assert.Equal(1, Item.Manager.Items[0].Quantity);
	}

	[Fact]
	public void ItemEffectsAreClampedAndStatItemsLevelUpAndSaveTheSheet()
	{
		Item item = Item.Manager;
		CharacterSheet p1 = Game.Manager.P1;
		foreach (ItemEntry entry in item.Items) entry.Quantity = 1;
		Game.Manager.P1Special = 2;
		item.Use(4);
		Assert.Equal(3, Game.Manager.P1Special);
		item.Use(20);
		Assert.Equal(3, p1.Foresight);
		item.Use(6);
		Assert.Equal(50, p1.ReviveHealth);
		item.Use(6);
		Assert.Equal(50, p1.ReviveHealth);

		item.Use(22);
		Assert.Equal(7f, p1.Attack);
		Assert.Equal(1, p1.Level);
		item.Use(26);
		Assert.Equal(new[] { 10f, 7f, 5f, 2f, 120f }, new[] { p1.Attack, p1.Defense, p1.Throw, p1.Level, p1.Health });
		Assert.Equal(0, item.Items[26].Quantity);

		p1.Level = 99;
		item.Items[23].Quantity = 1;
		item.Use(23);
		Assert.Equal(1, item.Items[23].Quantity);

		Application.Quit();
		Program.Boot();
		CharacterSheet saved = Character.Manager.GetCharacter(0);
		Assert.Equal(new[] { 10f, 7f, 5f, 2f, 120f }, new[] { saved.Attack, saved.Defense, saved.Throw, saved.Level, saved.Health });
	}

	[Fact]
	public void TutorialStepsDriveTheBattleAndEndInTheMissionDialogue()
	{
		TutorialController tutorial = null;
		Game.TutorialState = TutorialStates.Tutorial0;
		OpenBattle(() => {
			tutorial = Scenes.Add<TutorialController>("Tutorial");
			tutorial.BattleControls = battle;
			tutorial.Panels = new GameObject[29];
			for (int i = 0; i < 29; i++) tutorial.Panels[i] = Scenes.Make("Panel " + i, tutorial.transform);
			tutorial.ScreenTap = Scenes.Add<BoxCollider>("Tap"); tutorial.BtnAttack = Scenes.Add<BoxCollider>("Attack");
			tutorial.BtnDefend = Scenes.Add<BoxCollider>("Defend"); tutorial.BtnThrow = Scenes.Add<BoxCollider>("Throw");
			tutorial.AttackHelp = Scenes.Make("Attack Help"); tutorial.DefenseHelp = Scenes.Make("Defense Help"); tutorial.BreakHelp = Scenes.Make("Break Help");
		});
		Assert.True(tutorial.Panels[0].activeSelf);
		Assert.False(tutorial.Panels[1].activeSelf);
		Assert.True(tutorial.ScreenTap.enabled);
		Assert.False(tutorial.BtnAttack.enabled);
		for (int i = 0; i < 5; i++) { tutorial.OnNext(); Host.Frame(); }
		Assert.True(tutorial.Panels[5].activeSelf);
		Assert.True(tutorial.BtnAttack.enabled);
		Assert.False(tutorial.ScreenTap.enabled);
		Assert.Equal(ActionTypes.Attack, Game.P1Action[0]);
		Assert.Equal(ActionTypes.Break, Game.P2Action[0]);
		Assert.Equal(94f, Game.Manager.P2Health);
		tutorial.OnNext(); Host.Frame();
		tutorial.OnNext(); Host.Frame();
		Assert.True(tutorial.BtnDefend.enabled);
		Assert.Equal(ActionTypes.Defend, Game.P1Action[2]);
		tutorial.OnNext(); Host.Frame();
		Assert.Equal(TutorialStates.Tutorial8, Game.TutorialState);
		Frames(1.2f);
		Assert.Equal(TutorialStates.Tutorial9, Game.TutorialState);
		Assert.True(tutorial.ScreenTap.enabled);
		Frames(1f);
		while (Game.TutorialState < TutorialStates.Tutorial17) { tutorial.OnNext(); Host.Frame(); }
		Frames(1.2f);
		Assert.Equal(TutorialStates.Tutorial18, Game.TutorialState);
		Assert.Equal(ActionTypes.Attack, Game.P2Action[0]);
		tutorial.OnNext(); Host.Frame();
		Assert.Equal(DialogueStates.Mission1End, Game.DialogueState);
		Assert.False(tutorial.Panels[18].activeSelf);

		Game.TutorialState = TutorialStates.Tutorial23;
		tutorial.OnNext();
		Assert.Equal(TutorialStates.Tutorial23, Game.TutorialState);
	}
}

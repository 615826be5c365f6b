/*
 * Runs the battle scene, level 3, through GameTest's boot and level loading. OpenBattle builds
 * per-player tagged cameras, the camera manager and a BattleController, and the tests then advance
 * time with Frames or Host.Frame. They check how a turn resolves, how the cameras switch, how
 * items apply and survive a reboot, and that the tutorial runs to its end. Expected damage is
 * worked out again from the character sheets using the static BattleController.Beats, so the win
 * table and the stat lookup must agree with the controller. The battle field is set inside the
 * build callback, so Button and the tutorial setup can target its game object.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>
	/// The order matters: index 0 is the intro camera, and Cam.OnCamera ids 1 to 5 index straight
	/// into this array, so id 1 is Attack1Cam and id 5 is SpecialCam.
	/// </summary>
	static readonly string[] CameraTags = { "Intro", "Attack1Cam", "Attack2Cam", "Attack3Cam", "BreakCam", "SpecialCam" };
	BattleController battle;

	/// <summary>
	/// Each tag here is unique to one player, so FindWithTag resolves to exactly one camera.
	/// </summary>
	static Camera Tagged(string tag) { return GameObject.FindWithTag(tag).GetComponent<Camera>(); }

	// A battle scene: the main camera, each player's tagged cameras (off), the camera manager and the battle controls.
	void OpenBattle(System.Action more = null)
	{
		// The callback runs when level 3 is built during Open's LoadLevel, and `more` runs last so
		// extra objects can already reference battle.
		Open(3, () => {
			Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
			foreach (string player in new[] { "P1", "P2" })
				foreach (string tag in CameraTags)
				{
					Camera camera = Scenes.Add<Camera>(player + tag);
					camera.tag = player + tag;
					// Cameras start disabled, so any later assertion that one is enabled shows
					// that Cam switched it on.
					camera.enabled = false;
				}
			Scenes.Add<Cam>("Cameras");
			battle = Scenes.Add<BattleController>("Battle");
			if (more != null) more();
		});
	}

	[Fact]
	public void BattleTurnResolvesThreePicksWithTheEnemysAnswersAndHoldsItsEnd()
	{
		OpenBattle();
		battle.Initialize();
		CharacterSheet p1 = Game.Manager.P1, p2 = Game.Manager.P2;
		// Attack against the enemy's Break is a win for P1, so P2 loses P1's Attack stat from 100,
		// which gives the 94 checked below.
		battle.OnAttack();
		battle.StartCoroutine(battle.EnemyAction(ActionTypes.Break));
		Assert.Equal(94f, Game.Manager.P2Health);
		Assert.True(Tagged("P1Attack1Cam").enabled);
		Assert.False(Camera.main.enabled);
		Frames(1.1f);
		// After the first exchange resolves, the enemy's second slot is still None; its answers
		// fill in only as the player picks.
		Assert.Equal(ActionTypes.None, Game.P2Action[1]);
		battle.OnThrow();
		Frames(1.1f);
		battle.OnDefend();
		Frames(1.1f);
		float p1Health = 100, p2Health = 100;
		// For each of the three slots, the winner of Beats costs the loser the winner's stat:
		// Attack uses Attack, Defend uses Defense, and anything else, Break included, uses Throw.
		for (int i = 0; i < 3; i++)
		{
			ActionTypes mine = Game.P1Action[i], theirs = Game.P2Action[i];
			Assert.NotEqual(ActionTypes.None, theirs);
			if (BattleController.Beats(mine, theirs)) p2Health -= mine == ActionTypes.Attack ? p1.Attack : mine == ActionTypes.Defend ? p1.Defense : p1.Throw;
			if (BattleController.Beats(theirs, mine)) p1Health -= theirs == ActionTypes.Attack ? p2.Attack : theirs == ActionTypes.Defend ? p2.Defense : p2.Throw;
		}
		Assert.Equal(new[] { p1Health, p2Health }, new[] { Game.Manager.P1Health, Game.Manager.P2Health });
		// The state holds at Select for about a second after the third exchange, then moves to
		// EndTurn and stays there with no input; only the next OnAttack starts a new turn with a
		// fresh enemy answer in slot 0.
		Assert.Equal(BattleStates.Select, battle.BattleState);
		Frames(1.1f);
		Assert.Equal(BattleStates.EndTurn, battle.BattleState);
		Assert.True(Camera.main.enabled);
		Frames(3f);
		Assert.Equal(BattleStates.EndTurn, battle.BattleState);
		battle.OnAttack();
		Frames(1.1f);
		Assert.Equal(BattleStates.Select, battle.BattleState);
		Assert.NotEqual(ActionTypes.None, Game.P2Action[0]);
	}

	[Fact]
	public void ExchangeRulesAttackBeatsBreakBeatsDefendBeatsAttack()
	{
		// Throw is not in this list, so its pairings are not checked; the expected string gives
		// None no wins and equal picks no win, leaving each action beating None plus the cycle
		// Attack > Break > Defend > Attack.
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
		// Before Initialize the manager has no cameras gathered, so OnCamera leaves the main
		// camera on.
		Cam.Manager.OnCamera(1, 1);
		Assert.True(Camera.main.enabled);
		Cam.Manager.Initialize();
		for (int player = 1; player <= 2; player++)
			for (int id = 1; id <= 5; id++)
			{
				Cam.Manager.OnCamera(id, player);
				Assert.True(Tagged("P" + player + CameraTags[id]).enabled);
				// ActiveCamera follows the camera most recently enabled.
				Assert.Same(Tagged("P" + player + CameraTags[id]), Cam.ActiveCamera);
			}
		// OpenMain turns off whichever player camera was last active (P2's special camera here)
		// and hands ActiveCamera back to the main camera.
		Cam.Manager.OpenMain();
		Assert.False(Tagged("P2SpecialCam").enabled);
		Assert.Same(Camera.main, Cam.ActiveCamera);
		// The intermission shows P1's intro after about 3 s and P2's 3 s later; CloseIntermission
		// shuts the intro at once, and the main camera returns within 3 s.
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
		// Set before the scene opens, so the item button's labels read "x2" when it is built.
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
		// One frame lets the message be handled; a Health Potion adds 25, taking 50 to 75.
		Host.Frame();
		Assert.Equal(75f, Game.Manager.P1Health);
		Assert.Equal("x1", button.itemQuantity.text);
		Assert.Contains("used=Health Potion", Log.ToString());

		Game.Manager.P2Health = 10;
		// The peer's use arrives as the item index in text; it heals P2 by the same 25 and spends
		// the same shared quantity, leaving 1.
		Item.Manager.RemoteUse("0");
		Assert.Equal(35f, Game.Manager.P2Health);
		Assert.Equal(1, Item.Manager.Items[0].Quantity);

		Application.Quit();
		Program.Boot();
		Assert.Equal(1, Item.Manager.Items[0].Quantity);
		// One value with no "|" is a one-element array as ArrayPrefs stores it, so after boot item
		// 0 holds 4.
		PlayerPrefs.SetString("Inventory", "4");
		Program.Boot();
		Assert.Equal(4, Item.Manager.Items[0].Quantity);
	}

	[Fact]
	public void ItemEffectsAreClampedAndStatItemsLevelUpAndSaveTheSheet()
	{
		Item item = Item.Manager;
		CharacterSheet p1 = Game.Manager.P1;
		// One of each item, so each Use below has something to spend.
		foreach (ItemEntry entry in item.Items) entry.Quantity = 1;
		Game.Manager.P1Special = 2;
		item.Use(4);
		Assert.Equal(3, Game.Manager.P1Special);
		item.Use(20);
		Assert.Equal(3, p1.Foresight);
		item.Use(6);
		Assert.Equal(50, p1.ReviveHealth);
		// A second use does not raise ReviveHealth past 50.
		item.Use(6);
		Assert.Equal(50, p1.ReviveHealth);

		item.Use(22);
		Assert.Equal(7f, p1.Attack);
		Assert.Equal(1, p1.Level);
		// Item 26 lifts the stats to 10, 7 and 5; by the level rule in ScreenTests (10 + 7 + 5 -
		// 6) / 6 = 2, and health 100 + 2 × 20 - 20 = 120.
		item.Use(26);
		Assert.Equal(new[] { 10f, 7f, 5f, 2f, 120f }, new[] { p1.Attack, p1.Defense, p1.Throw, p1.Level, p1.Health });
		Assert.Equal(0, item.Items[26].Quantity);

		p1.Level = 99;
		item.Items[23].Quantity = 1;
		// At level 99 the stat item is not consumed and its quantity stays 1.
		item.Use(23);
		Assert.Equal(1, item.Items[23].Quantity);

		Application.Quit();
		Program.Boot();
		// The raised stats come back after Quit and Boot, so using a stat item saves the character
		// sheet.
		CharacterSheet saved = Character.Manager.GetCharacter(0);
		Assert.Equal(new[] { 10f, 7f, 5f, 2f, 120f }, new[] { saved.Attack, saved.Defense, saved.Throw, saved.Level, saved.Health });
	}

	[Fact]
	public void TutorialIsPlayedToItsEndAtThePlayersPace()
	{
		TutorialController tutorial = null;
		BoxCollider[] controls = null;
		Game.TutorialState = TutorialStates.Tutorial0;
		OpenBattle(() => {
			tutorial = Scenes.Add<TutorialController>("Tutorial");
			tutorial.BattleControls = battle;
			// One panel per TutorialStates value, indexed by the state's number, from 0 to 28.
			tutorial.Panels = new GameObject[29];
			for (int i = 0; i < 29; i++) tutorial.Panels[i] = Scenes.Make("Panel " + i, tutorial.transform);
			// The screen tap, the action buttons, and the Next buttons of the enemy's attack and of the mission-end dialogue.
			controls = new[] { Button("Tap", null, null), Button("Attack", "OnAttack", null), Button("Defend", "OnDefend", null),
				Button("Throw", "OnThrow", null), Button("Next", null, tutorial.Panels[18].transform), Button("Next", null, tutorial.Panels[19].transform) };
			tutorial.ScreenTap = controls[0]; tutorial.BtnAttack = controls[1]; tutorial.BtnDefend = controls[2]; tutorial.BtnThrow = controls[3];
			tutorial.AttackHelp = Scenes.Make("Attack Help"); tutorial.DefenseHelp = Scenes.Make("Defense Help"); tutorial.BreakHelp = Scenes.Make("Break Help");
		});
		// A player reads each step for a moment (steps 7 and 16 for long) and presses what is enabled, unless the step moves on by itself.
		bool[] shown = new bool[29];
		float p1Health = 0;
		for (int presses = 0; !shown[28]; presses++)
		{
			TutorialStates step = Game.TutorialState;
			// The P1 health read at step 17 is the baseline for the step 19 check: in between, the
			// enemy attacks exactly once.
			if (step == TutorialStates.Tutorial17) p1Health = Game.Manager.P1Health;
			if (step == TutorialStates.Tutorial19) Assert.Equal(p1Health - Game.Manager.P2.Attack, Game.Manager.P1Health);
			// Waits in 1/30 s frames for 0.6 s, or 5 s at steps 7 and 16, and stops early once the
			// state changes.
			for (float t = 0; t < (step == TutorialStates.Tutorial7 || step == TutorialStates.Tutorial16 ? 5f : 0.6f) && Game.TutorialState == step; t += 1f / 30)
			{
				Host.Frame();
				// A panel counts as shown if it was active on any frame while its state was
				// current.
				shown[(int)Game.TutorialState] |= tutorial.Panels[(int)Game.TutorialState].activeSelf;
			}
			if (Game.TutorialState == step && step != TutorialStates.Tutorial28)
			{
				// Steps 8 and 17 must advance by themselves, so being stuck there fails here.
				Assert.True(step != TutorialStates.Tutorial8 && step != TutorialStates.Tutorial17, "step " + step + " waits for the turn's end");
				// Presses the first control whose collider is enabled and whose object is active
				// in the hierarchy; it fails with a null reference if none qualifies.
				System.Array.Find(controls, c => c.enabled && c.gameObject.activeInHierarchy).GetComponent<UIButtonEvent>().OnPress(true);
			}
			Assert.True(presses < 60, "stuck at " + step);
		}
		Assert.All(shown, Assert.True);
		Assert.True(tutorial.BreakHelp.activeSelf);
		Assert.Equal(DialogueStates.Mission1End, Game.DialogueState);
	}

	/// <summary>
	/// Every button sends OnNextPress to the object named Tutorial, so that object must exist
	/// before this is called; action buttons also send their battle method. The returned collider's
	/// enabled flag is what the tutorial loop treats as pressable.
	/// </summary>
	BoxCollider Button(string name, string action, Transform panel)
	{
		UIButtonEvent button = Scenes.Add<UIButtonEvent>(name, panel);
		TargetObject next = new TargetObject { target = Find("Tutorial"), functionName = "OnNextPress" };
		button.targets = action == null ? new[] { next } : new[] { next, new TargetObject { target = battle.gameObject, functionName = action } };
		return button.gameObject.AddComponent<BoxCollider>();
	}
}

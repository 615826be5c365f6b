/*
 * Builds the objects of the two scripted levels in code. Boot creates the kept Game object with
 * the manager components and their data, plus the fade, loading and notification UI, and MainMenu
 * creates the menu controller with its panels. Assets are registered with Host.Asset before
 * anything reads them, because Resources.Load checks those registrations first. Make, Add and
 * Label are the builders both levels use: a named object under a parent, the same with one
 * component added, and a UILabel that uses the registered dialog font.
 */
using UnityEngine;

/// <summary>
/// The levels that Unity would load from the game's scenes: level 0 (the kept Game object with the
/// managers and their inspector data) and level 1 (the main menu). The other levels are engine
/// scenes and load empty.
/// </summary>
public static class Scenes
{
	#region Level 0
	public static void Boot()
	{
		// The font is registered first because each Label call loads it through Resources.Load and
		// casts the result to GameObject.
		GameObject font = new GameObject("DlgFont");
		font.AddComponent<UIFont>();
		Host.Asset("Fonts/DlgFont", font);
		Host.Asset("Maps/WorldMap", new GameObject("WorldMap"));

		GameObject root = new GameObject("Game");
		Game game = root.AddComponent<Game>();
		root.AddComponent<Audio>();
		root.AddComponent<Arena>().arenas = new ArenaEntry[] {
			new ArenaEntry { Name = "Bellwood City", levelIndex = 3, Unlocked = true },
			new ArenaEntry { Name = "Desert Canyon", levelIndex = 6, Unlocked = true },
			new ArenaEntry { Name = "Space Station", levelIndex = 7, Unlocked = false },
			new ArenaEntry { Name = "Volcano Core", levelIndex = 8, Unlocked = false },
		};
		root.AddComponent<Item>().Items = Items();
		Survival survival = root.AddComponent<Survival>();
		// The nodes form a chain: only node 0 starts unlocked, and each UnlockNode action names
		// the next node's index (0 opens 1, 1 opens 2, 2 opens 3). The UnlockReward parameters 0,
		// 1 and 2 index the Rewards array below, which gives 500, 1000 and 2500 coins.
		survival.Nodes = new SurvivalNode[] {
			Node(0, 3, true, Unlock(SurvivalNodeEndActions.UnlockNode, 1), Unlock(SurvivalNodeEndActions.UnlockReward, 0)),
			Node(1, 5, false, Unlock(SurvivalNodeEndActions.UnlockNode, 2)),
			Node(2, 7, false, Unlock(SurvivalNodeEndActions.UnlockNode, 3), Unlock(SurvivalNodeEndActions.UnlockReward, 1)),
			Node(3, 10, false, Unlock(SurvivalNodeEndActions.UnlockReward, 2)),
		};
		survival.Rewards = new SurvivalReward[] {
			new SurvivalReward { CoinValue = 500 },
			new SurvivalReward { CoinValue = 1000 },
			new SurvivalReward { CoinValue = 2500 },
		};
		Character roster = root.AddComponent<Character>();
		roster.Characters = Fighters();
		// Fifteen missions named Mission 1 to Mission 15. The test i < 3 leaves only the first
		// three unlocked, and each mission gets one default CampaignNode.
		CampaignEntry[] missions = new CampaignEntry[15];
		for (int i = 0; i < missions.Length; i++)
			missions[i] = new CampaignEntry { Name = "Mission " + (i + 1), Unlocked = i < 3, Nodes = new CampaignNode[] { new CampaignNode() } };
		root.AddComponent<Campaign>().Missions = missions;

		game.VersionText = "1.0.0";
		// P1 and P2 refer to the same sheet objects as the roster's first two entries, not copies,
		// so a change made through either shows in both.
		game.P1 = roster.Characters[0];
		game.P2 = roster.Characters[1];
		game.VersionLabel = Label("Version", root.transform);

		UISprite fade = Add<UISprite>("Fade", root.transform);
		fade.color = Color.black;
		// The fade sprite starts opaque black and its tween runs from black to clear over half a
		// second. When it finishes, the tween sends the FadeCallback message to the root Game
		// object, so that name must match a method there.
		TweenColor fadeTween = fade.gameObject.AddComponent<TweenColor>();
		fadeTween.from = Color.black;
		fadeTween.to = Color.clear;
		fadeTween.duration = 0.5f;
		fadeTween.eventReceiver = root;
		fadeTween.callWhenFinished = "FadeCallback";
		game.FadeUI = fade.transform;

		game.LoadingUI = Make("Loading", root.transform).transform;
		game.LoadingLabel = Label("Percent", game.LoadingUI);
		game.LoadingActivity = Add<UISprite>("Activity", game.LoadingUI);
		game.SurvivalProgress = Label("Survival Progress", game.LoadingUI);
		game.SurvivalProgressBG = Add<UISprite>("Survival Progress BG", game.LoadingUI);
		// Each panel is built with all its children and then hidden as a whole, so it stays
		// inactive until the game shows it.
		game.LoadingUI.gameObject.SetActiveRecursively(false);

		game.NotificationUI = Make("Notification", root.transform).transform;
		Transform panel = Make("UI Panel", game.NotificationUI).transform;
		Label("Label", panel);
		Transform buttons = Make("Buttons", panel).transform;
		// The YES, NO and OK buttons are bare named objects with no components.
		foreach (string button in new string[] { "YES", "NO", "OK" }) Make(button, buttons);
		game.NotificationUI.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Each entry's Desc repeats its name. Entries given no effects get an empty Effects array from
	/// params, and one entry can carry several effects, as Power Up carries three.
	/// </summary>
	static ItemEntry[] Items()
	{
		return new ItemEntry[] {
			ItemOf("Health Potion", 100, Effect(Stats.Health, 0.25f)),
			ItemOf("Mega Potion", 250, Effect(Stats.Health, 0.5f)),
			ItemOf("Full Potion", 500, Effect(Stats.Health, 1f)),
			ItemOf("Special Charge", 200, Effect(Stats.Special, 1f)),
			ItemOf("Special Max", 500, Effect(Stats.Special, 3f)),
			ItemOf("Foresight", 300, Effect(Stats.Foresight, 1f)),
			ItemOf("Revive", 600, Effect(Stats.ReviveHealth, 0.5f)),
			ItemOf("Full Revive", 1000, Effect(Stats.ReviveHealth, 1f)),
			ItemOf("Mission Pack 1", 1000),
			ItemOf("Mission Pack 2", 1000),
			ItemOf("Mission Pack 3", 1000),
			ItemOf("Mission Pack 1 and 2", 1800),
			ItemOf("Mission Pack 2 and 3", 1800),
			ItemOf("All Missions", 2500),
			ItemOf("Elixir", 800, Effect(Stats.Health, 0.75f), Effect(Stats.Special, 1f)),
			ItemOf("Guard Elixir", 400, Effect(Stats.Health, 0.25f), Effect(Stats.Foresight, 1f)),
			ItemOf("Second Wind", 300, Effect(Stats.ReviveHealth, 0.25f)),
			ItemOf("Power Charge", 350, Effect(Stats.Special, 2f)),
			ItemOf("Super Potion", 300, Effect(Stats.Health, 0.4f)),
			ItemOf("Hyper Potion", 400, Effect(Stats.Health, 0.6f)),
			ItemOf("Vision", 500, Effect(Stats.Foresight, 2f)),
			ItemOf("Phoenix", 900, Effect(Stats.ReviveHealth, 0.75f), Effect(Stats.Health, 0.25f)),
			ItemOf("Attack Up", 500, Effect(Stats.Attack, 1f)),
			ItemOf("Defense Up", 500, Effect(Stats.Defense, 1f)),
			ItemOf("Break Up", 500, Effect(Stats.Throw, 1f)),
			ItemOf("Power Up", 1200, Effect(Stats.Attack, 1f), Effect(Stats.Defense, 1f), Effect(Stats.Throw, 1f)),
			ItemOf("Mega Up", 3000, Effect(Stats.Attack, 3f), Effect(Stats.Defense, 3f), Effect(Stats.Throw, 3f)),
		};
	}

	static CharacterSheet[] Fighters()
	{
		string[] names = { "Blaze", "Prism", "Velocity", "Quadra", "Circuit", "Phantom", "Tidefang", "Skyzz", "Thornvine", "Rollbolt", "Brainiac", "Howler", "Stinger", "Glacier", "Magnet", "Shade", "Crystal", "Drift", "Ember", "Torrent" };
		CharacterSheet[] fighters = new CharacterSheet[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// The cast cycles the types by index, following the enum's declaration order: 0 Power,
			// 1 Defense, 2 Speed, then Power again.
			CharacterType type = (CharacterType)(i % 3);
			fighters[i] = new CharacterSheet {
				Name = names[i], Type = type, Unlocked = i < 4, Level = 1, Health = 100, baseHealth = 100, hpModifier = 20,
				baseAttack = type == CharacterType.Power ? 3 : 2, baseDefense = type == CharacterType.Defense ? 3 : 2, baseThrow = type == CharacterType.Speed ? 3 : 2,
				Foresight = 1,
			};
			// Current stats are double the base ones, and Throw takes the rest of 12, the total
			// that GenerateCharacter gives at level 1. A Power fighter gets Attack 6, Defense 4
			// and Throw 12 - 6 - 4 = 2, and a Speed fighter gets 4, 4 and 4.
			fighters[i].Attack = fighters[i].baseAttack * 2;
			fighters[i].Defense = fighters[i].baseDefense * 2;
			fighters[i].Throw = 12 - fighters[i].Attack - fighters[i].Defense;
			// Each fighter's callout clip is registered under Audio/Callouts/ plus its name, so a
			// Resources.Load of that path finds it.
			Host.Asset("Audio/Callouts/" + names[i], new AudioClip { name = names[i], length = 1f });
		}
		return fighters;
	}

	static ItemEntry ItemOf(string name, int price, params ItemEffect[] effects) { return new ItemEntry { Name = name, Desc = name, Price = price, Effects = effects }; }
	static ItemEffect Effect(Stats stat, float value) { return new ItemEffect { Stat = stat, Value = value }; }
	static SurvivalNodeEndAction Unlock(SurvivalNodeEndActions action, int index) { return new SurvivalNodeEndAction { Action = action, ActionParameter = index }; }
	static SurvivalNode Node(int arena, int enemies, bool unlocked, params SurvivalNodeEndAction[] actions)
	{
		return new SurvivalNode { ArenaIndex = arena, EnemyCount = enemies, Unlocked = unlocked, EndActions = actions };
	}
	#endregion

	#region Level 1
	/// <summary>
	/// Level 1's content: the menu controller with its main, options and two sale-banner objects as
	/// children, of which only the New Year banner starts hidden.
	/// </summary>
	public static void MainMenu()
	{
		MainMenuController menu = Add<MainMenuController>("Main Menu");
		menu.mainUI = Make("Main", menu.transform);
		menu.optionsUI = Make("Options", menu.transform);
		menu.saleBanner = Make("Sale Banner", menu.transform);
		menu.newYearSaleBanner = Make("New Year Sale Banner", menu.transform);
		menu.newYearSaleBanner.SetActiveRecursively(false);
	}
	#endregion

	#region Scene objects
	public static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the top of the scene.
		go.transform.parent = parent;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component { return Make(name, parent).AddComponent<T>(); }

	/// <summary>A label with the placeholder dialog font, as NGUI's labels always have one.</summary>
	public static UILabel Label(string name, Transform parent = null)
	{
		UILabel label = Add<UILabel>(name, parent);
		// This works only after Boot has registered Fonts/DlgFont as a GameObject. If the path
		// were missing, GetComponent would be called on null, and a text asset would make the cast
		// throw.
		label.font = ((GameObject)Resources.Load("Fonts/DlgFont")).GetComponent<UIFont>();
		return label;
	}
	#endregion
}

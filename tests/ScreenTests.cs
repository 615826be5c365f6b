/*
 * Checks the screens between menu and battle: world map (level 2), survival nodes (18), stage
 * select (15), map select (16) and random missions (4). It also checks the level rule behind
 * generated enemies. Every scene is built in Open's callback and driven with Program.Press or
 * direct calls.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	[Theory]
	[InlineData("OnRandom", 4)]
	[InlineData("OnMulti", 5)]
	[InlineData("OnBack", 9)]
	[InlineData("OnShop", 10)]
	[InlineData("OnStory", 9)]
	[InlineData("OnHome", 13)]
	public void WorldMapButtonsLoadTheirLevels(string button, int level)
	{
		Open(2, () => Scenes.Add<WorldMap>("World Map"));
		Program.Press(button);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void SurvivalNodesEnterPayOnceAndUnlock()
	{
		SurvivalNodeController enemy = null, locked = null, reward = null;
		Open(18, () => {
			SurvivalController survival = Scenes.Add<SurvivalController>("Survival");
			survival.SurvivalUI = Scenes.Make("Nodes", survival.transform);
			survival.CharacterSelectUI = Scenes.Make("Character Select", survival.transform);
			survival.CharacterSelectUI.SetActive(false);
			SurvivalNodeController[] nodes = new SurvivalNodeController[3];
			for (int i = 0; i < 3; i++)
			{
				nodes[i] = Scenes.Add<SurvivalNodeController>("Node " + i, survival.SurvivalUI.transform);
				// Node 0 is an open enemy node, node 1 an enemy node behind a lock, and node 2 the
				// first reward node.
				nodes[i].nodeType = i == 2 ? SurvivalNodeTypes.Reward : SurvivalNodeTypes.Enemy;
				nodes[i].nodeIndex = i == 1 ? 1 : 0;
				nodes[i].Count = Scenes.Label("Count", nodes[i].transform);
				nodes[i].Count.gameObject.AddComponent<TweenColor>();
				nodes[i].Lock = Scenes.Make("Lock", nodes[i].transform);
				nodes[i].Check = Scenes.Make("Check", nodes[i].transform);
			}
			enemy = nodes[0]; locked = nodes[1]; reward = nodes[2];
		});
		// The open enemy node shows its count of 3, the locked one hides its count, and the reward
		// node shows its coins while still locked.
		Assert.Equal("3", enemy.Count.text);
		Assert.False(enemy.Lock.activeSelf);
		Assert.True(locked.Lock.activeSelf);
		Assert.False(locked.Count.enabled);
		Assert.Equal("+500\nCoins!", reward.Count.text);
		Assert.True(reward.Lock.activeSelf);

		// Entering an enemy node shows Character Select and sets the battle arena.
		enemy.OnEnter();
		Program.Settle();
		Assert.True(Find("Character Select").activeSelf);
		Assert.Equal("Bellwood City", Game.BattleArena.Name);
		Game.Manager.P1.Level = 5;
		Survival.Manager.AssignEnemy();
		// With P1 at level 5 the enemy comes out at level 2, named after the character at P2Index.
		Assert.Equal(2, Game.Manager.P2.Level);
		Assert.Equal(Character.Manager.Characters[Game.P2Index].Name, Game.Manager.P2.Name);
		Program.Press("OnCharacterGo");
		Assert.Equal(3, Application.loadedLevel);

		Survival.CurrentNodeIndex = 0;
		// Finishing node 0 unlocks node 1 and reward 0, but not node 2.
		Survival.Manager.ProcessNodeResults();
		Assert.True(Survival.Manager.Nodes[0].Finished);
		Assert.True(ArrayPrefs.GetBool("Survival1Unlocked"));
		Assert.True(ArrayPrefs.GetBool("SurvivalRewards0Unlocked"));
		Assert.False(ArrayPrefs.GetBool("Survival2Unlocked"));
		Open(18, () => { });
		int coins = Game.Coins;
		Survival.Manager.ProcessReward(0);
		// A second claim pays nothing; 500 coins are added once and the reward is marked finished.
		Survival.Manager.ProcessReward(0);
		Assert.Equal(coins + 500, Game.Coins);
		Assert.True(ArrayPrefs.GetBool("SurvivalRewards0Finished"));
	}

	[Fact]
	public void GeneratedEnemiesFollowTheLevelRule()
	{
		foreach (CharacterSheet fighter in Character.Manager.Characters)
			for (int level = 1; level <= 40; level += 13)
			{
				CharacterSheet enemy = fighter.GenerateCharacter(level, level);
				Assert.Equal(level, (int)((enemy.Attack + enemy.Defense + enemy.Throw - 6) / 6));
				Assert.Equal(level, enemy.Level);
				Assert.Equal(100 + level * 20 - 20, enemy.Health);
			}
		int generated = Character.Manager.Characters[0].GenerateCharacter(2, 4).Level;
		Assert.InRange(generated, 2, 4);
		// Generating leaves the template's own Level at 1.
		Assert.Equal(1, Character.Manager.Characters[0].Level);
	}

	StageSelect OpenStageSelect()
	{
		StageSelect stage = null;
		Open(15, () => {
			stage = Scenes.Add<StageSelect>("Stage Select");
			stage.StageName = Scenes.Label("Name", stage.transform);
			stage.StagePortrait = Scenes.Add<UISprite>("Portrait", stage.transform);
			stage.Fade = stage.StagePortrait.gameObject.AddComponent<TweenColor>();
			stage.SlideIn = stage.gameObject.AddComponent<TweenPosition>();
		});
		return stage;
	}

	[Fact]
	public void StageSelectShowsTheArenaAndGoLoadsIt()
	{
		StageSelect stage = OpenStageSelect();
		Assert.Equal("Bellwood City", stage.StageName.text);
		// Selecting stage 1 sets the portrait and the battle arena; Go then loads its level, 6.
		Program.Press("OnStageSelect:1");
		Assert.Equal("Desert Canyon Portrait", stage.StagePortrait.spriteName);
		Assert.Equal("Desert Canyon", Game.BattleArena.Name);
		Program.Press("OnStageGo");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void InMultiplayerOnlyP1ChoosesAndThePeerSelectsAndGoes()
	{
		StageSelect stage = OpenStageSelect();
		Game.Mode = GameModes.Multiplayer;
		Game.PlayerSide = PlayerSides.P2;
		// As P2 in Multiplayer, local select and go are ignored; only RemoteSelect and RemoteGo
		// act, and arena 2 loads level 7.
		Program.Press("OnStageSelect:2");
		Program.Press("OnStageGo");
		Assert.Equal("Bellwood City", Game.BattleArena.Name);
		Assert.Equal(15, Application.loadedLevel);
		stage.RemoteSelect("2");
		Assert.Equal("Space Station", stage.StageName.text);
		stage.RemoteGo();
		Program.Settle();
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void MapSelectMakesTheMapAndGoesToCharacterSelectAndTheArena()
	{
		Game.BattleArena = Arena.Manager.GetArena(1);
		Open(16, () => {
			MapSelect map = Scenes.Add<MapSelect>("Map Select");
			map.Maps = new[] { "WorldMap" };
			map.CharacterSelectUI = Scenes.Make("Character Select");
			map.CharacterSelectUI.SetActive(false);
		});
		// The name in Maps is instantiated as a clone, removed for Character Select, and made
		// again on Escape.
		Assert.NotNull(Find("WorldMap(Clone)"));
		Program.Press("OnCharacterSelect");
		Assert.Null(Find("WorldMap(Clone)"));
		Assert.NotNull(Find("Character Select"));
		Program.Press("Escape");
		Assert.NotNull(Find("WorldMap(Clone)"));
		Program.Press("OnCharacterGo");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void RandomMissionShowsAnEnemyAndLoadsItsArena()
	{
		MissionController mission = null;
		Open(4, () => {
			mission = Scenes.Add<MissionController>("Mission");
			mission.displayName = Scenes.Label("Name"); mission.displayLevel = Scenes.Label("Level");
			mission.displayArena = Scenes.Label("Arena"); mission.displayImage = Scenes.Add<UISprite>("Image");
		});
		CharacterSheet enemy = System.Array.Find(Character.Manager.Characters, c => c.Name == mission.displayName.text);
		// The enemy is drawn at index 9 or above and at least 10 from the end of the roster.
		Assert.InRange(System.Array.IndexOf(Character.Manager.Characters, enemy), 9, Character.Manager.Characters.Length - 10);
		Assert.Equal(enemy.Name + " Hex", mission.displayImage.spriteName);
		ArenaEntry arena = System.Array.Find(Arena.Manager.arenas, a => a.Name == mission.displayArena.text);
		// The level label has a three-character prefix before the number.
		int level = int.Parse(mission.displayLevel.text.Substring(3));
		Program.Press("LoadLevel");
		Assert.Equal("Blaze", Game.Manager.P1.Name);
		Assert.Equal(enemy.Name, Game.Manager.P2.Name);
		Assert.Equal(level, Game.Manager.P2.Level);
		Assert.Equal(arena.levelIndex, Application.loadedLevel);
	}

	[Fact]
	public void BellwoodCityStageLoadsLevel3()
	{
		Open(2, () => Scenes.Add<Stage>("Stage").es = "Bellwood City");
		Program.Press("LoadLevel");
		Assert.Equal(3, Application.loadedLevel);
	}
}

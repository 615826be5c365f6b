/*
 * Builds small scenes around single widgets (shadows, a homing missile, animated and event
 * buttons, a managed click sound and the level grid) and checks what each does over a few frames
 * or presses. Scene-building lambdas passed to Open keep handles in locals that the asserts read
 * afterwards. Prefab registers throwaway objects with Host, so the code under test can instantiate
 * them as "(Clone)" objects that the tests then find.
 */
using UnityEngine;
using Xunit;

public class WidgetTests : GameTest
{
	/// <summary>
	/// Registering with Host is what lets the widgets spawn copies that Find later locates by the
	/// "(Clone)" suffix.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		Host.Prefab(prefab);
		return prefab;
	}

	[Fact]
	public void ShadowsFollowTheirObjectAndSitOnTheGround()
	{
		BlobShadow hero = null;
		RaycastBlobShadow drop = null;
		Open(3, () => {
			hero = Scenes.Add<BlobShadow>("Hero");
			hero.shadow = Prefab("Shadow");
			hero.shadow.AddComponent<Projector>();
			hero.size = 2;
			Scenes.Add<BoxCollider>("Ground").size = new Vector3(10, 1, 10);
			drop = Scenes.Add<RaycastBlobShadow>("Drop");
			drop.transform.position = new Vector3(1, 5, 1);
		});
		// The shadow's projector takes hero.size as its orthographic size, and after one frame the
		// clone sits at the hero's new position.
		GameObject shadow = Find("Shadow(Clone)");
		Assert.Equal(2f, shadow.GetComponent<Projector>().orthographicSize);
		hero.transform.position = new Vector3(3, 1, 0);
		Host.Frame();
		Assert.Equal(hero.transform.position, shadow.transform.position);
		// The drop, started at y 5, is moved onto the ground: 0.6 is 0.1 above the top face of a
		// one-unit-high box at the origin.
		Assert.Equal(0.6f, drop.transform.position.y, 4);
	}

	[Fact]
	public void MissileHomesInAndHitsItsTarget()
	{
		MissileController missile = null;
		GameObject enemy = null;
		Open(3, () => {
			enemy = Scenes.Make("Enemy");
			enemy.tag = "P2";
			enemy.transform.position = new Vector3(20, 0, 0);
			missile = Scenes.Add<MissileController>("Missile");
			missile.targetTag = "P2";
			missile.fx = Prefab("Spark").transform;
			missile.sfx = new AudioClip { name = "Boom", length = 1f };
		});
		// Initialize turns the missile toward the P2 enemy at +x; after half a second it has flown
		// between 2 and 3 units along x.
		missile.Initialize();
		Assert.Equal(1f, (missile.transform.rotation * Vector3.forward).x, 3);
		Frames(0.5f);
		Assert.InRange(missile.transform.position.x, 2f, 3f);
		ContactPoint contact = new ContactPoint { point = new Vector3(19, 0, 0), normal = new Vector3(-1, 0, 0) };
		// The rock has no P2 tag. The enemy hit plays the missile's sound, and one frame later the
		// missile is destroyed (Unity's bool conversion gives false) and a spark appears at the
		// contact point.
		missile.OnCollisionEnter(new Collision { gameObject = Scenes.Make("Rock"), contacts = new[] { contact } });
		missile.OnCollisionEnter(new Collision { gameObject = enemy, contacts = new[] { contact } });
		Assert.Contains(Audio.Manager.GetComponentsInChildren<AudioSource>(), s => s.clip == missile.sfx);
		Host.Frame();
		Assert.False(missile);
		Assert.Equal(contact.point, Find("Spark(Clone)").transform.position);
	}

	[Fact]
	public void AnimatedButtonPlaysItsFramesAndSendsItsFunction()
	{
		UIAnimatedButton button = null;
		Open(2, () => {
			button = Scenes.Add<UIAnimatedButton>("Play");
			UIAtlas atlas = Scenes.Add<UIAtlas>("Atlas");
			// Only sprites with the "btn" prefix belong to the animation; "other" is there as a
			// name that must be skipped.
			foreach (string sprite in new[] { "btn_2", "btn_0", "other", "btn_1" }) atlas.spriteList.Add(new UIAtlas.Sprite { name = sprite });
			button.GetComponent<UISprite>().atlas = atlas;
			button.prefix = "btn";
			button.Label = Scenes.Label("Label", button.transform).gameObject;
			button.target = Find("Game");
			button.functionName = "OnPlay";
			button.param = 4;
		});
		Assert.Equal("btn_2", button.GetComponent<UISprite>().spriteName);
		Assert.Equal(Color.white, button.Label.GetComponent<UILabel>().color);
		// After 0.2 seconds of pressing, the frame has moved to btn_0 and the label is hidden.
		// Settle then lets OnPlay run with param 4, which loads level 4.
		button.OnPress(true);
		Frames(0.2f);
		Assert.Equal("btn_0", button.GetComponent<UISprite>().spriteName);
		Assert.False(button.Label.activeSelf);
		Program.Settle();
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void ButtonEventSendsToEachTargetAtMostOncePerQuarterSecond()
	{
		Item.Manager.Items[0].Quantity = 5;
		Item.Manager.Items[1].Quantity = 5;
		UIButtonEvent button = Scenes.Add<UIButtonEvent>("Button");
		button.trigger = Trigger.OnClick;
		button.targets = new[] {
			new TargetObject { functionName = "Use", param = 0 },
			new TargetObject { target = Find("Game"), functionName = "Use", param = 0 },
			new TargetObject { target = Find("Game"), functionName = "Use", param = 1, includeChildren = true },
		};
		// Two clicks within a quarter second take only one from each of Items[0] and Items[1];
		// after 0.3 seconds a further click takes Items[0] from 4 to 3.
		button.OnPress(true);
		button.OnClick();
		button.OnClick();
		Assert.Equal(4, Item.Manager.Items[0].Quantity);
		Assert.Equal(4, Item.Manager.Items[1].Quantity);
		Frames(0.3f);
		button.OnClick();
		Assert.Equal(3, Item.Manager.Items[0].Quantity);
	}

	[Fact]
	public void ManagedSoundPlaysOnItsTriggerOnly()
	{
		UIButtonManagedSound button = Scenes.Add<UIButtonManagedSound>("Button");
		button.audioClip = new AudioClip { name = "Click", length = 1f };
		// Press and hover must not start the clip; only the click trigger adds a source playing
		// it.
		button.OnPress(true);
		button.OnHover(true);
		Assert.DoesNotContain(Audio.Manager.GetComponentsInChildren<AudioSource>(), s => s.clip == button.audioClip);
		button.OnClick();
		Assert.Contains(Audio.Manager.GetComponentsInChildren<AudioSource>(), s => s.clip == button.audioClip);
	}

	[Fact]
	public void LevelGridFillsArrangesAndExits()
	{
		LevelController levels = null;
		Open(2, () => {
			levels = Scenes.Add<LevelController>("Levels");
			levels.Grid = Scenes.Add<UIGrid>("Grid").gameObject;
			levels.Items = new GameObject[3];
			for (int i = 0; i < 3; i++) levels.Items[i] = Prefab("Level " + i);
			foreach (GameObject item in levels.Items) item.AddComponent<UIDragObject>();
		});
		// The three prefabs are copied under the grid, tagged "Element", given the grid as drag
		// target, and laid out so the third child sits at x 400.
		Transform grid = levels.Grid.transform;
		Assert.Equal(3, grid.childCount);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Element").Length);
		Assert.Same(grid, grid.GetChild(0).GetComponent<UIDragObject>().target);
		Assert.Equal(new Vector3(400, 0, 0), grid.GetChild(2).localPosition);
		// The Exit message returns to level 1.
		Program.Press("Exit");
		Assert.Equal(1, Application.loadedLevel);
	}
}

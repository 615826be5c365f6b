/*
 * Rolls a random opponent, level and arena on Start and shows them on the labels. LoadLevel then
 * sets up that match, with character 0 as player one, and loads the arena's level.
 */
using UnityEngine;

[System.Serializable] public class MissionController : MonoBehaviour {

	public UILabel displayName;
	public UISprite displayImage;
	public UILabel displayLevel;
	public UILabel displayArena;
		
	private CharacterSheet enemySheet;
	private int enemyLevel = 0;
	private int missionStage = 0;
		
	// Use this for initialization
	public void Start () {
		// The int overload of Random.Range excludes its maximum, so the index runs from 9 to
		// Length-10 inclusive.
		enemySheet = Character.Manager.Characters[Random.Range(9,Character.Manager.Characters.Length-9)];
		// The level is between 1 and 4.
		enemyLevel = Random.Range(1,5);
		// The arena is any index from 0 to Count-1.
		missionStage = Random.Range(0,Arena.Arenas.Count);

		displayName.text = enemySheet.Name;
		displayImage.spriteName =  enemySheet.Name + " Hex";
		displayLevel.text = "Lv:" + enemyLevel;
		displayArena.text = Arena.Manager.GetName(missionStage);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void LoadLevel () {
		Game.Manager.P1 = Character.Manager.GetCharacter(0);
		// The same level is passed for both arguments.
		Game.Manager.P2 = enemySheet.GenerateCharacter(enemyLevel,enemyLevel);
		Game.Manager.LoadLevel( Arena.Manager.GetIndex(missionStage) );
	}

}

/*
 * Shows the map chosen by Game.MapState and fades between it and the character select UI.
 * BackFunction is set only while character select is showing, so Escape returns to the map from
 * there and does nothing elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class MapSelect : MonoBehaviour {
	public GameObject CharacterSelectUI;
	public string[] Maps;

	GameObject MapUI;
	System.Action BackFunction;

	public void Awake () {
		// The prefab path is "Maps/" plus the Maps entry at the MapState enum's integer value, so
		// the array order must match the enum.
		GameObject theMap = (GameObject)Resources.Load("Maps/"+Maps[(int)Game.MapState]);
		MapUI = (GameObject)Instantiate (theMap,Vector3.zero,Quaternion.identity);
	}

	public void Start () {
		BackFunction = null;
	}

	public void OnCharacterSelect () {
		Game.Manager.FadeToObject(MapUI,CharacterSelectUI);
		BackFunction = OnCharacterBack;
	}

	public void OnCharacterBack () {
		Game.Manager.FadeToObject(CharacterSelectUI,MapUI);
		BackFunction = null;
	}

	public void OnCharacterGo () {
		Game.Manager.LoadLevel(Game.BattleArena.levelIndex);
		BackFunction = null;
	}

	public void Update () {
		if(BackFunction != null && Input.GetKeyDown(KeyCode.Escape))BackFunction();
	}
}

/*
 * Defines campaign missions and their nodes as inspector data. Each mission's Unlocked and
 * Finished flags are saved under preference keys built from its array position. Awake loads the
 * flags at once, storing the inspector values as defaults for any key not yet saved.
 * SaveMissionStates writes the current flags back when called.
 */
using UnityEngine;

using System;

[Serializable]
public class CampaignEntry
{
	public string Name;
	public string Desc;
	public string Location;
	public string Boss;
	public bool Unlocked;
	public bool Finished;
	public CampaignNode[] Nodes;
	public DialogueStates StartingDialogue;
}

[Serializable]
public class CampaignNode
{
	public NodeType nodeType;
			
	public int P1PresetIndex;
	public int P1PresetLevel;
	
	public int P2PresetIndex;
	public int P2PresetLevel;
	
	public int LocationIndex;
	public bool Unlocked;
	public bool Finished;
	
	public int itemIndex;
	public int AccessCount;// For tutorial	
	public NodeEndAction[] nodeEndActions;

	public CampaignNode(){
			nodeType = NodeType.Enemy;
			P2PresetIndex = 9;
			P2PresetLevel = 1;}
}

// -----------------------------------------------------------------
// Name : NodeEndAction
// Desc : An action to take once the match ends for that node.
// -----------------------------------------------------------------
[Serializable]
public class NodeEndAction
{
	public NodeEndActions Action;
	public int Parameter;
}

[Serializable]
public class Campaign : MonoBehaviour
{
	[NonSerialized] public static Campaign Manager;

	public CampaignEntry[] Missions;

	public void Awake () {
		// Keeps the campaign object across scene loads so mission flags loaded here stay
		// available.
		DontDestroyOnLoad(this);
		LoadMissionStates();
	}

	public void SaveMissionStates () {

		for(int i=0; i<Missions.Length; i++){
			// Keys come from the array position, such as "Mission2Unlocked" for index 2.
			// Reordering Missions therefore attaches saved flags to different missions.
			ArrayPrefs.SetBool("Mission"+i+"Unlocked",Missions[i].Unlocked);
			ArrayPrefs.SetBool("Mission"+i+"Finished",Missions[i].Finished);
		}

	}

	public void LoadMissionStates () {

		for(int i=0; i<Missions.Length; i++){
			// Each flag is checked on its own. A missing key stores the inspector value, while a
			// present key overrides it.
			if(!SecurePrefs.HasKey("Mission"+i+"Unlocked"))ArrayPrefs.SetBool("Mission"+i+"Unlocked",Missions[i].Unlocked);
			else Missions[i].Unlocked = ArrayPrefs.GetBool("Mission"+i+"Unlocked");
			if(!SecurePrefs.HasKey("Mission"+i+"Finished"))ArrayPrefs.SetBool("Mission"+i+"Finished",Missions[i].Finished);
			else Missions[i].Finished = ArrayPrefs.GetBool("Mission"+i+"Finished");
		}

	}

	public void Main () {
		// Sets the shared Manager to the first loaded Campaign found, logging when none exists.
		Manager=(Campaign)FindObjectOfType(typeof(Campaign));
		if(Manager==null)Debug.Log("Could not locate the Campaign Manager.");
	}
}

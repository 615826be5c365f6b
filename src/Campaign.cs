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

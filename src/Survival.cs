/*
 * Holds the survival-mode data and its persistent manager. Nodes and rewards each carry Unlocked
 * and Finished flags, which are saved as separate booleans keyed by array index. Awake loads them,
 * seeding any missing key from the inspector value. CurrentNodeIndex must point at the node just
 * played before ProcessNodeResults runs. That method marks the node finished, applies its end
 * actions to unlock other nodes or rewards by index, and saves. ProcessReward pays a reward's
 * coins once, and AssignEnemy builds a random player-two opponent scaled to player one's level.
 */
using UnityEngine;

[System.Serializable]
public class SurvivalNodeEndAction {

	public SurvivalNodeEndActions Action;
	/// <summary>
	/// An index into Nodes or Rewards, depending on Action.
	/// </summary>
	public int ActionParameter;

}

[System.Serializable]
public class SurvivalNode {

	public int ArenaIndex;
	public int EnemyCount;
	public bool Unlocked;
	public bool Finished;
	public SurvivalNodeEndAction[] EndActions;

}

[System.Serializable]
public class SurvivalReward {

	public int CoinValue;
	public bool Unlocked;
	public bool Finished;

}

[System.Serializable]
public class Survival : MonoBehaviour {
	
	[System.NonSerialized] public static Survival Manager;

	public SurvivalNode[] Nodes;
	public SurvivalReward[] Rewards;
	/// <summary>
	/// These are static, so they hold their values across scene loads; CurrentNodeProgress is not
	/// read in this class.
	/// </summary>
	[System.NonSerialized] public static int CurrentNodeIndex;
	[System.NonSerialized] public static int CurrentNodeProgress;

	public void Awake () {
		DontDestroyOnLoad(this);
		LoadSurvivalStates();
	}

	public void SaveSurvivalStates () {

		for(int i=0; i<Nodes.Length; i++){
			// Keys look like "Survival3Unlocked" and depend only on position, so reordering Nodes
			// or Rewards reassigns saved progress to different entries.
			ArrayPrefs.SetBool("Survival"+i+"Unlocked",Nodes[i].Unlocked);
			ArrayPrefs.SetBool("Survival"+i+"Finished",Nodes[i].Finished);
		}

		for(int i=0; i<Rewards.Length; i++){
			ArrayPrefs.SetBool("SurvivalRewards"+i+"Unlocked",Rewards[i].Unlocked);
			ArrayPrefs.SetBool("SurvivalRewards"+i+"Finished",Rewards[i].Finished);
		}

	}

	public void LoadSurvivalStates () {

		for(int i=0; i<Nodes.Length; i++){
			// A missing key is written from the inspector value; an existing key overwrites it.
			if(!SecurePrefs.HasKey("Survival"+i+"Unlocked"))ArrayPrefs.SetBool("Survival"+i+"Unlocked",Nodes[i].Unlocked);
			else Nodes[i].Unlocked = ArrayPrefs.GetBool("Survival"+i+"Unlocked");
			if(!SecurePrefs.HasKey("Survival"+i+"Finished"))ArrayPrefs.SetBool("Survival"+i+"Finished",Nodes[i].Finished);
			else Nodes[i].Finished = ArrayPrefs.GetBool("Survival"+i+"Finished");
		}
		
		for(int i=0; i<Rewards.Length; i++){
			if(!SecurePrefs.HasKey("SurvivalRewards"+i+"Unlocked"))ArrayPrefs.SetBool("SurvivalRewards"+i+"Unlocked",Rewards[i].Unlocked);
			else Rewards[i].Unlocked = ArrayPrefs.GetBool("SurvivalRewards"+i+"Unlocked");
			if(!SecurePrefs.HasKey("SurvivalRewards"+i+"Finished"))ArrayPrefs.SetBool("SurvivalRewards"+i+"Finished",Rewards[i].Finished);
			else Rewards[i].Finished = ArrayPrefs.GetBool("SurvivalRewards"+i+"Finished");
		}

	}

	public void ProcessNodeResults () {
		//Unlock the reward
		SurvivalNode node = Nodes[CurrentNodeIndex];
		node.Finished=true;
		for(int i=0; i<node.EndActions.Length; i++){
			SurvivalNodeEndActions action = node.EndActions[i].Action;
			// Action values other than UnlockNode and UnlockReward are skipped.
			if(action==SurvivalNodeEndActions.UnlockNode)Nodes[node.EndActions[i].ActionParameter].Unlocked=true;
			else if(action==SurvivalNodeEndActions.UnlockReward)Rewards[node.EndActions[i].ActionParameter].Unlocked=true;
		}
		SaveSurvivalStates();
	}

	public void ProcessReward (int i) {

		//add coin, set complete
		if(!Rewards[i].Finished){
			Game.Manager.AddCoins(Rewards[i].CoinValue);
			Rewards[i].Finished = true;
			SaveSurvivalStates();
		}

	}

	public void AssignEnemy () {
		//generate a character p2 will equal p1's level/2 or p1's level if it is 1
		int enemyLevel = Mathf.Clamp(Game.Manager.P1.Level/2,1,Game.Manager.P1.Level);
		// Random.Range with ints excludes its upper bound, so any character index can be chosen.
		int randomIndex = Random.Range(0, Character.Manager.Characters.Length);
		Game.Manager.P2 = Character.Manager.Characters[randomIndex].GenerateCharacter(enemyLevel,enemyLevel);
		Game.P2Index=randomIndex;
	}

	public void Main () {
		Manager=(Survival)FindObjectOfType(typeof(Survival));
		if(Manager==null)Debug.Log("Could not locate the Survival Manager.");
	}
}

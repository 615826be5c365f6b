/*
 * Drives one button on the survival map, either an enemy fight or a coin reward, taken from
 * Survival.Manager.Nodes or Rewards at nodeIndex according to nodeType. OnEnable reads the manager
 * directly because Unity calls it before Start caches Node and the reward tweener; it shows the
 * lock while the entry is locked and the check once it is finished. OnEnter starts a fight from an
 * enemy node, and OnGetReward claims a reward node once.
 */
using System;

public class SurvivalNodeController : UnityEngine.MonoBehaviour
{        
	public SurvivalNodeTypes nodeType;
	public int nodeIndex = 0;
	public UILabel Count;
	public UnityEngine.GameObject Lock;
	public UnityEngine.GameObject Check;
	SurvivalNode Node;
	SurvivalReward Reward;
	string LocCoins;
	UITweener RewardTweener;
	public virtual void Start()
	{
		switch (nodeType)
		{
			case SurvivalNodeTypes.Enemy:
				Node = Survival.Manager.Nodes[nodeIndex];
				Count.text = Node.EnemyCount.ToString();
				break;
			case SurvivalNodeTypes.Reward:
				Reward = Survival.Manager.Rewards[nodeIndex];
				RewardTweener = (UITweener) Count.gameObject.GetComponent(typeof(UITweener));
				if (Survival.Manager.Rewards[nodeIndex].Finished)
					RewardTweener.Play(true);
				break;
		}
	}
	public virtual void OnEnable()
	{
		bool disabled;
		switch (nodeType)
		{
			case SurvivalNodeTypes.Enemy:
				disabled = !Survival.Manager.Nodes[nodeIndex].Unlocked;
				if (disabled)
					Count.enabled = false;
				if (Lock) Lock.SetActiveRecursively(disabled);
				if (Check)
					Check.SetActiveRecursively(Survival.Manager.Nodes[nodeIndex].Finished);
				break;
			case SurvivalNodeTypes.Reward:
				disabled = !Survival.Manager.Rewards[nodeIndex].Unlocked;
				if (Lock) Lock.SetActiveRecursively(disabled);
				if (Check)
					Check.SetActiveRecursively(Survival.Manager.Rewards[nodeIndex].Finished);
				break;
		}
		
		if(Localization.instance != null)
		{
			OnLocalize(Localization.instance);
		}

	}
	public virtual void OnLocalize(Localization loc)
	{
		if (nodeType == SurvivalNodeTypes.Reward)
		{
			string newFont = loc.Get("DlgFont");
			
			if (Count.font.name != newFont)
			{ // Do the hokey thing here where we we instantiate the new font from a resource
				UnityEngine.GameObject fontAsset = (UnityEngine.GameObject) UnityEngine.Resources.Load("Fonts/" + newFont);
				Count.font = (UIFont) fontAsset.GetComponent(typeof(UIFont));
			}


			// Example: CoinValue 50 gives "+50", a line break, the localized Coins word and "!".
			LocCoins = loc.Get("Coins");
	
			Count.text = "+" + Survival.Manager.Rewards[nodeIndex].CoinValue + "\n" + LocCoins + "!";	
		}
	}
	public virtual void OnEnter()
	{
		// Needs Node from Start, so only enemy nodes can enter; SurvivalController answers the
		// broadcast by fading to character select.
		Survival.CurrentNodeProgress = 1;
		NGUITools.Broadcast("OnCharacterSelect");
		Game.BattleArena = Arena.Manager.GetArena(Node.ArenaIndex);
		Survival.CurrentNodeIndex = nodeIndex;
	}
	public virtual void OnGetReward()
	{
		if (!Survival.Manager.Rewards[nodeIndex].Finished)
		{
			RewardTweener.Play(true);
			Survival.Manager.ProcessReward(nodeIndex);
			if (Check)
				Check.SetActiveRecursively(true);
		}
	}
}

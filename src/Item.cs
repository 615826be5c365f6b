/*
 * Keeps the player's item inventory and applies item effects to the two fighters held in
 * Game.Manager. Only item quantities persist, saved together as one int array under the
 * "Inventory" key. Start seeds that key from the inspector quantities when it is missing and then
 * loads it back, and OnDisable writes the current counts out again. Use spends one of player one's
 * items and can raise stats, which makes LevelCheck recompute the level and save a character
 * sheet. RemoteUse applies the non-stat effects to player two. The static Manager stays null until
 * Main finds the instance in the scene.
 */
using UnityEngine;

[System.Serializable]
public class Item : MonoBehaviour {

	[System.NonSerialized] public static Item Manager;

	public ItemEntry[] Items;

	public void Start () {
		DontDestroyOnLoad(this);
		int[] quan;
		if(!SecurePrefs.HasKey("Inventory")){
			quan=new int[Items.Length];
			for(int i=0;i<Items.Length;i++)quan[i]=Items[i].Quantity;
			ArrayPrefs.SetIntArray("Inventory",quan);
		}
		quan=ArrayPrefs.GetIntArray("Inventory");
		// Both lengths bound the loop, so a saved array of a different size never overruns: extra
		// saved values are ignored, and items past its end keep their inspector quantities.
		for(int i=0;i<Items.Length && i<quan.Length;i++)Items[i].Quantity=quan[i];
	}

	public void OnApplicationQuit () {
		Manager=null;
	}

	public void OnDisable () {
		int[] quan = new int[Items.Length];
		for(int i=0;i<Items.Length;i++)quan[i]=Items[i].Quantity;
		ArrayPrefs.SetIntArray("Inventory",quan);
	}

	public void Update () {
	}

	public void Use(int itemID){
		if(Items[itemID].Quantity>0){
			// Items 22 to 26 do nothing once player one reaches level 99, and the return also
			// means no quantity is spent.
			if(itemID>=22 && itemID<=26 && Game.Manager.P1.Level>=99)return;
			for(int eff=0; eff<Items[itemID].Effects.Length; eff++){
				Stats stat=Items[itemID].Effects[eff].Stat;
				// A Health effect's Value is a fraction of maximum health: with Value 0.25 and
				// maximum 200, current health rises by 50, clamped to the range 0 to 200.
				if(stat==Stats.Health){Game.Manager.P1Health=Mathf.Clamp(Game.Manager.P1Health+Game.Manager.P1.Health*Items[itemID].Effects[eff].Value,0,Game.Manager.P1.Health);}
				else if(stat==Stats.Special){Game.Manager.P1Special=(int)Mathf.Clamp(Game.Manager.P1Special+Items[itemID].Effects[eff].Value,1,3);}
				else if(stat==Stats.Foresight){Game.Manager.P1.Foresight=(int)Mathf.Clamp(Game.Manager.P1.Foresight+Items[itemID].Effects[eff].Value,1,3);}
				else if(stat==Stats.ReviveHealth){Game.Manager.P1.ReviveHealth=(int)Mathf.Clamp(Game.Manager.P1.ReviveHealth+Game.Manager.P1.Health*Items[itemID].Effects[eff].Value,0,Game.Manager.P1.Health);}
				else if(stat==Stats.Attack){
					// Stat effects apply only below 50 times the base value (baseAttack 2 caps
					// Attack at 100), and LevelCheck runs after each one that applies.
					if(Game.Manager.P1.Attack<Game.Manager.P1.baseAttack*50){
						Game.Manager.P1.Attack=Mathf.Clamp(Game.Manager.P1.Attack+Items[itemID].Effects[eff].Value,1,Game.Manager.P1.baseAttack*50);
						LevelCheck();
					}
				}
				else if(stat==Stats.Defense){
					if(Game.Manager.P1.Defense<Game.Manager.P1.baseDefense*50){
						Game.Manager.P1.Defense=Mathf.Clamp(Game.Manager.P1.Defense+Items[itemID].Effects[eff].Value,1,Game.Manager.P1.baseDefense*50);
						LevelCheck();
					}
				}
				else if(stat==Stats.Throw){
					if(Game.Manager.P1.Throw<Game.Manager.P1.baseThrow*50){
						Game.Manager.P1.Throw=Mathf.Clamp(Game.Manager.P1.Throw+Items[itemID].Effects[eff].Value,1,Game.Manager.P1.baseThrow*50);
						LevelCheck();
					}
				}
			}
			// One unit is spent per use, however many effects there are and even if every stat was
			// already at its cap.
			Items[itemID].Quantity--;
		}
	}

	public void LevelCheck(){
		// The level is the stat total minus 6, divided by 6 and truncated, so 10+8+6 gives 18/6 =
		// 3; it only ever goes up here, and a rise sets maximum health to baseHealth +
		// level*hpModifier - 20.
		int newLevel = (int)((Game.Manager.P1.Attack + Game.Manager.P1.Defense + Game.Manager.P1.Throw - 6) / 6);
		//level up player after end battle
		if(newLevel > Game.Manager.P1.Level){
			Game.Manager.P1.Level=newLevel;
			Game.Manager.P1.Health=Game.Manager.P1.baseHealth+(Game.Manager.P1.Level*Game.Manager.P1.hpModifier-20);
		}
		// The sheet is saved on every call, level-up or not: slots 0–6 hold health, the three
		// stats and their exp values, 7 the level, 8 the unlocked flag as 1 or 0, and 9 the arcade
		// level.
		float[] CharSheet = new float[10];
		CharSheet[7] = Game.Manager.P1.Level;
		CharSheet[0]= Game.Manager.P1.Health;
		CharSheet[1]= Game.Manager.P1.Attack;
		CharSheet[2]= Game.Manager.P1.Defense;
		CharSheet[3]= Game.Manager.P1.Throw;
		CharSheet[4] = Game.Manager.P1.AttackExp;
		CharSheet[5] = Game.Manager.P1.DefenseExp;
		CharSheet[6] = Game.Manager.P1.ThrowExp;
		CharSheet[8] = (Game.Manager.P1.Unlocked?1:0);
		CharSheet[9] = Game.Manager.P1.ArcadeLevel;
		ArrayPrefs.SetFloatArray(Game.Manager.P1.Name+"CharacterSheet",CharSheet);
	}

	public void RemoteUse(string iID){
		// The ID arrives as text and is parsed with int.Parse. No quantity is checked or spent,
		// and Attack, Defense and Throw effects are ignored for player two.
		int itemID = int.Parse(iID);
		for(int eff=0; eff<Items[itemID].Effects.Length; eff++){
			Stats stat=Items[itemID].Effects[eff].Stat;
			if(stat==Stats.Health){Game.Manager.P2Health=Mathf.Clamp(Game.Manager.P2Health+Game.Manager.P2.Health*Items[itemID].Effects[eff].Value,0,Game.Manager.P2.Health);}
			else if(stat==Stats.Special){Game.Manager.P2Special=(int)Mathf.Clamp(Game.Manager.P2Special+Items[itemID].Effects[eff].Value,1,3);}
			else if(stat==Stats.Foresight){Game.Manager.P2.Foresight=(int)Mathf.Clamp(Game.Manager.P2.Foresight+Items[itemID].Effects[eff].Value,1,3);}
			else if(stat==Stats.ReviveHealth){Game.Manager.P2.ReviveHealth=(int)Mathf.Clamp(Game.Manager.P2.ReviveHealth+Game.Manager.P2.Health*Items[itemID].Effects[eff].Value,0,Game.Manager.P2.Health);}
		}
	}

	public void Main () {
		// Manager stays null until this runs, and a missing instance is only logged.
		Manager=(Item)FindObjectOfType(typeof(Item));
		if(Manager==null)Debug.Log("Could not locate the Item Manager.");
	}
}

/*
 * Shop panel for mission packs, which are entries 8–13 of Item.Manager.Items. OnItemSelect shows
 * the chosen pack and sets whether its Buy button is visible from the unlock state of certain
 * missions. OnBuyMission deducts coins, unlocks the pack's missions, hides Buy and saves mission
 * states. The coin label is refreshed every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class MissionBuyController : MonoBehaviour {
 	
public UILabel Name;
public UILabel Price;
public UILabel Desc;
public UILabel Coins;
public UISprite Pic;
public GameObject Buy;
private int SelectedChapter = 0;
private Localization loc;

	public void OnEnable () {
		if (Localization.instance!=null) OnLocalize( Localization.instance );
		// The panel opens on pack 8.
		OnItemSelect(8);
	}
	
	public void OnLocalize (Localization locale) {
		if (locale) loc = locale;
		string fnt = loc.Get("DlgFont");
		if (fnt!="DlgFont" && Name.font.name!=fnt) {
			GameObject fontAsset = (GameObject)Resources.Load("Fonts/"+fnt);
			Name.font = fontAsset.GetComponent<UIFont>();
			Price.font = fontAsset.GetComponent<UIFont>();
			Desc.font = fontAsset.GetComponent<UIFont>();
			Coins.font = fontAsset.GetComponent<UIFont>();
		}
	}
	
	public void Update () {
		Coins.text = Game.Coins + "";
	}
	
	public void OnItemSelect (int iVal) {
 		Game.SelectedItemIndex = iVal;
 		ItemEntry item = Item.Manager.Items[iVal];
 		
 		 
 		string tr = loc.Get(item.Name);		
 		if (tr!=Name.text) Name.text = tr;

		tr = loc.Get(item.Name+" Item Desc");
		if (tr!=Desc.text) Desc.text = tr;
		Price.text = item.Price.ToString();
		Pic.spriteName = item.Name+" Portrait"; 
		
		Hashtable para = new Hashtable();
   		para.Add("selected",item.Name);
		Muneris.AppEvent.AppEvents.Report("Mission Buy",para);
   		
		// Packs 8, 9 and 10 each check one mission (3, 7 and 11). Pack 11 checks 3 and 7, pack 12
		// checks 7 and 11, and pack 13 checks all three. Buy stays visible only while every
		// checked mission is locked; for example, pack 11 hides once mission 3 or 7 is unlocked.
		// Other indices leave Buy as it was.
		switch (Game.SelectedItemIndex)
		{
			case 8: 
				Buy.SetActiveRecursively(!Campaign.Manager.Missions[3].Unlocked);
				break;
			case 9:
				Buy.SetActiveRecursively(!Campaign.Manager.Missions[7].Unlocked);
				break;
			case 10:
				Buy.SetActiveRecursively(!Campaign.Manager.Missions[11].Unlocked);
				break;
			case 11:
				Buy.SetActiveRecursively(!Campaign.Manager.Missions[3].Unlocked && !Campaign.Manager.Missions[7].Unlocked);
				break;
			case 12:
				Buy.SetActiveRecursively(!Campaign.Manager.Missions[11].Unlocked && !Campaign.Manager.Missions[7].Unlocked);
				break;
			case 13:
				Buy.SetActiveRecursively(!Campaign.Manager.Missions[3].Unlocked && !Campaign.Manager.Missions[7].Unlocked && !Campaign.Manager.Missions[11].Unlocked);
				break;
		}
				
	}
	
	public void OnBuyMission () {
	 	
		// Equal coins are enough to buy.
		if (Game.Coins >= Item.Manager.Items[Game.SelectedItemIndex].Price) {
			
			Game.Coins -= Item.Manager.Items[Game.SelectedItemIndex].Price;
			// The balance is saved before any mission is unlocked.
			SecurePrefs.SetInt("Coins",Game.Coins);
			
			Hashtable para = new Hashtable();
	   		para.Add("purchased",Item.Manager.Items[Game.SelectedItemIndex].Name);
			Muneris.AppEvent.AppEvents.Report("Mission Buy",para);
			
			// Packs 8–10 unlock four consecutive missions starting at 3, 7 or 11. Pack 11 unlocks
			// 3–10, pack 12 unlocks 7–14, and pack 13 unlocks every mission.
			switch(Game.SelectedItemIndex)
			{
				case 8:
					Campaign.Manager.Missions[3].Unlocked=true;
					Campaign.Manager.Missions[4].Unlocked=true;
					Campaign.Manager.Missions[5].Unlocked=true;
					Campaign.Manager.Missions[6].Unlocked=true;
					break;
				case 9:
					Campaign.Manager.Missions[7].Unlocked=true;
					Campaign.Manager.Missions[8].Unlocked=true;
					Campaign.Manager.Missions[9].Unlocked=true;
					Campaign.Manager.Missions[10].Unlocked=true;
					break;
				case 10:
					Campaign.Manager.Missions[11].Unlocked=true;
					Campaign.Manager.Missions[12].Unlocked=true;
					Campaign.Manager.Missions[13].Unlocked=true;
					Campaign.Manager.Missions[14].Unlocked=true;
					break;
				case 11:
					for (int i=3; i<=10; i++)
						Campaign.Manager.Missions[i].Unlocked=true;
					break;
				case 12:
					for (int i=7; i<=14; i++)
						Campaign.Manager.Missions[i].Unlocked=true;
					break;
				case 13:
					for (int i=0; i<Campaign.Manager.Missions.Length; i++)
						Campaign.Manager.Missions[i].Unlocked=true;
					break;
			}
				
			Buy.SetActiveRecursively(false);
			// The unlocks set above are persisted by this call.
			Campaign.Manager.SaveMissionStates();
		} else {
			// When coins are short, a notice is requested from the object tagged ShopControl, if
			// one exists.
			GameObject go = GameObject.FindWithTag("ShopControl");
			if (go) go.SendMessage("OnNotice",gameObject,SendMessageOptions.DontRequireReceiver);
		}

	}
}

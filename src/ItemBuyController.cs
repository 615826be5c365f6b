/*
 * Runs a shop panel for consumable items. OnEnable localizes the fonts and selects item 0.
 * OnItemSelect stores the choice in Game.SelectedItemIndex and fills the labels and portrait, and
 * OnItemBuy spends coins on that stored index. The coin label is rewritten from Game.Coins every
 * frame, so any balance change shows on the next Update. loc must already be set by OnLocalize
 * before OnItemSelect runs, because every text lookup goes through it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class ItemBuyController : MonoBehaviour {
 	
public UILabel Name;
public UILabel Price;
public UILabel Qty;
public UILabel Desc;
public UILabel Coins;
public UISprite Pic;

private Localization loc;



	public void OnEnable () {
		if (Localization.instance!=null) OnLocalize( Localization.instance );
		OnItemSelect(0);
	}
	
	public void OnLocalize (Localization locale) {
		// A null or destroyed locale keeps the previously stored one.
		if (locale) loc = locale;
		string fnt = loc.Get("DlgFont");
		// Get returning the key itself means this language names no font. The name comparison
		// avoids reloading a font the labels already use.
		if (fnt!="DlgFont" && Name.font.name!=fnt) {
			GameObject fontAsset = (GameObject)Resources.Load("Fonts/"+fnt);
			Name.font = fontAsset.GetComponent<UIFont>();
			Price.font = fontAsset.GetComponent<UIFont>();
			Desc.font = fontAsset.GetComponent<UIFont>();
			Qty.font = fontAsset.GetComponent<UIFont>();
			Coins.font = fontAsset.GetComponent<UIFont>();
		}
	}
	
	public void Update () {
		Coins.text = Game.Coins + "";
	}
	
	public void OnItemSelect (int iVal) {
 		Game.SelectedItemIndex = iVal;
 		ItemEntry item = Item.Manager.Items[iVal];
 		Hashtable para = new Hashtable();
   		para.Add("selected",item.Name);
		Muneris.AppEvent.AppEvents.Report("Item Shop",para);
 		string tr = loc.Get(item.Name);
 		
 		// The label is written only when the translation differs from its current text.
 		if (tr!=Name.text) Name.text = tr;

		tr = loc.Get(item.Name+" Item Desc");
		if (tr!=Desc.text) Desc.text = tr;
		
		Price.text = item.Price.ToString();
		Qty.text = "x"+item.Quantity.ToString();
		Pic.spriteName = item.Name+" Portrait"; 
	}
	
	public void OnItemBuy () {
		// Equal coins are enough: with 50 coins and a price of 50 the purchase goes through and
		// leaves 0.
		if (Game.Coins >= Item.Manager.Items[Game.SelectedItemIndex].Price) {
		Hashtable para = new Hashtable();
   		para.Add("purchased",Item.Manager.Items[Game.SelectedItemIndex].Name);
		Muneris.AppEvent.AppEvents.Report("Item Shop",para);
			Item.Manager.Items[Game.SelectedItemIndex].Quantity += 1;
			Game.Coins -= Item.Manager.Items[Game.SelectedItemIndex].Price;
			// The reduced balance is persisted right away, before the inventory is saved.
			SecurePrefs.SetInt("Coins",Game.Coins);
			Qty.text = "x"+Item.Manager.Items[Game.SelectedItemIndex].Quantity.ToString();
			
			//save inventory
			int[] inv = new int[Item.Manager.Items.Length];
			for (int i=0;i<Item.Manager.Items.Length;i++)
				inv[i] = Item.Manager.Items[i].Quantity;
			ArrayPrefs.SetIntArray("Inventory", inv);

		} else {
			// When coins are short, the object tagged ShopControl is sent OnNotice. If no such
			// object or receiver exists, nothing happens.
			GameObject go = GameObject.FindWithTag("ShopControl");
			if (go) go.SendMessage("OnNotice",gameObject,SendMessageOptions.DontRequireReceiver);
		}

	}

}

/*
 * Shows one inventory item, picked by itemIndex, with a localized name and description, an icon
 * and an "x" quantity, and consumes it through OnUse. In Unity OnEnable runs before Start, so when
 * a Localization instance exists, loc is stored before Start looks up text. The description, icon
 * and quantity widgets are optional in Start. OnUse is a coroutine: it reports the use, calls
 * Item.Manager.Use, waits one frame and then redraws the quantity.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class ItemController : MonoBehaviour {
	
	public int itemIndex = 0;
	public UILabel itemName;
	public UILabel itemDesc;
	public UISprite itemIcon;
	public UILabel itemQuantity;
	
	private Localization loc;
	
	public void Start () {
		ItemEntry item = Item.Manager.Items[itemIndex];
		
		string tr = loc.Get(item.Name);
		if (tr!=itemName.text) itemName.text = tr;

		if (itemDesc) {
			tr = loc.Get(item.Name+" Item Desc");
			if (tr!=itemDesc.text) itemDesc.text = tr;
		}
		if (itemIcon)
			itemIcon.spriteName = item.Name; 
		if (itemQuantity)
			itemQuantity.text = "x" + item.Quantity;
	}
	
	public void OnEnable () {
		if (Localization.instance!=null) OnLocalize( Localization.instance );
		ItemEntry item = Item.Manager.Items[itemIndex];
		// The count is re-read on every enable, so uses made elsewhere show when the panel
		// reappears.
		if (itemQuantity)
			itemQuantity.text = "x" + item.Quantity;		
	}
	
	public void OnLocalize (Localization locale) {
		if (locale) loc = locale;
		string fnt = loc.Get("DlgFont");
		if (fnt!="DlgFont" && itemName.font.name!=fnt) {
			GameObject fontAsset = (GameObject)Resources.Load("Fonts/"+fnt);
			itemName.font = fontAsset.GetComponent<UIFont>();
			if (itemDesc)
				itemDesc.font = fontAsset.GetComponent<UIFont>();
			itemQuantity.font = fontAsset.GetComponent<UIFont>();
		}
	}
	
	public IEnumerator OnUse () {
	 	// Analytics
 		Hashtable para = new Hashtable();
   		para.Add("used",Item.Manager.Items[itemIndex].Name);
   		// The analytics event also records the name of player one's character.
   		para.Add("character",Game.Manager.P1.Name);
		Muneris.AppEvent.AppEvents.Report("Item",para);

		Debug.Log ("Using " + Item.Manager.Items[itemIndex].Name);
		
		Item.Manager.Use( itemIndex );
		// The quantity is read one frame after Use, not in the same frame.
		yield return null;

		if (itemQuantity)
			itemQuantity.text = "x" + Item.Manager.Items[itemIndex].Quantity;

	}

}

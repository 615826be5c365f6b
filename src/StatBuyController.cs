/*
 * Panel for buying one item at a time with coins. OnEnable localizes first and then selects item
 * 26, because OnItemSelect reads loc; the chosen index is kept in Game.SelectedItemIndex for
 * OnBuyStat. A purchase changes the in-memory item list, the coin total and both saved values; a
 * shortfall is handed to the object tagged ShopControl as an OnNotice message.
 */
using System;

public class StatBuyController : UnityEngine.MonoBehaviour
{
	public UILabel Name;
	public UILabel Price;
	public UILabel Qty;
	public UILabel Desc;
	public UILabel Coins;
	public UISprite Pic;
	Localization loc;
	public virtual void OnEnable()
	{
		
		if (Localization.instance != null)
		{
			OnLocalize(Localization.instance);
		}
		OnItemSelect(26);
	}
	/// <summary>
	/// A result equal to the key means no font override; otherwise the font from Resources/Fonts is
	/// set on all five labels.
	/// </summary>
	public virtual void OnLocalize(Localization locale)
	{
		if (locale)
		{ // Localize
			loc = locale;
		}
		
		string newFont = loc.Get("DlgFont");
		
		if (newFont != "DlgFont" && Name.font.name != newFont)
		{ // Do the hokey thing here where we we instantiate the new font from a resource
			UnityEngine.GameObject fontAsset = (UnityEngine.GameObject) UnityEngine.Resources.Load("Fonts/" + newFont);
			Name.font = (UIFont) fontAsset.GetComponent(typeof(UIFont));
			Price.font = (UIFont) fontAsset.GetComponent(typeof(UIFont));
			Desc.font = (UIFont) fontAsset.GetComponent(typeof(UIFont));
			Qty.font = (UIFont) fontAsset.GetComponent(typeof(UIFont));
			Coins.font = (UIFont) fontAsset.GetComponent(typeof(UIFont));
		}

		
	}
	public virtual void Update()
	{
		// Refreshed every frame so the label follows coin changes made anywhere.
		Coins.text = Game.Coins + string.Empty;
	}
	public virtual void OnItemSelect(int iVal)
	{
		Game.SelectedItemIndex = iVal;
		ItemEntry entry = Item.Manager.Items[iVal];
		
		string tempName = loc.Get(entry.Name);
		if(tempName != Name.text)
			Name.text = tempName;

		string tempDesc = loc.Get(entry.Name + " Item Desc");
		if(tempDesc != Desc.text)
			Desc.text = tempDesc;
		
		Price.text = entry.Price.ToString();
		Qty.text = "x" + entry.Quantity.ToString();
		Pic.spriteName = entry.Name + " Portrait";

		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", entry.Name);
		Muneris.AppEvent.AppEvents.Report("Stat Buy", parameters);

	}
	public virtual void OnBuyStat()
	{
		int price = Item.Manager.Items[Game.SelectedItemIndex].Price;
		// Example: with 100 coins and price 30, a quantity of 2 becomes 3, 70 coins remain and the
		// label shows "x3".
		if(Game.Coins >= price)
		{
			System.Collections.Hashtable parameters = new System.Collections.Hashtable();
			parameters.Add("purchased", Item.Manager.Items[Game.SelectedItemIndex].Name);
			Muneris.AppEvent.AppEvents.Report("Stat Buy", parameters);
			Item.Manager.Items[Game.SelectedItemIndex].Quantity = Item.Manager.Items[Game.SelectedItemIndex].Quantity + 1;
			
			Game.Coins -= price;
			SecurePrefs.SetInt("Coins", Game.Coins);
            
			Qty.text = "x" + Item.Manager.Items[Game.SelectedItemIndex].Quantity.ToString();
			
			// The whole quantity list is saved, index-aligned with Item.Manager.Items, not only
			// the changed entry.
			int[] Inventory = new int[Item.Manager.Items.Length];
			for (int i = 0; i < Item.Manager.Items.Length; ++i)
			{
				Inventory[i] = Item.Manager.Items[i].Quantity;
			}

			ArrayPrefs.SetIntArray("Inventory", Inventory);
		}
		else
		{
			// Passing this panel's object lets ShopController.OnYes fade from here to the coins
			// screen.
			UnityEngine.GameObject shopControl = UnityEngine.GameObject.FindWithTag("ShopControl");
			if (shopControl)
				shopControl.SendMessage("OnNotice", this.gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

}

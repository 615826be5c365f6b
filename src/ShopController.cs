/*
 * Runs the shop menu: a categories screen that fades to the coins, aliens, items, missions or
 * stats screens and back, plus a notice dialog that offers coins. BackFunction holds whatever
 * Escape should do next, and every navigation method replaces it, so Escape on a sub-screen
 * returns to categories and Escape on categories leaves through OnExit. OnNotice/OnCancel and
 * OnBuyCoins/OnFinishBuyCoins save and restore it through the single OldBackFunction slot, so each
 * save must be undone before the next one. Entering a sub-screen or exiting reports an analytics
 * event with a "selected" value, which for coins and exit happens only outside the editor.
 */
using System;

public class ShopController : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject CategoriesUI;
	public UnityEngine.GameObject CoinsUI;
	public UnityEngine.GameObject AliensUI;
	public UnityEngine.GameObject ItemsUI;
	public UnityEngine.GameObject MissionsUI;
	public UnityEngine.GameObject StatsUI;
	public UnityEngine.GameObject NoticeUI;
	public UnityEngine.GameObject FreeCoinButton;
	/// <summary>
	/// Back handler saved by OnNotice or OnBuyCoins and put back by OnCancel or OnFinishBuyCoins;
	/// only one level is kept.
	/// </summary>
	System.Action OldBackFunction;
	/// <summary>
	/// What Escape runs; null makes Escape do nothing, which OnBuyCoins uses until OnFinishBuyCoins
	/// restores the saved handler.
	/// </summary>
	System.Action BackFunction;
	/// <summary>
	/// Screen that was showing when OnNotice opened the dialog; OnYes fades from it to the coins
	/// screen.
	/// </summary>
	UnityEngine.GameObject ActiveUI;
	public virtual void Start()
	{
		BackFunction = OnExit;
		FreeCoinButton.SetActive(false);
		UnityEngine.Debug.Log("OPENIAP " + UnityEngine.PlayerPrefs.GetInt("OpenIAP"));
        
		// A stored OpenIAP of 1 makes the shop open straight on the coins screen; it is reset to 0
		// first, so this happens once per setting.
		if(UnityEngine.PlayerPrefs.HasKey("OpenIAP") && UnityEngine.PlayerPrefs.GetInt("OpenIAP") == 1)
		{ 
			UnityEngine.PlayerPrefs.SetInt("OpenIAP", 0);
			
			UnityEngine.Debug.Log("OnCoins ");
			OnCoins();
			// Besides what OnCoins does, categories are turned off and coins on directly, a
			// purchase is requested and the fade is requested again, and Escape is set to leave
			// the coins screen.
			CategoriesUI.SetActiveRecursively(false);
			Muneris.VirtualStore.VirtualStore.Purchase("coinServiceID");

			CoinsUI.SetActiveRecursively(true);
			Game.Manager.FadeToObject(CategoriesUI,CoinsUI);
			BackFunction = OnCoinsExit;
		}
	}
	public virtual void Update()
	{
		// The button is hidden at the start of every frame and, outside the editor, shown again
		// only while the "offers" check reports at least one available.
		FreeCoinButton.SetActive(false);
		
		if (BackFunction != null && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			BackFunction();
		}
		if(!UnityEngine.Application.isEditor)
			FreeCoinButton.SetActive(Muneris.Takeover.Takeovers.CheckAvailability("offers").AvailableCount > 0);			
	}
	/// <summary>
	/// Opens the notice dialog over go and makes Escape close it; StatBuyController sends this
	/// message with its own object when coins run short.
	/// </summary>
	public virtual void OnNotice(UnityEngine.GameObject go)
	{
		ActiveUI = go;
		NoticeUI.SetActiveRecursively(true);
		OldBackFunction = BackFunction;
		BackFunction = OnCancel;
	}
	/// <summary>
	/// Confirming closes the dialog and moves from the saved screen to coins; Escape then leaves
	/// coins rather than restoring the handler saved by OnNotice.
	/// </summary>
	public virtual void OnYes()
	{
		NoticeUI.SetActiveRecursively(false);
		Muneris.VirtualStore.VirtualStore.Purchase("coinServiceID");
		Game.Manager.FadeToObject(ActiveUI,CoinsUI);
		BackFunction = OnCoinsExit;
	}
	/// <summary>
	/// Closes the dialog and restores the back handler saved in OnNotice.
	/// </summary>
	public virtual void OnCancel()
	{
		NoticeUI.SetActiveRecursively(false);
		BackFunction = OldBackFunction;
	}
	public virtual void OnBuyCoins()
	{
		OldBackFunction = BackFunction;
		BackFunction = null;
	}
	public virtual void OnFinishBuyCoins()
	{
		BackFunction = OldBackFunction;
	}
	public virtual void OnFreeCoins()
	{
		
		// Without a network connection nothing is reported.
		if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
		{
			return;
		}
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", "Free Coins");
		Muneris.AppEvent.AppEvents.Report("Coin Shop", parameters);
		Muneris.AppEvent.AppEvents.Report("offers");
	}
	public virtual void OnExit()
	{
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", "exit");
		
		// Only the report is skipped in the editor; level 1 loads either way.
		if(!UnityEngine.Application.isEditor)
			Muneris.AppEvent.AppEvents.Report("Shop", parameters);
		Game.Manager.LoadLevel(1);
	}
	public virtual void OnAliens()
	{
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", "aliens");
		Muneris.AppEvent.AppEvents.Report("Shop", parameters);
		Game.Manager.FadeToObject(CategoriesUI,AliensUI);
		BackFunction = OnAliensExit;
	}
	public virtual void OnAliensExit()
	{
		Game.Manager.FadeToObject(AliensUI,CategoriesUI);
		BackFunction = OnExit;
	}
	public virtual void OnCoins()
	{
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", "coins");
		
		// In the editor the coins screen opens without the report or the purchase request.
		if(!UnityEngine.Application.isEditor)
		{
			Muneris.AppEvent.AppEvents.Report("Shop", parameters);
			Muneris.VirtualStore.VirtualStore.Purchase("coinServiceID");
		}
		Game.Manager.FadeToObject(CategoriesUI,CoinsUI);
		BackFunction = OnCoinsExit;
	}
	public virtual void OnCoinsExit()
	{
		Game.Manager.FadeToObject(CoinsUI,CategoriesUI);
		BackFunction = OnExit;
	}
	public virtual void OnItems()
	{
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", "items");
		Muneris.AppEvent.AppEvents.Report("Shop", parameters);
		Game.Manager.FadeToObject(CategoriesUI,ItemsUI);
		BackFunction = OnItemsExit;
	}
	public virtual void OnItemsExit()
	{
		Game.Manager.FadeToObject(ItemsUI,CategoriesUI);
		BackFunction = OnExit;
	}
	public virtual void OnMissions()
	{
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", "missions");
		Muneris.AppEvent.AppEvents.Report("Shop", parameters);
		Game.Manager.FadeToObject(CategoriesUI,MissionsUI);
		BackFunction = OnMissionsExit;
	}
	public virtual void OnMissionsExit()
	{
		Game.Manager.FadeToObject(MissionsUI,CategoriesUI);
		BackFunction = OnExit;
	}
	public virtual void OnStats()
	{
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", "stats");
		Muneris.AppEvent.AppEvents.Report("Shop", parameters);
		Game.Manager.FadeToObject(CategoriesUI,StatsUI);
		BackFunction = OnStatsExit;
	}
	public virtual void OnStatsExit()
	{
		Game.Manager.FadeToObject(StatsUI,CategoriesUI);
		BackFunction = OnExit;
	}
}

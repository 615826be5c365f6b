/*
 * Drives a character details screen and an upgrades screen. Selecting an unlocked character makes
 * it the game's P1, fills the stat labels and portrait, reports the choice and plays its callout.
 * BackFunction holds what Escape does, either leaving the screen or returning from upgrades to
 * details. OnAdsSelect shows a rewarded ad when one is available, grants an item or coins
 * according to its argument, and schedules a popup.
 */
using UnityEngine;

using System;
using System.Collections;

[Serializable]
public class UltimatrixController : MonoBehaviour
{
    public GameObject DetailsUI;
    public GameObject UpgradesUI;
    public UILabel Level;
    public UILabel Health;
    public UILabel Name;
    public UILabel Attack;
    public UILabel Defense;
    public UILabel Break;
    public UISprite Portrait;
    public UISprite Type;

    /// <summary>
    /// Set by OnLocalize and read by the selection and stats methods, which throw until a locale
    /// has been given.
    /// </summary>
    private Localization loc;

#region Standard Functions
	#region Function: OnEnable()
	// -----------------------------------------------------------------
	// Name : OnEnable()
	// Desc :
	// -----------------------------------------------------------------
    public virtual void OnEnable() {
		// Localizes only when an instance exists. Otherwise loc stays unset until OnLocalize is
		// called with a locale.
		if(Localization.instance != null)
			OnLocalize(Localization.instance); //replaces start
	}
	#endregion

	#region Function: OnLocalize ()
	// -----------------------------------------------------------------
	// Name : OnLocalize
	// Desc : This handles localizing
	// -----------------------------------------------------------------
	public virtual 
	void OnLocalize ( Localization locale) {
		// A null locale keeps the previous one, so a later call with null still works if a locale
		// was set before.
		if( locale )
			loc = locale;
		
		string newFont = loc.Get("DlgFont");
		// Get returning the key itself is treated as no font given. A font is loaded from
		// Resources only when its name differs from the Name label's current font, and only that
		// label changes.
		if(newFont != "DlgFont" && Name.font.name != newFont){			
			GameObject font = (GameObject)Resources.Load("Fonts/" + newFont);
			Name.font = (UIFont)font.GetComponent(typeof(UIFont));
		}
	}
	#endregion
	
	#region Function: Start()
	// -----------------------------------------------------------------
    // Name : Start()
	// Desc : 
	// -----------------------------------------------------------------
    private System.Action BackFunction;	
    public virtual void Start() 
    {			
		// Escape starts out leaving the screen. OnUpgrade and OnStats swap this handler.
		BackFunction = OnBack;
		
		// Shows character 0 on opening. If that character is locked, nothing is filled in.
		OnCharacterSelect(0);
    }
	#endregion
	
	#region Function: Update()
	// -----------------------------------------------------------------
	// Name : Update()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 		
	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape))
		 	BackFunction();
    }
	#endregion
#endregion

#region Dynamic Functions
	#region Function: OnCharacterSelect()
	// -----------------------------------------------------------------
	// Name : OnCharacterSelect()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 	
	void OnCharacterSelect(int iVal) {		
		// A locked character is ignored entirely, with no labels, event or sound.
		if(Character.Manager.Characters[iVal].Unlocked){
			
			// Fades from upgrades back to details only when details is hidden.
			if(!DetailsUI.active)
				Game.Manager.FadeToObject(UpgradesUI, DetailsUI);
			
			Game.P1Index = iVal;
			Game.Manager.P1 = Character.Manager.GetCharacter(iVal);
			
			// Compares before assigning so the label is rewritten only when the text changes.
			string tempName = loc.Get(Game.Manager.P1.Name);
			if(tempName != Name.text)
				Name.text = tempName;
			
			Level.text = Game.Manager.P1.Level.ToString();
			Health.text = Game.Manager.P1.Health.ToString();
			Attack.text = Game.Manager.P1.Attack.ToString();
			Defense.text = Game.Manager.P1.Defense.ToString();
			Break.text = Game.Manager.P1.Throw.ToString();
			
			// The portrait sprite is named "<Name> Portrait", and the callout clip is loaded from
			// Audio/Callouts/<Name>. A missing clip makes the sound step do nothing.
			Portrait.spriteName = Game.Manager.P1.Name + " Portrait";
			
			//Report the selection
			System.Collections.Hashtable evt = new System.Collections.Hashtable();
            evt.Add("selected", Game.Manager.P1.Name);			
            Muneris.AppEvent.AppEvents.Report("Ultimatrix Purchase", evt);
			
			AudioClip snd = (AudioClip)Resources.Load("Audio/Callouts/" + Game.Manager.P1.Name);
				
			if(snd)
				Audio.PlaySound(snd, false);
			
			// A type other than these three leaves the previous type sprite in place.
			switch(Game.Manager.P1.Type){
				case CharacterType.Power:
					Type.spriteName = "PowerType";
					break;                          
				case CharacterType.Defense:
					Type.spriteName = "DefenseType";
					break;
				case CharacterType.Speed:
					Type.spriteName = "SpeedType";
					break;	
			}
		}
	}
	#endregion
	
	#region Function: OnAdsSelect()
	// -----------------------------------------------------------------
	// Name : OnAdsSelect()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 	
	void OnAdsSelect(int iVal) {
		Debug.Log("kim: start checking hezap video");
 
        // Nothing is granted unless an ad is available. The reward is given right after Show is
        // called, with Fetch called straight after it.
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Debug.Log("kim:  hezap video avaiable");
            Heyzap.HZIncentivizedAd.Show();
            Heyzap.HZIncentivizedAd.Fetch();
        	// iVal chooses the reward. A value of 0 or more adds one to that item's Quantity, -2
        	// gives 800 coins, and any other negative value gives 100 coins. For example, iVal =
        	// -1 raises Coins by 100 and saves it. For items, the popup's numCoin is set to the
        	// item index itself.
        	if (iVal >= 0){
				var item = (Item)FindObjectOfType(typeof(Item));
				item.Items[iVal].Quantity++;
				popUp.GetComponent<RewardsPopUp>().numCoin = iVal;
			}
			else if (iVal == -2){	
				print("got 800");
				Game.Coins += 800;
				SecurePrefs.SetInt("Coins", Game.Coins);
				popUp.GetComponent<RewardsPopUp>().numCoin = 800;
			}
			else{
				print("got 100");
				Game.Coins += 100;
				SecurePrefs.SetInt("Coins", Game.Coins);
				popUp.GetComponent<RewardsPopUp>().numCoin = 100;
			}
			// The popup appears 2 seconds later through showPopUp.
			StartCoroutine(showPopUp());
        }
        // Runs whether or not an ad was shown, and needs a randomRewards object in the scene.
        var rw = (randomRewards)FindObjectOfType(typeof(randomRewards));
        rw.changeReward();
	}
	#endregion
	
	#region Function: OnUpgrade()
	// -----------------------------------------------------------------
	// Name : OnUpgrade()
	// Desc : 
	// -----------------------------------------------------------------
	public GameObject popUp;
	public virtual 	
	IEnumerator showPopUp() {
		yield return new WaitForSeconds(2.0f);
		// Each call spawns a new popup copy. The prefab's numCoin was set before the wait began.
		Instantiate(popUp);
	}
	
	public virtual 
	void OnUpgrade () {		
		// Escape now returns to the stats view instead of leaving the screen.
		BackFunction = OnStats;
		Game.Manager.FadeToObject(DetailsUI, UpgradesUI);
	}
	#endregion
	
	#region Function: OnBack  ()
	// -----------------------------------------------------------------
	// Name : OnBack  ()
	// Desc : 
	// -----------------------------------------------------------------
		public virtual 
	void OnBack() {
		Game.Manager.LoadLevel(1);
	}	
	#endregion
	
	#region Function: OnStats  ()
	// -----------------------------------------------------------------
	// Name : OnStats  ()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnStats() {
		// Refreshes the labels and portrait from the current P1 before fading back. Unlike
		// OnCharacterSelect, it leaves the type sprite unchanged.
		string tempName = loc.Get(Game.Manager.P1.Name);
		if(tempName != Name.text)
			Name.text = tempName;
		Level.text = Game.Manager.P1.Level.ToString();
		Health.text = Game.Manager.P1.Health.ToString();
		Attack.text = Game.Manager.P1.Attack.ToString();
		Defense.text = Game.Manager.P1.Defense.ToString();
		Break.text = Game.Manager.P1.Throw.ToString();
		
		Portrait.spriteName = Game.Manager.P1.Name + " Portrait";
		
		Game.Manager.FadeToObject(UpgradesUI, DetailsUI);
		// Restores Escape to leaving the screen.
		BackFunction = OnBack;
	}	
	#endregion
#endregion
}

/*
 * Shows and confirms the arena for a battle: selecting an index sets Game.BattleArena, the
 * localized arena name and a portrait sprite named after the arena plus " Portrait", and replays
 * the fade and slide tweens. In multiplayer only player one changes the arena through
 * OnStageSelect or starts it through OnStageGo; RemoteSelect and RemoteGo apply a choice received
 * as a number string and start the level without that check. Start shows arena 0, which needs loc
 * from OnLocalize, run by OnEnable when a Localization instance exists.
 */
using System;

public class StageSelect : UnityEngine.MonoBehaviour
{
	public UISprite StagePortrait;
	public UILabel StageName;
	public TweenColor Fade;
	public TweenPosition SlideIn;
	Localization loc;
	public virtual void Start()
	{
		OnStageSelect(0);
	}
	public virtual void OnEnable()
	{
		
		if (Localization.instance != null)
		{
			OnLocalize(Localization.instance);
		}
	}
	/// <summary>
	/// A falsy locale keeps the previous loc. A font name equal to the key itself means no
	/// override; otherwise a differing font is loaded from Resources/Fonts and its UIFont applied.
	/// </summary>
	public virtual void OnLocalize(Localization locale)
	{
		if (locale)
		{ // Localize
			loc = locale;
		}
		
		string newFont = loc.Get("DlgFont");
		
		if (newFont != "DlgFont" && StageName.font.name != newFont)
		{ // Do the hokey thing here where we we instantiate the new font from a resource
			UnityEngine.GameObject fontAsset = (UnityEngine.GameObject) UnityEngine.Resources.Load("Fonts/" + newFont);
			StageName.font = (UIFont) fontAsset.GetComponent(typeof(UIFont));
		}

		
	}
	public virtual void Update()
	{
	}
	public virtual void OnStageSelect(int iVal)
	{
		
		// Resetting before Play makes both tweens start over on every selection.
		Fade.Reset();
		SlideIn.Reset();

		if(Game.Mode == GameModes.Multiplayer)
		{
			if(Game.PlayerSide == PlayerSides.P1)
			{
				Game.BattleArena = Arena.Manager.GetArena(iVal);
				
				string tempName = loc.Get(Game.BattleArena.Name);
				if(tempName != StageName.text) 
					StageName.text = tempName;
				
				StagePortrait.spriteName = Game.BattleArena.Name + " Portrait";
			}
		}
		
		else
		{	
			Game.BattleArena = Arena.Manager.GetArena(iVal);
			
			string tempName = loc.Get(Game.BattleArena.Name);
			if(tempName != StageName.text) 
					StageName.text = tempName;
			
			StagePortrait.spriteName = Game.BattleArena.Name + " Portrait";
		}
		
		Fade.Play(true);
		SlideIn.Play(true);
		
	}

	public virtual void RemoteSelect(string sVal)
	{
		Fade.Reset();
		SlideIn.Reset();

		Game.BattleArena = Arena.Manager.GetArena(int.Parse(sVal));
		
		string tempName = loc.Get(Game.BattleArena.Name);
			if(tempName != StageName.text) 
					StageName.text = tempName;
		
		StagePortrait.spriteName = Game.BattleArena.Name + " Portrait";


		Fade.Play(true);
		SlideIn.Play(true);
	}

	public virtual void OnStageGo()
	{
		System.Collections.Hashtable parameters = new System.Collections.Hashtable();
		parameters.Add("selected", Game.BattleArena.Name);
		Muneris.AppEvent.AppEvents.Report("Stage Select", parameters);
		
		if(Game.Mode == GameModes.Multiplayer)
		{
			if(Game.PlayerSide == PlayerSides.P1)
				Game.Manager.LoadLevel(Game.BattleArena.levelIndex);
		}
		
		else
		{
			Game.Manager.LoadLevel(Game.BattleArena.levelIndex);
		}

	}

	public virtual void RemoteGo()
	{
		UnityEngine.Object.Destroy(Character.Manager);
		Game.Manager.LoadLevel(Game.BattleArena.levelIndex);
	}
}

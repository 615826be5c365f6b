/*
 * Maps menu buttons to scene loads through the game manager. The arcade, multiplayer and story
 * choices also set the game mode. Back and Story load the same level index, but only Story changes
 * the mode.
 */
using UnityEngine;

using System;

[Serializable]
public class WorldMap : MonoBehaviour
{	
#region Dynamic Functions
	#region Function: OnRandom()
	// -----------------------------------------------------------------
	// Name : OnRandom()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnRandom() {
		Game.Manager.LoadLevel(4);
		// Mode is assigned after LoadLevel returns, so anything LoadLevel reads right away still
		// sees the previous mode.
		Game.Mode = GameModes.Arcade;
	}
	#endregion	
	
	#region Function: OnMulti()
	// -----------------------------------------------------------------
	// Name : OnMulti()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnMulti() {
		Game.Manager.LoadLevel(5);
		Game.Mode = GameModes.Multiplayer;
	}
	#endregion
	
	#region Function: OnBack()
	// -----------------------------------------------------------------
	// Name : OnBack()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnBack() {
		// Leaves Game.Mode unchanged, unlike OnStory, which loads the same index.
		Game.Manager.LoadLevel(9);
	}
	#endregion
	
	#region Function: OnShop()
	// -----------------------------------------------------------------
	// Name : OnShop()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnShop() {
		Game.Manager.LoadLevel(10);
	}
	#endregion
	
	
	#region Function: OnStory()
	// -----------------------------------------------------------------
	// Name : OnStory()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnStory() {
		Game.Manager.LoadLevel(9);
		// Set after the load call, like the other mode changes here.
		Game.Mode = GameModes.Story;
	}
	#endregion	
	
	#region Function: OnHome()
	// -----------------------------------------------------------------
	// Name : OnHome()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnHome() {
		Game.Manager.LoadLevel(13);
	}
	#endregion	
#endregion
}

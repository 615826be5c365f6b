/*
 * Holds the inspector's list of arenas, indexes them by name in a static dictionary, and saves
 * each arena's unlocked flag as an int array under the "Arenas" preference key. Start stores the
 * inspector flags on first run and then loads the saved array back. OnDisable writes the current
 * flags out again. The positional getters read straight from the arenas array.
 */
using UnityEngine;
using System;

[Serializable]
public class ArenaEntry
{
	public string Name;
	public int levelIndex;
	public bool Unlocked;
}

[Serializable]
public class Arena : MonoBehaviour
{
	[NonSerialized]
	public static Arena Manager;
	public ArenaEntry[] arenas;
	
	/// <summary>
	/// Static, so every Arena instance shares it and it survives scene loads. Start fills it keyed
	/// by Name, and a later entry with the same Name replaces an earlier one.
	/// </summary>
	[NonSerialized]
	public static System.Collections.Generic.Dictionary<string, ArenaEntry> Arenas 
		= new System.Collections.Generic.Dictionary<string, ArenaEntry>();

#region Standard Functions
	#region Function: Awake()
	// -----------------------------------------------------------------
    // Name : Awake()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void Awake () {
		// Keeps this object alive across scene loads, so the unlocked flags stay in memory until
		// OnDisable saves them.
		DontDestroyOnLoad(this);
	}
	#endregion
	
	#region Function: Start()
	// -----------------------------------------------------------------
    // Name : Start()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
    void Start() 
    {
		foreach(ArenaEntry a in arenas)
			Arenas[a.Name] = a;
		
		int[] UnlockedStates = null;	
		
		// On first run nothing is saved yet, so the inspector's Unlocked flags become the stored
		// defaults, with 1 for unlocked and 0 for locked.
		if(SecurePrefs.HasKey("Arenas") == false)
		{
			UnlockedStates = new int[arenas.Length];
			for(int i = 0; i < arenas.Length; i++)
				UnlockedStates[i] = (arenas[i].Unlocked) ? 1 : 0;		
			
			ArrayPrefs.SetIntArray("Arenas", UnlockedStates);
		}
		
		UnlockedStates = ArrayPrefs.GetIntArray("Arenas");
		// Bounded by both lengths, so a saved array of a different size is only partly applied.
		// With 5 arenas and 3 saved values, the first 3 flags are replaced and the last 2 keep
		// their inspector values.
		for(int j = 0; j < arenas.Length && j < UnlockedStates.Length; j++)
        	arenas[j].Unlocked = UnlockedStates[j] == 1;	
    }

	#endregion   
	
	#region Function: OnDisable()
	// -----------------------------------------------------------------
    // Name : OnDisable()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void OnDisable () {
		int[] UnlockedStates = new int[arenas.Length];
		for(int i = 0; i < arenas.Length; i++)
			UnlockedStates[i] = (arenas[i].Unlocked) ? 1 : 0;		
		
		ArrayPrefs.SetIntArray("Arenas", UnlockedStates);
	}

	#endregion 
#endregion

#region Dynamic Functions
	#region Function: GetName()
	// -----------------------------------------------------------------
	// Name : GetName()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	string GetName (int iVal) {
		// Throws IndexOutOfRangeException when iVal is outside 0 to arenas.Length-1. GetIndex and
		// GetArena behave the same way.
		return(arenas[iVal].Name);
	}
	public virtual 
	int GetIndex (int iVal) {
		return(arenas[iVal].levelIndex);
	}
	public virtual 
	ArenaEntry GetArena(int iVal) {
		return(arenas[iVal]);
	}
	#endregion 
#endregion  
	
	#region Function: Main()
	// -----------------------------------------------------------------
    // Name : Main()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void Main () {
		// Sets the shared Manager to the first loaded Arena found. Manager stays null until this
		// runs.
		Manager = (Arena)FindObjectOfType(typeof(Arena));
		if(Manager == null)		
			Debug.Log("Could not locate the Arena Manager.");		
	}
	#endregion 
}

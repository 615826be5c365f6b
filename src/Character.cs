/*
 * Holds each fighter's stat sheet and the kept manager of all the sheets. GenerateCharacter makes
 * a randomly leveled copy of a sheet, and GetCharacter writes a saved float array onto the
 * roster's sheet when one is stored under the fighter's name. Manager is set only by Main, which
 * looks the component up in the scene; Awake only keeps the object across level loads.
 */
using UnityEngine;
using System;

[Serializable]
public class CharacterSheet
{
	public string Name;
	public CharacterType Type;
	public bool Unlocked;
	public int Level;
	public int ArcadeLevel;
	
	public float Health;
	public float baseHealth;
	public float hpModifier;
	
	public float Attack;
	public float Defense;
	public float Throw;
	public float baseAttack;
	public float baseDefense;
	public float baseThrow;
	public float AttackExp;
	public float DefenseExp;
	public float ThrowExp;
	
	public int Foresight;
	public int ReviveHealth;

	#region Function: GenerateCharacter()
	// -----------------------------------------------------------------
	// Name : GenerateCharacter()
	// Desc : A new sheet of this character at a level between the two,
	//        with the stats that make that level (see Item.LevelCheck).
	// -----------------------------------------------------------------
	public virtual
	CharacterSheet GenerateCharacter (int minLevel, int maxLevel) {
		// MemberwiseClone makes a shallow copy, so the roster's own sheet stays unchanged.
		CharacterSheet sheet = (CharacterSheet)MemberwiseClone();
		// The upper bound is passed plus one because Range leaves it out, so maxLevel itself can
		// come out.
		sheet.Level = UnityEngine.Random.Range(minLevel, maxLevel + 1);
		
		// The stats sum to Level * 6 + 6, split in the base stats' proportions, with Throw taking
		// whatever the rounding leaves. For level 2 with bases 3, 2 and 2 the total is 18: Attack
		// is round(7.71) = 8, Defense round(5.14) = 5 and Throw 5. With baseHealth 100 and
		// hpModifier 20, Health is 100 + (40 - 20) = 120.
		float total = sheet.Level * 6 + 6;
		float baseTotal = baseAttack + baseDefense + baseThrow;
		sheet.Attack = Mathf.RoundToInt(total * baseAttack / baseTotal);
		sheet.Defense = Mathf.RoundToInt(total * baseDefense / baseTotal);
		sheet.Throw = total - sheet.Attack - sheet.Defense;
		sheet.Health = baseHealth + (sheet.Level * hpModifier - 20);
		return sheet;
	}
	#endregion
}

[Serializable]
public class Character : MonoBehaviour
{
	[NonSerialized]
	public static Character Manager;
	public CharacterSheet[] Characters;

#region Standard Functions
	#region Function: Awake()
	// -----------------------------------------------------------------
    // Name : Awake()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void Awake () {
		DontDestroyOnLoad(this);
	}
	#endregion
#endregion

#region Dynamic Functions
	#region Function: GetCharacter()
	// -----------------------------------------------------------------
	// Name : GetCharacter()
	// Desc : The character with the sheet that Item.LevelCheck saved.
	// -----------------------------------------------------------------
	public virtual
	CharacterSheet GetCharacter (int iVal) {
		// The saved values are written into the roster's own sheet, so later callers see them too.
		// Indexes 0 to 9 hold health, the three stats, their three experience values, level,
		// unlocked (1 for true) and arcade level.
		CharacterSheet sheet = Characters[iVal];
		if(SecurePrefs.HasKey(sheet.Name + "CharacterSheet")) {
			float[] CharSheet = ArrayPrefs.GetFloatArray(sheet.Name + "CharacterSheet");
			sheet.Health = CharSheet[0];
			sheet.Attack = CharSheet[1];
			sheet.Defense = CharSheet[2];
			sheet.Throw = CharSheet[3];
			sheet.AttackExp = CharSheet[4];
			sheet.DefenseExp = CharSheet[5];
			sheet.ThrowExp = CharSheet[6];
			sheet.Level = (int)CharSheet[7];
			sheet.Unlocked = CharSheet[8] == 1;
			sheet.ArcadeLevel = (int)CharSheet[9];
		}
		return sheet;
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
		// Manager stays null until this runs.
		Manager = (Character)FindObjectOfType(typeof(Character));
		if(Manager == null)
			Debug.Log("Could not locate the Character Manager.");
	}
	#endregion 
}

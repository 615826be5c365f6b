/// <summary>
/// Escape or OnBack loads level 1; the character methods fade between the survival and
/// character-select screens, and OnCharacterGo loads Game.BattleArena's level, which
/// SurvivalNodeController.OnEnter sets before broadcasting OnCharacterSelect.
/// </summary>
public class SurvivalController : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject CharacterSelectUI;
	public UnityEngine.GameObject SurvivalUI;
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
			OnBack();
	}
	public virtual void OnBack()
	{
		Game.Manager.LoadLevel(1);
	}
	public virtual void OnCharacterSelect()
	{
		Game.Manager.FadeToObject(SurvivalUI,CharacterSelectUI);
	}
	public virtual void OnCharacterBack()
	{
		Game.Manager.FadeToObject(CharacterSelectUI,SurvivalUI);
	}
	public virtual void OnCharacterGo()
	{
		Game.Manager.LoadLevel(Game.BattleArena.levelIndex);
	}
}

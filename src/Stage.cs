/// <summary>
/// LoadLevel opens level 3 only when es equals "Bellwood City"; Start does nothing.
/// </summary>
public class Stage : UnityEngine.MonoBehaviour
{
	public string es;
	public virtual void Start()
	{
		
	}
	public virtual void LoadLevel()
	{
		if (es == "Bellwood City")
			Game.Manager.LoadLevel(3);
	}
}

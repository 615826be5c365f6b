/*
 * Steps a scripted battle tutorial through Game.TutorialState, whose numeric value also picks the
 * one panel in Panels to show. Update does its setup only on the frame a new state is first seen,
 * tracked by PrevState: it shows that panel, sets which buttons and the screen tap accept input,
 * and for some states calls the battle controller's action and starts a scripted enemy coroutine.
 * Taps advance through OnNextPress and OnNext; states 8 and 17 instead advance when the battle
 * reaches EndTurn.
 */
using System;

public class TutorialController : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] Panels;
	
	public UnityEngine.BoxCollider ScreenTap;
	
	public UnityEngine.BoxCollider BtnAttack;
	
	public UnityEngine.BoxCollider BtnDefend;
	
	public UnityEngine.BoxCollider BtnThrow;
	
	public UnityEngine.BoxCollider BtnSpecial;
	
	public BattleController BattleControls;
	
	public UnityEngine.GameObject AttackHelp;
	
	public UnityEngine.GameObject DefenseHelp;
	
	public UnityEngine.GameObject BreakHelp;

	/// <summary>
	/// Highest state set up so far; starting at -1 makes state 0 count as new on the first Update.
	/// </summary>
	int PrevState;
	/// <summary>
	/// Seconds left before OnNextPress accepts another tap; OnNext sets it to 0.5 and Update counts
	/// it down to 0.
	/// </summary>
	float NextDelay;
	/// <summary>
	/// True from OnNext until the next Update, so a press in between cannot advance a second time.
	/// </summary>
	bool stateChanged;
	public TutorialController()
	{
		PrevState = -1;
	}
	
    public virtual void Start()
	{
		BattleControls.Initialize();
    }

	public virtual void Update()
	{
		NextDelay = UnityEngine.Mathf.Max(0, NextDelay - UnityEngine.Time.deltaTime);
		
		stateChanged = false;

		// In state 27 the whole update, setup included, waits while an initialized battle is
		// outside the Select state.
		if (Game.TutorialState == TutorialStates.Tutorial27 && BattleControls.isInitialized && BattleControls.BattleState != BattleStates.Select)
			return;
		
		// A state higher than any seen is set up once; otherwise only states 8 and 17 go on, and
		// only when the battle reaches EndTurn.
		if (PrevState < (int)Game.TutorialState)
			PrevState = (int)Game.TutorialState;
		else if (Game.TutorialState == TutorialStates.Tutorial8 || Game.TutorialState == TutorialStates.Tutorial17)

		{
			if(BattleControls.BattleState == BattleStates.EndTurn)
			{
				OnNext();
				// Example: state 8 at EndTurn becomes 9 and PrevState becomes 9, so the code below
				// sets up state 9 this frame and the next frame sees nothing new.
				PrevState = (int)Game.TutorialState;
			}
		}
		
		
		else return;
		
		// Panel i is active only when i equals the state number; a state past the end of Panels
		// shows none.
		for (int i = 0; i < Panels.Length; ++i)
		{
			Panels[i].SetActiveRecursively((int)Game.TutorialState == i);
		}
		
		

		switch (Game.TutorialState)
		{
			case TutorialStates.Tutorial0:
				{
					// Only the screen tap takes input; the three battle buttons are off.
					BtnAttack.enabled = BtnDefend.enabled = BtnThrow.enabled = false;
					ScreenTap.enabled = true;
					break;
				}
			// States 5, 6 and 7 each enable one button, trigger its action and start a scripted
			// enemy action: attack meets break, throw meets defend, defend meets attack.
			case TutorialStates.Tutorial5:
				{
					BtnAttack.enabled = true;
					BattleControls.OnAttack();
					BtnDefend.enabled = false;
					BtnThrow.enabled = false;
					ScreenTap.enabled = false;
					StartCoroutine(BattleControls.EnemyAction(ActionTypes.Break));
					break;
				}
			case TutorialStates.Tutorial6:
				{
					BtnAttack.enabled = false;
					BtnDefend.enabled = false;
					BtnThrow.enabled = true;
					BattleControls.OnThrow();
					ScreenTap.enabled = false;
					StartCoroutine(BattleControls.EnemyAction(ActionTypes.Defend));
					break;
				}
			case TutorialStates.Tutorial7:
				{
					BtnAttack.enabled = false;
					BtnDefend.enabled = true;
					BattleControls.OnDefend();
					BtnThrow.enabled = false;
					ScreenTap.enabled = false;
					StartCoroutine(BattleControls.EnemyAction(ActionTypes.Attack));
					break;
					
				}
			case TutorialStates.Tutorial9:
				{
					BtnAttack.enabled = false;
					BtnDefend.enabled = false;
					BtnThrow.enabled = false;
					ScreenTap.enabled = true;
					break;
				}
			case TutorialStates.Tutorial14:
				{
					BtnAttack.enabled = false;
					BtnDefend.enabled = true;
					BattleControls.OnDefend();
					BtnThrow.enabled = false;
					ScreenTap.enabled = false;
					StartCoroutine(BattleControls.EnemyAction(ActionTypes.Attack));
					break;
				}
			case TutorialStates.Tutorial15:
				{
					BtnAttack.enabled = false;
					BtnDefend.enabled = true;
					BattleControls.OnDefend();
					BtnThrow.enabled = false;
					ScreenTap.enabled = false;
					StartCoroutine(BattleControls.EnemyAction(ActionTypes.Attack));
					break;
				}
		
			case TutorialStates.Tutorial16:
			{
				BtnAttack.enabled = false;
				BtnDefend.enabled = false;
				BtnThrow.enabled = true;
				BattleControls.OnThrow();
				ScreenTap.enabled = false;
				StartCoroutine(BattleControls.EnemyAction(ActionTypes.Defend));
				break;
			}
			case TutorialStates.Tutorial18:
				{
					BtnAttack.enabled = false;
					BtnDefend.enabled = false;
					BtnThrow.enabled = false;
					ScreenTap.enabled = false;
					StartCoroutine(BattleControls.EnemyAction((ActionTypes)UnityEngine.Random.Range(1, 1)));
					break;
				}
			case TutorialStates.Tutorial19:
				{
					BtnAttack.enabled = false;
					BtnDefend.enabled = false;
					BtnThrow.enabled = false;
					ScreenTap.enabled = false;
					Panels[18].SetActiveRecursively(false);
					Game.DialogueState = DialogueStates.Mission1End;
					break;
				}
				
			case TutorialStates.Tutorial20:
			{
				ScreenTap.enabled = true;
				BtnAttack.enabled = false;
				BtnDefend.enabled = false;
				BtnThrow.enabled = false;
				// States 20, 24 and 27 each show exactly one of the three help objects.
				AttackHelp.SetActiveRecursively(true);
				DefenseHelp.SetActiveRecursively(false);
				BreakHelp.SetActiveRecursively(false);
				break;
			}
			
			case TutorialStates.Tutorial21:
			{
				ScreenTap.enabled = true;
				BtnAttack.enabled = false;
				BtnDefend.enabled = false;
				BtnThrow.enabled = false;
				break;
			}
			
			case TutorialStates.Tutorial22:
			{
				ScreenTap.enabled = false;
				BtnAttack.enabled = true;
				BtnDefend.enabled = false;
				BtnThrow.enabled = false;
					
				break;
			}
			
			case TutorialStates.Tutorial23:
			{
				ScreenTap.enabled = false;
				BtnAttack.enabled = true;
				BtnDefend.enabled = true;
				BtnThrow.enabled = true;
				break;	
			}	
			case TutorialStates.Tutorial24:
			{
				ScreenTap.enabled = true;
				BtnAttack.enabled = false;
				BtnDefend.enabled = false;
				BtnThrow.enabled = false;
				AttackHelp.SetActiveRecursively(false);
				DefenseHelp.SetActiveRecursively(true);
				BreakHelp.SetActiveRecursively(false);
				break;
			}
			case TutorialStates.Tutorial25:
			{
				ScreenTap.enabled = false;
				BtnAttack.enabled = false;
				BtnDefend.enabled = true;
				BtnThrow.enabled = false;
				break;	
			}
			case TutorialStates.Tutorial26:
			{
				ScreenTap.enabled = false;
				BtnAttack.enabled = true;
				BtnDefend.enabled = true;
				BtnThrow.enabled = true;
				break;	
			}
			case TutorialStates.Tutorial27:
			{
				ScreenTap.enabled = false;
				BtnAttack.enabled = false;
				BtnDefend.enabled = false;
				BtnThrow.enabled = true;
				AttackHelp.SetActiveRecursively(false);
				DefenseHelp.SetActiveRecursively(false);
				BreakHelp.SetActiveRecursively(true);
				break;
			}
			case TutorialStates.Tutorial28:
			{
				ScreenTap.enabled = false;
				BtnAttack.enabled = true;
				BtnDefend.enabled = true;
				BtnThrow.enabled = true;
				break;
			}
		}
	}
	
	
	public virtual void OnNextPress()
	{
		UnityEngine.Debug.Log("ON NEXT");
			// A press is ignored until NextDelay has run out, and also when OnNext already ran
			// since the last Update.
			if(NextDelay <= 0)
			{
				if(stateChanged)
					return;
				OnNext();
			}
	}

    public virtual void OnNext()
	{
		// OnNext leaves states 23 and 26 unchanged.
		if (Game.TutorialState == TutorialStates.Tutorial23 || Game.TutorialState == TutorialStates.Tutorial26)
			return;
        // Moves to the next numeric state; Update sets it up on its next run.
        Game.TutorialState = (TutorialStates)((int)Game.TutorialState + 1);
		stateChanged = true;
		NextDelay = .5f;
		UnityEngine.Debug.Log("NEW STATE: " + Game.TutorialState);
	}
}

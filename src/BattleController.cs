using UnityEngine;
using System.Collections;

using System;

[Serializable]
public class BattleController : MonoBehaviour
{
	#region Attributes
	public float ExchangeTime = 1.0f;
	
	[NonSerialized]
	public bool isInitialized;
	
	private int Exchange;
	
	public BattleStates BattleState { get { return Game.BattleState; } }
	#endregion

#region Standard Functions
	#region Function: Initialize()
	// -----------------------------------------------------------------
	// Name : Initialize()
	// Desc : Readies the fight once the characters are loaded.
	// -----------------------------------------------------------------
	public virtual
	void Initialize () {
		Game.Manager.P1Health = Game.Manager.P1.Health;
		Game.Manager.P2Health = Game.Manager.P2.Health;
		Game.P1Action = new ActionTypes[3];
		Game.P2Action = new ActionTypes[3];
		Exchange = 0;
		Game.BattleState = BattleStates.Select;
		Cam.Manager.Initialize();
		isInitialized = true;
	}
	#endregion
#endregion

#region Dynamic Functions
	#region Function: OnAttack(), OnDefend(), OnThrow()
	// -----------------------------------------------------------------
	// Name : OnAttack(), OnDefend(), OnThrow()
	// Desc : The player's action for the current exchange.
	// -----------------------------------------------------------------
	public virtual
	void OnAttack () { Pick(ActionTypes.Attack); }
	
	public virtual
	void OnDefend () { Pick(ActionTypes.Defend); }
	
	public virtual
	void OnThrow () { Pick(ActionTypes.Break); }
	
	// A pick that nothing answers is answered by the enemy after one
	// ExchangeTime (an ended turn stays ended until then); no pick goes
	// past the turn's third exchange.
	void Pick (ActionTypes action) {
		if(Exchange > 2) return;
		Game.P1Action[Exchange] = action;
		StartCoroutine(Answer(Exchange));
	}
	
	IEnumerator Answer (int exchange) {
		yield return new WaitForSeconds(ExchangeTime);
		if(Exchange == exchange)
			StartCoroutine(EnemyAction((ActionTypes)UnityEngine.Random.Range(1, 4)));
	}
	#endregion
	
	#region Function: EnemyAction()
	// -----------------------------------------------------------------
	// Name : EnemyAction()
	// Desc : The enemy's action: the exchange resolves, and after the
	//        third one the turn ends until the next exchange begins
	//        another. The tutorial's free turns (steps 23 and 26) end
	//        with their turn.
	// -----------------------------------------------------------------
	public virtual
	IEnumerator EnemyAction (ActionTypes action) {
		if(Exchange > 2) yield break;
		Game.BattleState = BattleStates.Select;
		int exchange = Exchange++;
		Game.P2Action[exchange] = action;
		Resolve(exchange);
		
		yield return new WaitForSeconds(ExchangeTime);
		if(exchange == 2) {
			Game.BattleState = BattleStates.EndTurn;
			Cam.Manager.OpenMain();
			Game.P1Action = new ActionTypes[3];
			Game.P2Action = new ActionTypes[3];
			Exchange = 0;
			
			if(Game.TutorialState == TutorialStates.Tutorial23 || Game.TutorialState == TutorialStates.Tutorial26) {
				Game.TutorialState++;
				Game.BattleState = BattleStates.Select;
			}
		}
	}
	#endregion
	
	#region Function: Beats()
	// -----------------------------------------------------------------
	// Name : Beats()
	// Desc : Attack beats Break, Break beats Defend, Defend beats Attack;
	//        any action beats none.
	// -----------------------------------------------------------------
	public static
	bool Beats (ActionTypes action, ActionTypes other) {
		return (action != ActionTypes.None && other == ActionTypes.None)
			|| (action == ActionTypes.Attack && other == ActionTypes.Break)
			|| (action == ActionTypes.Break && other == ActionTypes.Defend)
			|| (action == ActionTypes.Defend && other == ActionTypes.Attack);
	}
	#endregion
	
	#region Function: Resolve()
	// -----------------------------------------------------------------
	// Name : Resolve()
	// Desc : The loser loses health by the winner's stat for the action,
	//        and the camera shows the winner.
	// -----------------------------------------------------------------
	void Resolve (int exchange) {
		ActionTypes p1 = Game.P1Action[exchange];
		ActionTypes p2 = Game.P2Action[exchange];
		
		if(Beats(p1, p2)) {
			Game.Manager.P2Health = Mathf.Max(0, Game.Manager.P2Health - Power(Game.Manager.P1, p1));
			Cam.Manager.OnCamera(CameraFor(p1, exchange), 1);
		} else if(Beats(p2, p1)) {
			Game.Manager.P1Health = Mathf.Max(0, Game.Manager.P1Health - Power(Game.Manager.P2, p2));
			Cam.Manager.OnCamera(CameraFor(p2, exchange), 2);
		}
	}
	
	static float Power (CharacterSheet sheet, ActionTypes action) {
		if(action == ActionTypes.Attack) return sheet.Attack;
		if(action == ActionTypes.Defend) return sheet.Defense;
		return sheet.Throw;
	}
	
	// The attack cameras 1 to 3 follow the exchange; 4 is the break camera.
	static int CameraFor (ActionTypes action, int exchange) {
		return action == ActionTypes.Break ? 4 : exchange + 1;
	}
	#endregion
#endregion
}

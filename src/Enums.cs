/// <summary>
/// Names the game's states, modes, actions and stats; some are used by their numbers, so their
/// declaration order matters.
/// </summary>
public enum FadeDirection { FadeIn, FadeOut }

public enum States { Title, Loading }

public enum TitleStates { Main }

public enum PlayStates { WorldMap }

public enum DialogueStates { Mission1Start, Mission1End }

public enum MapStates { WorldMap }

/// <summary>
/// BattleController moves on from Tutorial23 and Tutorial26 with ++, which relies on these values
/// staying in order.
/// </summary>
public enum TutorialStates {
	Tutorial0, Tutorial1, Tutorial2, Tutorial3, Tutorial4, Tutorial5, Tutorial6, Tutorial7, Tutorial8, Tutorial9,
	Tutorial10, Tutorial11, Tutorial12, Tutorial13, Tutorial14, Tutorial15, Tutorial16, Tutorial17, Tutorial18, Tutorial19,
	Tutorial20, Tutorial21, Tutorial22, Tutorial23, Tutorial24, Tutorial25, Tutorial26, Tutorial27, Tutorial28
}

public enum GameModes { Arcade, Survival, Multiplayer, Story }

public enum BattleStates { Select, EndTurn }

public enum PlayerSides { P1, P2 }

/// <summary>
/// None is 0; BattleController's random enemy action casts a number from 1 to 3, which gives
/// Attack, Defend or Break.
/// </summary>
public enum ActionTypes { None, Attack, Defend, Break }

public enum ActionStates {}

public enum Stats { Health, Special, Foresight, ReviveHealth, Attack, Defense, Throw }

public enum CharacterType { Power, Defense, Speed }

public enum NodeType { Enemy }

public enum NodeEndActions {}

public enum SurvivalNodeEndActions { UnlockNode, UnlockReward }

public enum SurvivalNodeTypes { Enemy, Reward }

public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease }

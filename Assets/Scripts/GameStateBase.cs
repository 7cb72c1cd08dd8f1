/*
 * Base for game states: GameStateManager hands each state itself and the Game, toggles enabled,
 * and calls OnEnter and OnExit.
 */
using UnityEngine;

public class GameStateBase : LevelResetComponent
{
	protected GameStateManager mGameStateManager;
	protected Game mGame;
	
	public void SetGameStateManager(GameStateManager inGameStateManager)
	{
		mGameStateManager = inGameStateManager;
	}
	
	public void SetGame(Game inGame)
	{
		mGame = inGame;
	}
	
	public virtual void Update() {}
	public virtual void OnEnter() {}
	public virtual void OnExit() {}
}

/*
 * Start disables every listed state and gives it this manager and the game; the first Update then
 * enters initialGameState, and after that SetState switches states on request.
 */
using UnityEngine;

public class GameStateManager : LevelResetComponent 
{
	public GameStateBase[] gameStates;
	public GameStateBase initialGameState;
	public Game game;
	GameStateBase mCurrentState;
	
	public override void ResetState()
	{
	}
	
	void Start()
	{
		foreach(GameStateBase state in gameStates)
		{
			state.enabled = false;
			state.SetGameStateManager(this);
			state.SetGame(game);			
		}
	}
	
	enum eInternalState
	{
		Setup,
		Running
	}
	
	eInternalState meInternalState;
	
	void Update()
	{
		switch (meInternalState)
		{
			case eInternalState.Setup:
			{
				meInternalState = eInternalState.Running;
				SetState(initialGameState);
			}
			break;
			case eInternalState.Running:
			{
			}
			break;
		}
	}
	
	/// <summary>
	/// Runs the old state's OnExit and disables it before enabling and entering the new one; a null
	/// argument throws on the enabled access.
	/// </summary>
	public void SetState(GameStateBase inNewState)
	{
		if (mCurrentState != null)
		{
			mCurrentState.OnExit();
			mCurrentState.enabled = false;
		}
		
		mCurrentState = inNewState;
		mCurrentState.enabled = true;
		mCurrentState.OnEnter();
	}
	
	public string GetCurrentStateName()
	{
		return mCurrentState.gameObject.name;
	}
}

/*
 * Switches the game state manager to the in-game state when this screen exits.
 */
using UnityEngine;

public class RetryIntroScreen : GUIScreen 
{ 
    public GameStateManager gameStateManager;
    public InGameState      inGameState;
    
    public override void OnExit()
    {
        gameStateManager.SetState(inGameState);
    }
}

/*
 * Starts the main music on entry. After five seconds on screen, the first touch or left click
 * moves to the inherited autoNextScreen, and leaving the screen switches the game state manager to
 * the in-game state.
 */
using UnityEngine;

public class DragTutorialScreen : GUIScreen
{
    public GameStateManager gameStateManager;
    public InGameState inGameState;
    public AudioSource mainMusic;

    public override void OnEnter()
    {
		// Start main game music
		GameAudio.PlayMusic(mainMusic.clip);
    }

    protected override void Update()
    {
        if (mIsActive && !mIsCurrentlyTransitioning)
        {
            mAutoNextScreenTimer += Time.smoothDeltaTime;
            if(mAutoNextScreenTimer > 5.0f)
            {
                if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) ||
                    Input.GetMouseButtonDown(0))
                {
                    SetNextScreen(GUIScreenManager.GetGUIScreen(autoNextScreen), false);
                }
            }
        }
    }

    public override void OnExit()
    {
        gameStateManager.SetState(inGameState);
    }
}

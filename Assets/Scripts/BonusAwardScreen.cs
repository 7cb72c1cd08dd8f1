/*
 * Handles the Continue and Menu buttons of a result screen. It picks where play goes next from
 * three inputs: the ResultGameState passed in through SetResultsGameState, the current level index
 * and PlayerData.levelCount. Every button press reads that state, so SetResultsGameState must be
 * called before any press.
 */
using UnityEngine;

public class BonusAwardScreen : GUIScreen
{
    public HUD hud;

    ResultGameState mResultGameState;

    protected override void Update()
    {
        base.Update();
    }

    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }

    public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
    {
        if (inObjectName.Contains("ContinueButton"))
        {
            if (mResultGameState.WasNewZoneUnlocked())
            {
                PlayerData.instance.SetReturnScreen("ZoneScreen");
                hud.ActivateLoadingToLevel(1, false);
            }
            else
            {
                // Level indices start at 0, so with levelCount 10 index 8 advances to 9, while
                // index 9 falls through to the zone screen.
                if (PlayerData.instance.GetCurrentLevel() + 1 < PlayerData.levelCount)
                {
                    PlayerData.instance.SetCurrentLevel(PlayerData.instance.GetCurrentLevel() + 1);
                    Game.instance.PlayNextLevel();
                }
                else
                {
                    PlayerData.instance.SetReturnScreen("ZoneScreen");
                    hud.ActivateLoadingToLevel(1, false);
                }
            }
        }
        else if (inObjectName.Contains("MenuButton"))
        {
            // Menu returns to the zone screen after a zone unlock and to the level screen
            // otherwise; both paths then load the same way.
            if (mResultGameState.WasNewZoneUnlocked())
                PlayerData.instance.SetReturnScreen("ZoneScreen");
            else
                PlayerData.instance.SetReturnScreen("LevelScreen");

            hud.ActivateLoadingToLevel(1, false);
        }
    }

    public void SetResultsGameState(ResultGameState inResultsGameState)
    {
        mResultGameState = inResultsGameState;
    }
}

/*
 * Pause screen that freezes game time on entry. It handles leaving for the level menu or skipping
 * ahead, with the same skip rules as the in-game HUD's skip button.
 */
using UnityEngine;

public class PauseMenu : GUIScreen
{
	public HUD hud;
	
	public SkipLevelScreen skipLevelScreen;
	
	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		if(inObjectName.Contains("MenuButton"))
		{
			// Each exit path sets Time.timeScale back to 1 so the next screen or scene does not
			// start frozen.
			PlayerData.instance.SetReturnScreen("LevelScreen");
			mScreenManager.ActivateLoadingToLevel(1);
			Time.timeScale = 1;
		}
		else if(inObjectName.Contains("SkipButton"))
		{
			int zoneNum = PlayerData.instance.GetCurrentZone();
			int levelNum = PlayerData.instance.GetCurrentLevel() + 1;
			
			if(levelNum < PlayerData.levelCount)
			{
				bool isLevelLocked = !PlayerData.instance.IsLevelUnlocked(zoneNum, levelNum);
				
				if(isLevelLocked)
				{
					SetNextScreen(skipLevelScreen);
				}
				else
				{
					Game.instance.bubbleCount = 0;
					PlayerData.instance.SetCurrentLevel(levelNum);
					Game.instance.PlayNextLevel();
					Time.timeScale = 1;
				}
			}
			else
			{
				PlayerData.instance.SetReturnScreen("ZoneScreen");
				hud.ActivateLoadingToLevel(1);
				Time.timeScale = 1;
			}
		}
	}
	
	public override void OnEnter()
	{
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Leaves Time.timeScale at 0. The in-game HUD's Update sets it back to 1 once that screen is
	/// active and not transitioning.
	/// </summary>
	public override void OnExit()
	{		
	}
}

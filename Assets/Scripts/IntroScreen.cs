/*
 * Shows the level intro card with the level number and the current zone's background, then moves
 * to the next screen after a timeout or a tap. Leaving the screen switches the game state manager
 * into the in-game state, so play begins only once the intro exits.
 */
using UnityEngine;


public class IntroScreen : GUIScreen
{
	public GameStateManager gameStateManager;
	public InGameState inGameState;
		
	public LocalisedTextComponent levelLabelText;
	
	public GameObject[] zoneBackgrounds;
	
	public AudioSource mainMusic;
	
	protected override void Update()
	{
		if(mIsActive && !mIsCurrentlyTransitioning)
		{
			bool isEnterFromFree = (mScreenManager.GetPreviousScreenName() != "FishUpdateScreen");
			isEnterFromFree = true;

			mAutoNextScreenTimer += Time.smoothDeltaTime;

			float timer = isEnterFromFree ? 3.0f : 0.1f;
			
			// With the flag set true, input and the timeout are ignored for the first 0.25 s.
			// After that the screen advances after 3 s or on the first touch or left mouse press.
			if((isEnterFromFree && mAutoNextScreenTimer > 0.25f) || !isEnterFromFree)
			{
				if(mAutoNextScreenTimer > timer 
				   || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) 
				   || Input.GetMouseButtonDown(0))
				{
					SetNextScreen(GUIScreenManager.GetGUIScreen(autoNextScreen));
				}
			}
		}
	}

	public override void OnEnter()
	{	
		int zoneNum = PlayerData.instance.GetCurrentZone();
		int levelNum = PlayerData.instance.GetCurrentLevel();
		int levelNumber = PlayerData.instance.GetLevelNumber(zoneNum, levelNum);
		
		levelLabelText.SetString(levelNumber.ToString());
		
		bool isEnterFromFree = (mScreenManager.GetPreviousScreenName() != "FishUpdateScreen");
		isEnterFromFree = true;
		
		levelLabelText.gameObject.active = isEnterFromFree;

		if(!isEnterFromFree)
		{
			for(int i=0; i<zoneBackgrounds.Length; ++i)
			{
				zoneBackgrounds[i].active = false;
			}
		}
		else
		{
			for(int i=0; i<zoneBackgrounds.Length; ++i)
			{
				// Only the background whose index equals the current zone is active; a zone number
				// outside the array shows none.
				zoneBackgrounds[i].active = PlayerData.instance.GetCurrentZone() == i;
			}
		}
		
		// Runs the intro at normal speed regardless of the time scale the previous screen left.
		Time.timeScale = 1;
	}
	
	public override void OnExit()
	{
		gameStateManager.SetState(inGameState);
	}	
}

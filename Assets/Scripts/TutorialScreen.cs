/*
 * Once the screen has been active for over 2 seconds without transitioning, a new touch or mouse
 * click moves to autoNextScreen.
 */
using UnityEngine;

public class TutorialScreen : GUIScreen 
{
	protected override void Update()
	{
		if (mIsActive && !mIsCurrentlyTransitioning)
		{
			mAutoNextScreenTimer += Time.smoothDeltaTime;
			if (mAutoNextScreenTimer > 2.0f)
			{
				if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
				{
					SetNextScreen(GUIScreenManager.GetGUIScreen(autoNextScreen), false);
				}
			}
		}
	}
} 

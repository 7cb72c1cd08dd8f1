/*
 * Main menu that marks the current profile in use, shows the total fish count and routes button
 * presses by substrings of the button name.
 */
using UnityEngine;

public class MainMenuScreen : GUIScreen
{
	public GUIScreen titleScreen;
	public GameObject gameCenterButton;
	public TextMesh totalFishCountText;

	public override void OnEnter()
	{
		PlayerData.instance.MarkCurrentProfileInUse();
		base.OnEnter();
		
		totalFishCountText.text = PlayerData.instance.GetTotalFishCount().ToString();
		
		// The game center button is kept only in the editor and on iPhone builds.
		if(!Application.isEditor && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			gameCenterButton.SetActive(false);	
		}

	}
	
	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		if(inObjectName.Contains("FacebookButton"))
		{
			SocialManager.Instance.Facebook();
		}
		else if(inObjectName.Contains("TwitterButton"))
		{
			SocialManager.Instance.Twitter();
		}
		else if(inObjectName.Contains("PlayButton"))
		{
			// A profile with no fish yet skips zone selection and starts the first level of the
			// first zone directly.
			if(PlayerData.instance.GetTotalFishCount() == 0)
			{			
				PlayerData.instance.SetCurrentZone(0);
				PlayerData.instance.SetCurrentLevel(0);
				mScreenManager.ActivateLoadingToLevel(2, false);		
			}
			else
			{
				mScreenManager.SetCurrentScreenByName("ZoneScreen", true, false);
			}
		}
		else if(inObjectName.Contains("GameCenterButton"))
		{
			GameCenter.OpenGameCenter();
		}      
		
		base.OnButtonPressed(inGameObject, inObjectName);
	}	
	
}

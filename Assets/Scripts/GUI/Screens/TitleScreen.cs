/*
 * Profile selection screen with three profile slots. On entry and after a profile is deleted it
 * refreshes each slot: the delete button shows only for profiles in use, and the label switches
 * between an unused-slot option and one showing the profile's current zone numbered from 1. Delete
 * buttons open a confirmation dialog whose ID is the profile index, and accepting it resets and
 * saves that profile.
 */
using UnityEngine;

public class TitleScreen : GUIScreen
{
	public GUIButton[] profileButton;
	public GUIButton[] deleteProfileButton;
	public LocalisedOptionTextComponent[] profileButtonText;
	
	public LocalisedTextComponent deleteProfileDialogTitle;
	public LocalisedTextComponent deleteProfileDialogMessage;
	
	public override void OnEnter()
	{
		UpdateButtonData();
		base.OnEnter();
	}
	
	private void UpdateButtonData()
	{
		ShowDeleteButton(0);
		ShowDeleteButton(1);
		ShowDeleteButton(2);
		
		for(int i = 0; i < PlayerData.profileCount; i++)
		{
			if(PlayerData.instance.IsProfileInUse(i) == false)
			{
				// Option 1 is the label for an unused slot and option 2 the label with the zone
				// number, where zone 0 displays as 1.
				profileButtonText[i].activeOption = 1;
			}
			else
			{
				profileButtonText[i].activeOption = 2;
				profileButtonText[i].SetInt(PlayerData.instance.GetCurrentZone(i) + 1);
			}
		}
	}
	
	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		if(inObjectName == "DeleteProfileA")	
		{
			// The dialog ID carries the profile index, 0 to 2, through to
			// OnDialogAcceptButtonPressed.
			mScreenManager.ActivateDialogBox(0, deleteProfileDialogTitle, deleteProfileDialogMessage, true);			
		}
		else if(inObjectName == "DeleteProfileB")		
		{
			mScreenManager.ActivateDialogBox(1, deleteProfileDialogTitle, deleteProfileDialogMessage, true);
		}
		else if(inObjectName == "DeleteProfileC")	
		{
			mScreenManager.ActivateDialogBox(2, deleteProfileDialogTitle, deleteProfileDialogMessage, true);
		}
		else if(inObjectName == "ProfileA")	
		{		
			PlayerData.instance.SetActiveProfile(0);	
		}
		else if(inObjectName == "ProfileB")	
		{
			PlayerData.instance.SetActiveProfile(1);	
		}
		else if(inObjectName == "ProfileC")	
		{
			PlayerData.instance.SetActiveProfile(2);	
		}
		else if(inObjectName.Contains("FacebookButton"))
		{
			UnityEngine.Application.OpenURL("http://www.facebook.com/examplegamepage");
		}
		else if(inObjectName.Contains("TwitterButton"))
		{
			UnityEngine.Application.OpenURL("http://www.twitter.com/examplegamepage");
		}
		
		base.OnButtonPressed(inGameObject, inObjectName);
	}
	
	private void ShowDeleteButton(int inProfileID)
	{
		deleteProfileButton[inProfileID].gameObject.SetActiveRecursively(PlayerData.instance.IsProfileInUse(inProfileID));
	}
	
	public override void OnDialogAcceptButtonPressed(int inDialogID)
	{
		PlayerData.instance.ResetProfile(inDialogID);
		PlayerData.instance.Save();
		
		UpdateButtonData();
	}
}

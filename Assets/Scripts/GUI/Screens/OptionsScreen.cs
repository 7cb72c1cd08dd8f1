/*
 * Options screen that loads the saved music and effects volumes into two sliders on entry, writes
 * a slider's value back to player data only while that slider is being changed, and saves on exit.
 */
using UnityEngine;

public class OptionsScreen : GUIScreen
{
	public GUISlider musicVolumeSlider;
	public GUISlider effectsVolumeSlider;
	
	public LocalisedTextComponent deleteProfileDialogTitle;
	public LocalisedTextComponent deleteProfileDialogMessage;
	
	public override void OnEnter()
	{
		musicVolumeSlider.SetValue(PlayerData.instance.GetMusicVolume());
		effectsVolumeSlider.SetValue(PlayerData.instance.GetEffectsVolume());
	}
	
	public override void OnExit()
	{
		PlayerData.instance.Save();
	}
	
	protected override void Update()
	{	
		if(mIsActive)
		{
			if(musicVolumeSlider.IsUpdatingValue())
			{
				PlayerData.instance.SetMusicVolume(musicVolumeSlider.GetValue());
			}
			
			if(effectsVolumeSlider.IsUpdatingValue())
			{
				PlayerData.instance.SetEffectsVolume(effectsVolumeSlider.GetValue());
			}
		}
	
	}

	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		if(inObjectName == "ResetGameButton")	
		{
			mScreenManager.ActivateDialogBox(0, deleteProfileDialogTitle, deleteProfileDialogMessage, true);			
		}
		else if(inObjectName == "RestoreButton") // Restore purchases button
		{
            ShopManager.Instance.RestorePurchases();
		}
	}
	
	public override void OnDialogAcceptButtonPressed(int inDialogID)
	{
		// Whatever dialog ID is accepted, player data is reset and saved immediately.
		PlayerData.instance.Reset();
        PlayerData.instance.Save();
    }
}

/*
 * Language picker that stores the chosen language in PlayerData. It then goes to the main menu on
 * first play, or back to the options screen otherwise.
 */
using UnityEngine;

public class LanguageSelectScreen : GUIScreen
{
	public GameObject mainMenuScreen;
	public GameObject optionsScreen;

	public override void OnButtonPressed( GameObject inGameObject, string inObjectName )
	{
		// Any unrecognised button name falls through to English.
		LocalisedTextComponent.eLanguage language = LocalisedTextComponent.eLanguage.English;

		if ( inObjectName == "EnglishButton" )
		{
			language = LocalisedTextComponent.eLanguage.English;
		}
		else if ( inObjectName == "FrenchButton" )
		{
			language = LocalisedTextComponent.eLanguage.French;
		}
		else if ( inObjectName == "ItalianButton" )
		{
			language = LocalisedTextComponent.eLanguage.Italian;
		}
		else if ( inObjectName == "GermanButton" )
		{
			language = LocalisedTextComponent.eLanguage.German;
		}
		else if ( inObjectName == "SpanishButton" )
		{
			language = LocalisedTextComponent.eLanguage.Spanish;
		}
		else if ( inObjectName == "PortugueseButton" )
		{
			language = LocalisedTextComponent.eLanguage.Portuguese;
		}

		PlayerData.instance.SetLanguage( language );

		if ( PlayerData.instance.IsFirstPlay() )
		{
			SetNextScreen( GUIScreenManager.GetGUIScreen( mainMenuScreen ), false );
		}
		else
		{
			// Options is reached with the back animation, while the first-play path above slides
			// forward.
			SetNextScreen( GUIScreenManager.GetGUIScreen( optionsScreen ), true );
		}
	}
}

/*
 * Yes/No dialog screen that GUIScreenManager.ActivateDialogBox sets up through the setters below
 * before showing it. A press tells the listener which dialog ID was answered, then the dialog may
 * slide back to the screen that opened it.
 */
using UnityEngine;

public class DialogBox : GUIScreen
{
	public TextMesh titleText;
	public TextMesh messageText;
	private GUIScreen mActiveScreen;
	private int mDialogID;
	private IDialogBoxListener mListener;
	private bool mReturnToOwnerScreen = true;

	public override void OnButtonPressed( GameObject inGameObject, string inObjectName )
	{
		if ( inObjectName == "YesButton" )
		{
			mListener.OnDialogAcceptButtonPressed( mDialogID );
		}
		else if ( inObjectName == "NoButton" )
		{
			mListener.OnDialogCancelButtonPressed( mDialogID );
		}

		// This runs for any pressed object, not only Yes or No, and it uses the back animation.
		if ( mReturnToOwnerScreen )
		{
			SetNextScreen( mActiveScreen, true );
		} 
	}

	public void SetTitle( string inTitle )
	{
		titleText.text = inTitle;
	}

	public void SetMessage( string inMessage )
	{
		messageText.text = inMessage;
	}

	public void SetActiveScreen( GUIScreen inScreen )
	{
		mActiveScreen = inScreen;
	}

	public void SetDialogID( int inDialogID )
	{
		mDialogID = inDialogID;
	}

	public void SetReturnToOwnerScreen( bool inReturn )
	{
		mReturnToOwnerScreen = inReturn;
	}

	public void SetListener( IDialogBoxListener inListener )
	{
		mListener = inListener;
	}
}

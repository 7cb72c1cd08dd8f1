/*
 * Owns every GUIScreen in the scene and moves between them with a tweened slide. SetCurrentScreen
 * swaps the current and previous screen objects, calls OnExit and OnEnter, and starts mTween.
 * Update then slides both screens each frame, and ActivateNewScreen finishes by snapping the new
 * screen into place and disabling the old one. Update also sets tilt-based gravity and handles
 * Escape as back navigation. Shop purchase results are routed to the current screen.
 */
using UnityEngine;

public class GUIScreenManager : LevelResetComponent
{
	public GameObject[] screenObjects;
	public GameObject startingScreenObject;
	public GameObject firstPlayScreenObject;
	public Vector2 transitionStartPos = Vector2.zero;
	public Vector2 transitionEndPos = Vector2.zero;
	public DialogBox dialogBox;
	public LoadingScreen loadingScreen;
	public GameObject penguins;
	public GameObject penguinCollision;

	public static bool sIsTransitioning = false;

	protected GameObject mPreviousScreenObject;
	protected GameObject mCurrentScreenObject;
	protected bool mBackButtonPressed;
	protected Tween mTween;

	/// <summary>
	/// Set on quit so that OnDestroy skips touching ShopManager.Instance during shutdown.
	/// </summary>
	private static bool isShuttingDown = false;

	// Use this for initialization
	protected virtual void Start()
	{
		ShopManager.Instance.OnItemPurchased += PurchaseMade;
		mTween = Tween.Create(Tween.IgnoreTimeScale.True);
		GameObject startingScreen = startingScreenObject;

		// On first play without a supported language, the game starts on firstPlayScreenObject
		// instead.
		if (PlayerData.instance.IsFirstPlay() && !PlayerData.instance.IsSupportedLanguageFound())
		{
			startingScreen = firstPlayScreenObject;
		}

		foreach (GameObject screenObject in screenObjects)
		{
			screenObject.SetActiveRecursively(true);
			GUIScreen guiScreen = GetGUIScreen(screenObject);
			guiScreen.Enable(false);
			guiScreen.SetScreenManager(this);

			// A stored return screen overrides both defaults, because this check runs last. It is
			// cleared so it applies to this scene load only.
			if (screenObject.name == PlayerData.instance.GetReturnScreen())
			{
				startingScreen = screenObject;
				PlayerData.instance.SetReturnScreen(null);
			}
		}

		// The first screen is always reached through the loading screen, with no slide; the
		// alternative texture is used only when the previous scene ID is 0.
		ActivateLoadingToScreen(GetGUIScreen(startingScreen), (PlayerData.instance.previousSceneID == 0) );
	}

	void OnApplicationQuit()
	{
		isShuttingDown = true;
	}

	private void OnDestroy()
	{
		if ( !isShuttingDown )
		{
			ShopManager.Instance.OnItemPurchased -= PurchaseMade;
		}
	}

	void ActivateNewScreen()
	{
		sIsTransitioning = false;
		// Snaps the screen to x 0 at the camera's height, keeping its own z, so it rests exactly
		// centred whatever the last tweened frame was.
		mCurrentScreenObject.transform.position = new Vector3(0f, Camera.main.transform.position.y, mCurrentScreenObject.transform.position.z);
		GetGUIScreen(mCurrentScreenObject).SetAsTransitioning(false);
		
		if (mPreviousScreenObject != null)
		{
			// The old screen stays enabled during the slide and is disabled only here, once the
			// new one has arrived.
			GetGUIScreen(mPreviousScreenObject).Enable(false);
		}
	}

	void UpdatePhysics()
	{
		bool hasPenguins = penguins != null;
		float gravityStrength = 300f;

		if (hasPenguins)
		{
			Input.gyro.enabled = true;
			Physics.gravity = Input.gyro.gravity.normalized * gravityStrength;

			// gravity.normalized is either a unit vector or zero, so this magnitude is 300 or 0; a
			// zero reading falls back to straight down.
			if ( Mathf.Abs( Physics.gravity.magnitude ) < 200f)
			{
				Physics.gravity = Vector3.down * gravityStrength;
			}
		}
		else
		{
			Input.gyro.enabled = false;
			Physics.gravity = Vector3.down * gravityStrength;
		}
	}

	// Update is called once per frame
	protected virtual void Update()
	{
		UpdatePhysics();

		if (sIsTransitioning)
		{
			if (InputManager.Instance.IsRunningTutorial())
			{
				// The slide is held while a tutorial runs and resumes when it ends.
				mTween.Pause();
			}
			else
			{
				mTween.Resume();
			}

			if (mTween.IsFinished())
			{
				ActivateNewScreen();
			}
			else
			{
				float value = mTween.GetValue();
				GameObject currentScreen = mCurrentScreenObject;
				GameObject prevScreen = mPreviousScreenObject;

				if (mBackButtonPressed)
				{
					// On a back transition the tween plays in reverse with the roles swapped, so
					// the incoming screen enters from transitionEndPos and the leaving one exits
					// toward transitionStartPos.
					value = 1f - value;
					currentScreen = mPreviousScreenObject;
					prevScreen = mCurrentScreenObject;
				}

				// x runs from transitionStartPos.x at value 0 to 0 at value 1; for example, a
				// start x of 10 sits at 5 halfway. The y offset stays relative to the camera.
				currentScreen.transform.position = new Vector3(transitionStartPos.x - transitionStartPos.x * value,
												Camera.main.transform.position.y + (transitionStartPos.y - transitionStartPos.y * value),
												currentScreen.transform.position.z);

				if (prevScreen != null)
				{
					// The leaving screen moves from 0 toward transitionEndPos as value goes from 0
					// to 1.
					prevScreen.transform.position = new Vector3(transitionEndPos.x * value,
												Camera.main.transform.position.y + transitionEndPos.y * value,
												prevScreen.transform.position.z);
				}
			}
		}

		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			// Escape is ignored mid-transition, on the loading screen, and when there is no
			// previous screen.
			if ( !sIsTransitioning )
			{
				if ( GetCurrentScreenName() != "LoadingScreen" )
				{
					if ( mPreviousScreenObject != null )
					{
						// In game, the HUD opens the pause menu, the pause menu returns to the
						// HUD, and options returns to its previous screen; other screens ignore
						// Escape.
						if ( Game.instance != null && mPreviousScreenObject.name != "LoadingScreen" )
						{
							if ( GetCurrentScreenName() == "InGameHUD" )
							{
								SetCurrentScreenByName( "PauseMenu", true, false );
							}
							else if ( GetCurrentScreenName() == "PauseMenu" )
							{
								SetCurrentScreenByName( "InGameHUD", true, true );
							}
							else if ( GetCurrentScreenName() == "OptionsScreen" )
							{
								SetCurrentScreen( GetGUIScreen( mPreviousScreenObject ), true, true );
							}
						}
						else if ( Frontend.instance != null )
						{
							if ( GetCurrentScreenName() == "MainMenuScreen" )
							{
								Application.Quit();
							}
							else
							{
								// A screen with a child named BackButton goes to that button's
								// target with the back animation. Without one, it returns to the
								// previous screen with a forward slide, unless that screen was the
								// loading screen.
								Transform backButtonTransform = mCurrentScreenObject.transform.FindChild( "BackButton" );

								if ( backButtonTransform == null && mPreviousScreenObject.name != "LoadingScreen" )
								{
									SetCurrentScreen( GetGUIScreen( mPreviousScreenObject ), true, false );
								}
								else if ( backButtonTransform != null )
								{
									GameObject backButton = backButtonTransform.gameObject;
									SetCurrentScreen( GetGUIScreen( backButton.GetComponent<GUIButton>().nextScreenObject ), true, true );
								}
							}
						}
					}
				}
			}
		}
	}

	public bool IsTransitioning()
	{
		return sIsTransitioning;
	}

	public string GetPreviousScreenName()
	{
		if (mPreviousScreenObject != null)
		{
			return mPreviousScreenObject.name;
		}

		return string.Empty;
	}

	public static GUIScreen GetGUIScreen(GameObject inGameObject)
	{
		return inGameObject.GetComponent<GUIScreen>();
	}

	public string GetCurrentScreenName()
	{
		return mCurrentScreenObject.name;
	}

	public void SetCurrentScreenByName(string inName, bool inTransition, bool inBackButtonPressed)
	{
		foreach (GameObject screenObject in screenObjects)
		{
			if (screenObject.name == inName)
			{
				SetCurrentScreen(GetGUIScreen(screenObject), inTransition, inBackButtonPressed);
				break;
			}
		}
	}

	public GUIScreen GetCurrentGUIScreen()
	{
		return GetGUIScreen(mCurrentScreenObject);
	}

	public GUIScreen GetPreviousGUIScreen()
	{
		return GetGUIScreen(mPreviousScreenObject);
	}

	public void SetCurrentScreen(GUIScreen inScreen, bool inTransition, bool inBackButtonPressed)
	{
		// Selecting the current screen again is ignored, except for FishUpdateScreen, which may be
		// shown again over itself.
		if (mCurrentScreenObject != inScreen.gameObject || inScreen is FishUpdateScreen )
		{
			mPreviousScreenObject = mCurrentScreenObject;
			mCurrentScreenObject = inScreen.gameObject;

			if (mPreviousScreenObject != null)
			{
				GetGUIScreen(mPreviousScreenObject).OnExit();
			}

			// When a screen re-enters itself, the previous slot is cleared, so it is neither
			// disabled by ActivateNewScreen nor slid out as the old screen.
			if (mCurrentScreenObject == mPreviousScreenObject)
			{
				mPreviousScreenObject = null;
			}

			inScreen.Enable(true);
			sIsTransitioning = inTransition;
			mBackButtonPressed = inBackButtonPressed;
			// Leaving the loading screen makes the transition half as long again; for example, 0.8
			// s becomes 1.2 s.
			float transitionScale = (mPreviousScreenObject != null && mPreviousScreenObject.name == "LoadingScreen") ? 1.5f : 1f;
			mTween.Run(inScreen.GetTransitionCurve(), inScreen.GetTransitionTime() * transitionScale);
			// The new screen is placed at the start offset before OnEnter; Update or
			// ActivateNewScreen moves it from there.
			mCurrentScreenObject.transform.position = new Vector3(transitionStartPos.x,
													Camera.main.transform.position.y + transitionStartPos.y,
													mCurrentScreenObject.transform.position.z);
			inScreen.OnEnter();
			inScreen.SetAsTransitioning(sIsTransitioning);
		
			// Without a transition, the change completes within this call; with one, the slide
			// sound plays and Update finishes it.
			if (!sIsTransitioning)
			{
				ActivateNewScreen();
			}
			else
			{
				GameAudio.PlaySound(GameAudio.instance.guiSlide);
			}
		}
	}

	public void ActivateDialogBox(int inDialogID, LocalisedTextComponent inTitle, LocalisedTextComponent inMessage, bool inReturn)
	{
		// The current screen becomes both the dialog's return target and its listener, then the
		// dialog replaces it.
		dialogBox.SetActiveScreen(GetGUIScreen(mCurrentScreenObject));
		dialogBox.SetDialogID(inDialogID);
		dialogBox.SetTitle(inTitle.GetText());
		dialogBox.SetMessage(inMessage.GetText());
		dialogBox.SetReturnToOwnerScreen(inReturn);
		dialogBox.SetListener(GetGUIScreen(mCurrentScreenObject));
		SetCurrentScreen(dialogBox, true, false);
	}

	public void ActivateLoadingToScreen(GUIScreen inNextScreen, bool inUseAlternativeTexture)
	{
		loadingScreen.UseAlternativeTexture(inUseAlternativeTexture);
		loadingScreen.nextScreen = inNextScreen;
		loadingScreen.sceneToLoad = -1;

		SetCurrentScreen(loadingScreen, false, false);
	}

	public void ActivateLoadingToLevel(int inLoadSceneID, bool inUseAlternativeTexture = false)
	{
		loadingScreen.UseAlternativeTexture(inUseAlternativeTexture);
		loadingScreen.nextScreen = null;
		loadingScreen.sceneToLoad = inLoadSceneID;

		SetCurrentScreen(loadingScreen, true, false);
	}

	public void PurchaseMade(string productID)
	{
		// Only these four screen types receive purchase results; a purchase that finishes while
		// any other screen is current is dropped.
		if ( GetCurrentGUIScreen() is FishUpdateScreen )
		{
			( GetCurrentGUIScreen() as FishUpdateScreen ).PurchaseEvent( productID );
		}
		else if ( GetCurrentGUIScreen() is BuyFishPrompt )
		{
			(GetCurrentGUIScreen() as BuyFishPrompt).PurchaseEvent( productID );
		}
		else if ( GetCurrentGUIScreen() is AddFishScreen )
		{
			( GetCurrentGUIScreen() as AddFishScreen ).PurchaseEvent( productID );
		}
		else if ( GetCurrentGUIScreen() is SkipLevelScreen )
		{
			( GetCurrentGUIScreen() as SkipLevelScreen ).PurchaseEvent( productID );
		}
	}
}

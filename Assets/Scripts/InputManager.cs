/*
 * Provides the game's single source of pointer input. Each frame it copies the first touch, or the
 * left mouse button when there is no touch, into flags and a screen position that other scripts
 * poll through the getters. Three scripted tutorials (placement, crate smash, bubble) can take
 * over that same state. While one is active, Update skips real input and runs that tutorial's
 * state machine. The machine moves a fake touch through world positions, raises presses at set
 * points and converts the result to screen coordinates. Each Run method enters a tutorial's first
 * state. Its Set method restarts the shared tween with that state's duration and shows or hides
 * the hand and dimmed background. Its Update method advances to the next state when the tween
 * finishes.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	// BEGIN Singleton Class -----------------------------------------------------------------------
	private InputManager()
	{
	}
	
	private static InputManager sInstance = null;
	/// <summary>
	/// Created lazily on a new GameObject that is not marked DontDestroyOnLoad, so it goes away
	/// with the scene. Unity's == then treats the destroyed component as null, and the next access
	/// builds a fresh instance with all tutorials inactive.
	/// </summary>
	public static InputManager Instance
	{
		get 
		{
			if (sInstance == null)
			{
				GameObject newGameObject = new GameObject("InputManager");
				sInstance = newGameObject.AddComponent<InputManager>();
			}
			return sInstance; 
		}
	}
	// END Singleton Class -------------------------------------------------------------------------
	
	// BEGIN PRIVATE VARIABLES ---------------------------------------------------------------------
	private bool mIsTouchDown = false;
	private bool mIsTouchUp = false;
	private bool mIsTouching = false;
	private Vector2 mTouchPosition2 = Vector2.zero;
	/// <summary>
	/// Scratch value shared by both depth overloads; callers get their own copy because Vector3 is
	/// a struct.
	/// </summary>
	private Vector3 mTouchPosition3 = Vector3.zero;
	
	/// <summary>
	/// One tween serves all three tutorials: every state change restarts it, and its value is the
	/// lerp factor for the fake touch and the multiplier for background alpha.
	/// </summary>
	private Tween mInputTween;

	private enum PlacementTutorialState
	{
		InActive,
		MoveToFirstPenguin,
		DragFirstPenguin,
		MoveToSecondPenguin,
		DragSecondPenguin,
		Outro,
	}
	
	private enum CrateSmashTutorialState
	{
		InActive,
		Intro,
		BrakeCrate1,
		BrakeCrate2,
		MoveOffScreen,
		Outro,
	}
	
	private enum BubbleTutorialState
	{
		InActive,
		Intro,
		PopBubble1,
		PopBubble2,
		MoveOffScreen,
		Outro,
	}
	
	private EnvironmentSky mTutorialBackground = null;
	
	/// <summary>
	/// Peak alpha of the dimmed background; it fades in during each tutorial's first state and out
	/// during Outro.
	/// </summary>
	private float backgroundAlpha = 0.7f;
	/// <summary>
	/// World point where the hand enters and leaves, and the fake touch position for states that do
	/// not move it.
	/// </summary>
	private Vector3 offScreenPosition = new Vector3(400, -550, 0);
	
	private PlacementTutorialState mPlacementTutorialState = PlacementTutorialState.InActive;
	private Vector3 firstPenguinStartPosition = new Vector3(-150, 250, 0);
	private Vector3 secondPenguinStartPosition = new Vector3(140, 270, 0);
	/// <summary>
	/// These stay zero until UpdatePlacementTutorial sets them for level 1 or 5; any other level
	/// reuses whatever values they last held.
	/// </summary>
	private Vector3 firstPenguinEndPosition = Vector3.zero;
	private Vector3 secondPenguinEndPosition = Vector3.zero;
	
	private CrateSmashTutorialState mCrateSmashTutorialState = CrateSmashTutorialState.InActive;
	private Vector3 crate1Position = new Vector3(0, -67, 0);
	private Vector3 crate2Position = new Vector3(0, -285, 0);
	
	private BubbleTutorialState mBubbleTutorialState = BubbleTutorialState.InActive;
	/// <summary>
	/// Refilled on every bubble tutorial state change.
	/// </summary>
	private Bubble bubble1 = null;
	private Bubble bubble2 = null;
	// END PRIVATE VARIABLES -----------------------------------------------------------------------
	
	// BEGIN MONOBEHAVIOUR FUNCTIONS ---------------------------------------------------------------
	
	// Use this for initialization
	void Start ()
	{
		// The tween exists only after Start, so the Run methods must not be called before this
		// object's Start has run.
		mInputTween = Tween.Create(Tween.IgnoreTimeScale.False);
		
		// Grab the background plane for tutorials
		GameObject tutorialBackgroundGO = GameObject.Find("TutorialBackground");
		if(tutorialBackgroundGO != null)
		{
			mTutorialBackground = tutorialBackgroundGO.GetComponent<EnvironmentSky>();
			// Hidden until a tutorial begins. Without a TutorialBackground object this field stays
			// null, yet every tutorial state change and fade uses it.
			mTutorialBackground.renderer.enabled = false;
		}

		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Tutorials are checked before real input and return early, so actual touches and clicks
		// are ignored for the whole tutorial. Placement takes precedence over crate smash, and
		// crate smash over bubble.
		if(IsDoingPlacementTutorial())
		{
			UpdatePlacementTutorial();
			return;
		}
		else if(IsDoingCrateSmashTutorial())
		{
			UpdateCrateSmashTutorial();
			return;
		}
		else if(IsDoingBubbleTutorial())
		{
			UpdateBubbleTutorial();
			return;
		}
		
		if(Input.touchCount > 0)
		{
			// handles new touches
			mIsTouchDown = Input.GetTouch(0).phase == TouchPhase.Began;
			mIsTouchUp = Input.GetTouch(0).phase == TouchPhase.Ended;
			// On touch devices this is also true for the Moved, Stationary and Canceled phases,
			// and false on the Began and Ended frames.
			mIsTouching = !mIsTouchDown && !mIsTouchUp;
			mTouchPosition2 = Input.GetTouch(0).position;
		}
		else
		{
			mIsTouchDown = Input.GetMouseButtonDown(0);
			mIsTouchUp = Input.GetMouseButtonUp(0);
			// GetMouseButton is already true on the press frame, so with a mouse, touching
			// overlaps touch down; in the touch branch above it never does.
			mIsTouching = Input.GetMouseButton(0);
			mTouchPosition2.x = Input.mousePosition.x;
			// The position follows the mouse even when no button is held.
			mTouchPosition2.y = Input.mousePosition.y;
		}
		
	}
	// END MONOBEHAVIOUR FUNCTIONS -----------------------------------------------------------------
	
	// Input has later been changed to return touches and left click mouse inputs. This is useful for
	// testing the game in unity and having the touch controls working.
	
	public bool IsTouchDown()
	{
		return mIsTouchDown;
	}
	
	public bool IsTouchUp()
	{
		return mIsTouchUp;
	}
	
	public bool IsTouching()
	{
		return mIsTouching;
	}
	
	public Vector2 GetTouchPosition()
	{
		return mTouchPosition2;
	}
	
	/// <summary>
	/// Screen x and y with z replaced by inDepth.
	/// </summary>
	public Vector3 GetTouchPosition(float inDepth)
	{
		mTouchPosition3 = GetTouchPosition();
		mTouchPosition3.z = inDepth;
		return mTouchPosition3;
	}

	public Vector3 GetViewportTouchPosition()
	{
		// Normalised to the camera rect, e.g. a touch at the screen centre gives (0.5, 0.5, 0).
		return Camera.main.ScreenToViewportPoint(mTouchPosition2);
	}

	public Vector3 GetWorldTouchPosition()
	{
		// The Vector2 widens with z = 0, so the point is taken on the camera's own depth plane.
		return Camera.main.ScreenToWorldPoint(mTouchPosition2);
	}

	public Vector3 GetWorldTouchPosition(float inDepth)
	{
		// World x and y from the overload above, with z replaced by inDepth.
		mTouchPosition3 = GetWorldTouchPosition();
		mTouchPosition3.z = inDepth;
		return mTouchPosition3;
	}
	
	// BEGIN Tutorial Functions --------------------------------------------------------------------
	
	public bool IsRunningTutorial()
	{
		return IsDoingPlacementTutorial() || IsDoingCrateSmashTutorial() || IsDoingBubbleTutorial();
	}

	public void RunPlacementTutorial()
	{
		// Restarts from the first state even if the tutorial is already running.
		SetPlacementTutorialState(PlacementTutorialState.MoveToFirstPenguin);
	}
	
	public bool IsDoingPlacementTutorial()
	{
		return mPlacementTutorialState != PlacementTutorialState.InActive;
	}
	
	private void SetPlacementTutorialState(PlacementTutorialState inNewState)
	{
		mPlacementTutorialState = inNewState;
		// Each state restarts the tween with its own duration; for placement the five durations
		// add up to 12.5.
		switch(mPlacementTutorialState)
		{
		case PlacementTutorialState.MoveToFirstPenguin:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 2.0f);
			break;
		case PlacementTutorialState.DragFirstPenguin:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 3.0f);
			break;
		case PlacementTutorialState.MoveToSecondPenguin:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 2.5f);
			break;
		case PlacementTutorialState.DragSecondPenguin:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 3.0f);
			break;
		case PlacementTutorialState.Outro:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 2.0f);
			break;
		default:
			break;
		}
		// The hand and background change only on entry and on return to InActive; intermediate
		// states leave them as they are.
		if(mPlacementTutorialState == PlacementTutorialState.MoveToFirstPenguin)
		{
			TutorialHand.Instance.Activate();
			mTutorialBackground.renderer.enabled = true;
		}
		else if(mPlacementTutorialState == PlacementTutorialState.InActive)
		{
			TutorialHand.Instance.Deactivate();
			mTutorialBackground.renderer.enabled = false;
		}
	}
	
	private void UpdatePlacementTutorial()
	{
		// Default to off screen, nothing touched
		mTouchPosition2 = Vector2.zero;
		mIsTouchDown = false;
		mIsTouchUp = false;
		mIsTouching = false;
		
		// For tutorial only penguins, sets up different start and stop positions for our penguins so they don't land on log
		int levelNumber = PlayerData.instance.GetLevelNumber(PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel());
		if(levelNumber == 1)
		{
			firstPenguinEndPosition = new Vector3(0.0f, -55.0f, 0.0f);
			secondPenguinEndPosition = new Vector3(-10.0f, 20.0f, 0);
		}
		else if(levelNumber == 5)
		{
			firstPenguinEndPosition = new Vector3(-90.0f, -40.0f, 0.0f);
			secondPenguinEndPosition = new Vector3(80, -70, 0);
		}
		
		// Handle updating tutorial states
		Vector3 fakeTouchPosition = offScreenPosition;
		switch(mPlacementTutorialState)
		{
		case PlacementTutorialState.MoveToFirstPenguin:
			{
				// At a tween value of 0.5 the alpha is 0.7 × 0.5 = 0.35, and the hand sits halfway
				// from (400, -550, 0) to (-150, 250, 0), at (125, -150, 0).
				mTutorialBackground.SetAlpha(backgroundAlpha * mInputTween.GetValue());
				fakeTouchPosition = Vector3.Lerp(offScreenPosition, firstPenguinStartPosition, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					// The position was computed before the state change restarts the tween, so the
					// press lands at the end of this path, on the penguin's start point.
					mIsTouchDown = true;
					SetPlacementTutorialState(PlacementTutorialState.DragFirstPenguin);
				}
			}
			break;
		case PlacementTutorialState.DragFirstPenguin:
			{
				// Held on every drag frame; touch down is not raised again.
				mIsTouching = true;
				fakeTouchPosition = Vector3.Lerp(firstPenguinStartPosition, firstPenguinEndPosition, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					// Release at the drag's end point, in the same frame the next move begins.
					mIsTouchUp = true;
					SetPlacementTutorialState(PlacementTutorialState.MoveToSecondPenguin);
				}
			}
			break;
		case PlacementTutorialState.MoveToSecondPenguin:
			{
				fakeTouchPosition = Vector3.Lerp(firstPenguinEndPosition, secondPenguinStartPosition, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					mIsTouchDown = true;
					SetPlacementTutorialState(PlacementTutorialState.DragSecondPenguin);
				}
			}
			break;
		case PlacementTutorialState.DragSecondPenguin:
			{
				mIsTouching = true;
				fakeTouchPosition = Vector3.Lerp(secondPenguinStartPosition, secondPenguinEndPosition, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					mIsTouchUp = true;
					SetPlacementTutorialState(PlacementTutorialState.Outro);
				}
			}
			break;
		case PlacementTutorialState.Outro:
			{
				// The fade mirrors the intro: at a tween value of 0.25 the alpha is 0.7 × 0.75 =
				// 0.525.
				fakeTouchPosition = Vector3.Lerp(secondPenguinEndPosition, offScreenPosition, mInputTween.GetValue());
				mTutorialBackground.SetAlpha(backgroundAlpha * (1.0f - mInputTween.GetValue()));
				if(mInputTween.IsFinished())
				{
					SetPlacementTutorialState(PlacementTutorialState.InActive);
				}
			}
			break;
		}

		// Set the fake new touch positions based on the scripted tween states
		fakeTouchPosition = Camera.main.WorldToScreenPoint(fakeTouchPosition);
		mTouchPosition2.x = fakeTouchPosition.x;
		mTouchPosition2.y = fakeTouchPosition.y;
	}

	
	public void RunCrateSmashTutorial()
	{
		SetCrateSmashTutorialState(CrateSmashTutorialState.Intro);
	}
	
	public bool IsDoingCrateSmashTutorial()
	{
		return mCrateSmashTutorialState != CrateSmashTutorialState.InActive;
	}
	
	private void SetCrateSmashTutorialState(CrateSmashTutorialState inNewState)
	{
		mCrateSmashTutorialState = inNewState;
		// Durations add up to 0.75 + 2 + 1.25 + 2 + 1.25 = 7.25.
		switch(mCrateSmashTutorialState)
		{
		case CrateSmashTutorialState.Intro:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 0.75f);
			break;
		case CrateSmashTutorialState.BrakeCrate1:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 2.0f);
			break;
		case CrateSmashTutorialState.BrakeCrate2:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 1.25f);
			break;
		case CrateSmashTutorialState.MoveOffScreen:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 2.0f);
			break;
		case CrateSmashTutorialState.Outro:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 1.25f);
			break;
		default:
			break;
		}
		if(mCrateSmashTutorialState == CrateSmashTutorialState.Intro)
		{
			TutorialHand.Instance.Activate();
			mTutorialBackground.renderer.enabled = true;
		}
		else if(mCrateSmashTutorialState == CrateSmashTutorialState.InActive)
		{
			TutorialHand.Instance.Deactivate();
			mTutorialBackground.renderer.enabled = false;
		}
	}
	
	private void UpdateCrateSmashTutorial()
	{
		// Default to off screen, nothing touched
		mTouchPosition2 = Vector2.zero;
		mIsTouchDown = false;
		mIsTouchUp = false;
		mIsTouching = false;
		
		Vector3 fakeTouchPosition = offScreenPosition;
		switch(mCrateSmashTutorialState)
		{
		case CrateSmashTutorialState.Intro:
			{
				// The intro only fades in the background; the fake touch stays at
				// offScreenPosition.
				mTutorialBackground.SetAlpha(backgroundAlpha * mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					SetCrateSmashTutorialState(CrateSmashTutorialState.BrakeCrate1);
				}
			}
			break;
		case CrateSmashTutorialState.BrakeCrate1:
			{
				fakeTouchPosition = Vector3.Lerp(offScreenPosition, crate1Position, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					// Each crate gets a down only, with no hold or release.
					mIsTouchDown = true;
					SetCrateSmashTutorialState(CrateSmashTutorialState.BrakeCrate2);
				}
			}
			break;
		case CrateSmashTutorialState.BrakeCrate2:
			{
				fakeTouchPosition = Vector3.Lerp(crate1Position, crate2Position, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					mIsTouchDown = true;
					SetCrateSmashTutorialState(CrateSmashTutorialState.MoveOffScreen);
				}
			}
			break;
		case CrateSmashTutorialState.MoveOffScreen:
			{
				fakeTouchPosition = Vector3.Lerp(crate2Position, offScreenPosition, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					SetCrateSmashTutorialState(CrateSmashTutorialState.Outro);
				}
			}
			break;
		case CrateSmashTutorialState.Outro:
			{
				mTutorialBackground.SetAlpha(backgroundAlpha * (1.0f - mInputTween.GetValue()));
				if(mInputTween.IsFinished())
				{
					SetCrateSmashTutorialState(CrateSmashTutorialState.InActive);
				}
			}
			break;
		}

		// Set the fake new touch positions based on the scripted tween states
		fakeTouchPosition = Camera.main.WorldToScreenPoint(fakeTouchPosition);
		mTouchPosition2.x = fakeTouchPosition.x;
		mTouchPosition2.y = fakeTouchPosition.y;
	}
	
	public void RunBubbleTutorial()
	{
		SetBubbleTutorialState(BubbleTutorialState.Intro);
	}
	
	public bool IsDoingBubbleTutorial()
	{
		return mBubbleTutorialState != BubbleTutorialState.InActive;
	}
	
	private void SetBubbleTutorialState(BubbleTutorialState inNewState)
	{
		mBubbleTutorialState = inNewState;
		// Durations add up to 0.5 + 1.5 + 1.5 + 1 + 0.5 = 5.
		switch(mBubbleTutorialState)
		{
		case BubbleTutorialState.Intro:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 0.5f);
			break;
		case BubbleTutorialState.PopBubble1:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 1.5f);
			break;
		case BubbleTutorialState.PopBubble2:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 1.5f);
			break;
		case BubbleTutorialState.MoveOffScreen:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 1.0f);
			break;
		case BubbleTutorialState.Outro:
			mInputTween.Run(Tween.EaseType.easeInOutQuart, 0.5f);
			break;
		default:
			break;
		}
		if(mBubbleTutorialState == BubbleTutorialState.Intro)
		{
			TutorialHand.Instance.Activate();
			mTutorialBackground.renderer.enabled = true;
		}
		else if(mBubbleTutorialState == BubbleTutorialState.InActive)
		{
			TutorialHand.Instance.Deactivate();
			mTutorialBackground.renderer.enabled = false;
		}
		
		// Grab the two bubbles
		Bubble[] bubbles = FindObjectsOfType(typeof(Bubble)) as Bubble[];
		bubble1 = bubbles[0];
		bubble2 = bubbles[1];
	}
	
	private void UpdateBubbleTutorial()
	{
		// Default to off screen, nothing touched
		mTouchPosition2 = Vector2.zero;
		mIsTouchDown = false;
		mIsTouchUp = false;
		mIsTouching = false;
		
		Vector3 fakeTouchPosition = offScreenPosition;
		switch(mBubbleTutorialState)
		{
		case BubbleTutorialState.Intro:
			{
				mTutorialBackground.SetAlpha(backgroundAlpha * mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					SetBubbleTutorialState(BubbleTutorialState.PopBubble1);
				}
			}
			break;
		case BubbleTutorialState.PopBubble1:
			{
				// Bubble positions are read each frame, so the hand follows bubbles that move.
				fakeTouchPosition = Vector3.Lerp(offScreenPosition, bubble1.transform.position, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					mIsTouchDown = true;
					SetBubbleTutorialState(BubbleTutorialState.PopBubble2);
				}
			}
			break;
		case BubbleTutorialState.PopBubble2:
			{
				fakeTouchPosition = Vector3.Lerp(bubble1.transform.position, bubble2.transform.position, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					mIsTouchDown = true;
					SetBubbleTutorialState(BubbleTutorialState.MoveOffScreen);
				}
			}
			break;
		case BubbleTutorialState.MoveOffScreen:
			{
				fakeTouchPosition = Vector3.Lerp(bubble2.transform.position, offScreenPosition, mInputTween.GetValue());
				if(mInputTween.IsFinished())
				{
					SetBubbleTutorialState(BubbleTutorialState.Outro);
				}
			}
			break;
		case BubbleTutorialState.Outro:
			{
				mTutorialBackground.SetAlpha(backgroundAlpha * (1.0f - mInputTween.GetValue()));
				if(mInputTween.IsFinished())
				{
					SetBubbleTutorialState(BubbleTutorialState.InActive);
				}
			}
			break;
		}
		
		// Set the fake new touch positions based on the scripted tween states
		fakeTouchPosition = Camera.main.WorldToScreenPoint(fakeTouchPosition);
		mTouchPosition2.x = fakeTouchPosition.x;
		mTouchPosition2.y = fakeTouchPosition.y;
	}

	// END Tutorial Functions ----------------------------------------------------------------------

}

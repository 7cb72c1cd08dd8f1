/*
 * Runs the playing phase of a level as a per-frame internal state machine. Each frame it advances
 * the current internal state, re-checks tower stability with a debounce, and, unless the level has
 * just ended, refreshes drag flags on Game.instance. Shapes arrive in waves through SpawnNextWave
 * into mShapeList and onto spawn points, and the camera moves between the spawn area and the tower
 * as the player drags them. Fish rewards pass through a timed Countdown that pays out only while
 * the same award stays valid, and IsLevelFinished hands control to resultGameState when a level
 * ends.
 */
using UnityEngine;
using System.Collections;

public class InGameState : GameStateBase
{
	public ResultGameState resultGameState;
	public CameraComponent cameraComponent;
	public Level level;
	public HUD hud;
	public SpawnPoint[] spawnPointList;
	public Countdown countdown;
	public GameObject unstableTowerWarningIcon;
	public SpawnPointManager spawnPointManager;
	public TargetFish targetFish;
	public HeightLineFish lowerLineFish;
	public HeightLineFish higherLineFish;
	public RewardIcon rewardIcon;
	public NextUpHUD nextUpHUD;
	public InGameHUD inGameHUD;
	/// <summary>
	/// Seconds for the camera to rise to the spawn area, and to come back down.
	/// </summary>
	public float upCameraTransitionDuration = 1.0f;
	public float downCameraTransitionDuration = 2.0f;
	/// <summary>
	/// Seconds Preparing waits before moving on; levels 1, 3 and 5 skip the wait.
	/// </summary>
	public float displayInitialPlatformDuration = 2.0f;
	/// <summary>
	/// Holds every ShapeDragComponent spawned this level; SpawnNextWave adds to it and ResetState
	/// clears it.
	/// </summary>
	ArrayList mShapeList = new ArrayList();
	/// <summary>
	/// Stability thresholds: a released shape off its spawn point that spins faster than the
	/// angular limit or moves faster than the linear limit makes the tower unstable.
	/// </summary>
	public float stableAngularVelocity = 0.75f;
	public float stableLinearVelocity = 10.0f;
	public float stableStateChangeWaitDuration = 0.3f;
	public float maxUnstableStateWaitDuration = 5.0f;
	/// <summary>
	/// Debounced stability flag; it changes only after the measured stability has disagreed with it
	/// for stableStateChangeWaitDuration.
	/// </summary>
	bool mAllShapesAreStable = true;
	public RewardIcon bubbleAwardIcon;
	public BubbleTimer bubbleTimer;
	/// <summary>
	/// Length of the bubble stage, recomputed on each entry to Bubbles.
	/// </summary>
	float mBubblesDuration = 5.0f;
	public GameObject bubbleLargePrefab;
	public GameObject bubbleSmallPrefab;
	public GameObject failMessage;
	public float waitForShapePlacementDelay = 2.0f;

	/// <summary>
	/// Returns everything to the start of a level, including the fish count at which the bubble
	/// stage may start.
	/// </summary>
	public override void ResetState()
	{
		mStateTimer = 0.0f;
		mStableStateChangeTimer = 0.0f;
		mMaxUnstableStateWaitTimer = 0.0f;
		mAllShapesAreStable = true;
		mNewestShape = null;
		mFishAwardedLastWave = false;
		mOutOfShapesTimer = 0.0f;
		mHasDoneBubbles = false;
		// Random.Range with ints excludes the upper bound, so 1 or 2 awarded fish are needed;
		// levels 1 and 2 raise this to 100, and level 4 lowers it to 0, so there the first new
		// wave goes to bubbles.
		mDoBubblesAtFishCount = Random.Range(1, 3);
		
		int level = PlayerData.instance.GetLevelNumber(
			PlayerData.instance.GetCurrentZone(), 
			PlayerData.instance.GetCurrentLevel());
		if (level == 1 || level == 2)
		{
			mDoBubblesAtFishCount = 100;
		}
		else if (level == 4)
		{
			mDoBubblesAtFishCount = 0;
		}
		
		
		lowerLineFish.gameObject.active = true;
		higherLineFish.gameObject.active = true;
		meAwardCountdown = eAwardCountdown.None;
		meCurrentState = eInternalState.None;
		mShapeList.Clear();
	}
	
	
	
	
	
	/// <summary>
	/// Resets and starts in Preparing; OnEnter also restarts Preparing when the manager activates
	/// this state.
	/// </summary>
	void Start()
	{
		ResetState();
		SetInternalState(eInternalState.Preparing);
	}
	
	
	/// <summary>
	/// Names the reward a running Countdown is for.
	/// </summary>
	enum eAwardCountdown
	{
		None,
		LowerLineFish,
		HigherLineFish,
		TargetFish,
		BalanceEgg
	}
	/// <summary>
	/// Captured on entering Countdown and compared with GetCountdownFishAwardType every frame, so
	/// the countdown stops if the valid award changes.
	/// </summary>
	eAwardCountdown meAwardCountdown;

	enum eInternalState
	{
		None,
		Preparing,
		MovingToSpawnArea,
		WaitingForShapeSelection,
		MovingToPlatformArea,
		WaitingForShapePlacement,
		Bubbles,
		Countdown,
		BalanceChallenge,
	}
	
	eInternalState meCurrentState;
	/// <summary>
	/// Every SetInternalState sets this to zero; most states count it up, but Countdown sets it to
	/// 2.1 and counts it down.
	/// </summary>
	float mStateTimer;
	float mStableStateChangeTimer;
	float mMaxUnstableStateWaitTimer;
	/// <summary>
	/// The shape most recently taken from a spawn point; the thumbs-up icon appears at its
	/// position.
	/// </summary>
	ShapeDragComponent mNewestShape;
	/// <summary>
	/// Set when a countdown pays out; it stops the thumbs-up at the next wave and is cleared after
	/// that wave starts.
	/// </summary>
	bool mFishAwardedLastWave = false;
	/// <summary>
	/// Frame time for which the out-of-shapes conditions have held without a break.
	/// </summary>
	float mOutOfShapesTimer = 0.0f;
	bool mHasDoneBubbles = false;
	int mDoBubblesAtFishCount = 0;
	
	/// <summary>
	/// Order matters: StateUpdate may change state before stability is measured, and
	/// IsLevelFinished may switch the manager to resultGameState, which skips the shape stats for
	/// that frame.
	/// </summary>
	public override void Update ()
	{
		StateUpdate();
		
		CheckThatAllShapesAreStable();
		
		if (!IsLevelFinished() == true)
		{
			UpdateShapeStats();
		}
	}
	
	/// <summary>
	/// Reports failure through the ref flag, logs a "Level N Failed" analytics event, and shows the
	/// fail message at the object's x clamped to -250..250.
	/// </summary>
	void SetShapeInWater(ref bool hasShapeFallenInWater, GameObject inGameObject)
	{
		hasShapeFallenInWater = true;
		
		AnalyticsManager.Instance.LogEvent("Level " + PlayerData.instance.GetLevelNumber(
					PlayerData.instance.GetCurrentZone(),
					PlayerData.instance.GetCurrentLevel()).ToString() + " Failed");
		
		failMessage.transform.position = new Vector3(
			Mathf.Clamp(inGameObject.transform.position.x, -250, 250),
			failMessage.transform.position.y,
			failMessage.transform.position.z);
		failMessage.active = true;
	}
	
	/// <summary>
	/// Not a pure query: it flags shapes or the egg as in water, shows the fail message, and on any
	/// end condition freezes shapes or moves the camera, then switches the manager to
	/// resultGameState and returns true.
	/// </summary>
	bool IsLevelFinished()
	{
		float waterLevel = -480.0f;
		bool hasShapeFallenInWater = false;
		
		foreach(ShapeDragComponent shape in mShapeList)
		{
			if (!shape.IsOnSpawnPoint() == true &&
				!shape.IsBeingDragged() == true)
			{
				// A released shape counts as newly in water when it is not yet flagged, is
				// falling, and is more than 512 units below the camera; after SetInWater the
				// IsInWater check stops it firing again.
				bool isShapeInWater = (
					!shape.IsInWater() == true &&
					shape.IsFalling() &&
					shape.gameObject.transform.position.y <
						Camera.main.transform.position.y - 512.0f);
			
				if (isShapeInWater == true)
				{
					shape.SetInWater();
					
					SetShapeInWater(ref hasShapeFallenInWater, shape.gameObject);
				}
			}
		}
		
		// The balance egg is tested against the fixed height -480, not against the camera.
		if (!hasShapeFallenInWater && level.IsBalanceLevel())
		{
			BalanceEgg balanceEgg = FindObjectOfType(typeof(BalanceEgg)) as BalanceEgg;
			if (balanceEgg != null && !balanceEgg.IsInWater())
			{
				if (balanceEgg.gameObject.transform.position.y < waterLevel)
				{
					balanceEgg.SetInWater();
					
					SetShapeInWater(ref hasShapeFallenInWater, balanceEgg.gameObject);
				}
			}
		}
		
		
		
		// On normal levels the higher line fish ends the level once its countdown is over; button
		// and balance levels replace this with the target fish, whatever the state.
		bool fishAwarded = Game.instance.HigherLineFishAwarded();
		fishAwarded = fishAwarded && meCurrentState != eInternalState.Countdown;
		
		if (level.IsButtonLevel() || level.IsBalanceLevel())
		{
			fishAwarded = Game.instance.TargetFishAwarded();
		}
		
		if (IsPlayerOutOfShapes() || hasShapeFallenInWater || fishAwarded)
		{
				// When the goal fish is missing, the camera pans back to height 0 over 0.5 s;
				// otherwise dragging is switched off and every released shape off its spawn point
				// is frozen in place.
				bool stopEarly_Normal 	= !level.IsButtonLevel() && !Game.instance.HigherLineFishAwarded();
				bool stopEarly_Button 	= level.IsButtonLevel() && !Game.instance.TargetFishAwarded();
			
				if (stopEarly_Normal || stopEarly_Button)
				{
					cameraComponent.MoveToTarget(0.0f, 0.5f);
				}
				else
				{
					foreach(ShapeDragComponent shape in mShapeList)
					{
						shape.SetDragEnabled(false);
						
						if (!shape.IsBeingDragged() && !shape.IsOnSpawnPoint())
						{
							shape.Freeze();
						}
					}
				}
			
			// Records whether the level ended because the player ran out of shapes.
			Game.instance.allShapesPlaced = IsPlayerOutOfShapes();
			
			inGameHUD.DeactivateRestartButton();
			mGameStateManager.SetState(resultGameState);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// None matches no case, so nothing advances until Start or OnEnter sets Preparing.
	/// </summary>
	public void StateUpdate()
	{
		switch (meCurrentState)
		{
		case eInternalState.Preparing:			UpdatePreparing();				break;
		case eInternalState.MovingToSpawnArea:	UpdateMovingToSpawnArea();		break;
		case eInternalState.WaitingForShapeSelection:	UpdateWaitingForShapeSelection();		break;
		case eInternalState.MovingToPlatformArea:	UpdateMovingToPlatformArea();		break;
		case eInternalState.WaitingForShapePlacement:	UpdateWaitingForShapePlacement();		break;
		case eInternalState.Countdown:			UpdateCountdown();				break;
		case eInternalState.BalanceChallenge:	UpdateBalanceChallenge();		break;
		case eInternalState.Bubbles:			UpdateBubbles();				break;
		}
	}
	
	/// <summary>
	/// The stage ends when every Bubble found is popped or after mBubblesDuration plus 2 s; with no
	/// Bubble objects found, areAllBubblesPopped stays true and it ends on the first frame.
	/// </summary>
	void UpdateBubbles()
	{
		Bubble[] bubbles = FindObjectsOfType(typeof(Bubble)) as Bubble[];
		bool areAllBubblesPopped = true;
		foreach (Bubble bubble in bubbles)
		{
			if (!bubble.isPopped)
			{
				areAllBubblesPopped = false;
			}
		}
		
		// The bubble fish is awarded once, when the popped count reaches the count spawned on
		// entry.
		if (!Game.instance.BubbleFishAwarded() &&
			Game.instance.poppedBubbledCount == Game.instance.bubbleCount)
		{
			Game.instance.SetBubbleFishAwarded();
			// The icon appears at the camera's x and y with z set to 0.
			Vector3 pos = Camera.main.transform.position;
			pos.z = 0.0f;
			bubbleAwardIcon.Activate(pos);
	        
			GameAudio.PlaySound(GameAudio.instance.starFishAward1);
			inGameHUD.fishCounter.AwardBubbleFish();
		}
		
		mStateTimer += Time.smoothDeltaTime;
		
		if (mStateTimer > mBubblesDuration + 2.0f || areAllBubblesPopped)
		{
			SetInternalState(eInternalState.MovingToSpawnArea);
		}
	}
	
	/// <summary>
	/// The flags are cleared first, so they show only what is true this frame: whether a shape is
	/// dragged, and whether a dragged shape touches another.
	/// </summary>
	void UpdateShapeStats()
	{
		int shapesInTower = mShapeList.Count;
		foreach(SpawnPoint spawnPoint in spawnPointList)
		{
			if (spawnPoint.IsOccupied())
			{
				shapesInTower--;
			}
		}
		
		Game.instance.shapeIsBeingDragged = false;
		Game.instance.isDraggedShapeContacting = false;
		foreach(ShapeDragComponent shape in mShapeList)
		{
			if (shape.IsBeingDragged())
			{
				shapesInTower--;
				Game.instance.shapeIsBeingDragged = true;
				
				if (shape.IsCollidingWithAnotherShape())
				{
					Game.instance.isDraggedShapeContacting = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Gives each spawn point this state, then restarts at Preparing.
	/// </summary>
	public override void OnEnter()
	{
		foreach(SpawnPoint spawnPoint in spawnPointList)
		{
			spawnPoint.SetInGameState(this);
		}
		SetInternalState(eInternalState.Preparing);
	}

	/// <summary>
	/// Hides the countdown, the unstable-tower warning and the spawn area, so none of them stay on
	/// screen after this state ends.
	/// </summary>
	public override void OnExit()
	{
		countdown.gameObject.active = false;
		unstableTowerWarningIcon.gameObject.active = false;
		spawnPointManager.HideSpawnArea();
	}
	
	/// <summary>
	/// The shape is recorded in any state, but only WaitingForShapeSelection moves the camera to
	/// the platform.
	/// </summary>
	public void OnShapeSelectedFromSpawnPoint(ShapeDragComponent inSelectedShape)
	{
		mNewestShape = inSelectedShape;
		if(meCurrentState == eInternalState.WaitingForShapeSelection)
		{
			SetInternalState(eInternalState.MovingToPlatformArea);
		}
	}
	
	/// <summary>
	/// PlaySelectedLevel runs on every Preparing frame. Levels 1, 3 and 5 leave at once and start a
	/// tutorial; others wait displayInitialPlatformDuration (2 s by default). Balance levels then
	/// go to BalanceChallenge instead of spawning waves.
	/// </summary>
	void UpdatePreparing()
	{
		mStateTimer += Time.smoothDeltaTime;

		int currentLevel = PlayerData.instance.GetLevelNumber(
			PlayerData.instance.GetCurrentZone(),
			PlayerData.instance.GetCurrentLevel());
			
		PlayerData.instance.PlaySelectedLevel();
		
		if (mStateTimer > displayInitialPlatformDuration ||
			currentLevel == 1 ||
			currentLevel == 3 ||
			currentLevel == 5)
		{
			if (currentLevel == 1 || currentLevel == 5)
			{
				InputManager.Instance.RunPlacementTutorial();
			}
			else if (currentLevel == 3)
			{
				InputManager.Instance.RunCrateSmashTutorial();
			}
			
			if (level.IsBalanceLevel())
			{
				SetInternalState(eInternalState.BalanceChallenge);
			}
			else
			{
				SetInternalState(eInternalState.MovingToSpawnArea);
			}
        }
	}
	
	/// <summary>
	/// Only the egg type starts the countdown here; a valid fish contact outranks the egg in
	/// GetCountdownFishAwardType, and no countdown starts while one holds.
	/// </summary>
	void UpdateBalanceChallenge()
	{
		if (GetCountdownFishAwardType() == eAwardCountdown.BalanceEgg)
		{
			SetInternalState(eInternalState.Countdown);
		}
	}
	
	/// <summary>
	/// When the camera has stopped, it waits for a selection; dragging a shape while the camera is
	/// still moving goes straight to MovingToPlatformArea.
	/// </summary>
	void UpdateMovingToSpawnArea()
	{
		if(cameraComponent.GetState() != CameraComponent.eState.MovingToTarget)
		{
			SetInternalState(eInternalState.WaitingForShapeSelection);
		}
		foreach(ShapeDragComponent shape in mShapeList)
		{
			if(shape.IsBeingDragged())
			{
				SetInternalState(eInternalState.MovingToPlatformArea);
			}
		}
	}
	void UpdateWaitingForShapeSelection()
	{
		foreach(ShapeDragComponent shape in mShapeList)
		{
			if(shape.IsBeingDragged())
			{
				SetInternalState(eInternalState.MovingToPlatformArea);
			}
		}
	}
	
	/// <summary>
	/// Priority is target fish, then lower line, then higher line, each only if not yet awarded and
	/// its contact is valid; the egg is considered only on balance levels and only when on its
	/// platform.
	/// </summary>
	eAwardCountdown GetCountdownFishAwardType()
	{
		if (!Game.instance.TargetFishAwarded() && targetFish.IsContactValid())
		{
			return eAwardCountdown.TargetFish;
		}
		
		// Award the lower line fish, if not awarded, and contact is valid
		if (!Game.instance.LowerLineFishAwarded() && lowerLineFish.IsContactValid())
		{
			return eAwardCountdown.LowerLineFish;
		}
		
		// Award the higher line fish, if not awarded already, and contact is valid
		if (!Game.instance.HigherLineFishAwarded() && higherLineFish.IsContactValid())
		{
			return eAwardCountdown.HigherLineFish;
		}
		
		if (level.IsBalanceLevel())
		{
			BalanceEgg balanceEgg = FindObjectOfType(typeof(BalanceEgg)) as BalanceEgg;
			if (balanceEgg != null && balanceEgg.IsOnPlatform())
			{
				return eAwardCountdown.BalanceEgg;
			}
			else
			{
				return eAwardCountdown.None;
			}
		}
		
		return eAwardCountdown.None;
	}
	
	/// <summary>
	/// The timer starts at 2.1: it shows 3 on the first frame, 2 when it crosses 1.4, 1 when it
	/// crosses 0.7, and pays out below 0. For a fish award, the payout marks that fish, so the next
	/// call returns a different type and the else branch leaves Countdown.
	/// </summary>
	void UpdateCountdown()
	{
		float timerbefore = mStateTimer;
		mStateTimer -= Time.smoothDeltaTime;
		
		if (meAwardCountdown == GetCountdownFishAwardType())
		{
			Vector3 countdownFishPosition = targetFish.GetPosition();
			if (meAwardCountdown == eAwardCountdown.LowerLineFish)
			{
				countdownFishPosition = lowerLineFish.GetPosition();
			}
			else if (meAwardCountdown == eAwardCountdown.HigherLineFish)
			{
				countdownFishPosition = higherLineFish.GetPosition();
			}
			else if (meAwardCountdown == eAwardCountdown.BalanceEgg)
			{
				BalanceEgg balanceEgg = FindObjectOfType(typeof(BalanceEgg)) as BalanceEgg;
				countdownFishPosition = balanceEgg.transform.position;			
			}
			
			// The IsHidden test keeps the 3 from being shown again on every frame above 1.4.
			if (mStateTimer > 1.4f && countdown.IsHidden())
			{
				countdown.Show(countdownFishPosition, 3);
			}
			else if (timerbefore >= 1.4f && mStateTimer < 1.4f)
			{
				countdown.Show(countdownFishPosition, 2);
				GameAudio.PlaySound(GameAudio.instance.countdownBeep);
			}
			else if (timerbefore >= 0.7f && mStateTimer < 0.7f)
			{
				countdown.Show(countdownFishPosition, 1);
				GameAudio.PlaySound(GameAudio.instance.countdownBeep);
			}
			
			// Each branch checks the award is still unclaimed, so frames spent below zero do not
			// award it twice.
			if (mStateTimer < 0.0f)
			{
				// Award the lower line fish, if not awarded
				if (meAwardCountdown == eAwardCountdown.LowerLineFish && !Game.instance.LowerLineFishAwarded())
				{
					Game.instance.SetLowerLineFishAwarded();
					
					lowerLineFish.SetFishAwarded();
				}
				// Award the higher line fish, if not awarded already
				else if (meAwardCountdown == eAwardCountdown.HigherLineFish && !Game.instance.HigherLineFishAwarded())
				{
					Game.instance.SetHigherLineFishAwarded();
					
					higherLineFish.SetFishAwarded();
					
					if (Game.instance.LowerLineFishAwarded() && Game.instance.HigherLineFishAwarded() && Game.instance.TargetFishAwarded())
					{
						resultGameState.TriggerFireworks();
					}
				}
				else if (meAwardCountdown == eAwardCountdown.TargetFish && !Game.instance.TargetFishAwarded())
				{
					Game.instance.SetTargetFishAwarded();
					targetFish.SetFishAwarded();
				}
				else if (meAwardCountdown == eAwardCountdown.BalanceEgg && !Game.instance.TargetFishAwarded())
				{
					BalanceEgg balanceEgg = FindObjectOfType(typeof(BalanceEgg)) as BalanceEgg;
			
					GameAudio.PlaySound(GameAudio.instance.starFishAward1);
					targetFish.fishAwardIcon.Activate(balanceEgg.transform.position);
					// Making the egg kinematic with gravity off pins it where it was awarded.
					balanceEgg.rigidbody.isKinematic = true;
					balanceEgg.rigidbody.useGravity = false;
					Game.instance.SetTargetFishAwarded();
				}
				
				// Balance and button levels trigger fireworks on any payout in this state.
				if (level.IsBalanceLevel() || level.IsButtonLevel())
				{
					resultGameState.TriggerFireworks();
				}
				
				mFishAwardedLastWave = true;
				
				countdown.Hide();
			}
		}
		else
		{
			// The award became invalid or changed: balance levels go back to the challenge, other
			// levels go back to placement unless out of shapes, in which case Countdown continues.
			if (level.IsBalanceLevel())
			{
				SetInternalState(eInternalState.BalanceChallenge);
			}
			else if (!IsPlayerOutOfShapes())
			{
				SetInternalState(eInternalState.WaitingForShapePlacement);
			}
		}
	}
	
	/// <summary>
	/// Waits for the camera to finish its move before allowing placement.
	/// </summary>
	void UpdateMovingToPlatformArea()
	{
		if(cameraComponent.GetState() != CameraComponent.eState.MovingToTarget)
		{
			SetInternalState(eInternalState.WaitingForShapePlacement);
		}
	}
	
	/// <summary>
	/// Once every shape is placed, it moves on after waitForShapePlacementDelay if the tower is
	/// stable, or after a further maxUnstableStateWaitDuration if not: with the defaults that is
	/// about 2 s, or at most about 7 s. A shape still held or untouched resets both timers.
	/// </summary>
	void UpdateWaitingForShapePlacement()
	{
		// On button levels, nothing happens while all buttons are down and the target fish is
		// still hidden.
		if (level.IsButtonLevel() && level.AreAllFishButtonsPressedDown() && !targetFish.IsVisible())
		{
			return; // This means the fish is spawning soon!
		}
		
		if (GetCountdownFishAwardType() != eAwardCountdown.None)
		{
			SetInternalState(eInternalState.Countdown);
		}
		else if(AllShapesHaveBeenPlaced())
		{
			mStateTimer += Time.smoothDeltaTime;
			if(mStateTimer > waitForShapePlacementDelay)
			{
				if(!mAllShapesAreStable)
				{
					mMaxUnstableStateWaitTimer += Time.smoothDeltaTime;
					if(mMaxUnstableStateWaitTimer > maxUnstableStateWaitDuration)
					{
						SetInternalState(eInternalState.MovingToSpawnArea);
					}
				}
				else
				{
					SetInternalState(eInternalState.MovingToSpawnArea);
				}
			}
		}
		else
		{
			mMaxUnstableStateWaitTimer = 0.0f;
			mStateTimer = 0.0f;
		}
	}
	
	/// <summary>
	/// Finds the highest placed shape, starting from a floor of -256, stores it in
	/// Game.highestShapeHeight, and puts the spawn area 325 higher; for example, a top shape at 100
	/// gives 425, and no placed shape gives 69.
	/// </summary>
	void CalculateNewSpawnPointHeight()
	{
		float platformHeightAboveLastPlacedShape = 325.0f;
		float maxPlacedShapeHeight = -256.0f;
		foreach(ShapeDragComponent shape in mShapeList)
		{
			if(!shape.IsBeingDragged() && !shape.IsOnSpawnPoint())
			{
				if(shape.transform.position.y > maxPlacedShapeHeight)
				{
					maxPlacedShapeHeight = shape.transform.position.y;
				}
			}
		}
		
		Game.instance.highestShapeHeight = maxPlacedShapeHeight;
		
		maxPlacedShapeHeight += platformHeightAboveLastPlacedShape;
		
		spawnPointManager.SetSpawnAreaHeight(maxPlacedShapeHeight);
	}
	/// <summary>
	/// The first switch does the exit work for the old state and the second does the entry work for
	/// the new one; a nested call from an entry case runs the same way.
	/// </summary>
	void SetInternalState(eInternalState inNewState)
	{
		switch(meCurrentState)
		{
		case eInternalState.Countdown:
			meAwardCountdown = eAwardCountdown.None;
			countdown.Hide();
			break;
		// Leaving selection hides an empty spawn area; otherwise it raises the area when the
		// level's wave count is above 1.
		case eInternalState.WaitingForShapeSelection:
			bool isPlatformEmpty = true;
			foreach(SpawnPoint spawnPoint in spawnPointList)
			{
				if(spawnPoint.IsOccupied())
				{
					isPlatformEmpty = false;
				}
			}
			if(isPlatformEmpty)
			{
				spawnPointManager.HideSpawnArea();
			}
			else if(level.GetCurrentWaveCount() > 1)
			{
				spawnPointManager.MoveHigher();
			}
			break;
		// Input through the ring becomes active only after Preparing ends.
		case eInternalState.Preparing:
			InputRing.instance.activated = true;
			break;
		// Leaving Bubbles undoes its camera lock and shape freeze and clears the bubble count.
		case eInternalState.Bubbles:
            cameraComponent.AllowFreeMovement();
            foreach(ShapeDragComponent shape in mShapeList)
			{
				shape.UnFreeze();
			}
            inGameHUD.HideBubbleTimer();
            Game.instance.bubbleCount = 0;
            break;
        }
		
		meCurrentState = inNewState;
		// Every state starts with a zero timer; Countdown entry then sets it to 2.1.
		mStateTimer = 0;
		
		switch(meCurrentState)
		{
			case eInternalState.Bubbles:
			{
            	// Between 10 and 17 bubbles, at 0.6 s each; for example, 12 bubbles give 7.2 s,
            	// doubled to 14.4 s on level 4.
            	int bubbleCount = Random.Range(10, 18);
            	mBubblesDuration  = bubbleCount * 0.6f;

                int currentLevel = PlayerData.instance.GetLevelNumber(
                    PlayerData.instance.GetCurrentZone(),
                    PlayerData.instance.GetCurrentLevel());
                    
                if (currentLevel == 4)
                {
                	mBubblesDuration *= 2.0f;
                }
                
            	for (int x = 0; x < bubbleCount; ++x)
            	{
            		// Each bubble is large or small with equal chance, placed within ±150 x and
            		// ±200 y of the camera, with z forced to 35, and lives for the whole stage.
            		GameObject newBubble = Instantiate(
            			Random.Range(0.0f, 1.0f) < 0.5f ?
            				bubbleLargePrefab : 
            				bubbleSmallPrefab) as GameObject;
            		
            		var cameraTarget = cameraComponent.transform.position;
            		float xOffset = Random.Range(-150.0f, 150.0f);
            		float yOffset = Random.Range(-200.0f, 200.0f);
            		Vector3 newBubblePos = cameraTarget + new Vector3(xOffset, yOffset, newBubble.transform.position.z);
            		newBubblePos.z = 35.0f;
            			
            		newBubble.transform.position = newBubblePos;
            		newBubble.GetComponent<Bubble>().lifeDuration = mBubblesDuration;
            	}
            						
            	// The camera is locked and shapes are frozen for the stage; leaving Bubbles
            	// reverses both.
            	cameraComponent.LockMovement();
            	
	            foreach(ShapeDragComponent shape in mShapeList)
				{
					shape.Freeze();
				}
				
				// The popped count is reset before the new total is set, so the equality test in
				// UpdateBubbles starts fresh.
				Game.instance.poppedBubbledCount = 0;
            	Game.instance.bubbleCount = bubbleCount;
            	
            	bubbleTimer.Run(mBubblesDuration);
            	
            	if (currentLevel == 4)
            	{
            		InputManager.Instance.RunBubbleTutorial();
            	}
            	
	            inGameHUD.ShowBubbleTimer();
			}
			break;
			
			case eInternalState.MovingToSpawnArea:
			{
				// A new wave spawns only when every spawn point is empty. The first time enough
				// fish are held on a normal level, it goes to Bubbles instead and returns, and
				// leaving Bubbles re-enters this state to spawn the wave.
				bool isNewWave = false;
				if (IsReadyForNextWave())
				{
					bool doBubbleStage = !mHasDoneBubbles &&
						!level.IsBalanceLevel() &&
						!level.IsButtonLevel() &&
						!(mDoBubblesAtFishCount > inGameHUD.fishCounter.GetAwardedFish());
					
					if (doBubbleStage)
					{
						SetInternalState(eInternalState.Bubbles);
						mHasDoneBubbles = true;
						return;
					}
					
					SpawnNextWave();
					isNewWave = true;
				}
				
				// A new wave shows the spawn area; otherwise the area is lowered back.
				CalculateNewSpawnPointHeight();
				if (isNewWave)
				{
					spawnPointManager.ShowSpawnArea();
				}
				else
				{
					spawnPointManager.MoveLower();
				}
				
				// Camera target is the highest placed shape plus 325, at least 0; for example,
				// -300 gives 25, and with no placed shape float.MinValue plus 325 is raised to 0.
				float maxPlacedShapeHeight = float.MinValue;
				int shapeCount = 0;
				foreach(ShapeDragComponent shape in mShapeList)
				{
					if(!shape.IsBeingDragged() && !shape.IsOnSpawnPoint())
					{
						if(shape.transform.position.y > maxPlacedShapeHeight)
						{
							maxPlacedShapeHeight = shape.transform.position.y;
							shapeCount++;
						}
					}
				}
					
				maxPlacedShapeHeight += 325.0f;
				maxPlacedShapeHeight = Mathf.Max(0.0f, maxPlacedShapeHeight);
				
				if (!AllShapesSpawnedAndPlaced())
				{
					// The camera may go up to 256 above that target.
					cameraComponent.SetMaxHeight(maxPlacedShapeHeight + 256.0f);
					
					cameraComponent.MoveToTarget(maxPlacedShapeHeight, upCameraTransitionDuration);
				}
				
				
				// The thumbs-up plays only for a new wave after a shape has been placed, and only
				// if no fish paid out during the wave; the sound is chosen 50/50.
				if(isNewWave && mNewestShape != null && !mFishAwardedLastWave)
				{
					if(Random.Range(0, 2) == 0)
					{
						GameAudio.PlaySound(GameAudio.instance.thumbsUp1);
					}
					else
					{
						GameAudio.PlaySound(GameAudio.instance.thumbsUp2);
					}
					rewardIcon.Activate(mNewestShape.gameObject.transform.position);
				}
				
				Game.instance.DisableCameraUpMovementInFreeMode();
				
				mFishAwardedLastWave = false;
			}
			break;
			case eInternalState.BalanceChallenge:
				cameraComponent.AllowFreeMovement();
				break;
			case eInternalState.MovingToPlatformArea:
				break;
			case eInternalState.Countdown:
				// Captures which award this countdown is for; the 2.1 s timer covers the 3, 2, 1
				// display.
				meAwardCountdown = GetCountdownFishAwardType();
				mMaxUnstableStateWaitTimer = 0.0f;
				
				mStateTimer = 2.1f;
				
				GameAudio.PlaySound(GameAudio.instance.countdownBeep);
				break;
			case eInternalState.WaitingForShapeSelection:
				// The wave HUD appears only when the level reports a newly spawned wave, which is
				// then marked.
				if(level.GetNewWaveHasSpawned())
				{
					level.MarkWaveSpawned();
					nextUpHUD.ShowNextWave(true);
					HUDWaveCount.instance.Activate();
				}
				break;
			case eInternalState.WaitingForShapePlacement:
				cameraComponent.AllowFreeMovement();
				break;
			
		}
	}
	/// <summary>
	/// True only when no spawn point is occupied; an empty spawn list also gives true.
	/// </summary>
	bool IsReadyForNextWave()
	{
		bool isReadyForNextWave = true;
		foreach(SpawnPoint spawnPoint in spawnPointList)
		{
			if(spawnPoint.IsOccupied())
			{
				isReadyForNextWave = false;
			}
		}
		return isReadyForNextWave;
	}
	
	bool AllShapesSpawnedAndPlaced()
	{
		bool spawnPointOccupied = false;
		foreach(SpawnPoint spawnPoint in spawnPointList)
		{
			if(spawnPoint.IsOccupied())
			{
				spawnPointOccupied = false;
			}
		}
		
		return spawnPointOccupied;
	}
	
	/// <summary>
	/// Has a side effect: the timer advances on every call while all shapes are placed, the tower
	/// is stable and no countdown runs, and any failing call resets it; it returns true only once 3
	/// s have built up.
	/// </summary>
	bool IsPlayerOutOfShapes()
	{
		bool areWePossiblyOutOfShapes = AllShapesSpawnedAndPlaced();
		if (areWePossiblyOutOfShapes)
		{
			areWePossiblyOutOfShapes = AllShapesHaveBeenPlaced();
		}
		
		areWePossiblyOutOfShapes = areWePossiblyOutOfShapes && mAllShapesAreStable && 
			meCurrentState != eInternalState.Countdown;
		
		if (areWePossiblyOutOfShapes)
		{
			mOutOfShapesTimer += Time.smoothDeltaTime;
		}
		else
		{
			mOutOfShapesTimer = 0.0f;
		}
		
		areWePossiblyOutOfShapes = areWePossiblyOutOfShapes && mOutOfShapesTimer >= 3.0f;
		
		return areWePossiblyOutOfShapes;
	}
	
	/// <summary>
	/// Shapes still on spawn points are ignored, and an empty list counts as all placed.
	/// </summary>
	bool AllShapesHaveBeenPlaced()
	{
		bool hasPlacedAllShapes = true;
		foreach(ShapeDragComponent shape in mShapeList)
		{
			if(!shape.IsOnSpawnPoint())
			{
				// if a shape has a collision count of less than 1
				// then it hasn't touched anything yet.
				// also, it's not in the place of falling, it should be held by the user
				if(shape.IsBeingDragged() || (!shape.IsGoldOrAnvil() && shape.GetCollisionCount() < 1))
				{
					hasPlacedAllShapes = false;
				} 
			}
		}
		
		return hasPlacedAllShapes;
	}
	/// <summary>
	/// Shapes being dragged or on spawn points never make the tower unstable. A change in stability
	/// is adopted only after it persists for stableStateChangeWaitDuration (0.3 s), and any frame
	/// that agrees with the flag resets the wait, so brief wobbles do not flicker the warning.
	/// </summary>
	void CheckThatAllShapesAreStable()
	{
		bool shapesAreStable = true;
		int shapesNotOnSpawnPoint = 0;
		foreach(ShapeDragComponent shape in mShapeList)
		{
			if(!shape.IsBeingDragged())
			{
				if(shape.gameObject.rigidbody.angularVelocity.magnitude > stableAngularVelocity && !shape.IsOnSpawnPoint())
				{
					shapesAreStable = false;
				}
				if(shape.gameObject.rigidbody.velocity.magnitude > stableLinearVelocity && !shape.IsOnSpawnPoint())
				{
					shapesAreStable = false;
				}
				if(!shape.IsOnSpawnPoint())
				{
					shapesNotOnSpawnPoint++;
				}
			}
		}
		
		if(shapesAreStable != mAllShapesAreStable)
		{
			mStableStateChangeTimer += Time.smoothDeltaTime;
			if(mStableStateChangeTimer > stableStateChangeWaitDuration)
			{
				mAllShapesAreStable = shapesAreStable;
				mStableStateChangeTimer = 0.0f;
			}
		}
		else
		{
			mStableStateChangeTimer = 0.0f;
		}
		
		// Hide warning icon when counting down
		if (meCurrentState != eInternalState.Countdown)
		{
			// The warning shows only while the tower is unstable, and never during a countdown.
			unstableTowerWarningIcon.renderer.enabled = !mAllShapesAreStable;
		}
		else
		{
			unstableTowerWarningIcon.renderer.enabled = false;
		}
		
    	// Shapes being dragged still count as remaining; for example, 8 shapes with 3 released off
    	// their spawn points gives 5.
    	Game.instance.remainingShapes = level.GetTotalShapeCount() - shapesNotOnSpawnPoint;
	}
	/// <summary>
	/// Shape x goes to spawnPointList[x], so a wave must not exceed the number of spawn points. A
	/// null spawn, or a spawn with no ShapeDragComponent, leaves its point empty. A single-shape
	/// wave calls ZeroPosition on its point instead of ResetPosition.
	/// </summary>
	void SpawnNextWave()
	{
		int shapeSpawncount = level.GetNextWaveSpawnCount();
		for (int x = 0; x < shapeSpawncount; ++x)
		{
			GameObject newDragObject = level.SpawnNextShape();
			if (newDragObject != null)
			{
				ShapeDragComponent dragComponent = newDragObject.GetComponent<ShapeDragComponent>();
				if (dragComponent != null)
				{
					mShapeList.Add(dragComponent);
					// Start is invoked directly here, ahead of the position change and
					// SetSpawnPoint.
					dragComponent.Start();
					
					if (shapeSpawncount > 1)
					{
						spawnPointList[x].ResetPosition();
					}
					else
					{
						spawnPointList[x].ZeroPosition();
					}
					
					// The shape takes the spawn point's x and y but keeps its own z.
					dragComponent.gameObject.transform.position = new Vector3(
						spawnPointList[x].transform.position.x, 
						spawnPointList[x].transform.position.y, 
						dragComponent.gameObject.transform.position.z);
					
					spawnPointList[x].SetCurrentShape(dragComponent);
					dragComponent.SetSpawnPoint(spawnPointList[x]);
				}
			}
		}
	}
}

/*
 * Runs the in-game HUD screen. On each entry it resets counters, labels and helper widgets. It
 * also slides a level-unlocked icon across the view, swaps the fish counter for a bubble timer
 * through coroutines, and handles the restart and skip buttons. OnEnter allows every BalanceBlock
 * to be destroyed and OnExit disallows it, so the flag is on only while this screen is entered.
 * While the screen is active and no transition is running, it holds Time.timeScale at 1.
 */
using UnityEngine;
using System.Collections;


public class InGameHUD : GUIScreen
{
	public FishCounter fishCounter;
	public LocalisedTextComponent levelLabelText;
	public CameraComponent cameraComponent;
	public GameObject unlockedLevelIcon;

	public Level level;
	public HUD hud;
	public HUDWaveCount waveCountHUD;

	public GameObject bubbleTimer;

	public SkipLevelScreen skipLevelScreen;

    public GameObject restartTutorialText;

	/// <summary>
	/// Seconds since the unlock message started. Update picks the phase from this timer, not from
	/// the tween's state.
	/// </summary>
	private float levelUnlockedTimer = 0.0f;
	private bool isUnlockMessageActive = false;

    public GameObject failMessage;

	public NextUpHUD nextUpHUD;

	enum eUnlockMessageState
	{
		InActive,
		TransitioningIn,
		Displaying,
		TransitioningOut,	
	}
	
	/// <summary>
	/// Tracks the unlock phase so the slide-out tween and sound start only once, on the first frame
	/// past the display time.
	/// </summary>
	private eUnlockMessageState meUnlockMessageState = eUnlockMessageState.InActive;
	private bool restartButtonActive = true;
	
	public override float GetTransitionTime()
	{
		return 0.8f;
	}

	public override Tween.EaseType GetTransitionCurve()
	{
		return Tween.EaseType.easeOutBounce;
	}

	private Tween mTween;

	public override void OnEnter()
	{
		// Created on first entry and then reused. ActivateLevelUnlockMessage runs this tween, so
		// that method needs OnEnter to have run at least once.
		if(mTween == null)
		{
			mTween = Tween.Create(Tween.IgnoreTimeScale.False);
		}
		
		bubbleTimer.SetActive(false);
		fishCounter.gameObject.transform.localPosition = Vector3.zero;

		restartButtonActive = true;
		
		int zoneNum = PlayerData.instance.GetCurrentZone();
		int levelNum = PlayerData.instance.GetCurrentLevel();
		levelLabelText.SetString(PlayerData.instance.GetLevelNumber(zoneNum, levelNum).ToString());
        restartTutorialText.SetActive(PlayerData.instance.GetLevelNumber(zoneNum, levelNum) == 8);
        failMessage.active = false;

		// Balance levels hide the next-up display entirely; other levels show the next wave at
		// once, without the slide.
		if(level.IsBalanceLevel())
		{
			nextUpHUD.gameObject.SetActiveRecursively(false);
		}
		else 
		{
			nextUpHUD.ShowNextWave(false);
		}

		fishCounter.Start();

		BalanceBlock[] balanceBlocks = FindObjectsOfType(typeof(BalanceBlock)) as BalanceBlock[];
		foreach(BalanceBlock balanceBlock in balanceBlocks)
		{
			balanceBlock.canBeDestroyed = true;
        }
		
		// If we entered this screen with the message in a non-inactive state, we've just retried
		// a level so set the state back to inactive.
		if(isUnlockMessageActive)
		{
            levelUnlockedTimer = 0.0f;
            // 768 is the slide-in start, since Update places the icon at x = 768 * (1 - 0) when
            // the tween begins.
            unlockedLevelIcon.transform.position = new Vector3(768f, unlockedLevelIcon.transform.position.y, unlockedLevelIcon.transform.position.z);

			isUnlockMessageActive = false;

			mTween.Stop();
		}

		// Puts the wave banner back off-screen and hidden for the new attempt.
		waveCountHUD.ResetState();
	}

	public void ActivateLevelUnlockMessage()
	{
		levelUnlockedTimer = 0.0f;
		isUnlockMessageActive = true;

		meUnlockMessageState = eUnlockMessageState.TransitioningIn;
		mTween.Run(Tween.EaseType.easeOutBack, 0.75f);

		GameAudio.PlaySound(GameAudio.instance.guiSlide);
	}

	protected override void Update()
	{
		base.Update();

		if(IsActive() && !GUIScreenManager.sIsTransitioning)
		{
			// Undoes a time scale of 0 set elsewhere, such as by the pause menu, once this screen
			// is back and settled. During a screen transition the scale is left alone.
			Time.timeScale = 1;
		}

		if(isUnlockMessageActive)
		{
			levelUnlockedTimer += Time.smoothDeltaTime;
			
			float transitionTime = 0.75f;
			float displayTime = 1.5f;
			
			// Timeline in seconds: 0 to 0.75 slides in from x 768 to 0 by the tween, 0.75 to 2.25
			// holds, 2.25 to 3.0 slides out to x -768, and after 3.0 the message ends. A frame
			// landing exactly on 0.75 or 2.25 matches no branch and leaves the icon where it was.
			if(levelUnlockedTimer < transitionTime)
			{
				float percentage = mTween.GetValue();
				unlockedLevelIcon.transform.position = new Vector3(768 * (1 - percentage), unlockedLevelIcon.transform.position.y, unlockedLevelIcon.transform.position.z);
			}
			else if(levelUnlockedTimer > transitionTime && levelUnlockedTimer < transitionTime + displayTime)
			{
				meUnlockMessageState = eUnlockMessageState.Displaying;
			}
			else if(levelUnlockedTimer > transitionTime + displayTime && levelUnlockedTimer <= transitionTime * 2 + displayTime)
			{
				if(meUnlockMessageState == eUnlockMessageState.Displaying)
				{
					mTween.Run(Tween.EaseType.easeOutBack, transitionTime);
					meUnlockMessageState = eUnlockMessageState.TransitioningOut;
					GameAudio.PlaySound(GameAudio.instance.guiSlide);
				}

				// The slide-out position comes from the elapsed fraction, not the tween. At a
				// timer of 2.625 the fraction is 0.5, giving x = -768 * SmoothStep(0.5).
				float percentage = GameMaths.SmoothStep((levelUnlockedTimer - (transitionTime + displayTime)) / transitionTime);
				unlockedLevelIcon.transform.position = new Vector3(-768 * percentage, unlockedLevelIcon.transform.position.y, unlockedLevelIcon.transform.position.z);
			}
			else if(levelUnlockedTimer > transitionTime * 2 + displayTime)
			{			
				isUnlockMessageActive = false;
				meUnlockMessageState = eUnlockMessageState.InActive;
			}
		}
		
		// Follows the flag every frame, so the icon disappears as soon as the message ends or is
		// cancelled on re-entry.
		unlockedLevelIcon.SetActiveRecursively(isUnlockMessageActive);
	}

	public override void OnExit()
	{
		// make sure that once we have stopped moving the overall speed of the boxes back to normal.
		BalanceBlock[] balanceBlocks = FindObjectsOfType(typeof(BalanceBlock)) as BalanceBlock[];
		foreach(BalanceBlock balanceBlock in balanceBlocks)
		{
			balanceBlock.canBeDestroyed = false;
		}

		bubbleTimer.SetActive(false);
		fishCounter.gameObject.SetActive(true);

		// Cancels any bubble-timer show or hide still waiting on the camera, so it cannot toggle
		// widgets after the screen has left.
		StopAllCoroutines();
	}

	public override void OnButtonDown(GameObject inGameObject, string inObjectName)
	{
		// Holding a button pauses the camera; both a release and a completed press resume it.
		cameraComponent.Pause();
	}

	public override void OnButtonUp(GameObject inGameObject, string inObjectName)
	{
		cameraComponent.Resume();
	}

	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		// Restart is ignored after DeactivateRestartButton has been called, until the next OnEnter
		// turns it back on.
		if(inObjectName.Contains("RestartButton") && restartButtonActive)
		{
            Game.instance.bubbleCount = 0;
			Game.instance.ResetLevel();
		}
		else if(inObjectName.Contains("SkipButton"))
		{
			int zoneNum = PlayerData.instance.GetCurrentZone();
			int levelNum = PlayerData.instance.GetCurrentLevel() + 1;
			
			// levelNum is the next level's index. When it reaches PlayerData.levelCount there is
			// no next level, so the player returns to the zone screen through loading level 1. For
			// example, with a levelCount of 10, skipping from level 9 gives 10, which is not below
			// 10.
			if(levelNum < PlayerData.levelCount)
			{
				bool isLevelLocked = !PlayerData.instance.IsLevelUnlocked(zoneNum, levelNum);
				
				if(isLevelLocked)
				{
					// A locked next level routes to the skip-level screen instead of starting it.
					SetNextScreen(skipLevelScreen);
				}
				else
				{
                    Game.instance.bubbleCount = 0;
					PlayerData.instance.SetCurrentLevel(levelNum);
					Game.instance.PlayNextLevel();
					Time.timeScale = 1;
				}
			}
			else
			{
				PlayerData.instance.SetReturnScreen("ZoneScreen");
				hud.ActivateLoadingToLevel(1);
				Time.timeScale = 1;
			}
		}

		cameraComponent.Resume();
	}
	
	public void DeactivateRestartButton()
	{
		restartButtonActive = false;
	}
	
	public void ShowBubbleTimer()
	{
		// The coroutine runs on this component, so OnExit's StopAllCoroutines cancels it partway
		// through.
		StartCoroutine(DoShowBubbleTimer());
	}

	IEnumerator DoShowBubbleTimer()
	{
		// wait for the camera to stop moving toward the basket before moving the fish counter. That's enough time to sync up the positions.
		while(cameraComponent.GetState() == CameraComponent.eState.MovingToTarget)
		{
			yield return null;
		}

		// move the fish counter towards the center of the screen before hiding.
		yield return StartCoroutine(GameMaths.MoveToPosition(fishCounter.gameObject, Vector3.zero, Vector3.up * 145, 0.3f, true, Tween.EaseType.easeInOutQuad));

		// wait again for the camera to stop moving before showing the bubble timer
		while(cameraComponent.GetState() == CameraComponent.eState.MovingToTarget)
		{
			yield return null;
		}

		bubbleTimer.SetActive(true);
		fishCounter.gameObject.SetActive(false);

		// Drops the timer from 600 to 450 with a bounce over 1.25 s, after the counter has risen
		// 145 units over 0.3 s.
		yield return StartCoroutine(GameMaths.MoveToPosition(bubbleTimer, Vector3.up * 600, Vector3.up * 450, 1.25f, true, Tween.EaseType.easeOutBounce));
	}
	
	public void HideBubbleTimer()
	{
		StartCoroutine(DoHideBubbleTimer());
	}

	/// <summary>
	/// Reverses DoShowBubbleTimer: the timer rises from 450 back to 600 in 0.3 s, then the fish
	/// counter drops from 145 to its rest position at zero.
	/// </summary>
	IEnumerator DoHideBubbleTimer()
	{
		// wait for the camera to stop moving toward the basket before hiding the bubble timer. That's enough time to sync up the positions.
		while(cameraComponent.GetState() == CameraComponent.eState.MovingToTarget)
		{
			yield return null;
		}

		yield return StartCoroutine(GameMaths.MoveToPosition(bubbleTimer, Vector3.up * 450, Vector3.up * 600, 0.3f, true, Tween.EaseType.easeInOutQuad));

		// wait again for the camera to stop moving before showing the fish counter
		while(cameraComponent.GetState() == CameraComponent.eState.MovingToTarget)
		{
			yield return null;
		}

		bubbleTimer.SetActive(false);
		fishCounter.gameObject.SetActive(true);

		yield return StartCoroutine(GameMaths.MoveToPosition(fishCounter.gameObject, Vector3.up * 145, Vector3.zero, 1.25f, true, Tween.EaseType.easeOutBounce));
	}
}

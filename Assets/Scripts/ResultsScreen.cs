/*
 * Plays the end-of-level results sequence as a timed state machine. OnEnter resets every panel to
 * its off-screen start, counts the fish earned from three Game flags, and begins with either a
 * camera scan or the background slide. SetState resets the shared timer and calls OnEnterState,
 * which starts the single shared tween, plays a sound and switches renderers on or off. Each
 * frame, Update reads that tween to animate the current element and, when it finishes, picks the
 * next state. That chain runs through the ray, the fish awards, an optional unlock panel and then
 * the buttons. SetResultsGameState must have supplied mResultGameState before the award states
 * query it.
 */
using System;
using System.Linq;
using UnityEngine;

public class ResultsScreen : GUIScreen
{
    /// <summary>
    /// Member order matters: Update uses &gt;= comparisons against ScreenBackgroundSlide and
    /// ButtonsPopUp to decide which music fades run, so reordering members changes when those fades
    /// start.
    /// </summary>
    private enum eState
    {
        InActive,
        CameraScanDown,
        ScreenBackgroundSlide,
        ScaleRotatingRay,
        AwardFirstFish,
        AwardSecondFish,
        AwardThirdFish,
        AwardChallengeFish,
        AwardBubbleFish,
        LevelUnlockedSlideOn,
        ButtonsPopUp,
        Finished
    }

    public Level level;

    public HUD hud;
    public FishUpdateScreen fishUpdateScreen;
    public GameObject gameCenterButton;

    /// <summary>
    /// Fish count held for this level before this result, set from outside. It decides which awards
    /// are already visible when the background slides in, and whether the result counts as
    /// improved. Only the values 0 to 3 are handled explicitly.
    /// </summary>
    public int prevFishCountForLevel = 0;

    public CameraComponent cameraComponent;
    public GameObject levelUnlocked;
    public GameObject levelUnlockedLabel;
    public GameObject improvedResultLabel;
    public GameObject zoneUnlockedLabel;
    public GameObject firstFishAward;
    public GameObject secondFishAward;
    public GameObject thirdFishAward;
    public GameObject challengeFishAward;
    public GameObject bubbleFishAward;
    public GameObject goodTextLabel;
    public GameObject greatTextLabel;
    public GameObject excellentTextLabel;
    public GameObject ray;
    public GameObject background;
    public GameObject challengeBackground;
    public GameObject screenBackground;
    public GameObject buttonGroup;

    public GameObject unlockedNextLevelIcon;
    public GameObject unlockedZone2Icon;
    public GameObject unlockedZone3Icon;
    public GameObject unlockedZone4Icon;
    public GameObject unlockedZone5Icon;
    public GameObject thumbsUpIcon;

    public GameObject resultsBackgroundGroup;
    public GameObject shakeVFX;

    public AudioSource mainMusic;
    public AudioSource resultMusic;

    public float timeCameraTransitionDuration = 2.0f;
    public float timeScreenBackgroundTransitionDuration = 0.5f;
    public float timeRayScaleDuration = 3.0f;
    public float timeAwardFishDuration = 1.0f;
    public float timeUnlockedTransitionDuration = 0.75f;
    public float timeButtonPopUpTransitionDuration = 0.75f;

    /// <summary>
    /// Authored scales, captured so the tweens can animate towards them. The ray is scaled from
    /// zero up to rayScale, and each fish award shrinks from twice its scale down to it.
    /// </summary>
    private Vector3 rayScale = Vector3.zero;
    private Vector3 firstFishScale = Vector3.zero;
    private Vector3 secondFishScale = Vector3.zero;
    private Vector3 thirdFishScale = Vector3.zero;
    private Vector3 challengeFishScale = Vector3.zero;

    /// <summary>
    /// Provides the level/zone unlock flags. It is null until SetResultsGameState is called.
    /// </summary>
    private ResultGameState mResultGameState;
    private eState mState = eState.InActive;
    private float mStateTimer = 0.0f;
    /// <summary>
    /// True when the level already had at least one fish and this run earned more. It is worked out
    /// on entering ScreenBackgroundSlide.
    /// </summary>
    private bool mIsImprovedResult = false;
    /// <summary>
    /// A single tween is shared by every animated state. Each OnEnterState call restarts it with a
    /// new ease and duration, and Update reads GetValue and IsFinished from it.
    /// </summary>
    private Tween mTween = null;
    /// <summary>
    /// Number of fish earned this run, from 0 to 3, counted in OnEnter. It decides how many award
    /// states play and which praise label appears.
    /// </summary>
    private int mAwardedFishCount = 0;

    /// <summary>
    /// Controls whether the bubble award is rendered when the background slides in.
    /// </summary>
    public bool mHadBubbleFish = false;

    /// <summary>
    /// Captures the authored scales and hides the ray. The tween is created here, so Start must run
    /// before any state that calls mTween.Run.
    /// </summary>
    protected override void Start() 
    { 
        rayScale = ray.transform.localScale;
        ray.transform.localScale = Vector3.zero;
        
        firstFishScale = firstFishAward.transform.localScale;
        secondFishScale = secondFishAward.transform.localScale;
        thirdFishScale = thirdFishAward.transform.localScale;
        challengeFishScale = challengeFishAward.transform.localScale;

        mTween = Tween.Create(Tween.IgnoreTimeScale.False);
    }

    /// <summary>
    /// Every transition goes through here, so the timer always restarts at zero and the entry logic
    /// for the new state always runs.
    /// </summary>
    private void SetState(eState inState)
    {
        mState = inState;
        mStateTimer = 0.0f;
        OnEnterState(mState);
    }

    /// <summary>
    /// Per-state setup: it starts the tween for the state, plays its sound and sets which labels
    /// and icons render. Update then drives the animation.
    /// </summary>
    private void OnEnterState(eState inState)
    {
        switch (inState)
        {
            // The camera moves to target 0 over the transition time. Update leaves this state on
            // mStateTimer, not on a tween.
            case eState.CameraScanDown:
                cameraComponent.MoveToTarget(0.0f, timeCameraTransitionDuration);
                break;

            case eState.ScreenBackgroundSlide:
                EnableRender(screenBackground, true);
                cameraComponent.LockMovement();
                mTween.Run(Tween.EaseType.easeOutBounce, timeScreenBackgroundTransitionDuration);
                GameAudio.PlaySound(GameAudio.instance.celebration);
                // Challenge levels (button or balance levels) use a separate background. Exactly
                // one of the two backgrounds renders.
                EnableRender(background, (!level.IsButtonLevel() && !level.IsBalanceLevel()));
                EnableRender(challengeBackground, (level.IsButtonLevel() || level.IsBalanceLevel()));
                // The award states animate from twice these scales down to them, so the current
                // scales are taken as each icon's resting size.
                firstFishScale = firstFishAward.transform.localScale;
                secondFishScale = secondFishAward.transform.localScale;
                thirdFishScale = thirdFishAward.transform.localScale;
                challengeFishScale = challengeFishAward.transform.localScale;

                int fishCountBeforeResults = prevFishCountForLevel;

                // Stops the punch rotation on every award before the sequence starts. Each award
                // state restarts it once its own drop-in tween ends.
                firstFishAward.GetComponent<PunchRotationAnimation>().Stop();
                secondFishAward.GetComponent<PunchRotationAnimation>().Stop();
                thirdFishAward.GetComponent<PunchRotationAnimation>().Stop();
                challengeFishAward.GetComponent<PunchRotationAnimation>().Stop();

                EnableRender(bubbleFishAward, mHadBubbleFish);

                // Challenge levels hide the three regular fish and show the challenge fish only if
                // it was earned on an earlier run.
                if (level.IsButtonLevel() || level.IsBalanceLevel())
				{
					EnableRender(firstFishAward, false);
					EnableRender(secondFishAward, false);
					EnableRender(thirdFishAward, false);
                    EnableRender(challengeFishAward, fishCountBeforeResults > 0);
				}
				else
                {
                    // Shows the awards held before this result. For example, a previous count of 2
                    // shows the first and second fish. The award states re-enable the icons as
                    // they play.
                    if (fishCountBeforeResults == 0)
                    {
                        EnableRender(firstFishAward, false);
                        EnableRender(secondFishAward, false);
                        EnableRender(thirdFishAward, false);
                    }
                    else if (fishCountBeforeResults == 1)
                    {
                        EnableRender(firstFishAward, true);
                        EnableRender(secondFishAward, false);
                        EnableRender(thirdFishAward, false);
                    }
                    else if (fishCountBeforeResults == 2)
                    {
                        EnableRender(firstFishAward, true);
                        EnableRender(secondFishAward, true);
                        EnableRender(thirdFishAward, false);
                    }
                    else if (fishCountBeforeResults == 3)
                    {
                        EnableRender(firstFishAward, true);
                        EnableRender(secondFishAward, true);
                        EnableRender(thirdFishAward, true);
                    }

                    EnableRender(challengeFishAward, false);
                }

                // Example: a previous count of 1 with 3 awarded gives true. A previous count of 0
                // gives false whatever was earned, so a first completion is never reported as
                // improved.
                mIsImprovedResult = fishCountBeforeResults > 0 && fishCountBeforeResults < mAwardedFishCount;

                // Three fish, or any challenge level, gives the top label. Two fish gives the
                // middle label. Any other count, 0 included, gives the lowest label.
                if (mAwardedFishCount == 3 || level.IsButtonLevel() || level.IsBalanceLevel())
                {
                    EnableRender(goodTextLabel, false);
                    EnableRender(greatTextLabel, false);
                    EnableRender(excellentTextLabel, true);
                }
                else if (mAwardedFishCount == 2)
                {
                    EnableRender(goodTextLabel, false);
                    EnableRender(greatTextLabel, true);
                    EnableRender(excellentTextLabel, false);
                }
                else
                {
                    EnableRender(goodTextLabel, true);
                    EnableRender(greatTextLabel, false);
                    EnableRender(excellentTextLabel, false);
                }
                break;

            // Each award state restarts the tween with an ease-in, plays the clank and makes its
            // icon render. Update then shrinks the icon onto its resting scale.
            case eState.AwardFirstFish:
                mTween.Run(Tween.EaseType.easeInQuart, timeAwardFishDuration);
                GameAudio.PlaySound(GameAudio.instance.clank);
                EnableRender(firstFishAward, true);
                break;

            case eState.AwardSecondFish:
                mTween.Run(Tween.EaseType.easeInQuart, timeAwardFishDuration);
                GameAudio.PlaySound(GameAudio.instance.clank);
                EnableRender(secondFishAward, true);
                break;

            case eState.AwardThirdFish:
                mTween.Run(Tween.EaseType.easeInQuart, timeAwardFishDuration);
                GameAudio.PlaySound(GameAudio.instance.clank);
                EnableRender(thirdFishAward, true);
                break;

			case eState.AwardChallengeFish:
				mTween.Run(Tween.EaseType.easeInQuart, timeAwardFishDuration);
                GameAudio.PlaySound(GameAudio.instance.clank);
                EnableRender(challengeFishAward, true);
				break;

            case eState.AwardBubbleFish:
                mTween.Run(Tween.EaseType.easeInQuart, timeAwardFishDuration);
                GameAudio.PlaySound(GameAudio.instance.clank);
                EnableRender(bubbleFishAward, true);
                break;

            // The panel reports only one thing, with priority zone unlock, then level unlock, then
            // improved result. Each branch turns off the labels and icons the other branches use.
            case eState.LevelUnlockedSlideOn:
                mTween.Run(Tween.EaseType.easeOutBack, timeUnlockedTransitionDuration);
                GameAudio.PlaySound(GameAudio.instance.guiSlide);
                EnableRender(levelUnlocked, true);

                if (mResultGameState.WasNewZoneUnlocked())
                {
                    EnableRender(improvedResultLabel, false);
                    EnableRender(levelUnlockedLabel, false);
                    EnableRender(zoneUnlockedLabel, true);
                    EnableRender(unlockedNextLevelIcon, false);
                    EnableRender(thumbsUpIcon, false);
                    // The zone icon is chosen from Game.instance.unlockedZone. A value outside 2
                    // to 5 leaves all four zone icons as they were.
                    if (Game.instance.unlockedZone == 2)
                    {
                        EnableRender(unlockedZone2Icon, true);
                        EnableRender(unlockedZone3Icon, false);
                        EnableRender(unlockedZone4Icon, false);
                        EnableRender(unlockedZone5Icon, false);
                    }
                    else if(Game.instance.unlockedZone == 3)
                    {
                        EnableRender(unlockedZone2Icon, false);
                        EnableRender(unlockedZone3Icon, true);
                        EnableRender(unlockedZone4Icon, false);
                        EnableRender(unlockedZone5Icon, false);
                    }
                    else if (Game.instance.unlockedZone == 4)
                    {
                        EnableRender(unlockedZone2Icon, false);
                        EnableRender(unlockedZone3Icon, false);
                        EnableRender(unlockedZone4Icon, true);
                        EnableRender(unlockedZone5Icon, false);
                    }
                    else if (Game.instance.unlockedZone == 5)
                    {
                        EnableRender(unlockedZone2Icon, false);
                        EnableRender(unlockedZone3Icon, false);
                        EnableRender(unlockedZone4Icon, false);
                        EnableRender(unlockedZone5Icon, true);
                    }
                }
                else if (mResultGameState.WasNewLevelUnlocked())
                {
                    EnableRender(levelUnlockedLabel, true);
                    EnableRender(zoneUnlockedLabel, false);
                    EnableRender(improvedResultLabel, false);
                    EnableRender(unlockedNextLevelIcon, true);
                    EnableRender(thumbsUpIcon, false);
                    EnableRender(unlockedZone2Icon, false);
                    EnableRender(unlockedZone3Icon, false);
                    EnableRender(unlockedZone4Icon, false);
                    EnableRender(unlockedZone5Icon, false);
                }
                else if (mIsImprovedResult)
                {
                    EnableRender(thumbsUpIcon, true);
                    EnableRender(improvedResultLabel, true);
                    EnableRender(levelUnlockedLabel, false);
                    EnableRender(zoneUnlockedLabel, false);
                    EnableRender(unlockedNextLevelIcon, false);
                    EnableRender(unlockedZone2Icon, false);
                    EnableRender(unlockedZone3Icon, false);
                    EnableRender(unlockedZone4Icon, false);
                    EnableRender(unlockedZone5Icon, false);
                }
                break;

            case eState.ButtonsPopUp:
                mTween.Run(Tween.EaseType.easeOutBack, timeButtonPopUpTransitionDuration);           
                // The result music starts silent. Update raises its volume each frame from this
                // state onward.
                resultMusic.Play();
                resultMusic.volume = 0;
                GameAudio.PlaySound(GameAudio.instance.hudSlide);
                break;

            // The ray uses an ease-out over timeRayScaleDuration. Update multiplies rayScale by
            // the tween value.
            case eState.ScaleRotatingRay:
                mTween.Run(Tween.EaseType.easeOutQuart, timeRayScaleDuration);
                break;
        }
    }

    /// <summary>
    /// Shakes the results background by up to 20 units on x and y for 0.3 seconds. It also spawns
    /// the shake effect at the given position, moved 5 units along -z.
    /// </summary>
    private void Shake(Vector3 position)
    {
        iTween.ShakePosition(resultsBackgroundGroup, new Vector3(20.0f, 20.0f, 0.0f), 0.3f); 
        position.z -= 5.0f;
        GameObject shakeObject = Instantiate(shakeVFX) as GameObject;
        shakeObject.transform.position = position;
    }

	protected override void Update()
    {
        base.Update();

        // smoothDeltaTime drives the state timer and both music fades. Time.timeScale applies to
        // it.
        mStateTimer += Time.smoothDeltaTime;

        if (mState >= eState.ScreenBackgroundSlide)
        {
            // The main music loses 1 volume unit per second from the background slide onward and
            // is clamped at 0.
            mainMusic.volume = Mathf.Max((mainMusic.volume - Time.smoothDeltaTime), 0.0f);
        }

        if (mState >= eState.ButtonsPopUp)
        {
            // The result music gains 0.5 volume units per second, capped at the player's music
            // volume. For example, it takes 2 seconds to go from 0 to a cap of 1.
            resultMusic.volume = Mathf.Min((resultMusic.volume + (Time.smoothDeltaTime * 0.5f)), PlayerData.instance.GetMusicVolume());
        }

        switch (mState)
        {
            case eState.InActive:
                break;

            case eState.CameraScanDown:
                if (mStateTimer >= timeCameraTransitionDuration)
                {
                    SetState(eState.ScreenBackgroundSlide);
                }
                break;

            case eState.ScreenBackgroundSlide:

                // The clamp keeps the offset within 0 to 768 (1024 × 0.75), even if the bounce
                // tween returns a value outside 0 to 1. A value of 0 leaves the panels at x = 768,
                // where OnEnter placed them, and a value of 1 brings them to x = 0.
                float slideValue = mTween.GetValue();
                slideValue = Mathf.Clamp(slideValue, 0.0f, 1.0f);
                screenBackground.transform.localPosition = new Vector3(1024.0f * 0.75f * (1.0f - slideValue), 
                                                                        screenBackground.transform.localPosition.y,
                                                                        screenBackground.transform.localPosition.z);

                resultsBackgroundGroup.transform.localPosition = new Vector3(1024.0f * 0.75f * (1.0f - slideValue), 
                                                                             resultsBackgroundGroup.transform.localPosition.y, 
                                                                             resultsBackgroundGroup.transform.localPosition.z);

                if (mTween.IsFinished())
                {
                    SetState(eState.ScaleRotatingRay);
                }
                break;

            case eState.ScaleRotatingRay:

                float rayScaleValue = mTween.GetValue();
                ray.transform.localScale = rayScale * rayScaleValue;

                if (mTween.IsFinished())
                {
					// Challenge levels skip the three regular fish and award only the challenge
					// fish.
					if (level.IsButtonLevel() || level.IsBalanceLevel())
					{
						SetState(eState.AwardChallengeFish);
					}
					else
					{
						SetState(eState.AwardFirstFish);
					}
                }
                break;

            case eState.AwardFirstFish:
                float firstFishValue = mTween.GetValue();
                // The scale equals firstFishScale × (2 − v). At v = 0 the icon is double size, and
                // at v = 1 it rests at its captured scale, so it appears to drop into place.
                firstFishAward.transform.localScale = firstFishScale + (firstFishScale * (1.0f - firstFishValue));

                if (mTween.IsFinished())
                {
                    firstFishAward.GetComponent<PunchRotationAnimation>().Run();
                    Shake(firstFishAward.transform.position);
                    // The chain goes to the next fish if more were earned, then to the bubble fish
                    // if Game reports one, then to the unlock panel if there is anything to
                    // report, and otherwise straight to the buttons.
                    if (mAwardedFishCount > 1)
                    {
                        SetState(eState.AwardSecondFish);
                    }
                    else if (Game.instance.BubbleFishAwarded())
                    {
                        SetState(eState.AwardBubbleFish);
                    }
                    else if (mResultGameState.WasNewLevelUnlocked() || mResultGameState.WasNewZoneUnlocked() || mIsImprovedResult)
                    {
                        SetState(eState.LevelUnlockedSlideOn);
                    }
                    else
                    {
                        SetState(eState.ButtonsPopUp);
                    }
                }
                break;

            case eState.AwardSecondFish:
                float secondFishValue = mTween.GetValue();
                secondFishAward.transform.localScale = secondFishScale + (secondFishScale * (1.0f - secondFishValue));

                if (mTween.IsFinished())
                {
                    Shake(secondFishAward.transform.position);
                    secondFishAward.GetComponent<PunchRotationAnimation>().Run();
                    // The third fish plays only when all three were earned.
                    if (mAwardedFishCount > 2)
                    {
                        SetState(eState.AwardThirdFish);
                    }
                    else if (Game.instance.BubbleFishAwarded())
                    {
                        SetState(eState.AwardBubbleFish);
                    }
                    else if (mResultGameState.WasNewLevelUnlocked() || mResultGameState.WasNewZoneUnlocked() || mIsImprovedResult)
                    {
                        SetState(eState.LevelUnlockedSlideOn);
                    }
                    else
                    {
                        SetState(eState.ButtonsPopUp);
                    }
                }
                break;

            case eState.AwardThirdFish:
                float thirdFishValue = mTween.GetValue();
                thirdFishAward.transform.localScale = thirdFishScale + (thirdFishScale * (1.0f - thirdFishValue));

                if (mTween.IsFinished())
                {
                    Shake(thirdFishAward.transform.position);
                    thirdFishAward.GetComponent<PunchRotationAnimation>().Run();
                    // After the third fish there is no further fish to check, so the chain goes to
                    // the bubble, unlock or button steps.
                    if (Game.instance.BubbleFishAwarded())
                    {
                        SetState(eState.AwardBubbleFish);
                    }
                    else if (mResultGameState.WasNewLevelUnlocked() || mResultGameState.WasNewZoneUnlocked() || mIsImprovedResult)
                    {
                        SetState(eState.LevelUnlockedSlideOn);
                    }
                    else
                    {
                        SetState(eState.ButtonsPopUp);
                    }
                }
                break;

			case eState.AwardChallengeFish:
				float challengeFishValue = mTween.GetValue();
				challengeFishAward.transform.localScale = challengeFishScale + (challengeFishScale * (1.0f - challengeFishValue));
				
				if (mTween.IsFinished())
				{
					Shake(challengeFishAward.transform.position);
                    challengeFishAward.GetComponent<PunchRotationAnimation>().Run();
					// The challenge fish never leads to the bubble award. It continues only to the
					// unlock panel or the buttons.
					if (mResultGameState.WasNewLevelUnlocked() || mResultGameState.WasNewZoneUnlocked() || mIsImprovedResult)
					{
						SetState(eState.LevelUnlockedSlideOn);
					}
					else
					{
						SetState(eState.ButtonsPopUp);
					}
				}
				break;

            case eState.AwardBubbleFish:
                float bubbleFishValue = mTween.GetValue();
                // Unlike the other awards, the bubble fish scales from Vector3.one × 2 down to
                // Vector3.one rather than from a captured scale.
                bubbleFishAward.transform.localScale = Vector3.one + (Vector3.one * (1.0f - bubbleFishValue));

                if (mTween.IsFinished())
                {
                    Shake(bubbleFishAward.transform.position);
                    if (mResultGameState.WasNewLevelUnlocked() || mResultGameState.WasNewZoneUnlocked() || mIsImprovedResult)
                    {
                        SetState(eState.LevelUnlockedSlideOn);
                    }
                    else
                    {
                        SetState(eState.ButtonsPopUp);
                    }
                }
                break;

            case eState.LevelUnlockedSlideOn:
                float unlockedValue = mTween.GetValue();               
                // Slides the unlock panel from x = 768 to 0. Because the tween uses easeOutBack,
                // the panel briefly overshoots past 0 before settling.
                levelUnlocked.transform.localPosition = new Vector3(1024.0f * 0.75f * (1.0f - unlockedValue),
                                                         levelUnlocked.transform.localPosition.y,
                                                         levelUnlocked.transform.localPosition.z);

                if (mTween.IsFinished())
                {
                    SetState(eState.ButtonsPopUp);
                }
                break;

            case eState.ButtonsPopUp:
                float popUpValue = mTween.GetValue();
                // Raises the button group from y = −200 (set in OnEnter) to y = 0.
                buttonGroup.transform.localPosition = new Vector3(buttonGroup.transform.localPosition.x,
                                                                 -200.0f * (1.0f - popUpValue),
                                                                 buttonGroup.transform.localPosition.z);
                if (mTween.IsFinished())
                {
                    SetState(eState.Finished);
                }
                break;

            // Stays idle until the next OnEnter starts the sequence again.
            case eState.Finished:
                break;
        }
    }

    /// <summary>
    /// Toggles the renderer on the object and, recursively, on all its descendants. Objects stay
    /// active, so their scripts keep running while hidden.
    /// </summary>
    void EnableRender(GameObject inGameObject, bool inEnable)
    {
        if (inGameObject.renderer != null)
        {
            inGameObject.renderer.enabled = inEnable;
        }

        foreach (Transform child in inGameObject.transform)
        {
            EnableRender(child.gameObject, inEnable);
        }
    }

    public override void OnEnter()
    {
        // The Game Center button is hidden on every platform except the editor and iPhone.
        if (!Application.isEditor && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            gameCenterButton.SetActive(false);
        }

        EnableRender(levelUnlocked, false);
        EnableRender(screenBackground, false);

        // Every panel is placed at the start of its slide (768 units to the right, buttons 200
        // units down) and the ray at zero scale. This way the first animated frame matches and
        // nothing from an earlier result shows.
        transform.position = new Vector3(1024.0f * 0.75f, transform.position.y, transform.position.z);
        screenBackground.transform.localPosition = new Vector3(1024.0f * 0.75f,
                                                         screenBackground.transform.localPosition.y,
                                                         screenBackground.transform.localPosition.z);

        resultsBackgroundGroup.transform.localPosition = new Vector3(1024.0f * 0.75f,
                                                                     resultsBackgroundGroup.transform.localPosition.y,
                                                                     resultsBackgroundGroup.transform.localPosition.z);

        levelUnlocked.transform.localPosition = new Vector3(1024.0f * 0.75f,
                                                    levelUnlocked.transform.localPosition.y,
                                                    levelUnlocked.transform.localPosition.z);

        buttonGroup.transform.localPosition = new Vector3(buttonGroup.transform.localPosition.x,
                                                        -200.0f,
                                                        buttonGroup.transform.localPosition.z);

        ray.transform.localScale = Vector3.zero;

        // The count must be reset because OnEnter runs for every result. Each of the three Game
        // award flags adds one.
        mAwardedFishCount = 0;

        if (Game.instance.LowerLineFishAwarded())
        {
            ++mAwardedFishCount;
        }

        if (Game.instance.HigherLineFishAwarded())
        {
            ++mAwardedFishCount;
        }

        if (Game.instance.TargetFishAwarded())
        {
            ++mAwardedFishCount;
        }

        // The camera scan runs only for a strong result or a challenge level. For example, lower
        // line plus target (2 fish without the higher line) skips the scan and goes straight to
        // the background slide.
        if (Game.instance.allShapesPlaced || mAwardedFishCount == 3 || (mAwardedFishCount == 2 && Game.instance.HigherLineFishAwarded()) || level.IsButtonLevel() || level.IsBalanceLevel())
        {
            SetState(eState.CameraScanDown);
        }
        else
        {
            SetState(eState.ScreenBackgroundSlide);
        }
    }

    public override void OnExit()
    {
		// Player data is saved whenever the results screen is left.
		PlayerData.instance.Save();
    }

    /// <summary>
    /// Must be called before the sequence reaches an award state, because those states and the
    /// unlock panel read the unlock flags from this object.
    /// </summary>
    public void SetResultsGameState(ResultGameState inResultsGameState)
    {
        mResultGameState = inResultsGameState;
    }

    public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
    {
        // Buttons are matched by substring of the object name. base.OnButtonPressed still runs for
        // every button after the specific handling.
        if (inObjectName.Contains("RestartButton"))
        {
            Game.instance.ResetLevel(false);
            // Restarting stops the result music, which would otherwise keep playing into the
            // replayed level.
            resultMusic.Stop();
        }
        else if (inObjectName.Contains("GameCenterButton"))
        {
            GameCenter.OpenGameCenter();
        }
        else if (inObjectName.Contains("FacebookButton"))
        {
            SocialManager.Instance.Facebook();
        }
        else if (inObjectName.Contains("TwitterButton"))
        {
            SocialManager.Instance.Twitter();
        }

        base.OnButtonPressed(inGameObject, inObjectName);
    }
}

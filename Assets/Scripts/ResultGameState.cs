/*
 * Runs the end-of-level step. OnEnter records whether the level already had its bubble fish and
 * whether the run failed. Update keeps the camera locked and waits 2 s after a failure or 4 s
 * after a success before SetState(Active) resolves the result. A success awards and saves fish,
 * computes the gain for the fish update screen and shows the results screen. A failure shows the
 * failed screen and resets the level, or offers a skip after repeated failures. TriggerFireworks
 * runs one burst of random fireworks per visit, which OnExit stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultGameState : GameStateBase
{
    private enum eState
    {
        Waiting,
        Active
    }

    public HUD hud;
    public CameraComponent cameraComponent;
    public GameObject[] fireworks;
    public ResultsScreen resultsScreen;

    bool mNewZoneUnlocked = false;
    bool mNewLevelUnlocked = false;
    bool mWasLevelFailed = false;
    bool mIsPlayingFireworks = false;
    eState mState;
    float mStateTimer;
    /// <summary>
    /// Counts consecutive failures; it is cleared on any success or when a skip is offered, and
    /// ResetState does not clear it.
    /// </summary>
    int mLevelAttempts;

    /// <summary>
    /// Clears only the unlock and failure flags; mLevelAttempts, mState and the fireworks flag keep
    /// their values.
    /// </summary>
    public override void ResetState()
    {
        mNewZoneUnlocked = false;
        mNewLevelUnlocked = false;
        mWasLevelFailed = false;
    }

    // Use this for initialization
    private void Start()
    {
        resultsScreen.SetResultsGameState(this);
    }

    private void SetState(eState inState)
    {
        mState = inState;
        mStateTimer = 0;

        if (mState == eState.Active)
        {
            InputRing.instance.activated = false;
            if (Game.instance.LowerLineFishAwarded() || Game.instance.HigherLineFishAwarded() || Game.instance.TargetFishAwarded())
            {
                mLevelAttempts = 0;
                int unlockedZoneID = -1;

                // A success is any of the three line or target fish, and each counts as one, so
                // fishAwarded is 1 to 3 here.
                int fishAwarded = 0;
                if (Game.instance.LowerLineFishAwarded()) fishAwarded++;
                if (Game.instance.HigherLineFishAwarded()) fishAwarded++;
                if (Game.instance.TargetFishAwarded()) fishAwarded++;

                if (Game.instance.BubbleFishAwarded())
                {
                    PlayerData.instance.AwardBubbleFish(
                        PlayerData.instance.GetCurrentZone(),
                        PlayerData.instance.GetCurrentLevel());
                }

                // Analytics
                Dictionary<string, string> vParams = new Dictionary<string, string>();
                vParams["Fish Awarded"] = fishAwarded.ToString();

                AnalyticsManager.Instance.LogEventParams(
                    "Level " + PlayerData.instance.GetLevelNumber(
                    PlayerData.instance.GetCurrentZone(),
                    PlayerData.instance.GetCurrentLevel()).ToString() +
                    " Complete"
                    , vParams);


                // Cache the previous fish count
                int prevFishCountForCurrentLevel = PlayerData.instance.GetFishCountForLevel(
                    PlayerData.instance.GetCurrentZone(),
                    PlayerData.instance.GetCurrentLevel());

                // The stored count was read just before this call, so it is the level's count
                // before this run. AwardFish fills mNewLevelUnlocked and unlockedZoneID through
                // ref.
                PlayerData.instance.AwardFish(fishAwarded, ref mNewLevelUnlocked, ref unlockedZoneID,
                    PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel());

                resultsScreen.prevFishCountForLevel = prevFishCountForCurrentLevel;

                // Only fish beyond the previous count are gained: a previous count of 1 with 3
                // awarded gives 2, and a previous count of 3 with 2 awarded gives 0.
                resultsScreen.fishUpdateScreen.fishDelta =
                    fishAwarded > prevFishCountForCurrentLevel ?
                    fishAwarded - prevFishCountForCurrentLevel : 0;


                // mHadBubbleFish was read in OnEnter, before AwardBubbleFish above, so the bubble
                // fish adds one only on the run that first earns it.
                if (!resultsScreen.mHadBubbleFish && Game.instance.BubbleFishAwarded())
                    resultsScreen.fishUpdateScreen.fishDelta++;

                // unlockedZoneID stays -1 unless AwardFish changed it; the zone number stored on
                // Game is one more than that ID.
                mNewZoneUnlocked = !(unlockedZoneID == -1);
                GameCenter.CalculateAchievementProgress();
                hud.SetCurrentScreen(resultsScreen, true, false);
                if (WasNewZoneUnlocked())
                {
                    Game.instance.unlockedZone = unlockedZoneID + 1;
                }
            }
            else
            {
                bool unlockNextLevel = false;
                int currentZone = PlayerData.instance.GetCurrentZone();

                // unlockNextLevel is true only when a next level exists and is still locked.
                if (PlayerData.instance.GetCurrentLevel() + 1 < PlayerData.levelCount)
                {
                    unlockNextLevel = !PlayerData.instance.IsLevelUnlocked(currentZone,
                        PlayerData.instance.GetCurrentLevel() + 1);
                }

                // The first two failures show the failed screen and reset the level. The third
                // failure in a row, with the next level still locked, offers the skip instead and
                // restarts the count. If there is no locked next level, the failed screen shows
                // every time.
                if (mLevelAttempts < 2 || !unlockNextLevel)
                {
                    GameAudio.PlaySound(GameAudio.instance.penguinFalling);
                    hud.SetCurrentScreenByName("FailedScreen", false, false);
                    Game.instance.ResetLevel(true);

                    mLevelAttempts++;
                }
                else
                {
                    mLevelAttempts = 0;
                    hud.SetCurrentScreenByName("SkipLevelScreen", true, false);

                    AnalyticsManager.Instance.LogEvent("Skip Level Offered");
                }
            }

            PlayerData.instance.Save();
        }
    }

    public override void Update()
    {
        mStateTimer += Time.smoothDeltaTime;
        if (mState == eState.Waiting)
        {
            // In both states, a freely moving camera is locked again each frame.
            if (cameraComponent.GetState() == CameraComponent.eState.Free)
            {
                cameraComponent.LockMovement();
            }

            if ((mWasLevelFailed && mStateTimer > 2.0f) || (!mWasLevelFailed && mStateTimer > 4.0f))
            {
                SetState(eState.Active);
            }
        }
        else
        {
            if (cameraComponent.GetState() == CameraComponent.eState.Free)
            {
                cameraComponent.LockMovement();
            }
        }
    }

    public override void OnEnter()
    {
        // Read before SetState(Active) awards the bubble fish, so it reflects the level as it was
        // before this run.
        resultsScreen.mHadBubbleFish = PlayerData.instance.HasBubbleFish(
            PlayerData.instance.GetCurrentZone(),
            PlayerData.instance.GetCurrentLevel());

        // Failure means none of the three line or target fish were awarded; a bubble fish alone
        // does not make a success.
        mWasLevelFailed = !Game.instance.LowerLineFishAwarded() &&
                          !Game.instance.HigherLineFishAwarded() &&
                          !Game.instance.TargetFishAwarded();
        SetState(eState.Waiting);

        PlayerData.instance.previousLevelNum = PlayerData.instance.GetLevelNumber(
            PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel());
    }

    public override void OnExit()
    {
        StopAllCoroutines();
        mIsPlayingFireworks = false;
    }

    public bool WasNewZoneUnlocked()
    {
        return mNewZoneUnlocked;
    }
    public bool WasNewLevelUnlocked()
    {
        return mNewLevelUnlocked;
    }

    public void TriggerFireworks()
    {
        // The flag stays set after the burst ends, so only one burst plays until OnExit clears it.
        if (!mIsPlayingFireworks)
        {
            StartCoroutine(DoFireworks());
            mIsPlayingFireworks = true;
        }
    }

    IEnumerator DoFireworks()
    {
        float startTime = Time.time;

        while (true)
        {
            // Every 0.1 to 0.4 s, a random prefab is spawned at z 550, offset from the camera by
            // -230 to 230 in x and -100 to 350 in y.
            int fireworkID = UnityEngine.Random.Range(0, fireworks.Length);

            GameObject particles = Instantiate(fireworks[fireworkID]) as GameObject;

            GameAudio.PlaySound(GameAudio.instance.firework);

            Vector3 pos = Camera.main.transform.position;
            pos.z = 550.0f;
            pos.x += Random.Range(-230.0f, 230.0f);
            pos.y += Random.Range(-100.0f, 350.0f);
            particles.transform.position = pos;

            yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));

            // Checked after each wait, so spawning ends at the first check more than 10 s after
            // the start.
            if (Time.time > startTime + 10)
            {
                yield break;
            }
        }
    }
}

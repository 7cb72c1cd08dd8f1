/*
 * Shows up to three fish markers plus a bubble fish for the current level, starting from the fish
 * already stored in PlayerData and animating each new award. Start, which ResetState also runs,
 * sets the markers from the stored count. AwardFish and AwardBubbleFish pick a marker and restart
 * one shared tween. Update then shrinks that marker from triple size to normal, and afterwards
 * plays a clank, shakes this object and runs the marker's punch rotation. Only one marker animates
 * at a time.
 */
using UnityEngine;

public class FishCounter : LevelResetComponent
{
    public Level level;
    public GameObject firstFishNew;
    public GameObject secondFishNew;
    public GameObject thirdFishNew;
    public GameObject bubbleFish;
    public GameObject levelHeader;
    public GameObject challengeLevelHeader;
    public InGameHUD inGameHUD;

    public float awardDuration = 1.0f;

    GameObject mLastAwardedFish;
    int mAwardCount;

    bool mbIsAwardingFish = false;

    public int prevFishCount;

    Tween mTween;

    /// <summary>
    /// Start re-reads PlayerData and creates a new tween; the last awarded marker's scale is
    /// restored here because the shrink may have been cut off partway.
    /// </summary>
    public override void ResetState()
    {
        Start();
        mbIsAwardingFish = false;
        if (mLastAwardedFish != null) mLastAwardedFish.transform.localScale = Vector3.one;
    }

    public void Start()
    {
        mTween = Tween.Create(Tween.IgnoreTimeScale.False);

        prevFishCount = PlayerData.instance.GetFishCountForLevel(PlayerData.instance.GetCurrentZone(),
                                                                 PlayerData.instance.GetCurrentLevel());
        bubbleFish.SetActiveRecursively(PlayerData.instance.HasBubbleFish(PlayerData.instance.GetCurrentZone(),
                                                                          PlayerData.instance.GetCurrentLevel()));

        // Button and balance levels use only secondFishNew, shown if any fish is already stored.
        // Other levels light one marker per stored fish, so a count of 2 shows the first and
        // second markers.
        if (level.IsButtonLevel() || level.IsBalanceLevel())
        {
            firstFishNew.active = false;
            secondFishNew.active = prevFishCount > 0;
            thirdFishNew.active = false;
        }
        else
        {
            if (prevFishCount == 0)
            {
                firstFishNew.active = false;
                secondFishNew.active = false;
                thirdFishNew.active = false;
            }
            if (prevFishCount == 1)
            {
                firstFishNew.active = true;
                secondFishNew.active = false;
                thirdFishNew.active = false;
            }
            if (prevFishCount == 2)
            {
                firstFishNew.active = true;
                secondFishNew.active = true;
                thirdFishNew.active = false;
            }
            if (prevFishCount == 3)
            {
                firstFishNew.active = true;
                secondFishNew.active = true;
                thirdFishNew.active = true;
            }
        }

        firstFishNew.GetComponent<PunchRotationAnimation>().Stop();
        secondFishNew.GetComponent<PunchRotationAnimation>().Stop();
        thirdFishNew.GetComponent<PunchRotationAnimation>().Stop();
        bubbleFish.GetComponent<PunchRotationAnimation>().Stop();

        mAwardCount = 0;
        // The two headers are exclusive: button and balance levels show the challenge header, and
        // all other levels show the normal one.
        levelHeader.active =
            !level.IsButtonLevel() &&
            !level.IsBalanceLevel();

        challengeLevelHeader.active = !levelHeader.active;
    }

    void Update()
    {
        if (mbIsAwardingFish)
        {
            float t1 = mTween.GetValue();
            // Scale is 1 + 2 × (1 − t1): a tween value of 0 gives triple size, 0.5 gives double
            // and 1 gives normal size.
            mLastAwardedFish.transform.localScale = Vector3.one + (Vector3.one * 2) * (1.0f - t1);

            if (mTween.IsFinished())
            {
                GameAudio.PlaySound(GameAudio.instance.clank);
                iTween.ShakePosition(this.gameObject, new Vector3(10, 10, 0), 0.3f);
                mbIsAwardingFish = false;
                mLastAwardedFish.GetComponent<PunchRotationAnimation>().Run();
            }
        }
    }

    public void AwardFish()
    {
        // If a previous award is still shrinking, its marker snaps to normal size before the tween
        // restarts for the new one.
        if (mbIsAwardingFish) mLastAwardedFish.transform.localScale = Vector3.one;


        // award fish
        mAwardCount++;

        if (level.IsButtonLevel() || level.IsBalanceLevel())
        {
            mLastAwardedFish = secondFishNew;
        }
        else
        {
            // The award count picks the markers in order; a fourth call leaves mLastAwardedFish on
            // the third marker.
            if (mAwardCount == 1)
            {
                mLastAwardedFish = firstFishNew;

                // On the first award, for level indices below 9 whose next level is still locked,
                // the HUD shows the unlock message.
                if (PlayerData.instance.GetCurrentLevel() < 9 &&
                    !PlayerData.instance.IsLevelUnlocked(PlayerData.instance.GetCurrentZone(),
                    PlayerData.instance.GetCurrentLevel() + 1))
                {
                    inGameHUD.ActivateLevelUnlockMessage();
                }
            }
            else if (mAwardCount == 2)
            {
                mLastAwardedFish = secondFishNew;
            }
            else if (mAwardCount == 3)
            {
                mLastAwardedFish = thirdFishNew;
            }
        }

        mTween.Run(Tween.EaseType.easeInQuart, awardDuration);

        mbIsAwardingFish = true;

        mLastAwardedFish.active = true;
    }

    public void AwardBubbleFish()
    {
        // Uses the same tween and shrink as AwardFish but does not raise mAwardCount, so
        // GetAwardedFish never includes the bubble fish.
        if (mbIsAwardingFish) mLastAwardedFish.transform.localScale = Vector3.one;

        mTween.Run(Tween.EaseType.easeInQuart, awardDuration);

        mbIsAwardingFish = true;

        mLastAwardedFish = bubbleFish;
        mLastAwardedFish.SetActiveRecursively(true);
    }

    public int GetAwardedFish()
    {
        return mAwardCount;
    }
}

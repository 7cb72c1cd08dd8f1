/*
 * A floating reward icon shown above a given position. It rises steadily while it scales up, stays
 * displayed, then scales down. When it finishes it can award a fish to the fish counter. Activate
 * starts the cycle only from Hidden, Update runs the timed states, and ResetState returns the icon
 * to hidden when the level resets.
 */
using UnityEngine;

public class RewardIcon : LevelResetComponent
{
    enum eState
    {
        Hidden,
        ScalingUp,
        Displayed,
        ScalingDown,
    }
        
    public FishCounter fishCounter = null;
    public GameObject[] rewardIcons;
    public bool isFishAward = false;
    public bool isBubbleReward = false;

    private eState mState = eState.Hidden;
    private float mStateTimer = 0.0f;
    private int mFishAwardCount = 0;

    public float scaleDuration = 1.0f;
    public float displayDuration = 1.0f;
    public float travelDistance = 256.0f;
    public float heightOffset = 100.0f;
  
    /// <summary>
    /// The authored scale, captured in Start. It is the full size that the scale-up reaches and the
    /// scale-down starts from.
    /// </summary>
    private Vector3 mScale = Vector3.zero;

    /// <summary>
    /// Restores the full scale and hides the icon through SetState, so the next Activate starts
    /// from a clean cycle.
    /// </summary>
    public override void ResetState()
    {
        transform.localScale = mScale;
        SetState(eState.Hidden);
        mFishAwardCount = 0;        
    }

    void Start()
    {
        mScale = transform.localScale;
        SetState(eState.Hidden);
        mFishAwardCount = 0;        
    }

    public void Activate(Vector3 inPosition)
    {
        // Calls made while the icon is already animating are ignored, so a running cycle is never
        // restarted.
        if(mState == eState.Hidden)
        {
            EnableRender(gameObject, true);

            // Chooses one variant at random; Random.Range with int arguments excludes the upper
            // bound, so each index is possible. Exactly one variant is left active, and with an
            // empty array none is.
            int randomIdx = Random.Range(0, rewardIcons.Length);
            for(int i = 0; i < rewardIcons.Length; ++i)
            {
                rewardIcons[i].active = (randomIdx == i);
            }

            // The icon starts heightOffset units above the given position and keeps its own z.
            transform.position = new Vector3(inPosition.x, inPosition.y + heightOffset, transform.position.z);
            transform.localScale = mScale * 0.0f;
            SetState(eState.ScalingUp);
        }
    }

    public float GetTravelDistance()
    {
        return travelDistance;
    }

    /// <summary>
    /// Total lifetime is scale-up + display + scale-down. With the defaults this is 1 × 2 + 1 = 3
    /// seconds.
    /// </summary>
    public float GetDuration()
    {
        return (scaleDuration * 2.0f) + displayDuration;
    }

    void Update()
    {
        mStateTimer += Time.smoothDeltaTime;

        if (mState != eState.Hidden)
        {
            // The icon rises at a constant speed so that it covers travelDistance over the full
            // lifetime. With the defaults that is 256 / 3 ≈ 85.3 units per second.
            float yMovement = travelDistance * (Time.smoothDeltaTime / GetDuration());
            transform.position = new Vector3(transform.position.x, 
                                             transform.position.y + yMovement, 
                                             transform.position.z);
        }

        switch (mState)
        {
            case eState.Hidden:
                break;

            case eState.ScalingUp:
                float scaleUpValue = GameMaths.SmoothStep(mStateTimer / scaleDuration);
                transform.localScale = mScale * scaleUpValue;
                if (mStateTimer > scaleDuration)
                {
                    SetState(eState.Displayed);
                }
                break;

            case eState.ScalingDown:                
                float scaleDownValue = (1.0f - GameMaths.SmoothStep(mStateTimer / scaleDuration));
                transform.localScale = mScale * scaleDownValue;                
                if (mStateTimer > scaleDuration)
                {
                    // A fish is counted only when the scale-down completes, and never for bubble
                    // rewards.
                    if (isFishAward && 
                        !isBubbleReward)
                    {
                        fishCounter.AwardFish();
                    }

                    SetState(eState.Hidden);
                }
                break;

            case eState.Displayed:
                if (mStateTimer > displayDuration)
                {
                    SetState(eState.ScalingDown);
                }
                break;
        }
    }

    /// <summary>
    /// Resets the state timer. Only entering Hidden touches rendering; rendering is turned back on
    /// in Activate.
    /// </summary>
    void SetState(eState inState)
    {
        mState = inState;
        mStateTimer = 0.0f;

        if (mState == eState.Hidden)
        {
            EnableRender(gameObject, false);
        }
    }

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

}

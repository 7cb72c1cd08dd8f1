using UnityEngine;

//! @brief Pulses the scale of an object up and down while it runs.
public class ScaleAnimation : MonoBehaviour
{
    //! @brief How much bigger the object gets at the top of a pulse.
    private static float sPulseAmount = 0.1f;
    //! @brief The time for the object to grow, or to shrink back.
    private static float sPulseDuration = 0.5f;

    //! @brief The scale the object has when not pulsing.
    private Vector3 mStartScale;
    //! @brief Identifies whether or not the pulse is running.
    private bool mIsRunning = false;
    //! @brief Identifies whether the object is growing or shrinking.
    private bool mIsGrowing = true;
    private Tween mTween;

    void Awake()
    {
        mStartScale = transform.localScale;
        mTween = Tween.Create(Tween.IgnoreTimeScale.False);
    }

    //! @brief Called once per frame, used for updating
    void Update()
    {
        if (mIsRunning)
        {
            float amount = mIsGrowing ? mTween.GetValue() : 1.0f - mTween.GetValue();
            transform.localScale = mStartScale * (1.0f + sPulseAmount * amount);

            if (mTween.IsFinished())
            {
                mIsGrowing = !mIsGrowing;
                mTween.Run(Tween.EaseType.easeInOutQuad, sPulseDuration);
            }
        }
    }

    //! @brief Starts pulsing.
    public void Run()
    {
        mIsRunning = true;
        mIsGrowing = true;
        mTween.Run(Tween.EaseType.easeInOutQuad, sPulseDuration);
    }

    //! @brief Stops pulsing and puts the object back to its scale.
    public void Stop()
    {
        mIsRunning = false;
        transform.localScale = mStartScale;
    }
}

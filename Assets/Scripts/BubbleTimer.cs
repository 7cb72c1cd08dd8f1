/*
 * Counts down from a given number of seconds, showing the current whole second on a TextMesh and
 * beeping each time that second changes, until the time drops below zero.
 */
using UnityEngine;

public class BubbleTimer : MonoBehaviour
{

    public TextMesh timerText;

    bool mIsRunning;
    float mTimer;
    int mLastBeepSecond;
    private void Update()
    {
        if (mIsRunning)
        {
            mTimer -= Time.smoothDeltaTime;

            timerText.text = (Mathf.FloorToInt(mTimer) + 1).ToString();

            // The beep fires when the ceiling of the remaining time changes: going from 2.01 to
            // 1.98 moves the ceiling from 3 to 2, so one beep plays per whole second crossed.
            if (mLastBeepSecond != Mathf.CeilToInt(mTimer))
            {
                mLastBeepSecond = Mathf.CeilToInt(mTimer);
                GameAudio.PlaySound(GameAudio.instance.countdownBeep);
            }

            if (mTimer < 0)
            {
                mIsRunning = false;
                timerText.text = "0";
            }
        }
    }

    public void Run(float inDuration)
    {
        mIsRunning = true;
        mTimer = inDuration;
        // Seeded with the starting ceiling so the first frames do not beep again on top of the
        // beep played below.
        mLastBeepSecond = Mathf.CeilToInt(inDuration);
        timerText.text = (Mathf.FloorToInt(mTimer) + 1).ToString();

        GameAudio.PlaySound(GameAudio.instance.countdownBeep);
    }
}

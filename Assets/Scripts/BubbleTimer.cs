using UnityEngine;

public class BubbleTimer : MonoBehaviour
{

    public TextMesh timerText;

    bool mIsRunning;
    float mTimer;
    int mInt;
    private void Update()
    {
        if (mIsRunning)
        {
            mTimer -= Time.smoothDeltaTime;

            timerText.text = (Mathf.FloorToInt(mTimer) + 1).ToString();

            if (mInt != Mathf.CeilToInt(mTimer))
            {
                mInt = Mathf.CeilToInt(mTimer);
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
        mInt = Mathf.CeilToInt(inDuration);
        timerText.text = (Mathf.FloorToInt(mTimer) + 1).ToString();

        GameAudio.PlaySound(GameAudio.instance.countdownBeep);
    }
}

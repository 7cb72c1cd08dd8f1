using UnityEngine;

// Gives the object a knock that makes it swing about the view axis and settle back, like a damped spring.
public class PunchRotationAnimation : MonoBehaviour
{
    private static float sPunchVelocity = 400.0f;
    private static float sStiffness = 300.0f;
    private static float sDamping = 8.0f;

    bool mIsRunning;
    float mAngle;
    float mVelocity;

    private void Update()
    {
        if (mIsRunning)
        {
            mVelocity -= (sStiffness * mAngle + sDamping * mVelocity) * Time.deltaTime;
            mAngle += mVelocity * Time.deltaTime;
            transform.rotation = Quaternion.Euler(0, 0, mAngle);
        }
    }

    public void Run()
    {
        mIsRunning = true;
        mAngle = 0;
        mVelocity = sPunchVelocity;
    }

    public void Stop()
    {
        mIsRunning = false;
        mAngle = 0;
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }
}

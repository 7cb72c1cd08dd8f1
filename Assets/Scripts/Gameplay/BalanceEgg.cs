using UnityEngine;

// The egg of a balance level: it starts on the crates, and once they are broken away it should come to rest on the
// platform (an object named after a platform) without falling in the water.
public class BalanceEgg : GameplayEntity
{
	private int mPlatformContactCount = 0;
	private bool mIsInWater = false;

	void OnCollisionEnter(Collision inCollision)
	{
		if(inCollision.gameObject.name.Contains("Platform"))
		{
			mPlatformContactCount++;
		}
	}

	void OnCollisionExit(Collision inCollision)
	{
		if(inCollision.gameObject.name.Contains("Platform"))
		{
			mPlatformContactCount--;
		}
	}

	public bool IsOnPlatform()
	{
		return mPlatformContactCount > 0;
	}

	public void SetInWater()
	{
		mIsInWater = true;
	}

	public bool IsInWater()
	{
		return mIsInWater;
	}
}

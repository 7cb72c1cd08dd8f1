// Stand-in for the iTween animation library: only ShakePosition, the one tween the game runs.
using UnityEngine;

//! Added to a shaken object: moves it by random offsets within the amount each frame, then puts it back and goes.
public class iTween : MonoBehaviour
{
	private Vector3 mStartPosition;
	private Vector3 mAmount;
	private float mTime;
	private float mTimer;

	//! Shakes the object for inTime seconds; a shake already running starts again from the same resting place.
	public static void ShakePosition(GameObject inTarget, Vector3 inAmount, float inTime)
	{
		iTween shake = inTarget.GetComponent<iTween>();
		if(shake == null)
		{
			shake = inTarget.AddComponent<iTween>();
			shake.mStartPosition = inTarget.transform.localPosition;
		}
		shake.mAmount = inAmount;
		shake.mTime = inTime;
		shake.mTimer = 0.0f;
	}

	void Update()
	{
		mTimer += Time.deltaTime;
		if(mTimer >= mTime)
		{
			transform.localPosition = mStartPosition;
			Destroy(this);
			return;
		}
		transform.localPosition = mStartPosition + new Vector3(
			Random.Range(-mAmount.x, mAmount.x),
			Random.Range(-mAmount.y, mAmount.y),
			Random.Range(-mAmount.z, mAmount.z));
	}
}

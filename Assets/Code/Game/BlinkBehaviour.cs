/*
 * Blinks by showing this object's renderer for 0.3 seconds, every 5 to 10 seconds. While the
 * renderer is off, the blink is due; once it is on, the blink ends after sBlinkDuration and a new
 * time is scheduled.
 */
using UnityEngine;

public class BlinkBehaviour : MonoBehaviour
{
	private float mNextBlinkTime = 0.0f;
	private float mLastBlinkTime = 0.0f;
	
	/// <summary>
	/// When true, this forces a blink at once. It is cleared when that blink ends.
	/// </summary>
	private bool mInputBlink = false;
	
	private static float sMinBlinkWaitTime = 5.0f;
	private static float sMaxBlinkWaitTime = 10.0f;
	private static float sBlinkDuration = 0.3f;
	
	void Start ()
	{
		mNextBlinkTime = GetNextBlinkTime();
		gameObject.renderer.enabled = false;
	}
	
	void Update () 
	{
		if( Time.time >= mNextBlinkTime || mInputBlink )
		{
			// While the blink runs, mNextBlinkTime stays in the past, so this check repeats on
			// every frame until the blink is hidden.
			if( gameObject.renderer.enabled )
			{
				if( Time.time - mLastBlinkTime > sBlinkDuration )
				{
					gameObject.renderer.enabled = false;
					
					// Get next blink
					mNextBlinkTime = GetNextBlinkTime();
					mInputBlink = false;
				}
			}
			else
			{
				gameObject.renderer.enabled = true;
			
				mLastBlinkTime = Time.time;
			}
		}
	}
	
	private float GetNextBlinkTime()
	{
		return Time.time + Random.Range( sMinBlinkWaitTime, sMaxBlinkWaitTime );
	}
}

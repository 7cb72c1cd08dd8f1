/*
 * Makes a penguin squawk at random moments by swapping which of two beak objects is rendered and
 * playing one of three penguin sounds. Update works as a small state machine whose state is
 * whether beakOpen is rendered. Once the scheduled time has passed and the object two levels up is
 * active, Update opens the beak and notes the time. It closes the beak 0.6 seconds later and
 * schedules the next squawk 5 to 20 seconds ahead.
 */
using UnityEngine;

public class BeakBehaviour : MonoBehaviour
{
	public GameObject beakOpen;
	public GameObject beakClosed;
	
	private float mNextSquarkTime = 0.0f;
	private float mLastSquarkTime = 0.0f;
	
	private static float sMinSquarkWaitTime = 5.0f;
	private static float sMaxSquarkWaitTime = 20.0f;
	private static float sSquarkDuration = 0.6f;

	void Start () 
	{
		mNextSquarkTime = GetNextSquarkTime();
		
		beakOpen.renderer.enabled = false;
		beakClosed.renderer.enabled = true;
	}
	
	void Update () 
	{
		// Check if attached to penguin
		if( transform.parent.parent.gameObject.active && Time.time >= mNextSquarkTime )
		{
			// An open beak means a squawk is under way. mNextSquarkTime stays in the past until
			// the beak closes, so this branch runs on every frame meanwhile.
			if( beakOpen.renderer.enabled  )
			{
				if( Time.time - mLastSquarkTime > sSquarkDuration )
				{
					beakOpen.renderer.enabled = false;
					beakClosed.renderer.enabled = true;
					
					// Get next squark
					mNextSquarkTime = GetNextSquarkTime();
				}
			}
			else
			{
				beakOpen.renderer.enabled = true;
				beakClosed.renderer.enabled = false;
			
				// This is the start time against which sSquarkDuration is measured.
				mLastSquarkTime = Time.time;
				
				// play squark purr
				switch(Random.Range(0,3))
				{
				case 0:
					GameAudio.PlaySound(GameAudio.instance.penguin1);
					break;
				case 1:
					GameAudio.PlaySound(GameAudio.instance.penguin2);
					break;
				case 2:
					GameAudio.PlaySound(GameAudio.instance.penguin3);
					break;
				}
			}
		}
	}
	
	private float GetNextSquarkTime()
	{
		return Time.time + Random.Range( sMinSquarkWaitTime, sMaxSquarkWaitTime );
	}
}

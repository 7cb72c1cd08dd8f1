/*
 * Moves a pupil from its starting local position toward the touch point, always placing it
 * maxLength away. The pupil follows only after 0.5 seconds of continuous touch, or at once while a
 * shape is dragged outside level index 1. Otherwise it is recentred, and releasing the touch
 * resets the timer.
 */
using UnityEngine;

public class EyeBehaviour : MonoBehaviour
{
	public float maxLength = 5.0f;
	
	private Vector3 mCentrePointLS = Vector3.zero;

	private float mInputTouchTimer = 0.0f;
	
	private static int frontendLevelID = 1; // this is hacky, im so sorry
	
	// Use this for initialization
	void Start () 
	{
		mCentrePointLS = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(InputManager.Instance.IsTouching())
		{
			// On level frontendLevelID the && stops evaluation first, so Game.instance is not read
			// there.
			if( mInputTouchTimer >= 0.5f || ( Application.loadedLevel != frontendLevelID && Game.instance.shapeIsBeingDragged ) )
			{	
				// The direction is measured from the grandparent's position, not from the eye
				// itself.
				Vector3 inputPosition = InputManager.Instance.GetWorldTouchPosition( transform.position.z ) - transform.parent.parent.position;
	
				inputPosition = transform.InverseTransformDirection( inputPosition );
				
				// After normalizing, the pupil sits exactly maxLength away however far the touch
				// is. A touch exactly at the origin yields a zero vector and leaves the pupil
				// centred.
				inputPosition.Normalize();
				
				transform.localPosition = mCentrePointLS + inputPosition * maxLength;
			}
			else
			{
				transform.localPosition = mCentrePointLS;
				
				mInputTouchTimer += Time.smoothDeltaTime;
			}
		}
		else
		{
			transform.localPosition = mCentrePointLS;
			
			mInputTouchTimer = 0.0f;
		}
	}
}

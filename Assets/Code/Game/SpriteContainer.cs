using UnityEngine;

// Holds a set of sprites as child objects, named after the sprite, and shows one of them at a time.
// Its animation (the wing flaps) shows the children one after the other.
public class SpriteContainer : MonoBehaviour
{
	private static float sFrameDuration = 0.1f;
	
	private bool mIsAnimating = false;
	private float mAnimationTimer = 0.0f;
	
	void Update()
	{
		if( mIsAnimating )
		{
			mAnimationTimer += Time.deltaTime;
			SetActiveFrame( (int)( mAnimationTimer / sFrameDuration ) % transform.GetChildCount() );
		}
	}
	
	// Method: SetActiveSprite
	// Description:
	// Shows the child sprite of that name and hides the others.
	// Returns: None
	public void SetActiveSprite( string inSpriteName )
	{
		foreach( Transform child in transform )
		{
			child.renderer.enabled = ( child.name == inSpriteName );
		}
	}
	
	// Method: SetRotation
	// Description:
	// Turns the sprites about the view axis.
	// Returns: None
	public void SetRotation( float inRotation )
	{
		transform.rotation = Quaternion.Euler( 0, 0, inRotation );
	}
	
	// Method: PlayAnimation
	// Description:
	// Shows the child sprites in turn; calling it while it plays carries on.
	// Returns: None
	public void PlayAnimation()
	{
		mIsAnimating = true;
	}
	
	// Method: StopAnimation
	// Description:
	// Stops the animation and goes back to the first sprite.
	// Returns: None
	public void StopAnimation()
	{
		mIsAnimating = false;
		SetActiveFrame( 0 );
	}
	
	private void SetActiveFrame( int inFrame )
	{
		int index = 0;
		foreach( Transform child in transform )
		{
			child.renderer.enabled = ( index == inFrame );
			index++;
		}
	}
}

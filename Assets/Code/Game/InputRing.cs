using UnityEngine;

// The ring around the shape being dragged. It grows in when a shape is picked up and shrinks away when it is let go.
public class InputRing : MonoBehaviour
{
	public bool activated = false;
	
	private static InputRing sInstance = null;
	public static InputRing instance
	{
		get
		{
			return sInstance;
		}
	}
	
	private Vector3 mFullScale;
	private Vector3 mStartScale = Vector3.zero;
	private Vector3 mEndScale = Vector3.zero;
	private Tween mTween;
	
	void Awake()
	{
		sInstance = this;
		mFullScale = transform.localScale;
		transform.localScale = Vector3.zero;
		mTween = Tween.Create( Tween.IgnoreTimeScale.False );
	}
	
	void Update()
	{
		transform.localScale = mStartScale + ( mEndScale - mStartScale ) * mTween.GetValue();
		renderer.enabled = activated;
	}
	
	// Method: SetPosition
	// Description:
	// Centres the ring on the dragged shape, keeping the ring's own depth.
	// Returns: None
	public void SetPosition( Vector3 inPosition )
	{
		transform.position = new Vector3( inPosition.x, inPosition.y, transform.position.z );
	}
	
	// Method: Appear
	// Description:
	// Quickly grows the ring to its size, for a shape that has been dragged before.
	// Returns: None
	public void Appear()
	{
		ScaleTo( mFullScale, Tween.EaseType.easeOutQuart, 0.2f );
	}
	
	// Method: Expand
	// Description:
	// Grows the ring past its size and back, for a shape dragged for the first time.
	// Returns: None
	public void Expand()
	{
		ScaleTo( mFullScale, Tween.EaseType.easeOutBack, 0.5f );
	}
	
	// Method: Shrink
	// Description:
	// Shrinks the ring away.
	// Returns: None
	public void Shrink()
	{
		ScaleTo( Vector3.zero, Tween.EaseType.easeInQuart, 0.2f );
	}
	
	private void ScaleTo( Vector3 inScale, Tween.EaseType inEaseType, float inDuration )
	{
		mStartScale = transform.localScale;
		mEndScale = inScale;
		mTween.Run( inEaseType, inDuration );
	}
}

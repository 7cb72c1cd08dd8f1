/*
 * Slides a wave banner up from below the view, holds it, then slides it back down, showing the
 * number of shapes remaining in the game. Activate starts the cycle only from the hidden state.
 * Update then walks through Hidden, MovingOnScreen, Visible and MovingOffScreen, and back to
 * Hidden. SetState zeroes the state timer and starts the tween for each moving state. ResetState
 * snaps the banner off-screen when a level is reset.
 */
using UnityEngine;


public class HUDWaveCount : LevelResetComponent
{
	enum eState
	{
		Hidden,
		MovingOnScreen,
		Visible,
		MovingOffScreen,
	}
	
	public LocalisedTextComponent text;

	private static HUDWaveCount sInstance = null;
	/// <summary>
	/// Found once by GameObject name and cached, so later reads skip the scene search.
	/// </summary>
	public static HUDWaveCount instance
	{
		get
		{
		 	if(sInstance == null)
			{
				GameObject go = GameObject.Find("WaveCountHUD");
				sInstance = go.GetComponent<HUDWaveCount>();
			}
			return sInstance;
		}
	}

	int mWaveCount = 0;

	eState mState = eState.Hidden;
	float mStateTimer = 0;
	Tween mTween;

	public float transitionDuration = 1.0f;
	public float visibleDuration = 1.0f;
	public float offScreenHeight = -550;
	public float onScreenHeight = -440;

	public override void ResetState()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, offScreenHeight, transform.localPosition.z);
		mState = eState.Hidden;
		mStateTimer = 0;
	}

	void Start()
	{	
		mTween = Tween.Create(Tween.IgnoreTimeScale.False);
		
		transform.localPosition = new Vector3(transform.localPosition.x, offScreenHeight, transform.localPosition.z);
	}
	
	public void Activate()
	{
		// Counted on every call, but the banner only restarts from the hidden state; calls made
		// during a slide or a hold are not queued.
		mWaveCount++;
		
		if(mState == eState.Hidden)
		{
			GameAudio.PlaySound(GameAudio.instance.hudSlide);

			text.SetInt(Game.instance.remainingShapes);
			SetState(eState.MovingOnScreen);
		}
	}
	
	void Update()
	{
		mStateTimer += Time.smoothDeltaTime;

		switch(mState)
		{
		case eState.Hidden:
			
			break;
			
		case eState.MovingOnScreen:
			float value = mTween.GetValue();
			// With the default heights, a tween value of 0.5 gives -495. Clamping keeps the height
			// between the two end heights even if the ease returns values outside 0 to 1.
			float height = Mathf.Lerp(offScreenHeight, onScreenHeight, Mathf.Clamp(value, 0, 1));
			transform.localPosition = new Vector3(transform.localPosition.x, height, transform.localPosition.z);
			
			if(mTween.IsFinished())
			{
				SetState(eState.Visible);
			}
			break;
			
		case eState.MovingOffScreen:
			float value2 = mTween.GetValue();
			float height2 = Mathf.Lerp(onScreenHeight, offScreenHeight, Mathf.Clamp(value2, 0, 1));
			transform.localPosition = new Vector3(transform.localPosition.x, height2, transform.localPosition.z);
			
			if(mTween.IsFinished())
			{
				SetState(eState.Hidden);
			}				
			break;
			
		case eState.Visible:
			// mStateTimer was zeroed on entering Visible, so the banner holds for visibleDuration
			// seconds of smoothed frame time.
			if(mStateTimer > visibleDuration)
			{
				GameAudio.PlaySound(GameAudio.instance.hudSlide);

				SetState(eState.MovingOffScreen);
			}
			
			break;
		}
	}

	void SetState(eState inState)
	{
		mState = inState;
		mStateTimer = 0;

		if(inState == eState.MovingOnScreen)
		{
			mTween.Run(Tween.EaseType.easeInBounce, transitionDuration);
		}
		else if(inState == eState.MovingOffScreen)
		{
			mTween.Run(Tween.EaseType.easeOutBounce, transitionDuration);
		}
	}
}

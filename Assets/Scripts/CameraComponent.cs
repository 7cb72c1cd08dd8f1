using UnityEngine;

// Moves the main camera up and down the tower: to a target height over a time, or, in free mode, with the
// player's touch dragging the view between the start height and the highest height allowed.
public class CameraComponent : MonoBehaviour
{
	public enum eState
	{
		Free,
		MovingToTarget,
		Locked,
	}

	private eState meState = eState.Locked;
	private bool mIsFreeMovementAllowed = false;
	private bool mIsUpMovementEnabled = true;
	private bool mIsPaused = false;
	private float mStartHeight;
	private float mMaxHeight;
	private float mMoveStartHeight;
	private float mTargetHeight;
	private float mLastTouchHeight;
	private Tween mTween;

	void Awake()
	{
		mTween = Tween.Create(Tween.IgnoreTimeScale.False);
		mStartHeight = transform.position.y;
		mMaxHeight = mStartHeight;
		mTargetHeight = mStartHeight;
	}

	void Update()
	{
		if(mIsPaused)
		{
			return;
		}

		if(meState == eState.MovingToTarget)
		{
			SetHeight(mMoveStartHeight + (mTargetHeight - mMoveStartHeight) * mTween.GetValue());
			if(mTween.IsFinished())
			{
				EndMovement();
			}
		}
		else if(meState == eState.Free && !Game.instance.shapeIsBeingDragged)
		{
			// The view follows the finger; once up movement is disabled it goes no higher than where it was last sent.
			float tTouchHeight = InputManager.Instance.GetTouchPosition().y;
			if(InputManager.Instance.IsTouching() && !InputManager.Instance.IsTouchDown())
			{
				float tMaxHeight = mIsUpMovementEnabled ? mMaxHeight : Mathf.Min(mMaxHeight, mTargetHeight);
				SetHeight(Mathf.Clamp(transform.position.y + mLastTouchHeight - tTouchHeight, mStartHeight, tMaxHeight));
			}
			mLastTouchHeight = tTouchHeight;
		}
	}

	private void SetHeight(float inHeight)
	{
		transform.position = new Vector3(transform.position.x, inHeight, transform.position.z);
	}

	private void EndMovement()
	{
		meState = mIsFreeMovementAllowed ? eState.Free : eState.Locked;
	}

	public eState GetState()
	{
		return meState;
	}

	public void MoveToTarget(float inHeight, float inDuration)
	{
		mMoveStartHeight = transform.position.y;
		mTargetHeight = inHeight;
		mTween.Run(Tween.EaseType.easeInOutQuad, inDuration);
		meState = eState.MovingToTarget;
	}

	// A move under way still ends at its target, then the camera stays locked.
	public void LockMovement()
	{
		mIsFreeMovementAllowed = false;
		if(meState != eState.MovingToTarget)
		{
			EndMovement();
		}
	}

	public void AllowFreeMovement()
	{
		mIsFreeMovementAllowed = true;
		if(meState != eState.MovingToTarget)
		{
			EndMovement();
		}
	}

	public void SetMaxHeight(float inHeight)
	{
		mMaxHeight = inHeight;
	}

	public void DisableUpMovementInFreeMode()
	{
		mIsUpMovementEnabled = false;
	}

	public void Pause()
	{
		mIsPaused = true;
		mTween.Pause();
	}

	public void Resume()
	{
		mIsPaused = false;
		mTween.Resume();
	}
}

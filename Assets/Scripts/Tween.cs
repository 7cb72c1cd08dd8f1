using UnityEngine;

// An eased 0..1 value that runs over a duration. It needs nothing to drive it: the value is worked out from
// the time gone by since Run, in game time (Time.time) or, when it ignores the time scale, in real time.
public class Tween
{
	public enum IgnoreTimeScale
	{
		True,
		False,
	}

	public enum EaseType
	{
		easeInOutQuad,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInOutQuint,
		easeOutBack,
		easeInOutBack,
		easeInBounce,
		easeOutBounce,
	}

	private IgnoreTimeScale meIgnoreTimeScale;
	private EaseType meEaseType;
	private float mDuration = 0.0f;
	private float mStartTime = 0.0f;
	private float mPauseTime = 0.0f;
	private bool mIsPaused = false;

	public static Tween Create(IgnoreTimeScale inIgnoreTimeScale)
	{
		Tween tTween = new Tween();
		tTween.meIgnoreTimeScale = inIgnoreTimeScale;
		return tTween;
	}

	public void Run(EaseType inEaseType, float inDuration)
	{
		meEaseType = inEaseType;
		mDuration = inDuration;
		mStartTime = GetTime();
		mIsPaused = false;
	}

	public void Pause()
	{
		if(!mIsPaused)
		{
			mPauseTime = GetTime();
			mIsPaused = true;
		}
	}

	public void Resume()
	{
		if(mIsPaused)
		{
			mStartTime += GetTime() - mPauseTime;
			mIsPaused = false;
		}
	}

	// Ends the tween where it would finish.
	public void Stop()
	{
		mIsPaused = false;
		mStartTime = GetTime() - mDuration;
	}

	public bool IsFinished()
	{
		return GetElapsedTime() >= mDuration;
	}

	public float GetValue()
	{
		float t = mDuration > 0.0f ? Mathf.Clamp(GetElapsedTime() / mDuration, 0.0f, 1.0f) : 1.0f;
		switch(meEaseType)
		{
		case EaseType.easeInQuart:
		case EaseType.easeInBounce:
			return EaseIn(meEaseType, t);
		case EaseType.easeOutQuart:
		case EaseType.easeOutBack:
		case EaseType.easeOutBounce:
			return 1.0f - EaseIn(meEaseType, 1.0f - t);
		default:
			return t < 0.5f ? 0.5f * EaseIn(meEaseType, 2.0f * t) : 1.0f - 0.5f * EaseIn(meEaseType, 2.0f - 2.0f * t);
		}
	}

	private float GetTime()
	{
		return meIgnoreTimeScale == IgnoreTimeScale.True ? Time.realtimeSinceStartup : Time.time;
	}

	private float GetElapsedTime()
	{
		return (mIsPaused ? mPauseTime : GetTime()) - mStartTime;
	}

	// The ease-in curve of Robert Penner's equations that each ease type is made of: an ease-out curve is
	// 1 - in(1 - t), an ease-in-out curve runs the ease-in curve on each half.
	private static float EaseIn(EaseType inEaseType, float t)
	{
		switch(inEaseType)
		{
		case EaseType.easeInOutQuad:
			return t * t;
		case EaseType.easeInOutCubic:
			return t * t * t;
		case EaseType.easeInOutQuint:
			return t * t * t * t * t;
		case EaseType.easeOutBack:
			return t * t * (2.70158f * t - 1.70158f);
		case EaseType.easeInOutBack:
			return t * t * (3.5949095f * t - 2.5949095f);
		case EaseType.easeInBounce:
		case EaseType.easeOutBounce:
			return 1.0f - EaseOutBounce(1.0f - t);
		default:
			return t * t * t * t;
		}
	}

	private static float EaseOutBounce(float t)
	{
		if(t < 1.0f / 2.75f)
		{
			return 7.5625f * t * t;
		}
		else if(t < 2.0f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		else if(t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}

using System;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief The eased 0..1 value of Tween over game or real time.
	public class TweenTests
	{
		public TweenTests()
		{
			Engine.Reset();
		}

		private static void Frames(int inCount)
		{
			for (int i = 0; i < inCount; i++)
			{
				Engine.Frame();
			}
		}

		private static Tween Run(Tween.EaseType inEaseType)
		{
			Tween tTween = Tween.Create(Tween.IgnoreTimeScale.False);
			tTween.Run(inEaseType, 1.0f);
			return tTween;
		}

		[Fact]
		public void EveryCurveStartsAtZeroAndEndsAtOne()
		{
			foreach (Tween.EaseType tEaseType in Enum.GetValues(typeof(Tween.EaseType)))
			{
				Tween tTween = Run(tEaseType);
				Assert.Equal(0.0f, tTween.GetValue(), 4);
				Assert.False(tTween.IsFinished());
				Frames(61);
				Assert.Equal(1.0f, tTween.GetValue(), 4);
				Assert.True(tTween.IsFinished());
			}
		}

		[Fact]
		public void CurvesEaseInOutBounceAndOvershootOnTheirWay()
		{
			Tween tInOut = Run(Tween.EaseType.easeInOutCubic);
			Tween tIn = Run(Tween.EaseType.easeInQuart);
			Tween tOut = Run(Tween.EaseType.easeOutQuart);
			Tween tBounce = Run(Tween.EaseType.easeOutBounce);
			Tween tBack = Run(Tween.EaseType.easeOutBack);
			Frames(15);
			Assert.Equal(0.0625f, tInOut.GetValue(), 3);
			Frames(15);
			Assert.Equal(0.5f, tInOut.GetValue(), 3);
			Assert.Equal(0.0625f, tIn.GetValue(), 3);
			Assert.Equal(0.9375f, tOut.GetValue(), 3);
			Assert.Equal(0.765625f, tBounce.GetValue(), 3);
			Frames(18);
			Assert.True(tBack.GetValue() > 1.0f);
		}

		[Fact]
		public void APausedTweenHoldsAndOnlyARealTimeTweenRunsWhileTimeStands()
		{
			Tween tGameTime = Run(Tween.EaseType.easeInOutQuad);
			Tween tRealTime = Tween.Create(Tween.IgnoreTimeScale.True);
			tRealTime.Run(Tween.EaseType.easeInOutQuad, 1.0f);
			Frames(30);
			tGameTime.Pause();
			Frames(30);
			Assert.Equal(0.5f, tGameTime.GetValue(), 3);
			tGameTime.Resume();
			Assert.True(tRealTime.IsFinished());

			tRealTime.Run(Tween.EaseType.easeInOutQuad, 1.0f);
			Time.timeScale = 0.0f;
			Frames(60);
			Time.timeScale = 1.0f;
			Assert.Equal(0.5f, tGameTime.GetValue(), 3);
			Assert.True(tRealTime.IsFinished());
			Frames(30);
			Assert.True(tGameTime.IsFinished());

			tGameTime.Run(Tween.EaseType.easeInOutQuad, 1.0f);
			tGameTime.Stop();
			Assert.True(tGameTime.IsFinished());
		}
	}
}

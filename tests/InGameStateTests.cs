using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief The in-game state's countdown, the choice of the fish it awards, and the challenge levels.
	public class InGameStateTests : GameTest
	{
		private static Countdown Countdown()
		{
			return Find<InGameState>().countdown;
		}

		[Fact]
		public void TheTargetFishIsCountedDownBeforeTheLowerLine()
		{
			ToLevel(0, 1);
			ToInGame();
			PlaceShape();
			PlaceShape();
			Assert.True(WaitFor(() => !Countdown().IsHidden(), 2.0f));
			Assert.Equal(-110.0f, Countdown().transform.position.y);
			Assert.True(WaitFor(() => Game.instance.TargetFishAwarded(), 3.0f));
			Assert.False(Game.instance.LowerLineFishAwarded());

			Assert.True(WaitFor(() => !Countdown().IsHidden(), 2.0f));
			Assert.Equal(-210.0f, Countdown().transform.position.y);
			Assert.True(WaitFor(() => Game.instance.LowerLineFishAwarded(), 3.0f));
			Assert.False(GameObject.Find("LowerLineFish"));
		}

		[Fact]
		public void ACountdownStopsWithoutAnAwardWhenTheTowerLeavesTheFish()
		{
			ToLevel(0, 1);
			ToInGame();
			PlaceShape();
			ShapeDragComponent tTop = PlaceShape();
			Assert.True(WaitFor(() => !Countdown().IsHidden(), 2.0f));

			Vector3 tTouch = Camera.main.WorldToScreenPoint(tTop.transform.position);
			Input.SetMouse(tTouch, true);
			Wait(2.5f);
			Assert.True(Countdown().IsHidden());
			Assert.False(Game.instance.TargetFishAwarded());

			Input.SetMouse(tTouch, false);
			Assert.True(WaitFor(() => Game.instance.TargetFishAwarded(), 5.0f));
		}

		[Fact]
		public void BubblesComeOnceTheFirstFishAreWonOnANormalLevel()
		{
			ToLevel(0, 5);
			ToInGame();
			for (int i = 0; i < 7 && WaitFor(() => Find<Bubble>() != null || WaitingShape() != null, 8.0f) && Find<Bubble>() == null; i++)
			{
				PlaceShape(i < 3 ? -60.0f : 100.0f);
			}
			Assert.NotNull(Find<Bubble>());
			Assert.True(Find<InGameHUD>().fishCounter.GetAwardedFish() >= 1);
			Assert.Null(WaitingShape());
		}

		[Fact]
		public void TheEggRestingOnThePlatformWinsABalanceLevel()
		{
			ToLevel(2, 2);
			ToInGame();
			foreach (BalanceBlock tCrate in UnityEngine.Object.FindObjectsOfType(typeof(BalanceBlock)))
			{
				Tap(tCrate.gameObject);
				Wait(0.5f);
			}
			Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(BalanceBlock)), b => Assert.False(((BalanceBlock)b).enabled));
			Assert.True(WaitFor(() => Find<BalanceEgg>().IsOnPlatform(), 3.0f));
			Assert.True(WaitFor(() => Game.instance.TargetFishAwarded(), 4.0f));
			Assert.True(WaitFor(() => State() == "ResultGameState", 2.0f));
		}

		[Fact]
		public void TheBoxingGloveSwingsAndBreaksTheCrateItHits()
		{
			ToLevel(1, 6);
			BalanceBlock tHitCrate = System.Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(BalanceBlock)) as BalanceBlock[], b => b.transform.position.x > 100.0f);
			Assert.True(tHitCrate.enabled);
			ToInGame();
			BoxingGlove tGlove = Find<BoxingGlove>();
			List<float> tPositions = new List<float>();
			for (int i = 0; i < 4; i++)
			{
				tPositions.Add(tGlove.transform.position.x);
				Wait(0.625f);
			}
			Assert.Contains(tPositions, x => x > 300.0f);
			Assert.Contains(tPositions, x => x < 220.0f);
			Assert.False(tHitCrate.enabled);
		}
	
		[Fact]
		public void TheCrateTutorialBreaksTheTwoCratesItTouches()
		{
			ToLevel(0, 2);
			Wait(5.5f);
			Do("tap TutorialText");
			Assert.True(WaitFor(() => InputManager.Instance.IsDoingCrateSmashTutorial(), 2.0f));
			Assert.True(WaitFor(() => !InputManager.Instance.IsRunningTutorial(), 10.0f));
			BalanceBlock[] tCrates = UnityEngine.Object.FindObjectsOfType(typeof(BalanceBlock)) as BalanceBlock[];
			Assert.Equal(2, System.Array.FindAll(tCrates, c => !c.enabled).Length);
			Assert.False(Shown("TutorialHand"));
		}

		[Fact]
		public void TheButtonTutorialDropsPenguinsOnBothButtons()
		{
			ToLevel(0, 4);
			Wait(5.5f);
			Do("tap TutorialText");
			Assert.True(Shown("ButtonTutorialText"));
			Assert.True(WaitFor(() => !InputManager.Instance.IsRunningTutorial(), 15.0f));
			Wait(1.0f);
			Assert.True(Find<Level>().AreAllFishButtonsPressedDown());
			Assert.True(Find<TargetFish>().IsVisible());
		}
	
		[Fact]
		public void TheViewFollowsADragInFreeModeButNoHigherThanTheTower()
		{
			ToLevel(0, 5);
			ToInGame();
			PlaceShape();
			CameraComponent tCamera = Find<CameraComponent>();
			Assert.True(WaitFor(() => tCamera.GetState() == CameraComponent.eState.Free && tCamera.transform.position.y > 0.0f, 5.0f));
			float tTowerView = tCamera.transform.position.y;

			for (int i = 0; i <= 20; i++)
			{
				Input.SetMouse(new Vector3(40.0f, 300.0f + i * 20.0f, 0.0f), true);
				Engine.Frame();
			}
			Assert.Equal(0.0f, tCamera.transform.position.y);
			for (int i = 0; i <= 40; i++)
			{
				Input.SetMouse(new Vector3(40.0f, 700.0f - i * 20.0f, 0.0f), true);
				Engine.Frame();
			}
			Input.SetMouse(Vector3.zero, false);
			Engine.Frame();
			Assert.Equal(tTowerView, tCamera.transform.position.y);
		}
	}
}

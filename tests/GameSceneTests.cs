using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief Scene 2 (Game2D), played from the start.
	public class GameSceneTests : GameTest
	{
		//! @brief The numbers the 3-2-1 showed until the target fish was awarded (at most inSeconds).
		private static List<string> CountdownUntilTargetFish(float inSeconds)
		{
			List<string> tNumbers = new List<string>();
			Countdown tCountdown = Find<InGameState>().countdown;
			for (int i = 0; i < inSeconds * 60 && !Game.instance.TargetFishAwarded(); i++)
			{
				Engine.Frame();
				string tNumber = tCountdown.numberText.text;
				if (!tCountdown.IsHidden() && !tNumbers.Contains(tNumber))
				{
					tNumbers.Add(tNumber);
				}
			}
			return tNumbers;
		}

		private static int Count(string inName)
		{
			return Engine.SceneObjects.FindAll(o => o.name == inName).Count;
		}

		[Fact]
		public void GameStartLoadsTheZoneAndGoesThroughTheIntroIntoTheGame()
		{
			ToLevel(1, 0);
			Assert.Equal("Game2D", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("Zone2"));
			Assert.True(Game.instance.mainMusic.isPlaying);
			Assert.True(GameObject.Find("Ambience").audio.isPlaying);
			Assert.Equal("IntroScreen", Screen());
			Assert.Equal("Level 11", Text("LevelLabel"));

			Wait(3.5f);
			Assert.Equal("InGameState", State());
			Assert.Equal("InGameHUD", Screen());
		}

		[Fact]
		public void LevelFileGivesTheShapesLinesPlatformAndPackVariants()
		{
			ToMainMenu();
			ShopManager.Instance.PurchaseItem("iap_penguins_gold");
			Unibiller.CompletePendingPurchase();
			ShopManager.Instance.PurchaseItem("iap_penguins_characters");
			Unibiller.CompletePendingPurchase();
			ToLevel(0, 6);

			Level tLevel = Find<Level>();
			Assert.Equal(7, tLevel.GetTotalShapeCount());
			Assert.Equal(-190.0f, tLevel.GetLowerLineHeight());
			Assert.Equal(55.0f, GameObject.Find("HigherLineFish").transform.position.y);
			Assert.Equal(1, Count("Platform(Clone)"));
			List<GameObject> tShapes = Engine.SceneObjects.FindAll(o => o.GetComponent<ShapeDragComponent>() != null);
			Assert.Equal(7, tShapes.Count);
			Assert.Contains(tShapes, o => o.name.StartsWith("Gold"));
			Assert.Contains(tShapes, o => o.name.StartsWith("Square") && o.name != "Square(Clone)");
			ShapeDragComponent tSquare = tShapes.Find(o => o.name.Contains("Square")).GetComponent<ShapeDragComponent>();
			Assert.Equal(50.0f, HeightLineFish.GetBodyBounds(tSquare).extents.y, 1);
		}

		[Fact]
		public void WavesWaitOnSpawnPointsAndADraggedShapeStandsOnTheTower()
		{
			ToLevel(0, 1);
			ToInGame();
			Assert.True(WaitFor(() => WaitingShape() != null, 5.0f));
			Assert.True(Shown("SpawnPointManager"));
			ShapeDragComponent tShape = PlaceShape();
			Assert.False(Shown("SpawnPointManager"));
			Assert.False(tShape.IsOnSpawnPoint());
			Assert.True(tShape.GetCollisionCount() > 0);
			Assert.Equal(-285.0f, tShape.transform.position.y, 0);

			Assert.True(WaitFor(() => Find<Level>().GetCurrentWaveCount() == 2, 5.0f));
			Assert.Equal(0.0f, WaitingShape().transform.position.x);
			Assert.Equal("5 penguins left", Text("WaveCountText"));
			Assert.True(Camera.main.transform.position.y > 0.0f);

			ShapeDragComponent tSecond = WaitingShape();
			Drag(tSecond.gameObject, new Vector3(0.0f, Camera.main.transform.position.y - 100.0f, 0.0f));
			tSecond.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 40.0f);
			Tap(tSecond.gameObject);
			Tap(tSecond.gameObject);
			Assert.Equal(0.0f, tSecond.transform.rotation.z, 2);
		}

		[Fact]
		public void ARestingTowerAtAFishCountsDownThenAwardsIt()
		{
			ToLevel(0, 1);
			ToInGame();
			PlaceShape();
			PlaceShape();
			Assert.Equal(new List<string> { "3", "2", "1" }, CountdownUntilTargetFish(5.0f));
			Assert.Equal(0, Count("Firework(Clone)"));

			Wait(3.5f);
			Assert.True(Game.instance.LowerLineFishAwarded());
			Assert.True(Find<InGameHUD>().fishCounter.GetAwardedFish() >= 1);
			Assert.True(Shown("UnlockedLevelIcon"));
			PlaceShape();
			PlaceShape();
			Assert.True(WaitFor(() => Game.instance.HigherLineFishAwarded(), 5.0f));
			Wait(0.5f);
			Assert.True(Count("Firework(Clone)") > 0);
		}

		[Fact]
		public void AShapeInTheWaterFailsAndRestartsThenTheSkipIsOffered()
		{
			ToLevel(0, 1);
			ToInGame();
			PlaceShape(300.0f, -200.0f);
			Assert.True(Shown("FailMessage"));
			Assert.Equal("ResultGameState", State());
			Assert.True(WaitFor(() => Shown("ScreenFlash"), 2.5f));
			Wait(0.3f);
			Assert.True(Shown("ScreenFlash"));
			Wait(0.2f);
			Assert.Equal("RetryIntroScreen", Screen());
			Assert.Equal(0, Find<Level>().GetCurrentWaveCount());

			for (int i = 0; i < 2; i++)
			{
				Wait(2.0f);
				PlaceShape(300.0f, -200.0f);
				Wait(2.5f);
			}
			Assert.Equal("SkipLevelScreen", Screen());
			Do("tap NoButton", "wait 0.5");
			Assert.Equal("RetryIntroScreen", Screen());
		}
	
		[Fact]
		public void BubblesPoppedByTouchAwardTheBubbleFish()
		{
			ToLevel(0, 3);
			ToInGame();
			Assert.True(WaitFor(() => Find<Bubble>() != null, 5.0f));
			WaitFor(() => !InputManager.Instance.IsRunningTutorial(), 10.0f);
			Assert.True(Shown("TimerText"));
			int tBubbleCount = Game.instance.bubbleCount;
			Assert.True(tBubbleCount >= 10);
			foreach (Bubble tBubble in UnityEngine.Object.FindObjectsOfType(typeof(Bubble)))
			{
				if (!tBubble.isPopped)
				{
					Tap(tBubble.gameObject);
				}
			}
			Wait(0.5f);
			Assert.Equal(tBubbleCount, Game.instance.poppedBubbledCount);
			Assert.True(Game.instance.BubbleFishAwarded());
		}

		[Fact]
		public void FishButtonsHeldDownRevealTheTargetFish()
		{
			ToLevel(1, 3);
			ToInGame();
			TargetFish tFish = Find<TargetFish>();
			Assert.False(tFish.IsVisible());
			Assert.True(Shown("ButtonBonusBar"));

			PlaceShape(-130.0f, -250.0f);
			Assert.False(tFish.IsVisible());
			PlaceShape(130.0f, -250.0f);
			Assert.True(tFish.IsVisible());
		}

		[Fact]
		public void TheFirstLevelsTutorialDragsTheFirstTwoPenguinsWithTheHand()
		{
			ToLevel(0, 0);
			Wait(5.5f);
			Do("tap TutorialText");
			Wait(1.0f);
			Assert.True(InputManager.Instance.IsDoingPlacementTutorial());
			Assert.True(Shown("TutorialHand"));
			Assert.True(Shown("TutorialBackground"));

			Assert.True(WaitFor(() => !InputManager.Instance.IsRunningTutorial(), 15.0f));
			Wait(1.0f);
			ShapeDragComponent[] tShapes = UnityEngine.Object.FindObjectsOfType(typeof(ShapeDragComponent)) as ShapeDragComponent[];
			Assert.Equal(2, tShapes.Length);
			Assert.All(tShapes, s => Assert.False(s.IsOnSpawnPoint()));
			Assert.All(tShapes, s => Assert.True(s.GetCollisionCount() > 0));
			Assert.False(Shown("TutorialHand"));
		}

		[Fact]
		public void ResultsShowTheFishWonAndContinueToTheNextLevel()
		{
			ToLevel(0, 1);
			WinTwoFishOfLevelTwo();
			Assert.Equal("ResultsScreen", Screen());
			Assert.True(Shown("GreatText") && !Shown("GoodText") && !Shown("ExcellentText"));
			Assert.True(Shown("SecondFishAward") && !Shown("ThirdFishAward"));
			Assert.True(Shown("LevelUnlockedText"));
			Assert.False(Shown("FailMessage"));
			Assert.Equal(2, PlayerData.instance.GetFishCountForLevel(0, 1));

			Do("tap ContinueButton", "wait 4");
			Assert.Equal("FishUpdateScreen", Screen());
			Do("tap ContinueButton", "wait 1");
			Assert.Equal(2, PlayerData.instance.GetCurrentLevel());
			Assert.Equal("DragTutorialScreen", Screen());

			Boot();
			ToTitle();
			Assert.Equal(2, PlayerData.instance.GetFishCountForLevel(0, 1));
		}

		[Fact]
		public void PauseMenuPausesSkipsToAnUnlockedLevelAndReturnsToTheLevelScreen()
		{
			ToLevel(0, 5);
			PlayerData.instance.UnlockLevel(0, 6);
			ToInGame();
			Do("tap PauseButton", "wait 1");
			Assert.Equal("PauseMenu", Screen());
			Assert.Equal(0.0f, Time.timeScale);

			Do("tap SkipButton", "wait 1");
			Assert.Equal(6, PlayerData.instance.GetCurrentLevel());
			Assert.Equal(1.0f, Time.timeScale);
			Assert.Equal("IntroScreen", Screen());

			ToInGame();
			Do("tap PauseButton", "wait 1", "tap MenuButton", "wait 3");
			Assert.Equal("Frontend2D", Application.loadedLevelName);
			Assert.Equal("LevelScreen", Screen());
		}

		[Fact]
		public void SkipLevelIsFreeFirstThenGoesToTheStoreAndNoGoesBack()
		{
			ToLevel(0, 5);
			ToInGame();
			Do("tap PauseButton", "wait 1", "tap SkipButton", "wait 1");
			Assert.Equal("SkipLevelScreen", Screen());
			Assert.Equal("0.00", Text("PriceText"));
			Do("tap YesButton", "wait 1");
			Assert.Equal(6, PlayerData.instance.GetCurrentLevel());
			Assert.True(PlayerData.instance.IsLevelUnlocked(0, 6));
			Assert.Equal(1, PlayerData.instance.GetLostFishCount());

			ToInGame();
			Do("tap PauseButton", "wait 1", "tap SkipButton", "wait 1");
			Assert.Equal(Unibiller.GetPurchasableItemById("iap_skiplevel").localizedPriceString, Text("PriceText"));
			Do("tap YesButton");
			Assert.Equal("iap_skiplevel", Unibiller.PendingPurchase.Id);
			Unibiller.CancelPendingPurchase();
			Do("wait 0.5", "tap NoButton", "wait 1");
			Assert.Equal("PauseMenu", Screen());
			Assert.Equal(6, PlayerData.instance.GetCurrentLevel());
		}

		[Fact]
		public void InGameHUDShowsTheLevelRestartsAndWarnsOfAWobblingTower()
		{
			ToLevel(0, 1);
			ToInGame();
			Assert.Equal("Level 2", Text("LevelLabel"));
			WaitFor(() => WaitingShape() != null && Find<CameraComponent>().GetState() != CameraComponent.eState.MovingToTarget, 5.0f);
			ShapeDragComponent tShape = WaitingShape();
			Drag(tShape.gameObject, new Vector3(0.0f, 400.0f, 0.0f));
			Assert.True(WaitFor(() => Shown("UnstableTowerWarning"), 1.0f));

			Wait(2.0f);
			Do("tap RestartButton", "wait 0.5");
			Assert.Equal("RetryIntroScreen", Screen());
			Assert.Equal(0, Find<Level>().GetCurrentWaveCount());
		}
	}
}

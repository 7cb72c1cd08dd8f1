using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief What the results tell after a level: an improved result, a zone reached.
	public class ResultsTests : GameTest
	{
		[Fact]
		public void ABetterResultOnAPlayedLevelShowsImprovedAndCountsOnlyTheNewFish()
		{
			ToMainMenu();
			bool tUnlocked = false;
			int tZone = -1;
			PlayerData.instance.UnlockLevel(0, 1);
			PlayerData.instance.AwardFish(1, ref tUnlocked, ref tZone, 0, 1);
			EnterLevel(0, 1);
			WinTwoFishOfLevelTwo();

			Assert.True(Shown("ImprovedResultText"));
			Assert.False(Shown("LevelUnlockedText"));
			Assert.True(Shown("FirstFishAward") && Shown("SecondFishAward") && !Shown("ThirdFishAward"));
			Assert.Equal(1, Find<ResultsScreen>().fishUpdateScreen.fishDelta);
		}

		[Fact]
		public void AZoneReachedInTheResultsIsShownAndTheMenuOpensTheZoneScreen()
		{
			ToMainMenu();
			PlayerData.instance.AddPurchasedFish(16);
			EnterLevel(0, 1);
			WinTwoFishOfLevelTwo();

			Assert.True(Shown("ZoneUnlockedText"));
			Assert.True(Shown("UnlockedZone2Icon"));
			Assert.Equal(2, Game.instance.unlockedZone);
			Do("tap ContinueButton", "wait 4", "tap MenuButton", "wait 3");
			Assert.Equal("Frontend2D", Application.loadedLevelName);
			Assert.Equal("ZoneScreen", Screen());
		}
	}
}

using System;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief The screen managers' first screen, transitions, dialog box and back navigation.
	public class ScreenManagerTests : GameTest
	{
		[Fact]
		public void ASupportedSystemLanguageIsTakenAndSkipsTheLanguageScreen()
		{
			Environment.SetEnvironmentVariable("PENGUIN_LANGUAGE", "French");
			Boot();
			ToTitle();
			Assert.Equal("TitleScreen", Screen());
			Assert.Equal(LocalisedTextComponent.eLanguage.French, PlayerData.instance.GetLanguage());
			Assert.Equal(GameObject.Find("ProfileAText").GetComponent<LocalisedOptionTextComponent>().frenchText1, Text("ProfileAText"));
		}

		[Fact]
		public void EscapeGoesToThePreviousScreenWithoutABackButtonAndNotBackToLoading()
		{
			ToTitle();
			Do("key escape", "wait 1");
			Assert.Equal("TitleScreen", Screen());
			Assert.False(Application.HasQuit);

			Do("tap ProfileA", "wait 1", "tap ShopButton", "wait 1", "tap AddFishButton", "wait 1");
			Do("key escape", "wait 1");
			Assert.Equal("ShopScreen", Screen());
		}

		[Fact]
		public void TouchesAndEscapeAreIgnoredDuringATransition()
		{
			ToMainMenu();
			Do("tap OptionsButton", "key escape", "tap ShopButton", "wait 1");
			Assert.Equal("OptionsScreen", Screen());
			Assert.False(Manager().IsTransitioning());
		}

		[Fact]
		public void InGameEscapeTogglesThePauseMenuAndLeavesItsOptions()
		{
			ToLevel(0, 1);
			ToInGame();
			Do("key escape", "wait 1");
			Assert.Equal("PauseMenu", Screen());
			Assert.True(Game.IsPaused());
			Do("tap OptionsButton", "wait 1", "key escape", "wait 1");
			Assert.Equal("PauseMenu", Screen());
			Do("key escape", "wait 1");
			Assert.Equal("InGameHUD", Screen());
			Assert.False(Game.IsPaused());
		}

		[Fact]
		public void TheDialogsNoReturnsToItsScreenAndChangesNothing()
		{
			ToMainMenu();
			Do("tap ProfilesButton", "wait 1", "tap DeleteProfileA", "wait 1");
			Assert.Equal("Delete profile", Text("TitleText"));
			Do("tap NoButton", "wait 1");
			Assert.Equal("TitleScreen", Screen());
			Assert.True(PlayerData.instance.IsProfileInUse(0));
		}

		[Fact]
		public void TheZoneScreenOffersFishByItselfOnceEveryLevelBeforeALockedZoneIsPlayed()
		{
			ToMainMenu();
			PlayerData tData = PlayerData.instance;
			for (int i = 0; i < PlayerData.levelCount; i++)
			{
				tData.UnlockLevel(0, i);
				tData.SetCurrentLevel(i);
				tData.PlaySelectedLevel();
			}
			tData.AddPurchasedFish(1);
			Do("tap PlayButton", "wait 1");
			Assert.Equal("ZoneScreen", Screen());
			Do("tap Zone1Button", "wait 1", "tap BackButton", "wait 1.5");
			Assert.Equal("BuyFishPrompt", Screen());
			Assert.Equal("x 17", Text("RequiredFishCountText"));
		}
	
		[Fact]
		public void SkippingTheZonesLastLevelReturnsToTheZoneScreen()
		{
			ToLevel(0, 9);
			ToInGame();
			Do("tap SkipButton", "wait 3");
			Assert.Equal("Frontend2D", Application.loadedLevelName);
			Assert.Equal("ZoneScreen", Screen());
		}
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief Scenes 0 and 1 (InitialLoad2D, Frontend2D), played from the start.
	public class FrontendSceneTests : GameTest
	{
		[Fact]
		public void LaunchStartsTheManagersThenLoadsTheFrontendAFrameLater()
		{
			Engine.Frame();
			Assert.Equal("InitialLoad2D", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("ShopManager"));
			Assert.NotNull(GameObject.Find("SocialManager"));
			Assert.True(ShopManager.Instance.IsAvailable());

			Engine.Frame();
			Assert.Equal("Frontend2D", Application.loadedLevelName);
		}

		[Fact]
		public void FrontendStartLoadsDataFindsChallengesAndShowsTheTitle()
		{
			ToTitle();
			Assert.Equal("TitleScreen", Screen());
			Assert.Equal("LoadingScreen", Manager().GetPreviousScreenName());

			Assert.True(File.Exists(Path.Combine(mDataPath, "playerdata.save")));
			Assert.True(Frontend.instance.IsButtonLevel(0, 4));
			Assert.True(Frontend.instance.IsCrateLevel(0, 2));
			Assert.True(PlayerData.instance.IsChallengeLevel(0, 2));
			Assert.True(NerdFlurry.IsSessionOpen);
			Assert.True(Social.localUser.authenticated);
			Assert.True(GameObject.Find("Music").audio.isPlaying);
		}

		[Fact]
		public void LanguageSelectOnAFirstPlaySetsTheLanguageAndGoesToTheMainMenu()
		{
			Environment.SetEnvironmentVariable("PENGUIN_LANGUAGE", "Japanese");
			Boot();
			ToTitle();
			Assert.Equal("LanguageSelectScreen", Screen());

			Do("tap GermanButton", "wait 1");
			Assert.Equal(LocalisedTextComponent.eLanguage.German, PlayerData.instance.GetLanguage());
			Assert.Equal("MainMenuScreen", Screen());

			Do("tap ProfilesButton", "wait 1");
			LocalisedOptionTextComponent tProfileText = GameObject.Find("ProfileAText").GetComponent<LocalisedOptionTextComponent>();
			Assert.Equal(tProfileText.germanText2, Text("ProfileAText"));

			PlayerData.instance.SetLanguage(LocalisedTextComponent.eLanguage.Portuguese);
			Engine.Frame();
			Assert.Equal(tProfileText.portugueseText2, Text("ProfileAText"));
		}

		[Fact]
		public void TitleProfilePicksAProfileAndTheDialogDeletesIt()
		{
			ToTitle();
			Do("tap ProfileB", "wait 1");
			Assert.Equal("MainMenuScreen", Screen());
			Assert.True(PlayerData.instance.IsProfileInUse(1));
			Assert.False(PlayerData.instance.IsProfileInUse(0));

			Do("tap ProfilesButton", "wait 1");
			Assert.Equal("Zone 1", Text("ProfileBText"));
			Do("tap DeleteProfileB", "wait 1");
			Assert.Equal("DialogBox", Screen());
			Do("tap YesButton", "wait 1");

			Assert.Equal("TitleScreen", Screen());
			Assert.False(PlayerData.instance.IsProfileInUse(1));
			Assert.Equal("New game", Text("ProfileBText"));
		}

		[Fact]
		public void MainMenuShowsTheFishAndPlayGoesStraightIntoLevelOne()
		{
			ToMainMenu();
			Assert.Equal("0", Text("TotalFishCountText"));
			Do("tap FacebookButton");
			Assert.Equal("http://www.facebook.com/penguinpileup", Application.LastOpenedURL);

			PlayerData.instance.SetCurrentZone(1);
			Do("tap PlayButton", "wait 2");
			Assert.Equal("Game2D", Application.loadedLevelName);
			Assert.Equal(1, PlayerData.instance.GetLevelNumber(PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel()));
		}

		[Fact]
		public void OptionsSliderChangesTheMusicVolumeAndKeepsIt()
		{
			ToMainMenu();
			Do("tap OptionsButton", "wait 1");
			Assert.Equal("OptionsScreen", Screen());

			Do("drag MusicVolumeSlider 0 100", "drag EffectsVolumeSlider -75 -20");
			Assert.Equal(0.5f, PlayerData.instance.GetMusicVolume(), 2);
			Assert.Equal(0.5f, GameObject.Find("Music").audio.volume, 2);
			Assert.Equal(0.25f, PlayerData.instance.GetEffectsVolume(), 2);
			Assert.Equal(0.25f, Find<GameAudio>().GetComponent<AudioSource>().volume, 2);
			Do("tap BackButton", "wait 1");
			Assert.Equal("MainMenuScreen", Screen());

			Boot();
			ToTitle();
			Assert.Equal(0.5f, PlayerData.instance.GetMusicVolume(), 2);
			Assert.Equal(0.25f, PlayerData.instance.GetEffectsVolume(), 2);
		}

		[Fact]
		public void ShopShowsThePricesAndABuyGoesToTheStoreUnpaid()
		{
			ToMainMenu();
			Do("tap ShopButton", "wait 1");
			Assert.Equal("ShopScreen", Screen());
			Assert.Equal(Unibiller.GetPurchasableItemById("iap_penguins_characters").localizedPriceString, Text("CharacterPackPrice"));
			Assert.Equal(Unibiller.GetPurchasableItemById("iap_penguins_gold").localizedPriceString, Text("GoldPriceText"));

			Do("tap BuyAccessoriesPackButton");
			Assert.Equal("iap_penguins_characters", Unibiller.PendingPurchase.Id);
			Assert.True(ShopManager.Instance.IsProcessing());
			Wait(1.0f);
			Assert.False(PlayerData.instance.OwnsAccessoriesPack());
		}

		[Fact]
		public void ZoneSelectShowsProgressAndOpensLevelSelectOrTheBuyFishPrompt()
		{
			ToMainMenu();
			bool tUnlocked = false;
			int tZone = -1;
			PlayerData.instance.AwardFish(3, ref tUnlocked, ref tZone, 0, 0);
			Do("tap PlayButton", "wait 1");
			Assert.Equal("ZoneScreen", Screen());
			Assert.Equal("9%", Text("ZonePercentageText"));

			Do("drag ZoneList 0 540", "wait 1");
			Assert.Equal("18", GameObject.Find("Zone2").GetComponent<ZoneButtonGroup>().zoneRequiredFishText.text);
			Do("tap Zone2LockedButton", "wait 1");
			Assert.Equal("BuyFishPrompt", Screen());
			Assert.Equal("x 15", Text("RequiredFishCountText"));
		}

		[Fact]
		public void LevelSelectShowsTheZonesLevelsAndLoadsAnUnlockedOne()
		{
			ToMainMenu();
			bool tUnlocked = false;
			int tZone = -1;
			PlayerData.instance.AwardFish(2, ref tUnlocked, ref tZone, 0, 0);
			Do("tap PlayButton", "wait 1", "tap Zone1Button", "wait 1");
			Assert.Equal("LevelScreen", Screen());

			LevelButtonGroup[] tGroups = UnityEngine.Object.FindObjectsOfType(typeof(LevelButtonGroup)) as LevelButtonGroup[];
			Assert.Equal(10, tGroups.Length);
			Assert.Equal(1, PlayerData.instance.GetCurrentLevel());
			Assert.True(tGroups[0].secondFishAward.activeSelf && !tGroups[0].thirdFishAward.activeSelf);
			Assert.True(tGroups[1].newLevelIcon.activeSelf);
			Assert.True(tGroups[2].crateLevelButton.gameObject.activeSelf && !tGroups[2].levelButton.gameObject.activeSelf);
			Assert.False(tGroups[2].crateLevelNumber.gameObject.activeSelf);
			Assert.True(tGroups[4].challengeLevelButton.gameObject.activeSelf);
			Assert.Equal("10", tGroups[9].levelNumber.text);
			Do("tap LevelButton", "wait 2");
			Assert.Equal("Game2D", Application.loadedLevelName);
			Assert.Equal(1, PlayerData.instance.GetCurrentLevel());
		}

		[Fact]
		public void AddFishScreenBuysAPackAndCountsTheFishIn()
		{
			ToMainMenu();
			Do("tap ShopButton", "wait 1", "tap AddFishButton", "wait 1");
			Assert.Equal("AddFishScreen", Screen());
			AddFishScreen tAddFish = Find<AddFishScreen>();
			Assert.Equal(Unibiller.GetPurchasableItemById("iap_fishpack_medium").localizedPriceString, Text("Fish40Price"));

			Do("tap Buy40FishButton");
			Assert.True(Unibiller.CompletePendingPurchase());
			Wait(1.0f);
			Assert.Equal("FishUpdateScreen", Screen());
			Assert.Equal(40, PlayerData.instance.GetTotalFishCount());
			Wait(1.0f);
			Assert.Equal("x 40", Text("FishCountText"));
			Wait(2.5f);
			Assert.Equal("ZoneScreen", Screen());

			tAddFish.ShowPurchasedFish(10);
			Wait(1.0f);
			Assert.Equal("FishUpdateScreen", Screen());
			Wait(3.0f);
			Assert.Equal("ZoneScreen", Screen());
		}

		[Fact]
		public void EscapeGoesBackThroughTheFrontendAndQuitsFromTheMainMenu()
		{
			ToMainMenu();
			Do("tap OptionsButton", "wait 1", "key escape", "wait 1");
			Assert.Equal("MainMenuScreen", Screen());
			Assert.False(Application.HasQuit);
			Do("key escape");
			Assert.True(Application.HasQuit);
		}

		[Fact]
		public void LoadingScreenFadesTheSoundThenLoadsTheScene()
		{
			ToMainMenu();
			Do("tap PlayButton", "wait 1.2");
			Assert.Equal("LoadingScreen", Screen());
			Assert.Equal("Frontend2D", Application.loadedLevelName);
			Assert.True(GameObject.Find("Music").audio.volume < 1.0f);
			Wait(1.0f);
			Assert.Equal("Game2D", Application.loadedLevelName);
		}
	}
}

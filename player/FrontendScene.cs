using UnityEngine;

namespace PenguinPlayer
{
	//! @brief Scene 0 (InitialLoad2D) and scene 1 (Frontend2D): the start, the title and menus, options, the shop,
	//! zone and level select, the buy-fish screens.
	internal static class FrontendScene
	{
		public static void BuildInitialLoad()
		{
			Build.BeginScene();
			Common.Camera();
			Build.Make<InitialLoad>("InitialLoad", null);
			Build.Make<Uni2DAtlasManager>("Uni2DAtlasManager", null);
		}

		public static void BuildFrontend()
		{
			Build.BeginScene();
			Common.Camera();
			Common.SceneBasics("FrontendMusic");

			GameObject tManagerObject = Build.Make("GUIScreenManager", null);
			GUIScreenManager tManager = tManagerObject.AddComponent<GUIScreenManager>();

			TitleScreen tTitle = Build.Screen<TitleScreen>("TitleScreen", tManagerObject);
			LanguageSelectScreen tLanguage = Build.Screen<LanguageSelectScreen>("LanguageSelectScreen", tManagerObject);
			MainMenuScreen tMainMenu = Build.Screen<MainMenuScreen>("MainMenuScreen", tManagerObject);
			OptionsScreen tOptions = Build.Screen<OptionsScreen>("OptionsScreen", tManagerObject);
			ShopScreen tShop = Build.Screen<ShopScreen>("ShopScreen", tManagerObject);
			ZoneSelectScreen tZones = Build.Screen<ZoneSelectScreen>("ZoneScreen", tManagerObject);
			LevelSelectScreen tLevels = Build.Screen<LevelSelectScreen>("LevelScreen", tManagerObject);
			BuyFishPrompt tBuyFish = Build.Screen<BuyFishPrompt>("BuyFishPrompt", tManagerObject);
			AddFishScreen tAddFish = Build.Screen<AddFishScreen>("AddFishScreen", tManagerObject);
			FishUpdateScreen tFishUpdate = Build.Screen<FishUpdateScreen>("FishUpdateScreen", tManagerObject);
			DialogBox tDialog = Common.Dialog(tManagerObject);
			// made last, so that the screen it opens starts in the next frame, as Unity starts a script enabled mid-frame
			LoadingScreen tLoading = Build.Screen<LoadingScreen>("LoadingScreen", tManagerObject);

			// Title: the three profiles
			GameObject tTitleObject = tTitle.gameObject;
			tTitle.profileButton = new GUIButton[PlayerData.profileCount];
			tTitle.deleteProfileButton = new GUIButton[PlayerData.profileCount];
			tTitle.profileButtonText = new LocalisedOptionTextComponent[PlayerData.profileCount];
			for (int i = 0; i < PlayerData.profileCount; i++)
			{
				string tLetter = ((char)('A' + i)).ToString();
				tTitle.profileButton[i] = Build.Button("Profile" + tLetter, tTitleObject, tMainMenu.gameObject);
				tTitle.profileButtonText[i] = Build.Text("Profile" + tLetter + "Text", tTitle.profileButton[i].gameObject, 0.0f, 0.0f).gameObject.AddComponent<LocalisedOptionTextComponent>();
				tTitle.profileButtonText[i].englishText1 = "New game";
				tTitle.profileButtonText[i].englishText2 = "Zone %i";
			}
			for (int i = 0; i < PlayerData.profileCount; i++)
			{
				tTitle.deleteProfileButton[i] = Build.Button("DeleteProfile" + (char)('A' + i), tTitleObject);
			}
			Build.Button("FacebookButton", tTitleObject);
			Build.Button("TwitterButton", tTitleObject);
			tTitle.deleteProfileDialogTitle = Build.Words("DeleteProfileTitle", tTitleObject, 0.0f, 0.0f, "Delete profile", false);
			tTitle.deleteProfileDialogMessage = Build.Words("DeleteProfileMessage", tTitleObject, 0.0f, 0.0f, "This profile's progress will be lost. Are you sure?", false);

			// Language select
			foreach (string tName in new string[] { "English", "French", "Italian", "German", "Spanish", "Portuguese" })
			{
				Build.Button(tName + "Button", tLanguage.gameObject);
			}

			// Main menu
			GameObject tMainMenuObject = tMainMenu.gameObject;
			Build.Button("PlayButton", tMainMenuObject);
			Build.Button("OptionsButton", tMainMenuObject, tOptions.gameObject);
			Build.Button("ShopButton", tMainMenuObject, tShop.gameObject);
			Build.Button("FacebookButton", tMainMenuObject);
			Build.Button("TwitterButton", tMainMenuObject);
			tMainMenu.gameCenterButton = Build.Button("GameCenterButton", tMainMenuObject).gameObject;
			Build.Button("ProfilesButton", tMainMenuObject, tTitleObject, true);

			Common.Options(tOptions, tMainMenuObject, tLanguage.gameObject);

			// Shop
			GameObject tShopObject = tShop.gameObject;
			tShop.characterBuyButton = Build.Button("BuyAccessoriesPackButton", tShopObject).gameObject;
			tShop.goldPackBuyButton = Build.Button("BuyGoldPackButton", tShopObject).gameObject;
			tShop.goldPackOnButton = Build.Button("StatusOnButton", tShopObject).gameObject;
			tShop.goldPackOffButton = Build.Button("StatusOffButton", tShopObject).gameObject;
			Build.Button("AddFishButton", tShopObject, tAddFish.gameObject);
			Build.Button("BackButton", tShopObject, tMainMenuObject, true);
			tShop.characterPackPrice = Build.Text("CharacterPackPrice", tShopObject, -240.0f, 200.0f).gameObject;
			tShop.goldPriceText = Build.Text("GoldPriceText", tShopObject, 0.0f, 200.0f).gameObject;

			// Zone select: five zones and the one still to come, in a list dragged up and down
			GameObject tZonesObject = tZones.gameObject;
			tZones.dragComponent = DragList("ZoneList", tZones);
			tZones.zoneButtons = new GameObject[Frontend.zoneCount + 1];
			for (int i = 0; i < Frontend.zoneCount; i++)
			{
				ZoneButtonGroup tGroup = Build.Make<ZoneButtonGroup>("Zone" + (i + 1), tZonesObject);
				tGroup.zoneButton = Build.Button("Zone" + (i + 1) + "Button", tGroup.gameObject, 0.0f, 0.0f);
				tGroup.zoneLockedButton = Build.Button("Zone" + (i + 1) + "LockedButton", tGroup.gameObject, 0.0f, 0.0f);
				tGroup.gameObject.AddComponent<ScaleAnimation>();
				Build.Fill(tGroup);
				tZones.zoneButtons[i] = tGroup.gameObject;
			}
			tZones.zoneButtons[Frontend.zoneCount] = Build.Make("ComingSoon", tZonesObject);
			tZones.levelSelectScreen = tLevels;
			Build.Button("BackButton", tZonesObject, -300.0f, 450.0f, tMainMenuObject, true);

			// Level select: ten level buttons made from the prefab
			tLevels.dragComponent = DragList("LevelList", tLevels);
			tLevels.levelButtonPrefab = Engine.GetPrefab(Prefabs.levelButtonGroup);
			Build.Button("BackButton", tLevels.gameObject, -300.0f, 450.0f, tZonesObject, true);

			// Buy fish prompt and add fish screen: the three fish packs
			FishPacks(tBuyFish.gameObject, out tBuyFish.buttons, out tBuyFish.prices);
			Build.Button("BackButton", tBuyFish.gameObject, -300.0f, 450.0f, tZonesObject, true);
			FishPacks(tAddFish.gameObject, out tAddFish.buttons, out tAddFish.prices);
			// a back button of its own, which returns to the screen it came from
			Build.Button("BackButton", Build.Make("BackGroup", tAddFish.gameObject), -300.0f, 450.0f);

			tFishUpdate.fishCountSprite = Build.Punch("FishCountSprite", tFishUpdate.gameObject);

			tManager.screenObjects = new GameObject[] { tLoading.gameObject, tTitleObject, tLanguage.gameObject, tMainMenuObject,
				tOptions.gameObject, tShopObject, tZonesObject, tLevels.gameObject, tBuyFish.gameObject, tAddFish.gameObject,
				tFishUpdate.gameObject, tDialog.gameObject };
			tManager.startingScreenObject = tTitleObject;
			tManager.firstPlayScreenObject = tLanguage.gameObject;
			tManager.dialogBox = tDialog;
			tManager.loadingScreen = tLoading;
			tManager.transitionStartPos = new Vector2(768.0f, 0.0f);
			tManager.transitionEndPos = new Vector2(-768.0f, 0.0f);

			foreach (GameObject tScreen in tManager.screenObjects)
			{
				Build.Fill(tScreen.GetComponent<GUIScreen>(), "nextScreen");
			}

			Frontend tFrontend = Build.Make<Frontend>("Frontend", null);
			tFrontend.screenManager = tManager;
			tFrontend.quitDialogTitle = Build.Words("QuitTitle", tFrontend.gameObject, 0.0f, 0.0f, "Quit", false);
			tFrontend.quitDialogMessage = Build.Words("QuitMessage", tFrontend.gameObject, 0.0f, 0.0f, "Are you sure you want to quit?", false);
		}

		//! @brief A list of objects a touch drags up and down, following the finger.
		private static GUIDragComponent DragList(string inName, GUIScreen inScreen)
		{
			GUIDragComponent tDrag = Build.Make<GUIDragComponent>(inName, inScreen.gameObject);
			tDrag.screen = inScreen;
			tDrag.dragVelocity = 60.0f;
			tDrag.maxVelocity = 100000.0f;
			return tDrag;
		}

		//! @brief The buttons and prices of the three fish packs.
		public static void FishPacks(GameObject inParent, out GameObject[] outButtons, out GameObject[] outPrices)
		{
			int[] tCounts = { 15, 40, 100 };
			outButtons = new GameObject[3];
			outPrices = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				outButtons[i] = Build.Button("Buy" + tCounts[i] + "FishButton", inParent).gameObject;
				outPrices[i] = Build.Text("Fish" + tCounts[i] + "Price", inParent, outButtons[i].transform.localPosition.x, outButtons[i].transform.localPosition.y - 60.0f).gameObject;
			}
		}
	}
}

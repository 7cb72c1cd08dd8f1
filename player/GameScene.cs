using UnityEngine;

namespace PenguinPlayer
{
	//! @brief Scene 2 (Game2D): the game, its states, the level, the tower's fish, the HUD and its screens; and the
	//! zone environments Zone1..Zone5 that the game loads on top.
	internal static class GameScene
	{
		public static void BuildGame()
		{
			Build.BeginScene();
			Common.Camera().gameObject.AddComponent<CameraComponent>();
			Common.SceneBasics("GameMusic");

			AudioSource tAmbience = Build.Make<AudioSource>("Ambience", null);
			tAmbience.gameObject.tag = "Ambience";
			tAmbience.clip = Build.Clip("Ambience");
			AudioSource tResultMusic = Build.Make<AudioSource>("ResultMusic", null);
			tResultMusic.clip = Build.Clip("ResultMusic");
			Build.Share("resultMusic", tResultMusic);

			Build.Make<EnvironmentSky>("TutorialBackground", null).transform.position = new Vector3(0.0f, 0.0f, 20.0f);
			Build.Make<EnvironmentSky>("ScreenFlash", null).gameObject.AddComponent<ScreenFlash>();
			Build.Make<InputRing>("InputRing", null).transform.position = new Vector3(0.0f, 0.0f, 45.0f);
			Build.Make<TutorialHand>("TutorialHand", null).transform.position = new Vector3(0.0f, 0.0f, -20.0f);

			Level tLevel = Build.Make<Level>("Level", null);
			tLevel.boxingGloveLeftPrefab = Engine.GetPrefab("Prefabs/BoxingGloveLeft");
			tLevel.boxingGloveRightPrefab = Engine.GetPrefab("Prefabs/BoxingGloveRight");
			tLevel.boxingGloveUpPrefab = Engine.GetPrefab("Prefabs/BoxingGloveUp");
			tLevel.fishButtonPrefab = Engine.GetPrefab("Prefabs/FishButton");
			tLevel.conePrefab = Engine.GetPrefab("Prefabs/Cone");
			tLevel.platformPrefabList = new GameObject[] { Engine.GetPrefab(Prefabs.platform) };

			Game tGame = Build.Make<Game>("Game", null);
			tGame.hitVFX = Engine.GetPrefab(Prefabs.hitVFX);

			GameStateManager tStates = Build.Make<GameStateManager>("GameStateManager", null);
			IntroGameState tIntroState = Build.Make<IntroGameState>("IntroGameState", tStates.gameObject);
			InGameState tInGameState = Build.Make<InGameState>("InGameState", tStates.gameObject);
			ResultGameState tResultState = Build.Make<ResultGameState>("ResultGameState", tStates.gameObject);
			LevelSkipState tSkipState = Build.Make<LevelSkipState>("LevelSkipState", tStates.gameObject);
			tStates.gameStates = new GameStateBase[] { tIntroState, tInGameState, tResultState, tSkipState };
			tStates.initialGameState = tIntroState;
			tResultState.fireworks = new GameObject[] { Engine.GetPrefab(Prefabs.firework) };

			BuildHUD();

			// the tower: where new shapes wait (left and right, where the tutorial's touch picks them), and the fish to reach
			SpawnPointManager tSpawnArea = Build.Make<SpawnPointManager>("SpawnPointManager", null);
			tInGameState.spawnPointList = new SpawnPoint[2];
			for (int i = 0; i < 2; i++)
			{
				tInGameState.spawnPointList[i] = Build.Make<SpawnPoint>("SpawnPoint" + (i + 1), tSpawnArea.gameObject, i == 0 ? -145.0f : 145.0f, 190.0f);
			}
			tInGameState.lowerLineFish = LineFish("LowerLineFish", false);
			tInGameState.higherLineFish = LineFish("HigherLineFish", true);
			tInGameState.targetFish = Build.Make<TargetFish>("TargetFish", null);
			tInGameState.targetFish.fishAwardIcon = AwardIcon("TargetFishAward");
			tInGameState.countdown = Build.Make<Countdown>("Countdown", null);
			tInGameState.bubbleLargePrefab = Engine.GetPrefab("Prefabs/BubbleLarge");
			tInGameState.bubbleSmallPrefab = Engine.GetPrefab("Prefabs/BubbleSmall");

			foreach (Component tComponent in new Component[] { tLevel, tGame, tStates, tIntroState, tInGameState, tResultState, tSkipState,
				tInGameState.lowerLineFish, tInGameState.higherLineFish, tInGameState.targetFish, tInGameState.countdown })
			{
				Build.Fill(tComponent);
			}
			tInGameState.countdown.gameObject.SetActive(false);
		}

		//! @brief The HUD and its screens: intro, tutorial, retry, in game, pause, options, results, fish update,
		//! skip level, failed, loading, dialog box.
		private static void BuildHUD()
		{
			// the results screen and the next-up shapes come before the HUD in the scene, so they start before the HUD hides its screens
			ResultsScreen tResults = Build.Screen<ResultsScreen>("ResultsScreen", null);
			NextUpHUD tNextUp = Build.Make<NextUpHUD>("NextUpHUD", null);
			GameObject tHUDObject = Build.Make("HUD", null);
			HUD tHUD = tHUDObject.AddComponent<HUD>();
			tResults.transform.parent = tHUDObject.transform;

			LoadingScreen tLoading = Build.Screen<LoadingScreen>("LoadingScreen", tHUDObject);
			IntroScreen tIntro = Build.Screen<IntroScreen>("IntroScreen", tHUDObject);
			DragTutorialScreen tTutorial = Build.Screen<DragTutorialScreen>("DragTutorialScreen", tHUDObject);
			RetryIntroScreen tRetry = Build.Screen<RetryIntroScreen>("RetryIntroScreen", tHUDObject);
			InGameHUD tInGame = Build.Screen<InGameHUD>("InGameHUD", tHUDObject);
			PauseMenu tPause = Build.Screen<PauseMenu>("PauseMenu", tHUDObject);
			OptionsScreen tOptions = Build.Screen<OptionsScreen>("OptionsScreen", tHUDObject);
			FishUpdateScreen tFishUpdate = Build.Screen<FishUpdateScreen>("FishUpdateScreen", tHUDObject);
			SkipLevelScreen tSkip = Build.Screen<SkipLevelScreen>("SkipLevelScreen", tHUDObject);
			GUIScreen tFailed = Build.Screen<GUIScreen>("FailedScreen", tHUDObject);
			DialogBox tDialog = Common.Dialog(tHUDObject);
			GameObject tInGameObject = tInGame.gameObject;

			tIntro.levelLabelText = Build.Words("LevelLabel", tIntro.gameObject, 0.0f, 100.0f, "Level %s");
			tIntro.autoNextScreen = tInGameObject;
			Build.Text("TutorialText", tTutorial.gameObject, 0.0f, 100.0f, "Tutorial: tap to play");
			tTutorial.autoNextScreen = tInGameObject;
			tRetry.autoNextScreen = tInGameObject;

			// In game: the fish counter, next-up shapes, wave count, bubble timer, messages, and its buttons
			Build.Button("PauseButton", tInGameObject, -300.0f, 460.0f, tPause.gameObject);
			Build.Button("RestartButton", tInGameObject, 0.0f, 460.0f);
			Build.Button("SkipButton", tInGameObject, 300.0f, 460.0f);
			tInGame.levelLabelText = Build.Words("LevelLabel", tInGameObject, 0.0f, 400.0f, "Level %s");
			tInGame.restartTutorialText = Build.Text("RestartTutorialText", tInGameObject, 0.0f, 350.0f, "Tap restart to try again").gameObject;
			GameObject tFailMessage = Build.Text("FailMessage", tInGameObject, 0.0f, 0.0f, "Oh no! A penguin fell in the water").gameObject;
			tFailMessage.SetActive(false);
			Build.Share("failMessage", tFailMessage);
			Build.Share("unstableTowerWarningIcon", Build.Text("UnstableTowerWarning", tInGameObject, 0.0f, 300.0f, "The tower is wobbling!"));
			BubbleTimer tBubbleTimer = Build.Make<BubbleTimer>("BubbleTimer", tInGameObject, 0.0f, 450.0f);
			tBubbleTimer.timerText = Build.Text("TimerText", tBubbleTimer.gameObject, 0.0f, 0.0f);
			Build.Share("bubbleTimer", tBubbleTimer);
			// the wave count stays active under the HUD (the game finds it by name), sliding off screen when hidden
			HUDWaveCount tWaveCount = Build.Make<HUDWaveCount>("WaveCountHUD", tHUDObject);
			tWaveCount.text = Build.Words("WaveCountText", tWaveCount.gameObject, 0.0f, 0.0f, "%i penguins left");
			tInGame.unlockedLevelIcon = Build.Text("UnlockedLevelIcon", tInGameObject, 768.0f, 200.0f, "New level unlocked!").gameObject;

			FishCounter tCounter = Build.Make<FishCounter>("FishCounter", tInGameObject);
			tCounter.firstFishNew = Build.Punch("FirstFishNew", tCounter.gameObject);
			tCounter.secondFishNew = Build.Punch("SecondFishNew", tCounter.gameObject);
			tCounter.thirdFishNew = Build.Punch("ThirdFishNew", tCounter.gameObject);
			tCounter.bubbleFish = Build.Punch("BubbleFish", tCounter.gameObject);
			tCounter.levelHeader = Build.Text("LevelHeader", tCounter.gameObject, 0.0f, 0.0f, "Fish").gameObject;
			tCounter.challengeLevelHeader = Build.Text("ChallengeLevelHeader", tCounter.gameObject, 0.0f, 0.0f, "Challenge fish").gameObject;

			// the next-up shapes belong to the in-game screen
			tNextUp.transform.parent = tInGameObject.transform;
			tNextUp.leftIcon = ShapeIcon("LeftIcon", tNextUp.gameObject, -60.0f);
			tNextUp.rightIcon = ShapeIcon("RightIcon", tNextUp.gameObject, 60.0f);
			tNextUp.tutorialText = Build.Text("NextUpText", tNextUp.gameObject, 0.0f, 60.0f, "Next").gameObject;
			tNextUp.visibleHeight = -420.0f;
			tNextUp.hiddenHeight = -600.0f;
			tNextUp.transitionDuration = 0.3f;

			// Pause menu
			Build.Button("ResumeButton", tPause.gameObject, tInGameObject, true);
			Build.Button("OptionsButton", tPause.gameObject, tOptions.gameObject);
			Build.Button("MenuButton", tPause.gameObject);
			Build.Button("SkipButton", tPause.gameObject);
			Common.Options(tOptions, tPause.gameObject, null);

			BuildResults(tResults, tFishUpdate);
			BuildFishUpdate(tFishUpdate);

			// Skip level
			tSkip.yesButton = Build.Button("YesButton", tSkip.gameObject, -120.0f, 0.0f).gameObject;
			Build.Button("NoButton", tSkip.gameObject, 120.0f, 0.0f);
			tSkip.costText = Build.Text("CostText", tSkip.gameObject, -120.0f, -60.0f, "Skip for").gameObject;
			tSkip.priceText = Build.Text("PriceText", tSkip.gameObject, 0.0f, -60.0f);

			tHUD.screenObjects = new GameObject[] { tLoading.gameObject, tIntro.gameObject, tTutorial.gameObject, tRetry.gameObject,
				tInGameObject, tPause.gameObject, tOptions.gameObject, tResults.gameObject, tFishUpdate.gameObject, tSkip.gameObject,
				tFailed.gameObject, tDialog.gameObject };
			tHUD.startingScreenObject = tIntro.gameObject;
			tHUD.firstPlayScreenObject = tTutorial.gameObject;
			tHUD.retryIntroScreen = tRetry.gameObject;
			tHUD.dialogBox = tDialog;
			tHUD.loadingScreen = tLoading;
			tHUD.transitionStartPos = new Vector2(768.0f, 0.0f);
			tHUD.transitionEndPos = new Vector2(-768.0f, 0.0f);
			tHUD.buttonBonusBar = Build.Make("ButtonBonusBar", tInGameObject, 300.0f, 0.0f);
			tHUD.buttonBonusBarProgress = Build.Make("ButtonBonusBarProgress", tHUD.buttonBonusBar);
			tHUD.buttonTutorialText = Build.Text("ButtonTutorialText", tInGameObject, 0.0f, 300.0f, "Hold all the fish buttons down").gameObject;

			foreach (Component tComponent in new Component[] { tHUD, tCounter, tNextUp, tWaveCount })
			{
				Build.Fill(tComponent);
			}
			foreach (GameObject tScreen in tHUD.screenObjects)
			{
				Build.Fill(tScreen.GetComponent<GUIScreen>(), "nextScreen");
			}
		}

		//! @brief The results: the screen background with the fish won and the good/great/excellent words, the
		//! unlocked messages, and the buttons.
		private static void BuildResults(ResultsScreen inResults, FishUpdateScreen inFishUpdate)
		{
			GameObject tObject = inResults.gameObject;
			inResults.screenBackground = Build.Make("ScreenBackground", tObject);
			GameObject tBackground = inResults.screenBackground;
			inResults.firstFishAward = Build.Punch("FirstFishAward", tBackground, -150.0f, 150.0f);
			inResults.secondFishAward = Build.Punch("SecondFishAward", tBackground, 0.0f, 180.0f);
			inResults.thirdFishAward = Build.Punch("ThirdFishAward", tBackground, 150.0f, 150.0f);
			inResults.challengeFishAward = Build.Punch("ChallengeFishAward", tBackground, 0.0f, 180.0f);
			inResults.goodTextLabel = Build.Text("GoodText", tBackground, 0.0f, 300.0f, "Good!").gameObject;
			inResults.greatTextLabel = Build.Text("GreatText", tBackground, 0.0f, 300.0f, "Great!").gameObject;
			inResults.excellentTextLabel = Build.Text("ExcellentText", tBackground, 0.0f, 300.0f, "Excellent!").gameObject;

			inResults.levelUnlocked = Build.Make("LevelUnlocked", tObject, 0.0f, -100.0f);
			GameObject tUnlocked = inResults.levelUnlocked;
			inResults.levelUnlockedLabel = Build.Text("LevelUnlockedText", tUnlocked, 0.0f, 0.0f, "Next level unlocked!").gameObject;
			inResults.improvedResultLabel = Build.Text("ImprovedResultText", tUnlocked, 0.0f, 0.0f, "Result improved!").gameObject;
			inResults.zoneUnlockedLabel = Build.Text("ZoneUnlockedText", tUnlocked, 0.0f, 0.0f, "New zone unlocked!").gameObject;
			inResults.unlockedNextLevelIcon = Build.Make("UnlockedNextLevelIcon", tUnlocked);
			inResults.unlockedZone2Icon = Build.Make("UnlockedZone2Icon", tUnlocked);
			inResults.unlockedZone3Icon = Build.Make("UnlockedZone3Icon", tUnlocked);
			inResults.unlockedZone4Icon = Build.Make("UnlockedZone4Icon", tUnlocked);
			inResults.unlockedZone5Icon = Build.Make("UnlockedZone5Icon", tUnlocked);
			inResults.thumbsUpIcon = Build.Make("ThumbsUpIcon", tUnlocked);

			inResults.buttonGroup = Build.Make("ButtonGroup", tObject);
			Build.Button("RestartButton", inResults.buttonGroup, -240.0f, -300.0f);
			Build.Button("ContinueButton", inResults.buttonGroup, 240.0f, -300.0f, inFishUpdate.gameObject);
			Build.Button("FacebookButton", inResults.buttonGroup, -240.0f, -420.0f);
			Build.Button("TwitterButton", inResults.buttonGroup, 0.0f, -420.0f);
			inResults.gameCenterButton = Build.Button("GameCenterButton", inResults.buttonGroup, 240.0f, -420.0f).gameObject;
			inResults.shakeVFX = Engine.GetPrefab(Prefabs.hitVFX);
		}

		//! @brief The fish update screen of the game: the fish counted in, the shelves offering the packs, and
		//! continue, menu and restart.
		private static void BuildFishUpdate(FishUpdateScreen inFishUpdate)
		{
			GameObject tObject = inFishUpdate.gameObject;
			inFishUpdate.fishCountSprite = Build.Punch("FishCountSprite", tObject);
			inFishUpdate.buttonGroup = Build.Make("ButtonGroup", tObject);
			Build.Button("RestartButton", inFishUpdate.buttonGroup, -240.0f, -420.0f);
			Build.Button("MenuButton", inFishUpdate.buttonGroup, 0.0f, -420.0f);
			Build.Button("ContinueButton", inFishUpdate.buttonGroup, 240.0f, -420.0f);

			inFishUpdate.shelves = Build.Make("Shelves", tObject);
			inFishUpdate.charactersPackShelf = Build.Make("CharactersPackShelf", inFishUpdate.shelves);
			inFishUpdate.characterBuyButton = Build.Make("CharacterBuyButton", inFishUpdate.charactersPackShelf);
			inFishUpdate.characterPackButton = Build.Button("BuyAccessoriesPackButton", inFishUpdate.characterBuyButton).gameObject;
			inFishUpdate.characterPackPrice = Build.Text("CharacterPackPrice", inFishUpdate.characterBuyButton, -240.0f, 190.0f).gameObject;
			inFishUpdate.goldPenguinPackShelf = Build.Make("GoldPenguinPackShelf", inFishUpdate.shelves);
			inFishUpdate.goldPackBuyButton = Build.Make("GoldPackBuyButton", inFishUpdate.goldPenguinPackShelf);
			inFishUpdate.goldPackButton = Build.Button("BuyGoldPackButton", inFishUpdate.goldPackBuyButton).gameObject;
			inFishUpdate.goldPackPrice = Build.Text("GoldPackPrice", inFishUpdate.goldPackBuyButton, -240.0f, 190.0f).gameObject;
			inFishUpdate.fishShelf = Build.Make("FishShelf", inFishUpdate.shelves);
			GameObject[] tPrices;
			FrontendScene.FishPacks(inFishUpdate.fishShelf, out inFishUpdate.fishPackButtons, out tPrices);
			inFishUpdate.fishPackPrices = new TextMesh[3];
			for (int i = 0; i < 3; i++)
			{
				inFishUpdate.fishPackPrices[i] = tPrices[i].GetComponent<TextMesh>();
			}
		}

		//! @brief A fish on a height line of the level.
		private static HeightLineFish LineFish(string inName, bool inIsHigherLine)
		{
			HeightLineFish tFish = Build.Make<HeightLineFish>(inName, null);
			tFish.isHigherLine = inIsHigherLine;
			tFish.fishAwardIcon = AwardIcon(inName + "Award");
			return tFish;
		}

		//! @brief The icon of a fish won, that flies up and then counts the fish in.
		private static RewardIcon AwardIcon(string inName)
		{
			RewardIcon tIcon = Build.Make<RewardIcon>(inName, null);
			tIcon.isFishAward = true;
			Build.Fill(tIcon);
			return tIcon;
		}

		//! @brief An icon of the next-up HUD: one sprite for each kind of shape.
		private static SpriteContainer ShapeIcon(string inName, GameObject inParent, float inX)
		{
			SpriteContainer tIcon = Build.Make<SpriteContainer>(inName, inParent, inX, 0.0f);
			foreach (string tShape in new string[] { "Anvil", "Circle", "Crate", "Egg", "Fat", "Hexagon", "Parallelogram", "Rectangle", "Square", "Triangle" })
			{
				Build.Make("Sprite_" + tShape, tIcon.gameObject);
			}
			return tIcon;
		}

		//! @brief A zone's environment: its sky behind the tower and the sea below.
		public static void BuildZone(int inZone)
		{
			GameObject tZone = Build.Make("Zone" + inZone, null);
			Build.Make<EnvironmentSky>("Sky", tZone).transform.position = new Vector3(0.0f, 0.0f, 600.0f);
			Build.Make("Sea", tZone).transform.position = new Vector3(0.0f, -480.0f, 30.0f);
		}
	}
}

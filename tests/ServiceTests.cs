using System;
using System.Collections.Generic;
using U3DXT.Core;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief The rules and services the scenes rest on, reached from the start.
	public class ServiceTests : GameTest
	{
		private static void AwardFish(int inFishCount, int inZone, int inLevel)
		{
			bool tUnlocked = false;
			int tZone = -1;
			PlayerData.instance.AwardFish(inFishCount, ref tUnlocked, ref tZone, inZone, inLevel);
		}

		private static void BuyFromTheShop(string inButton)
		{
			Do("tap ShopButton", "wait 1", "tap AddFishButton", "wait 1", "tap " + inButton);
			Unibiller.CompletePendingPurchase();
			Wait(1.0f);
		}

		[Fact]
		public void SaveFileKeepsProfilesVolumesAndLanguageForTheNextStart()
		{
			ToTitle();
			Do("tap ProfileC", "wait 1", "tap OptionsButton", "wait 1", "drag EffectsVolumeSlider -150 -20");
			Do("tap LanguageButton", "wait 1", "tap SpanishButton", "wait 1");
			Assert.Equal("OptionsScreen", Screen());
			Do("tap BackButton", "wait 1");

			Boot();
			ToTitle();
			Assert.Equal(LocalisedTextComponent.eLanguage.Spanish, PlayerData.instance.GetLanguage());
			Assert.True(PlayerData.instance.IsProfileInUse(2));
			Assert.False(PlayerData.instance.IsProfileInUse(0));
			PlayerData.instance.SetActiveProfile(2);
			Assert.Equal(0.0f, PlayerData.instance.GetEffectsVolume(), 2);
			Assert.Equal(1.0f, PlayerData.instance.GetMusicVolume(), 2);
		}

		[Fact]
		public void BoughtFishUnlockTheNextZoneAndThePreviousZonesLevels()
		{
			ToMainMenu();
			AwardFish(3, 0, 0);
			Assert.True(PlayerData.instance.IsLevelUnlocked(0, 1));
			Assert.False(PlayerData.instance.IsLevelUnlocked(0, 2));

			BuyFromTheShop("Buy15FishButton");
			Assert.True(PlayerData.instance.IsZoneUnlocked(1));
			Assert.True(PlayerData.instance.IsLevelUnlocked(0, 9));

			Boot();
			ToMainMenu();
			Do("tap PlayButton", "wait 1");
			Assert.NotNull(GameObject.Find("Zone2Button"));
		}

		[Fact]
		public void AchievementsAreReportedOnceSignedIn()
		{
			for (int i = 0; i < 6; i++)
			{
				AwardFish(3, 0, i);
			}
			GameCenter.CalculateAchievementProgress();
			Assert.Empty(Social.ReportedProgress);

			ToTitle();
			GameCenter.CalculateAchievementProgress();
			Assert.Equal(100.0, Social.ReportedProgress["TutorialComplete"]);
			Assert.Equal(100.0, Social.ReportedProgress["UnlockZone2"]);
			Assert.False(Social.ReportedProgress.ContainsKey("UnlockZone3"));
			Assert.False(Social.ReportedProgress.ContainsKey("GameComplete"));
		}

		[Fact]
		public void AnalyticsStartsWithTheGameAndLogsEventsWithThePlayersTotals()
		{
			ToMainMenu();
			Assert.Equal("StartSession", NerdFlurry.Calls[0].method);
			AwardFish(3, 0, 0);
			BuyFromTheShop("Buy15FishButton");

			NerdFlurry.Call tEvent = NerdFlurry.Calls.Find(c => c.name == "15Fish Purchased (Frontend)");
			Assert.Equal("3", tEvent.parameters["Total Fish"]);
			Assert.Equal("1", tEvent.parameters["Highest Zone Unlocked"]);
			Assert.Contains(NerdFlurry.Calls, c => c.name == "Zone 2 Unlocked" && c.parameters["Total Fish"] == "18");

			Application.Quit();
			Assert.False(NerdFlurry.IsSessionOpen);

			Message(AnalyticsManager.Instance, "OnApplicationFocus", false);
			Message(AnalyticsManager.Instance, "OnApplicationPause", true);
			Assert.False(NerdFlurry.IsSessionOpen);
			Message(AnalyticsManager.Instance, "OnApplicationPause", false);
			Assert.True(NerdFlurry.IsSessionOpen);
		}

		//! @brief Sends a message as the phone does when the game loses focus or pauses.
		private static void Message(MonoBehaviour inScript, string inMessage, bool inValue)
		{
			inScript.GetType().GetMethod(inMessage, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(inScript, new object[] { inValue });
		}

		[Fact]
		public void AFailedPurchaseShowsTheErrorForTwoSecondsAndABoughtPackRewards()
		{
			ToMainMenu();
			Do("tap ShopButton", "wait 1", "tap BuyGoldPackButton");
			GameObject tStoreScreen = GameObject.Find("IAPScreen(Clone)");
			Unibiller.FailPendingPurchase();
			Engine.Frame();
			Assert.True(Shown("ErrorText"));
			Assert.Null(GameObject.Find("ConnectingText"));
			Wait(1.8f);
			Assert.True(tStoreScreen.activeSelf);
			Wait(0.4f);
			Assert.False(tStoreScreen.activeSelf);

			Do("tap BuyGoldPackButton");
			Unibiller.CompletePendingPurchase();
			Wait(0.5f);
			Assert.True(PlayerData.instance.IsGoldPackEnabled());
			Do("tap StatusOnButton", "wait 0.5");
			Assert.False(PlayerData.instance.IsGoldPackEnabled());
			Assert.NotNull(GameObject.Find("StatusOffButton"));
		}

		[Fact]
		public void PenguinsFlapLookAtTheTouchAndBlink()
		{
			ToLevel(0, 1);
			ToInGame();
			WaitFor(() => WaitingShape() != null && Find<CameraComponent>().GetState() != CameraComponent.eState.MovingToTarget, 5.0f);
			GameObject tShape = WaitingShape().gameObject;
			Transform tWing = tShape.transform.FindChild("WingLeft");
			Transform tEye = tShape.transform.FindChild("Face").FindChild("EyeLeft");
			Assert.Equal(-0.55f * (100.0f / 0.75f) * 0.75f, tWing.localPosition.x, 1);
			Vector3 tEyeRest = tEye.localPosition;

			Renderer tBlink = tShape.transform.FindChild("Face").FindChild("Blink").renderer;
			Assert.True(WaitFor(() => tBlink.enabled, 10.0f));
			Wait(0.5f);
			Assert.False(tBlink.enabled);

			Input.SetMouse(Camera.main.WorldToScreenPoint(tShape.transform.position), true);
			HashSet<bool> tWingUpShown = new HashSet<bool>();
			for (int i = 0; i < 30; i++)
			{
				Input.SetMouse(Camera.main.WorldToScreenPoint(tShape.transform.position + new Vector3(i * 5.0f, -i * 5.0f, 0.0f)), true);
				Engine.Frame();
				tWingUpShown.Add(tWing.FindChild("WingUp").renderer.enabled);
			}
			Assert.Equal(2, tWingUpShown.Count);
			Assert.NotEqual(tEyeRest, tEye.localPosition);
			Input.SetMouse(Vector3.zero, false);
		}

		[Fact]
		public void TheScreenshotKeyCapturesInTheFrontendAndTheGame()
		{
			ToTitle();
			Assert.Contains("CaptureScreenshot ScreenShot.png", Do("key s"));
			ToLevel(0, 1);
			Assert.Contains("CaptureScreenshot ScreenShot.png", Do("key s"));
		}

		[Fact]
		public void TheIosBridgeRefusesNativeObjectsButItsCallbacksWork()
		{
			Assert.Throws<U3DXTException>(() => new NSCalendar());

			Dictionary<string, object> tReceived = null;
			_CallbackCache.HelperDelegate tHelper = (inCallback, inArgs) =>
			{
				tReceived = inArgs;
				return ((Func<string>)inCallback)();
			};
			Func<string> tCallback = () => "done";
			string tId = _CallbackCache._Add(tHelper, tCallback, null, true);
			Assert.Equal("done", _CallbackCache._Callback(tId, "{\"range\":{\"location\":2,\"length\":5}}"));
			Assert.Equal(new NSRange(2, 5), NSRange._Deserialize(tReceived["range"]));
			Assert.Null(_CallbackCache._Get(tId));
		}
	}
}

using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief ShopManager's purchase outcomes on the store stand-in, and the skip-level price rule.
	public class ShopTests : GameTest
	{
		private static GameObject StoreScreen()
		{
			return Engine.SceneObjects.Find(o => o.name == "IAPScreen(Clone)");
		}

		[Fact]
		public void ACancelledPurchaseHidesTheStoreAndBuysNothing()
		{
			ToMainMenu();
			Do("tap ShopButton", "wait 1", "tap AddFishButton", "wait 1", "tap Buy100FishButton");
			Assert.True(StoreScreen().activeSelf);
			Assert.Equal("iap_fishpack_large", Unibiller.PendingPurchase.Id);
			Unibiller.CancelPendingPurchase();
			Wait(0.5f);
			Assert.False(StoreScreen().activeSelf);
			Assert.Equal("AddFishScreen", Screen());
			Assert.Equal(0, PlayerData.instance.GetTotalFishCount());
		}

		[Fact]
		public void WhileTheStoreIsBusyTheScreensButtonsDoNothing()
		{
			ToMainMenu();
			Do("tap ShopButton", "wait 1", "tap BuyGoldPackButton", "tap BackButton", "wait 1");
			Assert.Equal("ShopScreen", Screen());
			Assert.True(ShopManager.Instance.IsProcessing());
		}

		[Fact]
		public void ThePaidCharacterPackIsOwnedAndItsBuyButtonGoes()
		{
			ToMainMenu();
			Do("tap ShopButton", "wait 1", "tap BuyAccessoriesPackButton");
			Assert.False(PlayerData.instance.OwnsAccessoriesPack());
			Unibiller.CompletePendingPurchase();
			Wait(0.5f);
			Assert.True(PlayerData.instance.OwnsAccessoriesPack());
			Assert.Null(GameObject.Find("BuyAccessoriesPackButton"));
			Assert.Null(GameObject.Find("CharacterPackPrice"));
			Assert.Contains(NerdFlurry.Calls, c => c.name == "Character Pack Purchased (Frontend)");
		}

		[Fact]
		public void RestoreGivesBackTheOwnedPacks()
		{
			ToMainMenu();
			ShopManager.Instance.PurchaseItem("iap_penguins_gold");
			Unibiller.CompletePendingPurchase();
			PlayerData.instance.SetGoldPackEnabled(false);
			Do("tap OptionsButton", "wait 1", "tap RestoreButton", "wait 0.5");
			Assert.True(PlayerData.instance.IsGoldPackEnabled());
			Assert.False(StoreScreen().activeSelf);
		}

		[Fact]
		public void ASkipAfterFishWasSpentIsPaidAtTheStoreAndPlaysTheNextLevel()
		{
			ToMainMenu();
			PlayerData.instance.RemoveFish(1);
			ToLevel(0, 1);
			ToInGame();
			Do("tap SkipButton", "wait 1");
			Assert.Equal("SkipLevelScreen", Screen());
			Assert.Equal(Unibiller.GetPurchasableItemById("iap_skiplevel").localizedPriceString, Text("PriceText"));
			Do("tap YesButton");
			Assert.Equal(1, PlayerData.instance.GetCurrentLevel());

			Unibiller.CompletePendingPurchase();
			Wait(0.5f);
			Assert.Equal(2, PlayerData.instance.GetCurrentLevel());
			Assert.Equal(2, PlayerData.instance.GetLostFishCount());
			Assert.Equal("LevelSkipState", State());
			NerdFlurry.Call tEvent = NerdFlurry.Calls.Find(c => c.name == "Level Skipped (Purchased)");
			Assert.Equal("3", tEvent.parameters["Level Number"]);
			Assert.Equal("2", tEvent.parameters["Paid Skips"]);
		}
	}
}

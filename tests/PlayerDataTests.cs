using System.IO;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief The player's progress: awards, unlocks, the save file.
	public class PlayerDataTests : GameTest
	{
		private static bool sUnlockedLevel;
		private static int sUnlockedZone;

		private static void Award(int inFishCount, int inZone, int inLevel)
		{
			sUnlockedLevel = false;
			sUnlockedZone = -1;
			PlayerData.instance.AwardFish(inFishCount, ref sUnlockedLevel, ref sUnlockedZone, inZone, inLevel);
		}

		[Fact]
		public void AwardsKeepTheBestPerLevelAndOnlyCountOnUnlockedLevels()
		{
			PlayerData tData = PlayerData.instance;
			Award(2, 0, 0);
			Award(1, 0, 0);
			Assert.Equal(2, tData.GetFishCountForLevel(0, 0));
			Award(3, 0, 0);
			Assert.Equal(3, tData.GetFishCountForLevel(0, 0));

			Award(3, 0, 5);
			Assert.False(tData.HasBeenAwardedFishInLevel(0, 5));
			tData.AwardBubbleFish(0, 0);
			tData.AddPurchasedFish(15);
			Assert.Equal(3 + 1 + 15, tData.GetTotalFishCount());
		}

		[Fact]
		public void FishInALevelUnlocksTheNextOneAsNew()
		{
			PlayerData tData = PlayerData.instance;
			Assert.False(tData.IsLevelUnlocked(0, 1));
			Award(1, 0, 0);
			Assert.True(sUnlockedLevel);
			Assert.Equal(-1, sUnlockedZone);
			Assert.True(tData.IsLevelUnlocked(0, 1));
			Assert.True(tData.IsLevelNew(0, 1));
			Assert.False(tData.IsLevelUnlocked(0, 2));

			Award(1, 0, 0);
			Assert.False(sUnlockedLevel);
		}

		[Fact]
		public void ZonesUnlockAtTheirFishThresholdsCountingBoughtFish()
		{
			PlayerData tData = PlayerData.instance;
			int[] tThresholds = { 18, 52, 72, 92 };
			for (int i = 0; i < tThresholds.Length; i++)
			{
				tData.AddPurchasedFish(tThresholds[i] - 1 - tData.GetTotalFishCount());
				Assert.False(tData.IsZoneUnlocked(i + 1));
				tData.AddPurchasedFish(1);
				Assert.True(tData.IsZoneUnlocked(i + 1));
				Assert.True(tData.IsLevelUnlocked(i, 9));
				Assert.False(tData.IsLevelUnlocked(i + 1, 1));
			}
		}

		[Fact]
		public void AnAwardReachingAThresholdReportsTheZone()
		{
			PlayerData.instance.AddPurchasedFish(15);
			Award(3, 0, 0);
			Assert.Equal(1, sUnlockedZone);
			Assert.Equal(2, PlayerData.instance.GetHighestAvailableUnlockedZone() + 1);
		}

		[Fact]
		public void SaveAndLoadGiveBackEveryProfile()
		{
			PlayerData tData = PlayerData.instance;
			tData.SetLanguage(LocalisedTextComponent.eLanguage.Italian);
			tData.SetActiveProfile(1);
			tData.MarkCurrentProfileInUse();
			tData.SetCurrentZone(1);
			tData.SetCurrentLevel(4);
			tData.SetMusicVolume(0.25f);
			tData.SetEffectsVolume(0.75f);
			tData.SetGoldPackEnabled(false);
			tData.RemoveFish(2);
			Award(2, 0, 0);
			tData.AwardBubbleFish(0, 0);
			tData.AddPurchasedFish(40);

			Boot();
			tData = PlayerData.instance;
			Assert.Equal(LocalisedTextComponent.eLanguage.Italian, tData.GetLanguage());
			Assert.False(tData.IsProfileInUse(0));
			tData.SetActiveProfile(1);
			Assert.True(tData.IsProfileInUse(1));
			Assert.Equal(1, tData.GetCurrentZone());
			Assert.Equal(4, tData.GetCurrentLevel());
			Assert.Equal(0.25f, tData.GetMusicVolume());
			Assert.Equal(0.75f, tData.GetEffectsVolume());
			Assert.Equal(2, tData.GetLostFishCount());
			Assert.Equal(2, tData.GetFishCountForLevel(0, 0));
			Assert.True(tData.HasBubbleFish(0, 0));
			Assert.Equal(40, tData.GetPurchasedFishCount());
			Assert.True(tData.IsZoneUnlocked(1));
			Assert.True(tData.IsLevelUnlocked(0, 1));
		}

		[Fact]
		public void ASaveOfAnotherVersionIsDeletedAndTheDataReset()
		{
			PlayerData.instance.MarkCurrentProfileInUse();
			Award(3, 0, 0);
			string tFile = Path.Combine(mDataPath, "playerdata.save");
			byte[] tBytes = File.ReadAllBytes(tFile);
			tBytes[0] ^= 0x01;
			File.WriteAllBytes(tFile, tBytes);

			Boot();
			Assert.True(PlayerData.instance.IsFirstPlay());
			Assert.Equal(0, PlayerData.instance.GetTotalFishCount());
			Assert.True(PlayerData.instance.IsLevelUnlocked(0, 0));
			Assert.False(File.Exists(tFile));

			PlayerData.instance.MarkCurrentProfileInUse();
			Award(3, 0, 0);
			File.WriteAllBytes(tFile, File.ReadAllBytes(tFile)[..100]);
			Boot();
			Assert.Equal(0, PlayerData.instance.GetTotalFishCount());
			Assert.False(File.Exists(tFile));
		}

		[Fact]
		public void ResettingTheGameFromOptionsKeepsTheBoughtFish()
		{
			ToMainMenu();
			PlayerData.instance.AddPurchasedFish(15);
			Award(3, 0, 0);
			Do("tap OptionsButton", "wait 1", "tap ResetGameButton", "wait 1");
			Assert.Equal("DialogBox", Screen());
			Assert.Equal("Reset game", Text("TitleText"));
			Do("tap YesButton", "wait 1");

			Assert.Equal("OptionsScreen", Screen());
			Assert.Equal(15, PlayerData.instance.GetTotalFishCount());
			Assert.False(PlayerData.instance.IsLevelUnlocked(0, 1));
			Boot();
			Assert.Equal(15, PlayerData.instance.GetTotalFishCount());
		}

		[Fact]
		public void ALockedZoneAddsNoFishAndAPlayedZoneNeedsEveryLevelTried()
		{
			PlayerData tData = PlayerData.instance;
			tData.UnlockLevel(1, 0);
			tData.AwardBubbleFish(1, 0);
			Assert.Equal(0, tData.GetFishCountForZone(1));

			for (int i = 0; i < PlayerData.levelCount; i++)
			{
				tData.UnlockLevel(0, i);
			}
			Assert.False(tData.HasPlayedAllLevelsInZone(0));
			for (int i = 0; i < PlayerData.levelCount; i++)
			{
				tData.SetCurrentLevel(i);
				tData.PlaySelectedLevel();
			}
			Assert.True(tData.HasPlayedAllLevelsInZone(0));
		}
	}
}

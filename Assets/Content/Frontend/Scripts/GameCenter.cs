/*
 * Static helpers over Unity's Social API for signing the local player in, opening the achievements
 * view and awarding achievements derived from saved progress. CalculateAchievementProgress reads
 * PlayerData, decides which achievements are earned and routes each one through AwardAchievement.
 * AwardAchievement reports 100 percent only while the player is signed in, and nothing is queued
 * while signed out, so progress has to be recalculated after authentication succeeds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class GameCenter
{
	public static void AuthenticateUser()
	{
		// The callback only logs the outcome; on success it also logs the player's name, id and
		// underage flag.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log ("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id + 
					"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log (userInfo);
			}
			else
				Debug.Log ("Authentication failed");
		});
	}
	
	public static void OpenGameCenter()
	{
		// When signed out, this only starts sign-in and does not show the achievements view, so
		// the player has to open it again after authenticating.
		if(!Social.localUser.authenticated)
		{
			GameCenter.AuthenticateUser();
		}
		else
		{
			Social.ShowAchievementsUI();
	
		}
	}
	
	public static void CalculateAchievementProgress()
    {
        // The tutorial counts as done when each of levels 0 to 4 of zone 0 has at least one fish.
        if ( PlayerData.instance.GetFishCountForLevel(0, 0) >= 1
            && PlayerData.instance.GetFishCountForLevel(0, 1) >= 1
            && PlayerData.instance.GetFishCountForLevel(0, 2) >= 1
            && PlayerData.instance.GetFishCountForLevel(0, 3) >= 1
            && PlayerData.instance.GetFishCountForLevel(0, 4) >= 1)
        {
            AwardAchievement( "TutorialComplete");
        }

        // Starts at zone index 1, so the first zone never gets an unlock award. IDs are one-based,
        // e.g. index 1 reports "UnlockZone2".
        for( int i = 1; i < PlayerData.zoneCount; ++i)
        {
            if ( PlayerData.instance.IsZoneUnlocked( i))
            {
                AwardAchievement( "UnlockZone" + (i + 1));
            }
        }

        for( int i = 1; i < PlayerData.zoneCount; ++i)
        {
            // A zone is 100 percent when it is unlocked and its collected fish reach the total
            // Frontend reports as available, e.g. zone index 2 reports "100PercentZone3".
            if ( PlayerData.instance.IsZoneUnlocked( i)
                && PlayerData.instance.GetFishCountForZone( i) >= Frontend.GetAvailableFishForZone( i))
            {
                AwardAchievement( "100PercentZone" + (i + 1));
            }
        }

        bool bGameComplete = true;
        // Any level in any zone with zero fish clears the flag. break only skips the rest of that
        // zone, and the flag never turns back to true.
        for( int zone = 0; zone < PlayerData.zoneCount; ++zone)
        {
            for( int level = 0; level < PlayerData.levelCount; ++level)
            {
                if ( PlayerData.instance.GetFishCountForLevel(zone, level) == 0)
                {
                    bGameComplete = false;
                    break;
                }
            }
        }

        if ( bGameComplete)
        {
            AwardAchievement( "GameComplete");
        }
    }

    private static void AwardAchievement( string inAchievementID)
    {
        // Reports are made only while signed in, at a fixed 100 percent. When signed out, the
        // award is dropped rather than queued, and the callback merely logs the result.
        if ( Social.localUser.authenticated)
        {
            Social.ReportProgress( inAchievementID, 100.0, delegate(bool result) {
				if( result )
                {
                    Debug.Log( "Successfully reported achievement progress");
                }
                else {
                    Debug.Log( "Failed to report achievement");
                }
			});
        }
    }

}

/*
 * Sets up one level slot for the current zone from PlayerData and Frontend. UpdateData shows
 * exactly one of three button variants (crate, challenge or normal), locks or unlocks it, and
 * hides its number and label while locked. It then sets the new-level marker and the fish award
 * icons from the level's fish count.
 */
using UnityEngine;

public class LevelButtonGroup : MonoBehaviour
{
	public TextMesh levelNumber;
	public GameObject levelLabel;
	public GUIButton levelButton;
	public TextMesh challengeLevelNumber;
	public GameObject challengeLevelLabel;
	public GUIButton challengeLevelButton;
	public TextMesh crateLevelNumber;
	public GameObject crateLevelLabel;
	public GUIButton crateLevelButton;
	public GameObject newLevelIcon;
	public GameObject newLevelText;
	public GameObject fishFishAward;
	public GameObject secondFishAward;
	public GameObject thirdFishAward;
	public GameObject bubble;
	public GameObject bubbleFish;

	public void UpdateData( int levelID )
	{
		int zoneID = PlayerData.instance.GetCurrentZone();
		bool levelLocked = !PlayerData.instance.IsLevelUnlocked( zoneID, levelID );
		bool isChallengeLevel = Frontend.instance.IsButtonLevel( zoneID, levelID );
		bool isCrateLevel = Frontend.instance.IsCrateLevel( zoneID, levelID );

		// Crate takes precedence when a level counts as both crate and challenge.
		if ( isCrateLevel )
		{
			crateLevelButton.gameObject.SetActiveRecursively(true);
			challengeLevelButton.gameObject.SetActiveRecursively(false);
			levelButton.gameObject.SetActiveRecursively(false);
			bubbleFish.gameObject.SetActive( false );
			bubble.gameObject.SetActive( false );

			crateLevelNumber.text = PlayerData.instance.GetLevelNumber( zoneID, levelID ).ToString();
			crateLevelButton.SetLocked( levelLocked );
			crateLevelNumber.gameObject.active = !levelLocked;
			crateLevelLabel.active = !levelLocked;
			crateLevelButton.OnActivated();
		}
		else if ( isChallengeLevel )
		{
			crateLevelButton.gameObject.SetActiveRecursively(false);
			challengeLevelButton.gameObject.SetActiveRecursively(true);
			levelButton.gameObject.SetActiveRecursively(false);
			bubbleFish.gameObject.SetActive( false );
			bubble.gameObject.SetActive( false );

			challengeLevelNumber.text = PlayerData.instance.GetLevelNumber( zoneID, levelID ).ToString();
			challengeLevelButton.SetLocked( levelLocked );
			challengeLevelNumber.gameObject.active = !levelLocked;
			challengeLevelLabel.active = !levelLocked;
			challengeLevelButton.OnActivated();
		}
		else
		{
			// Levels numbered 1 and 2 never show the bubble or bubble fish. For later levels the
			// bubble shows once the level is unlocked, and the bubble fish follows HasBubbleFish.
			if ( PlayerData.instance.GetLevelNumber( zoneID, levelID ) == 1 || PlayerData.instance.GetLevelNumber( zoneID, levelID ) == 2 )
			{
				bubbleFish.gameObject.SetActive( false );
				bubble.gameObject.SetActive( false );
			}
			else
			{
				bubbleFish.gameObject.SetActive( PlayerData.instance.HasBubbleFish( zoneID, levelID ) );
				bubble.gameObject.SetActive( !levelLocked );
			}

			crateLevelButton.gameObject.SetActiveRecursively(false);
			challengeLevelButton.gameObject.SetActiveRecursively(false);
			levelButton.gameObject.SetActiveRecursively(true);

			levelNumber.text = PlayerData.instance.GetLevelNumber( zoneID, levelID ).ToString();
			levelButton.SetLocked( levelLocked );
			levelNumber.gameObject.active = !levelLocked;
			levelLabel.active = !levelLocked;
			levelButton.OnActivated();
		}

		// The new marker shows only on a new level where no fish has been awarded yet; the text
		// follows the icon.
		newLevelIcon.active = PlayerData.instance.IsLevelNew( zoneID, levelID ) && !PlayerData.instance.HasBeenAwardedFishInLevel( zoneID, levelID );
		newLevelText.active = newLevelIcon.active;

		int fishCount = PlayerData.instance.GetFishCountForLevel( zoneID, levelID );

		// Crate and challenge levels show only the middle award icon once any fish is earned.
		// Normal levels show one icon per fish for counts 1 to 3, and any other count hides all
		// three.
		if ( ( isChallengeLevel || isCrateLevel ) && fishCount > 0 )
		{
			fishFishAward.active = false;
			secondFishAward.active = true;
			thirdFishAward.active = false;
		}
		else if ( fishCount == 3 )
		{
			fishFishAward.active = true;
			secondFishAward.active = true;
			thirdFishAward.active = true;
		}
		else if ( fishCount == 2 )
		{
			fishFishAward.active = true;
			secondFishAward.active = true;
			thirdFishAward.active = false;
		}
		else if ( fishCount == 1 )
		{
			fishFishAward.active = true;
			secondFishAward.active = false;
			thirdFishAward.active = false;
		}
		else
		{
			fishFishAward.active = false;
			secondFishAward.active = false;
			thirdFishAward.active = false;
		}
	}
}

/*
 * Sets up one zone slot from PlayerData. An unlocked zone shows its button, the new-zone marker if
 * the zone is new, and the percentage of its fish collected. A locked zone shows the locked
 * button, when one is assigned, and the fish count needed to unlock it.
 */
using UnityEngine;

public class ZoneButtonGroup : MonoBehaviour
{
	public GUIButton zoneButton;
	public GUIButton zoneLockedButton;
	public GameObject newZoneIcon;
	public GameObject newZoneText;
	public TextMesh zonePercentageText;
	public TextMesh zoneRequiredFishText;

	public void UpdateData( int zoneID )
	{
		// The zone ID is stored as text on the button.
		zoneButton.userData = zoneID.ToString();

		if ( PlayerData.instance.IsZoneUnlocked( zoneID ) )
		{
			if ( PlayerData.instance.IsZoneNew( zoneID ) )
			{
				newZoneIcon.renderer.enabled = true;
				newZoneText.renderer.enabled = true;
			}
			else
			{
				newZoneIcon.renderer.enabled = false;
				newZoneText.renderer.enabled = false;
			}

			zoneButton.gameObject.SetActive( true );

			// zoneLockedButton is optional, so both branches check it for null.
			if ( zoneLockedButton != null )
			{
				zoneLockedButton.gameObject.SetActive( false );
			}

			zonePercentageText.renderer.enabled = true;
			zoneRequiredFishText.renderer.enabled = false;
			int availableFishAmount = Frontend.GetAvailableFishForZone( zoneID );
			float fishpercentage = ( (float)PlayerData.instance.GetFishCountForZone( zoneID ) / (float)availableFishAmount ) * 100.0f;
			// Adding 0.5 before flooring rounds to the nearest whole percent: 11 of 24 fish is
			// 45.83, shown as 46%.
			zonePercentageText.text = Mathf.FloorToInt( fishpercentage + 0.5f ).ToString() + "%";
		}
		else
		{
			newZoneIcon.renderer.enabled = false;
			newZoneText.renderer.enabled = false;

			zoneButton.gameObject.SetActive( false );

			if ( zoneLockedButton != null )
			{
				zoneLockedButton.gameObject.SetActive( true );
			}

			zonePercentageText.renderer.enabled = false;
			zoneRequiredFishText.renderer.enabled = true;
			zoneRequiredFishText.text = PlayerData.instance.GetRequiredFishCountForZoneUnlock( zoneID ).ToString();
		}
	}
}

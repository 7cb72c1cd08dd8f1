/*
 * Prompt shown when the player lacks the fish needed to unlock a zone. It shows their total, how
 * many more they need and the current zone's background, and it offers the same three fish packs
 * as AddFishScreen. Purchases go through ShopManager. GUIScreenManager.PurchaseMade passes the
 * finished product ID to PurchaseEvent, which opens the FishUpdateScreen with the bought count.
 * Unlike AddFishScreen, it handles no back button.
 */
using UnityEngine;

public class BuyFishPrompt : GUIScreen 
{
	public FishUpdateScreen fishUpdateScreen;
	public TextMesh totalFishCountText;
	public TextMesh requiredFishCountText;
	public GameObject[] zoneBackgrounds;
	public GameObject[] buttons;
	public GameObject[] prices;
	public int requiredFishForZoneUnlock = 18;

	// Use this for initialization
	protected override void Start () 
	{ 
		
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		if ( mIsActive )
		{
			totalFishCountText.text = PlayerData.instance.GetTotalFishCount().ToString();

			// The result is clamped at zero, so a player already past the threshold sees "x 0"
			// rather than a negative number; for example, 18 required and 12 owned shows "x 6".
			int fishRequired = Mathf.Max( 0, requiredFishForZoneUnlock - PlayerData.instance.GetTotalFishCount() );
			requiredFishCountText.text = "x " + fishRequired;

			for ( int i = 0; i < zoneBackgrounds.Length; ++i )
			{
				// Only the background whose array index equals the current zone stays active.
				zoneBackgrounds[i].SetActiveRecursively( PlayerData.instance.GetCurrentZone() == i );
			}

			foreach ( GameObject button in buttons )
			{
				button.SetActive( ShopManager.Instance.IsAvailable() );
			}

			foreach ( GameObject prodPrice in prices )
			{
				prodPrice.SetActive( ShopManager.Instance.IsAvailable() );
			}

			if ( ShopManager.Instance.IsAvailable() )
			{
				// Expects at least three price labels, ordered small, medium, large.
				prices[0].GetComponent<TextMesh>().text = ShopManager.Instance.GetProductCost( "iap_fishpack_small" );
				prices[1].GetComponent<TextMesh>().text = ShopManager.Instance.GetProductCost( "iap_fishpack_medium" );
				prices[2].GetComponent<TextMesh>().text = ShopManager.Instance.GetProductCost( "iap_fishpack_large" );
			}
		}
	}

	public override float GetTransitionTime()
	{
		return 0.8f;
	}

	public override Tween.EaseType GetTransitionCurve()
	{
		return Tween.EaseType.easeOutBounce;
	}

	public override void OnButtonUp( GameObject inGameObject, string inObjectName )
	{
		if ( inObjectName == "Buy100FishButton" )
		{
			ShopManager.Instance.PurchaseItem( "iap_fishpack_large" );
		}
		else if ( inObjectName == "Buy40FishButton" )
		{
			ShopManager.Instance.PurchaseItem( "iap_fishpack_medium" );
		}
		else if ( inObjectName == "Buy15FishButton" )
		{
			ShopManager.Instance.PurchaseItem( "iap_fishpack_small" );
		}
	}

	public void PurchaseEvent( string inProductID )
	{
		// Pack sizes are 100 for large, 40 for medium and 15 for small; any other ID is ignored.
		if ( inProductID == "iap_fishpack_large" )
		{
			ShowPurchasedFish( 100 );
		}
		else if ( inProductID == "iap_fishpack_medium" )
		{
			ShowPurchasedFish( 40 );
		}
		else if ( inProductID == "iap_fishpack_small" )
		{
			ShowPurchasedFish( 15 );
		}
	}

	public void ShowPurchasedFish( int fishCount )
	{
		fishUpdateScreen.showShelf = false;
		fishUpdateScreen.fishDelta = fishCount;
		SetNextScreen( fishUpdateScreen, false );
	}
}

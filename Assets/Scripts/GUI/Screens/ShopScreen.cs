/*
 * Shop screen for two in-app purchase packs. OnEnter sets button visibility from ownership alone;
 * each active frame Update then recomputes it, showing buy buttons and prices only while the shop
 * manager reports it is available and the pack is not owned, showing the gold pack on or off
 * toggle only once that pack is owned, and refreshing price labels from the store. Button releases
 * either toggle the gold pack setting or start a purchase by product id.
 */
using UnityEngine;

public class ShopScreen : GUIScreen
{
	public GameObject characterBuyButton;
	public GameObject goldPackBuyButton;
	public GameObject goldPackOnButton;
	public GameObject goldPackOffButton;
	public GameObject goldPriceText;
	public GameObject characterPackPrice;
	
	public override void OnEnter()
	{
		characterBuyButton.SetActiveRecursively( !PlayerData.instance.OwnsAccessoriesPack() );	
		
		goldPackBuyButton.SetActiveRecursively( !PlayerData.instance.OwnsGoldenPack() );
		goldPriceText.SetActive(!PlayerData.instance.OwnsGoldenPack());

		// activeSelf reflects the call just above, so this branch runs when the gold pack is
		// owned; the off button starts hidden in both branches until Update sets it.
		if( !goldPackBuyButton.activeSelf )
		{
			goldPackOnButton.SetActive(true);
			goldPackOffButton.SetActive(false);
		}
		else
		{
			goldPackOnButton.SetActive(false);
			goldPackOffButton.SetActive(false);
		}		
	}
	
	protected override void Update()
	{
		if ( mIsActive == true )
		{
		    characterBuyButton.SetActive(ShopManager.Instance.IsAvailable() && !PlayerData.instance.OwnsAccessoriesPack());
            characterPackPrice.SetActive(ShopManager.Instance.IsAvailable() && !PlayerData.instance.OwnsAccessoriesPack());;
		    goldPackBuyButton.SetActive(ShopManager.Instance.IsAvailable() && !PlayerData.instance.OwnsGoldenPack());
            goldPriceText.SetActive(ShopManager.Instance.IsAvailable() && !PlayerData.instance.OwnsGoldenPack());

            goldPackOnButton.SetActive(PlayerData.instance.OwnsGoldenPack() && PlayerData.instance.IsGoldPackEnabled());
            goldPackOffButton.SetActive(PlayerData.instance.OwnsGoldenPack() && !PlayerData.instance.IsGoldPackEnabled());
			characterPackPrice.GetComponent<TextMesh>().text = ShopManager.Instance.GetProductCost("iap_penguins_characters");
			goldPriceText.GetComponent<TextMesh>().text = ShopManager.Instance.GetProductCost("iap_penguins_gold");
        }
	}
	
	public override void OnButtonUp(GameObject inGameObject, string inObjectName)
	{
		// The toggle buttons show the current state, so pressing the on button disables the pack
		// and pressing off enables it.
		if(inObjectName == "StatusOnButton")
		{
			if(PlayerData.instance.OwnsGoldenPack())
			{
                PlayerData.instance.SetGoldPackEnabled(false);
			}		
		}
		else if(inObjectName == "StatusOffButton")
		{
			if(PlayerData.instance.OwnsGoldenPack())
			{
                PlayerData.instance.SetGoldPackEnabled(true);
			}
		}
		else if(inObjectName == "BuyAccessoriesPackButton")
		{
            ShopManager.Instance.PurchaseItem("iap_penguins_characters");
		}
		else if(inObjectName == "BuyGoldPackButton")
		{
            ShopManager.Instance.PurchaseItem("iap_penguins_gold");
		}
	}
}

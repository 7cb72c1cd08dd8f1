/*
 * A purchase prompt that offers to skip the current level. OnEnter freezes game time and shows the
 * fish total. While the screen is active, Update shows the buy button and price only when the shop
 * is available. Pressing Yes buys through the shop when the player has lost fish; otherwise it
 * calls PurchaseEvent directly with the same product id. PurchaseEvent unlocks and starts the next
 * level, restores time and logs an analytics event. Pressing No restores time and either restarts
 * the level or returns to the pause menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkipLevelScreen : GUIScreen 
{
    public HUD hud = null;
    public FishUpdateScreen fishUpdateScreen = null;

	public GameStateManager gameStateManager = null;
	public LevelSkipState levelSkipState = null;
    public BuyFishPrompt buyFishPrompt = null;

	public TextMesh currentFishCountText = null;
    public TextMesh priceText = null;

    public GameObject yesButton = null;
    public GameObject costText = null;

	public override void OnEnter()
    {
        currentFishCountText.text = PlayerData.instance.GetTotalFishCount().ToString();
        // Game time stays paused while the prompt is open. Both the No button and PurchaseEvent
        // set the time scale back to 1.
        Time.timeScale = 0.0f;
    }
	
	public override void OnExit()
	{
        currentFishCountText.text = PlayerData.instance.GetTotalFishCount().ToString();
    }

    protected override void Update()
    {
        if (mIsActive)
        {
            yesButton.SetActive(ShopManager.Instance.IsAvailable());
            costText.SetActive(ShopManager.Instance.IsAvailable());

            if (ShopManager.Instance.IsAvailable())
            {
                // With no lost fish, the displayed price is "0.00", because the Yes path then
                // skips the shop.
                if (PlayerData.instance.GetLostFishCount() > 0)
                {
                    priceText.text = ShopManager.Instance.GetProductCost("iap_skiplevel");
                }
                else
                {
                    priceText.text = "0.00";
                }
            }
            else
            {
                priceText.text = string.Empty;
            }
        }
    }


	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		if(inObjectName.Contains("YesButton"))
		{
            // The id passed to PurchaseItem must match the id checked in PurchaseEvent,
            // "iap_skiplevel".
            if (PlayerData.instance.GetLostFishCount() > 0)
            {
                ShopManager.Instance.PurchaseItem("iap_skiplevel");
            }
            else
            {
                PurchaseEvent("iap_skiplevel");
            }
		}
		else if(inObjectName.Contains("NoButton"))
		{
			Time.timeScale = 1.0f;

			// The current state name decides where No returns: from the results state it restarts
			// the level, and otherwise it goes back to the pause menu.
			if (gameStateManager.GetCurrentStateName() == "ResultGameState")
			{
				Game.instance.ResetLevel(false);
			}
			else
			{
				hud.SetCurrentScreenByName("PauseMenu", true, true);
			}
		}
	}

    /// <summary>
    /// Any product id other than "iap_skiplevel" is ignored.
    /// </summary>
    public void PurchaseEvent(string inProductID)
    {
        if (inProductID == "iap_skiplevel")
        {

            int zone = PlayerData.instance.GetCurrentZone();
            // The skip targets the next level in the same zone. For example, current level 4 leads
            // to unlocking level 5 and making it the current level.
            int level = PlayerData.instance.GetCurrentLevel() + 1;

            gameStateManager.SetState(levelSkipState);

            PlayerData.instance.UnlockLevel(zone, level);
            PlayerData.instance.RemoveFish(1);		
            PlayerData.instance.Save();
		
            PlayerData.instance.SetCurrentLevel(level);

            Game.instance.PlayNextLevel();

            Time.timeScale = 1.0f;

            Game.instance.bubbleCount = 0;

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters["Level Number"] = PlayerData.instance.GetLevelNumber(PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel()).ToString();
            // Paid skips are logged as the lost fish count only when it is above 1; otherwise "0"
            // is logged.
            parameters["Paid Skips"] = (PlayerData.instance.GetLostFishCount() > 1) ? PlayerData.instance.GetLostFishCount().ToString() : "0";
            AnalyticsManager.Instance.LogEventParams("Level Skipped (Purchased)", parameters);
        }
    }
	
}

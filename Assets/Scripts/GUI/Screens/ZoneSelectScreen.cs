/*
 * Zone selection screen that lays out the zone buttons in a drag component, one element per entry
 * of zoneButtons; the last entry is left out of the button, data and prompt loops, which only use
 * indices up to Count - 2. On entry it may move the current zone forward, then scrolls to it. Each
 * active frame it refreshes zone data and the total fish count, and at most once opens the
 * buy-fish prompt for the highest locked zone whose previous zone has all levels played. Pressing
 * a zone opens level select; pressing a locked zone opens the prompt with that zone's fish
 * requirement.
 */
using UnityEngine;
using System.Collections;

public class ZoneSelectScreen : GUIScreen
{
	public BuyFishPrompt buyFishPrompt;
	public TextMesh totalStarCountText;
	public GUIDragComponent dragComponent;
	public GUIScreen levelSelectScreen;
	public GameObject[] zoneButtons;
	
	private ArrayList mZoneButtonList = new ArrayList();
	private int mSelectedObject;
	private bool mHasShownBuyFishPrompt = false;
	
	protected override void Start()
	{
		dragComponent.SetObjectOffset(540.0f);
		for(int i = 0; i < zoneButtons.Length; i++)
		{
			//Add the button to the drag component
			GameObject tGameObject = zoneButtons[i];
					
			mZoneButtonList.Add(tGameObject);
			dragComponent.AddObject(tGameObject);
			
			//Start the contained button
			GUIButton tButton = null;
			// Takes the first child that has a GUIButton and calls its Start directly.
			foreach (Transform tTransformChild in tGameObject.transform) {
				if(tButton == null) {
					tButton = tTransformChild.gameObject.GetComponent<GUIButton>();
				}
			}
			if(tButton) 
			{
				tButton.Start();
            }
         }
		
		dragComponent.MoveToTargetElement(mSelectedObject);
	}
	
	public override void OnEnter()
	{
		dragComponent.OnEnter();
		// Coming back from level select or the buy-fish prompt keeps the chosen zone; otherwise
		// the loop scans from Count - 2 down to 1 and selects the first zone whose previous zone
		// has all levels played, or that is unlocked while its previous zone is no longer new. If
		// none matches, the current zone stays.
		if( (mScreenManager.GetPreviousScreenName() != "LevelScreen") && (mScreenManager.GetPreviousScreenName() != "BuyFishPrompt") )
		{
			for(int i = mZoneButtonList.Count - 2; i >= 1; i--)
			{
				bool tIsZoneUnlocked = PlayerData.instance.IsZoneUnlocked(i);
				bool tIsPreviousZoneNew = PlayerData.instance.IsZoneNew(i - 1);
				
				bool tHasPlayedAllLevelsInPreviousZone = PlayerData.instance.HasPlayedAllLevelsInZone(i - 1);
				if(tHasPlayedAllLevelsInPreviousZone)
				{
					PlayerData.instance.SetCurrentZone(i);
					break;
				}
				
				if(tIsZoneUnlocked && (tIsPreviousZoneNew == false))
				{
					PlayerData.instance.SetCurrentZone(i);
					break;
				}
			}
		}
		mSelectedObject = PlayerData.instance.GetCurrentZone();
		dragComponent.MoveToTargetElement(mSelectedObject);
		
	}
	
	public override void OnExit()
	{
		//Reset current level to first
		PlayerData.instance.SetCurrentLevel(0);
	}
	
	protected override void Update()
	{	
		if(mIsActive)
		{		
			UpdateZoneData();
		
			// Not shown when arriving from the main menu or during a transition;
			// mHasShownBuyFishPrompt limits it to once per screen instance.
			if(!GUIScreenManager.sIsTransitioning && !mHasShownBuyFishPrompt && mScreenManager.GetPreviousScreenName() != "MainMenuScreen")
			{
				for(int i = mZoneButtonList.Count - 2; i >= 0; i--)
				{
					if(!PlayerData.instance.IsZoneUnlocked(i) && PlayerData.instance.HasPlayedAllLevelsInZone(i - 1)) 
					{
						buyFishPrompt.requiredFishForZoneUnlock = PlayerData.instance.GetRequiredFishCountForZoneUnlock(i);
						
						SetNextScreen(buyFishPrompt, false);
						mHasShownBuyFishPrompt = true;
						break;
					}
				}
			}
		}
	}
	
	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		for(int i = 0; i < mZoneButtonList.Count - 1; i++)
		{
			GameObject tGameObject = (GameObject)mZoneButtonList[i];
			
			ZoneButtonGroup tZoneButtonData = tGameObject.GetComponent<ZoneButtonGroup>();
		
			if(tZoneButtonData.zoneButton.gameObject == inGameObject)
			{
				PlayerData.instance.SetCurrentZone(i);
				SetNextScreen(levelSelectScreen, false);
				break;
			}
			else if(tZoneButtonData.zoneLockedButton != null && tZoneButtonData.zoneLockedButton.gameObject == inGameObject)
			{
				PlayerData.instance.SetCurrentZone(i);
				
				
				
				buyFishPrompt.requiredFishForZoneUnlock = PlayerData.instance.GetRequiredFishCountForZoneUnlock(i);
				
				SetNextScreen(buyFishPrompt, false);
			
				break;
			}
		}
	
		
		
		base.OnButtonPressed(inGameObject, inObjectName);
	}
	
	private void UpdateZoneData()
	{
		int tClosestIndex = 0;
		float tClosestDistance = float.MaxValue;
		//Display the current zone
		for(int i = 0; i < mZoneButtonList.Count - 1; i++)
		{
			GameObject tGameObject = (GameObject)mZoneButtonList[i];
			
			ZoneButtonGroup tZoneButtonData = tGameObject.GetComponent<ZoneButtonGroup>();
			
			if(tZoneButtonData)
			{
				tZoneButtonData.UpdateData(i);
			}
			
			if(Mathf.Abs(tGameObject.transform.position.y) < tClosestDistance)
			{
				tClosestDistance = Mathf.Abs(tGameObject.transform.position.y);
				tClosestIndex = i;
			}
		}
		
		totalStarCountText.text = PlayerData.instance.GetTotalFishCount().ToString();
	}
	
}

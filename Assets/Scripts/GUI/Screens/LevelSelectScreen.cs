/*
 * Shows a zone's levels as a row of draggable button groups, one instantiated per level at start
 * and registered with the drag component, so list position equals level index. On entering, it
 * picks a starting level from the zone's unlock state, stores it as the current level and scrolls
 * the drag component to it. Each active frame it refreshes the zone's fish percentage, every
 * button group's data, which zone background and foreground are visible, and which selected-level
 * keys show. Pressing any of a group's three buttons makes that group's index the current level
 * and starts loading the level.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectScreen : GUIScreen
{

    public TextMesh zoneEggCountText;
	public GUIDragComponent dragComponent;
	public GameObject levelButtonPrefab;
	public GameObject[] selectedLevelKeyList;
	public GameObject[] zoneBackgrounds;
	public GameObject[] zoneForegrounds;

	private ArrayList mLevelButtonList = new ArrayList();
	private int mSelectedObject;
	
	protected override void Start()
	{
		dragComponent.SetObjectOffset(300);
		// Counts from 1 so exactly levelCount buttons are created; list position 0 still holds the
		// first button added, so position i maps to level i.
		for(int i = 1; i <= PlayerData.levelCount; i++)
		{
			//Create an instance of a level button from the prefab
			GameObject tButtonGroup = Instantiate(levelButtonPrefab) as GameObject;
			mLevelButtonList.Add(tButtonGroup);
			
			//Add it to the drag component to move between levels
			dragComponent.AddObject(tButtonGroup);
		}
		
		//Move to the selected level
		dragComponent.MoveToTargetElement(mSelectedObject);
		
		//Call change to the active state to do the fade in
		Enable(mIsActive);
	}
	
	protected override void Update()
	{
		if(mIsActive)
		{
			// Share of the zone's available fish collected, shown as a percentage rounded half up:
			// 2 of 3 gives 66.67, and floor(67.17) displays 67%.
			float tRatio = (float)PlayerData.instance.GetFishCountForZone(PlayerData.instance.GetCurrentZone()) / (float)Frontend.GetAvailableFishForZone(PlayerData.instance.GetCurrentZone());
			tRatio *= 100f;
			zoneEggCountText.text = (Mathf.FloorToInt((tRatio + 0.5f))).ToString() + "%";
		
			//Display the current zone
			for(int i = 0; i < mLevelButtonList.Count; i++)
			{
				GameObject tGameObject = (GameObject)mLevelButtonList[i];
				
				LevelButtonGroup tButtonData = tGameObject.GetComponent<LevelButtonGroup>();
				
				if(tButtonData)
				{
					tButtonData.UpdateData(i);
				}
			}
			
			for(int i = 0; i < zoneBackgrounds.Length; i++)
			{
				zoneBackgrounds[i].SetActiveRecursively(PlayerData.instance.GetCurrentZone() == i);
				zoneForegrounds[i].SetActiveRecursively(PlayerData.instance.GetCurrentZone() == i);
			}
			
			for ( int i = 0; i < selectedLevelKeyList.Length; i++ )
			{
				// Keeps the key under the selected element and its two neighbours active; with
				// element 4 selected, keys 3, 4 and 5 show.
				selectedLevelKeyList[i].active = System.Math.Abs(i - dragComponent.GetSelectedElementID()) <= 1;
			}
		}
	}
	
	public override void OnEnter()
	{
		dragComponent.OnEnter();
		
		//Move to the last unlocked level of the zone, or the first one if all are unlocked
		if(PlayerData.instance.IsLevelUnlocked(PlayerData.instance.GetCurrentZone(), 9))
		{
			PlayerData.instance.SetCurrentLevel(0);
		}
		else
		{
			// Scans down from index 9 to the highest unlocked level; if no level is unlocked, the
			// current level is left as it was.
			for(int i = 9; i >= 0; i--)
			{
				if(PlayerData.instance.IsLevelUnlocked(PlayerData.instance.GetCurrentZone(), i))
				{
					PlayerData.instance.SetCurrentLevel(i);
					break;
				}
			}
		}
		mSelectedObject = PlayerData.instance.GetCurrentLevel();
		dragComponent.MoveToTargetElement(mSelectedObject);
		
		//Display the current zone
		for(int i = 0; i < mLevelButtonList.Count; i++)
		{
			GameObject tGameObject = (GameObject)mLevelButtonList[i];
			
			LevelButtonGroup tButtonData = tGameObject.GetComponent<LevelButtonGroup>();
			
			if(tButtonData)
			{
					tButtonData.UpdateData(i);
			}
		}
    }

	public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
	{
		for(int i = 0; i < mLevelButtonList.Count; i++)
		{
			GameObject tGameObject = (GameObject)mLevelButtonList[i];
			
			LevelButtonGroup tLevelButtonGroup = tGameObject.GetComponent<LevelButtonGroup>();
			
			if((tLevelButtonGroup.levelButton.gameObject == inGameObject) || (tLevelButtonGroup.challengeLevelButton.gameObject == inGameObject) || (tLevelButtonGroup.crateLevelButton.gameObject == inGameObject))
			{
                // The list position is the level index within the zone, so it becomes the current
                // level before the loading screen is activated.
                PlayerData.instance.SetCurrentLevel(i);
				mScreenManager.ActivateLoadingToLevel(2, false);
				break;
			}
		}	
		
		base.OnButtonPressed(inGameObject, inObjectName);
	}	
		
}

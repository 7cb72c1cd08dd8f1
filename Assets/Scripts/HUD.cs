/*
 * Keeps the HUD screen manager centred on the main camera, picks which GUI screen appears first
 * when a level loads, and drives the button-level bonus bar. Start turns on every screen object,
 * disables each GUIScreen and hands it this manager, and lets a saved return screen override the
 * computed starting screen. It then begins loading into that screen. InGameReset reuses the same
 * starting-screen choice without the loading step. The shop purchase event is subscribed in Start
 * and released in OnDestroy, and a static quit flag decides whether the release runs.
 */
using UnityEngine;

public class HUD : GUIScreenManager
{
    /// <summary>
    /// Static, so once OnApplicationQuit has run the flag stays set for every HUD instance;
    /// OnDestroy reads it and unsubscribes only on ordinary destruction, not while the application
    /// is quitting.
    /// </summary>
    private static bool isShuttingDown = false;

    public Level level;
    public GameObject retryIntroScreen;

    public GameObject buttonBonusBar;
    public GameObject buttonBonusBarProgress;
    public GameObject buttonTutorialText;

    public void InGameReset(bool inTransition)
    {
        // Takes the camera's x and y but keeps its own z, so the HUD stays at its original depth
        // while following the view.
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);

        SetCurrentScreen(GetGUIScreen(GetStartingScreen()), inTransition, false);
    }

    private GameObject GetStartingScreen()
    {
        // Priority order: replaying the previous level wins over the listed first-play level
        // numbers, and any other level uses the default starting screen.
        GameObject screenToEnable = startingScreenObject;

        int levelNumber = PlayerData.instance.GetLevelNumber(PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel());
        if (levelNumber == PlayerData.instance.previousLevelNum)
        {
            screenToEnable = retryIntroScreen;
        }
        else if (levelNumber == 1 || levelNumber == 3 || levelNumber == 4 || levelNumber == 5)
        {
            screenToEnable = firstPlayScreenObject;
        }

        return screenToEnable;
    }

    protected override void Start()
    {
        ShopManager.Instance.OnItemPurchased += PurchaseMade;

        mTween = Tween.Create(Tween.IgnoreTimeScale.True);

        GameObject firstScreen = GetStartingScreen();

        // Enable all screens & check for screen to override first
        foreach (GameObject screen in screenObjects)
        {
            screen.SetActiveRecursively(true);
            GUIScreen gui = GetGUIScreen(screen);
            gui.Enable(false);
            gui.SetScreenManager(this);

            // A match clears the stored return screen, so the override applies to this load only,
            // and no later screen in the list can match after it.
            if (screen.name == PlayerData.instance.GetReturnScreen())
            {
                firstScreen = screen;
                PlayerData.instance.SetReturnScreen(null);
            }
        }

        ActivateLoadingToScreen(GetGUIScreen(firstScreen), PlayerData.instance.previousSceneID == 0);
    }

    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }

    void OnDestroy()
    {
        if (!isShuttingDown)
        {
            ShopManager.Instance.OnItemPurchased -= PurchaseMade;
        }
    }

    protected override void Update()
    {
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);

        base.Update();

        buttonTutorialText.SetActive(PlayerData.instance.GetLevelNumber(PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel()) == 5);

        buttonBonusBar.SetActiveRecursively(level.IsButtonLevel());
        if(level.IsButtonLevel())
        {
            // Exponential smoothing toward the level's value: at 60 fps the factor is about 0.033,
            // so each frame closes roughly 3.3% of the remaining gap.
            buttonPercentage = Mathf.Lerp(buttonPercentage, level.GetButtonPercentage(), Time.deltaTime * 2);

            Vector3 scale = buttonBonusBarProgress.transform.localScale;
            scale.y = buttonPercentage;
            buttonBonusBarProgress.transform.localScale = scale;

            Vector3 pos = buttonBonusBar.transform.position;
            pos.y = Camera.main.transform.position.y + 210;
            buttonBonusBar.transform.position = pos;

            Vector3 barPos = buttonBonusBarProgress.transform.localPosition;
            // Anchors the bar's top while it fills: a fill of 1 gives y = 14, 0.5 gives 14 - 85 =
            // -71, and 0 gives -156.
            barPos.y = 14 + -170 * (1-buttonPercentage);
            buttonBonusBarProgress.transform.localPosition = barPos;
        }
    }

    /// <summary>
    /// The smoothed fill fraction shown by the bar. It starts at 0 on a new HUD, so the bar grows
    /// from empty the first time a button level is shown.
    /// </summary>
    private float buttonPercentage;
}

using UnityEngine;

//! @brief GUI screen base class containing methods that will be common to all screen types.
public class GUIScreen : MonoBehaviour, IDialogBoxListener
{
    //! @brief The next screen to transition to.
    public GameObject autoNextScreen;

    public float autoNextScreenTime = 1.0f;
    
    //! @brief The time it takes to transition between screens.
    public virtual float GetTransitionTime()
    {
        return 0.4f;
    }
    
    //! @brief The easing curve used in the transition between screens.
    public virtual Tween.EaseType GetTransitionCurve()
    {
        return Tween.EaseType.easeInOutCubic;
    }
    
    //! @brief Identifies whether or not this screen is currently transitioning.
    protected bool mIsCurrentlyTransitioning;
    //! @brief Identifies whether or not the screen is enabled.
    protected bool mIsActive = true;
    //! @brief A transition timer used for the auto next screen
    protected float mAutoNextScreenTimer = 0.0f;

    //! @brief Reference to the GUI Screen Manager.
    protected GUIScreenManager mScreenManager;
    
    //! @brief Called once before the first frame, used for initialisation.
    protected virtual void Start()
    {
        //nothing to do here
    }
    
    //! @brief Called once per frame, used for updating.
    protected virtual void Update()
    {
        if (mIsActive && !GUIScreenManager.sIsTransitioning)
        {
            mAutoNextScreenTimer += Time.smoothDeltaTime;
            if (autoNextScreen != null && mAutoNextScreenTimer >= autoNextScreenTime)
            {
                SetNextScreen(GUIScreenManager.GetGUIScreen(autoNextScreen), false);
            }
        }
    }
    //! @brief Called when a screen button is pressed.
    public virtual void OnButtonDown(GameObject inGameObject, string inObjectName)
    {
        //nothing to do here
    }
    
    //! @brief Called when a screen button is released.
    public virtual void OnButtonUp(GameObject inGameObject, string inObjectName)
    {
        //nothing to do here
    }
    
    //! @brief Called when a screen button is clicked - essentially when the mouse button is down and then released.
    public virtual void OnButtonPressed(GameObject inGameObject, string inObjectName)
    {
        //nothing to do here
    }

    //! @brief Called when a screen button that is locked is pressed/clicked - essentially when the mouse button is down and then released.
    public virtual void OnLockedButtonPressed(GameObject inGameObject, string inObjectName)
    {
        //nothing to do here
    }
    
    //! @brief Gets called when the screen has been fully transitioned in
    public virtual void OnEnter()
    {
        //nothing to do here
    }
    
    //! @brief Gets called when the screen actual transition out has started
    public virtual void OnExit()
    {
        //nothing to do here
    }

    //! @brief Gets called when the user clicks the 'accept' button on a modal dialog box
    public virtual void OnDialogAcceptButtonPressed(int inDialogID)
    {
        //don't need to do anything here
    }

    //! @brief Gets called when the user clicks the 'cancel' button on a modal dialog box
    public virtual void OnDialogCancelButtonPressed(int inDialogID)
    {
        //don't need to do anything here
    }

    //! @brief Enables the screen.
    //! @param inEnableScreen Identifies whether or not the screeen is enabled.
    public void Enable(bool inEnableScreen)
    {
        gameObject.SetActiveRecursively(inEnableScreen);
        mIsActive = inEnableScreen;
        
        mAutoNextScreenTimer = 0;
    }
    
    //! @brief Sets the screen manager.
    //! @param inScreenManager The screen manager.
    public void SetScreenManager(GUIScreenManager inScreenManager)
    {
        mScreenManager = inScreenManager;
    }
    
    //! @brief Sets the next screen
    public void SetNextScreen(GUIScreen inNextScreen, bool inBackButtonPressed = false)
    {
        mScreenManager.SetCurrentScreen(inNextScreen, true, inBackButtonPressed);
    }

    //! @brief Sets whether or not the screen is currently transitioning.
    //! @param inIsTransitioning Identifies whether or not the screen is transitioning.
    public void SetAsTransitioning(bool inIsTransitioning)
    {
        mIsCurrentlyTransitioning = inIsTransitioning;
    }

    public bool IsActive()
    {
        return mIsActive;
    }
}

using UnityEngine;

//! @brief Controls the behaviour of a button with up and down sprite states.
public class GUIButton : MonoBehaviour
{
    //! @brief The object state.
    private enum eState
    {
        Up,
        Down,
    }

    //! @brief The scene to load once the button has been pressed.
    public int nextSceneIndex = -1;

    //! @brief The next screen to transition to.
    public GameObject nextScreenObject;

    //! @brief Identifies whether or not this is a back button.
    public bool isBackButton = false;
    //! @brief The current screen that this button belongs to.
    public GUIScreen screen;

    //! @brief The up sprite.
    private GameObject mUpSprite;
    //! @brief The down sprite.
    private GameObject mDownSprite;
    //! @brief The locked sprite.
    private GameObject mLockedSprite;
    //! @brief The current state of the object.
    private eState meState;
    //! @brief Identifies whether or not this button is activated.
    private bool mIsActivated = true;
    //! @brief Identifies whether or not this button is locked.
    private bool mIsLocked = false;

    //! @brief The down text color
    public Color downTextColor = Color.white;

    //! @brief The up text color
    public Color upTextColor = new Color(100.0f/255.0f, 75.0f/255.0f, 50.0f/255.0f);

	public string userData = string.Empty;
	
    //! @brief Called once before the first frame, used for initialisation.
    public void Start()
    {
        foreach(Transform childTransform in gameObject.transform)
        {
            if (childTransform.gameObject.name.Contains("Up"))
            {
                mUpSprite = childTransform.gameObject;
            }
            else if (childTransform.gameObject.name.Contains("Down"))
            {
                mDownSprite = childTransform.gameObject;
            }
            else if (childTransform.gameObject.name.Contains("Locked"))
            {
                mLockedSprite = childTransform.gameObject;
            }
        }

        meState = eState.Up;
        SetStateSprite();

        if (screen == null)
        {
            screen = FindScreen(gameObject.transform.parent.gameObject);
        }

        SetTextColour(upTextColor);
    }

    private GUIScreen FindScreen(GameObject inGameObject)
    {
        //get the screen from this object
        if (inGameObject != null && inGameObject.GetComponent<GUIScreen>() != null)
        {
            return inGameObject.GetComponent<GUIScreen>();
        }
        else if (inGameObject == null) //couldn't find the screen in the object tree so return null
        {
            return null;
        }
        else //didn't find it on this object so go back up one object
        {
            return FindScreen(inGameObject.transform.parent.gameObject);
        }
    }

    //! @brief Called once per frame, used for updating.
    private void Update()
    {
        if (gameObject.active && mIsActivated && 
            screen.IsActive() && 
            !GUIScreenManager.sIsTransitioning)
        {
            if (meState == eState.Up && InputManager.Instance.IsTouchDown())
            {
                if (GameMaths.IsInputColliding(InputManager.Instance.GetTouchPosition(0.0f), gameObject))
                {
                    OnInputDown();
                }
            }
            else if (meState == eState.Down && InputManager.Instance.IsTouchUp())
            {
                //perform the on release actions first and then call the button down actions
                if (mIsLocked)
                {
                    OnLockedButtonPressed();
                }
                else
                {
                    OnButtonPressed();
                    OnInputUp();
                }
            }
            else if (meState == eState.Down && !mIsLocked && !GameMaths.IsInputColliding(InputManager.Instance.GetTouchPosition(0.0f), gameObject))
            {
                OnInputUp();
            }
        }

        if (mUpSprite && mDownSprite && mUpSprite.active && mDownSprite.active)
        {
            SetStateSprite();
        }
    }

    /// <summary>
    /// Called when the screen is activated
    /// </summary>
    public void OnActivated()
    {
        SetStateSprite();
    }

    //! @brief Called when an individual tap is detected when touching down on the screen.
    private void OnInputDown()
    {
        meState = eState.Down;

        if(mIsLocked == false)
        {
            SetTextColour(downTextColor);

            GameAudio.PlaySound(GameAudio.instance.guiButtonClickDown);
            SetStateSprite();

            //if we are not in the middle of making a purchase, allow us to send a buttonDown event as it probably means we have
            //just pressed the buy button and have the Apple dialog box showing
            if(ShopManager.Instance.IsProcessing() == false)
            {
                screen.OnButtonDown(gameObject, gameObject.name);
            }
        }
    }

    //! @brief Called when an input is released from the screen
    private void OnInputUp()
    {
        meState = eState.Up;

        if (mIsLocked == false)
        {
            SetTextColour(upTextColor);

            GameAudio.PlaySound(GameAudio.instance.guiButtonClickUp);
            SetStateSprite();

            //if we are not in the middle of making a purchase, allow us to send a buttonUp event as it probably means we have
            //just cancelled out of the buy button and have the Apple dialog box showing
            if(ShopManager.Instance.IsProcessing() == false)
            {
                screen.OnButtonUp(gameObject, gameObject.name);
            }
        }
    }

    //! @brief Called when the button has been pressed down and then released.
    private void OnButtonPressed()
    {
        if (mIsLocked == false && ShopManager.Instance.IsProcessing() == false)
        {
            //inform the screen that the button has been pressed
            screen.OnButtonPressed(gameObject, gameObject.name);
            
            //set next screen of the screen manager if next screen is specified
            if (nextScreenObject != null)
            {
                screen.SetNextScreen(GUIScreenManager.GetGUIScreen(nextScreenObject), isBackButton);
            }
            else if (nextSceneIndex != -1)
            {
                PlayerData.instance.previousSceneID = Application.loadedLevel;
                Application.LoadLevel(nextSceneIndex);
            }
        }
    }

    private void OnLockedButtonPressed()
    {
        screen.OnLockedButtonPressed(gameObject, gameObject.name);

        meState = eState.Up;
    }

    //! @brief Sets the desired sprite based on the GUI state.
    private void SetStateSprite()
    {
        bool isEnabled = mUpSprite && mDownSprite;

        gameObject.active = isEnabled;

        if (isEnabled)
        {
            switch(meState)
            {
            case eState.Up:
                mUpSprite.SetActiveRecursively(true);
                mDownSprite.SetActiveRecursively(false);
                break;
            case eState.Down:
                mUpSprite.SetActiveRecursively(false);
                mDownSprite.SetActiveRecursively(true);
                break;
            }
            if (mIsLocked && mLockedSprite)
            {
                mLockedSprite.SetActiveRecursively(true);
                mUpSprite.SetActiveRecursively(false);
                mDownSprite.SetActiveRecursively(false);
            }
            else if (mLockedSprite)
            {
                mLockedSprite.SetActiveRecursively(false);
            }
        }
    }

    //! @brief Sets whether or not the button is locked.
    //! @param inIsLocked Identifies whether or not the button is locked.
    public void SetLocked(bool inIsLocked)
    {
        mIsLocked = inIsLocked;
        SetStateSprite();
    }

    //! @brief Sets whether or not the button is activated.
    //! @param inIsActivated Identifies whether or not the button is activated.
    public void SetActivated(bool inIsActivated)
    {
        mIsActivated = inIsActivated;
        meState = eState.Up;
        SetTextColour(upTextColor);

        SetStateSprite();
    }

    private void SetTextColour(UnityEngine.Color inColor)
    {
        bool textColourSet = false;

        // look for a label in my children
        foreach (Transform childTransform in gameObject.transform)
        {		
            TextMesh textMesh = childTransform.gameObject.GetComponent<TextMesh>();
            if(textMesh != null)
            {
                textMesh.color = inColor;
                textColourSet = true;
            }
        }

        if(!textColourSet && gameObject.transform.parent.GetChildCount() == 2)
        {
            // also look in parent's children
            foreach (Transform childTransform in gameObject.transform.parent)
            {		
                TextMesh textMesh = childTransform.gameObject.GetComponent<TextMesh>();
                if(textMesh != null)
                {
                    textMesh.color = inColor;
                }
            }
        }
    }
}

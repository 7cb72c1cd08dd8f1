using System;
using System.Collections;
using UnityEngine;

//! @brief Manages the movement of a number of GameObjects and the transitions between them
public class GUIDragComponent : MonoBehaviour
{
    //! @brief Identifies the different states that a component can be in
    public enum eState
    {
        InActive,
        Active,
        MovingToTarget,
    }

    //! @brief Identifies the different input states that a component can be in
    private enum eInputState
    {
        Up,
        Down,
    }

    //! @brief The screen that this component belongs to
    public GUIScreen screen;
    //! @brief A list of all the GameObjects that this component manages
    private ArrayList mObjectList = new ArrayList();

    //! @brief The velocity of a drag action
    public float dragVelocity = 50.0f;
    //! @brief The maximum velocity of a drag action
    public float maxVelocity = 80.0f;
    //! @brief The time taken for the target destination to be reached
    public float targetDuration = 0.4f;
    //! @brief The velocity required for a gesture to be deemed a flick
    public float requiredFlickSpeed = 20.0f;
    
    //! @brief Identifies the current input state.
    private eInputState meInputState;
    //! @brief Identifies the current state
    private eState meState;

    //! @brief The mouse/touch position during the previous gesture
    private Vector3 mPrevInputPosition = Vector3.zero;

    //! @brief The position that this component is transitioning towards
    private float mTargetEndPos;
    //! @brief The start position for the transition
	private float mTargetStartPos;
    //! @brief The timing for the transtion
	private float mTargetTimer;
    //! @brief The position of the start of a flick gesture
    private float mFlickStartPos;
    //! @brief The position of the end of a flick gesture
    private float mFlickEndPos;
    //! @brief The timing of a flick gesture
    private float mFlickTimer;
    //! @brief The y offset between the GameObjects in the list
	private float mObjectOffset;
    //! @brief The index of the selected element
    private int mSelectedElementID = 0;
    private Tween mTween;

    void Start()
    {
        // The tween exists only after Start, so no drag may end before then.
        mTween = Tween.Create(Tween.IgnoreTimeScale.False);
    }

    //! @brief Gets called when the screen has been fully transitioned in
    public void OnEnter()
    {
        for (int i = 0; i < mObjectList.Count; i++)
        {
            GameObject element = mObjectList[i] as GameObject;
            ScaleAnimation ani = element.GetComponent<ScaleAnimation>();

            if (ani != null)
            {
                ani.Stop();
            }
        }
    }

    //! @brief Called once per frame, used for updating
    void Update()
    {
        // Input and movement are frozen while the screen is inactive or any screen transition
        // runs.
        if (screen.IsActive() && !GUIScreenManager.sIsTransitioning)
        {
            CheckForInputChange();

            if (meState == eState.Active)
            {
                UpdateActiveDrag();
            }
            else if (meState == eState.MovingToTarget)
            {
                UpdateMovingToTarget();
            }
        }
    }

    //! @brief Updates the drag gestures
    void UpdateActiveDrag()
    {
        mFlickTimer += Time.smoothDeltaTime;

        Vector3 inputPos = GetInputPosition();

        // Input positions are viewport fractions, so the delta is scaled before applying
        // dragVelocity. A move of 0.01 gives 10.24, times 50 is 512, which is then clamped to
        // maxVelocity 80.
        float yDelta = (inputPos.y - mPrevInputPosition.y) * 1024.0f;
        Vector3 vel = new Vector3(0, yDelta * dragVelocity, 0);

        if (vel.magnitude > maxVelocity)
        {
            vel = vel.normalized * maxVelocity;
        }

        transform.position = transform.position + (vel * Time.smoothDeltaTime);
        mPrevInputPosition = inputPos;

        float dist = Mathf.Abs(GetInputPosition().y - mFlickStartPos);

        // Once the finger is more than 0.075 of the viewport height from where the press began,
        // the buttons are deactivated. They stay off until the next press re-enables them.
        if (dist > 0.075f)
        {
            EnableButtons(gameObject, false);
        }
    }

    //! @brief Performs the transition of the component to the desired target.
	void UpdateMovingToTarget()
    {
		mTargetTimer += Time.smoothDeltaTime;

		float t = mTween.GetValue();

		transform.position = new Vector3(transform.position.x,
			mTargetStartPos + ((mTargetEndPos - mTargetStartPos) * t),
			transform.position.z);

		if (mTween.IsFinished())
        {
            meState = eState.InActive;

            // The selected element starts pulsing only once the tween has finished.
            PulseCurrentElement(true);
		}
    }

    private void PulseCurrentElement(bool inEnable)
    {
        // The range check covers ids passed in through MoveToTargetElement as well as the initial
        // 0 on an empty list.
        if (mSelectedElementID >= 0 && mSelectedElementID < mObjectList.Count)
        {
            GameObject element = mObjectList[mSelectedElementID] as GameObject;
            ScaleAnimation ani = element.GetComponent<ScaleAnimation>();

            if (ani != null)
            {
                if (inEnable)
                {
                    ani.Run();
                }
                else
                {
                    ani.Stop();
                }
            }
        }
    }

    //! @brief Finds the nearest centre for the list element on a normal end of drag.
    void FindNearestTarget()
    {
        // The pulse on the old selection is stopped before the selection can change.
        PulseCurrentElement(false);

        meState = eState.MovingToTarget;

        mTargetStartPos = transform.position.y;

        //movement duration
        mTween.Run(Tween.EaseType.easeOutBounce, targetDuration);

        float nearestPositionY = float.MaxValue;
        for (int i = 0; i < mObjectList.Count; i++)
        {
            float posY = transform.position.y + mObjectOffset * i;
            // Each element sits at transform y plus mObjectOffset times its index. The element
            // whose y is closest to zero is chosen, and moving by minus that y brings it to zero.
            if (Mathf.Abs(posY) < Mathf.Abs(nearestPositionY))
            {
                nearestPositionY = posY;
                mSelectedElementID = i;
            }
        }

        // With offset -2 and start y 3, the elements are at 3, 1 and -1. Element 1 wins, so the
        // end is 3 - 1 = 2, which puts element 1 at y 0.
        mTargetEndPos = mTargetStartPos - nearestPositionY;
        mTargetTimer = 0.0f;
    }

    public void MoveToTargetElement(int inElementIndex)
    {
        meState = eState.InActive;
        mSelectedElementID = inElementIndex;
        PulseCurrentElement(true);

        // This snaps straight to the element without a tween. It places element index at y 0 by
        // moving the container to index times the original offset.
        transform.position = new Vector3(transform.position.x, inElementIndex * -mObjectOffset, transform.position.z);
    }

    /// <summary>
    /// Finds the best target node to move to when flicking a list
    /// </summary>
    void FindFlickTarget()
    {
        PulseCurrentElement(false);
        meState = eState.MovingToTarget;

        //get the direction of the flick
        float flickDirection = mFlickEndPos - mFlickStartPos;

        //find the nearest element in the direction that the user went in
        bool foundTarget = false;
        float nearestTargetPosY = float.MaxValue;
        for (int i = 0; i < mObjectList.Count; i++)
        {
            float posY = transform.position.y + mObjectOffset * i;

            //find the nearest position in the direction that the user flicked
            if ((flickDirection < 0 && posY > 0) ||
                (flickDirection > 0 && posY < 0))
            {
                if (Mathf.Abs(posY) < Mathf.Abs(nearestTargetPosY))
                {
                    nearestTargetPosY = posY;
                    foundTarget = true;
                    mSelectedElementID = i;
                }
            }
        }

        if (!foundTarget)
        {
            FindNearestTarget();
        }
        else
        {
            mTargetStartPos = transform.position.y;
            mTargetEndPos = mTargetStartPos - nearestTargetPosY;
            mTargetTimer = 0f;

            //movement duration
            mTween.Run(Tween.EaseType.easeOutBounce, targetDuration);

        }
    }

    //! @brief Checks for a change in input state
    void CheckForInputChange()
    {
        bool mouseDown = Input.GetMouseButtonDown(0);
        bool mouseUp = Input.GetMouseButtonUp(0);

        // Any active touch overrides the mouse, and only the first touch is read.
        if (Input.touchCount > 0)
        {
            mouseDown = Input.GetTouch(0).phase == TouchPhase.Began;
            mouseUp = Input.GetTouch(0).phase == TouchPhase.Ended;
        }

        // Down is only accepted while up and up only while down, so repeated presses cannot
        // restart a drag.
        if (meInputState == eInputState.Up && mouseDown)
        {
            OnInputDown();
        }
        else if (meInputState == eInputState.Down && mouseUp)
        {
            OnInputUp();
        }
    }

    //! @brief Called when an input gesture begins
	void OnInputDown()
    {
        PulseCurrentElement(false);

        meInputState = eInputState.Down;
        meState = eState.Active;

        mPrevInputPosition = GetInputPosition();
        mFlickStartPos = GetInputPosition().y;

        mFlickTimer = 0f;

		EnableButtons(gameObject, true);
    }

    //! @brief Called when an input gesture ends
	void OnInputUp()
    {
		meInputState = eInputState.Up;

        mFlickEndPos = GetInputPosition().y;
        float dist = Mathf.Abs(mFlickEndPos - mFlickStartPos);
        // Distance is in viewport heights per second. Moving 0.3 of the screen in 0.01 s gives 30,
        // which is above the default 20 and counts as a flick.
        float flickVelocity = dist / mFlickTimer;
		
        if (flickVelocity > requiredFlickSpeed)
        {
            FindFlickTarget();
            // A flick always deactivates the buttons, however short it was.
            EnableButtons(gameObject, false);
		}
		else
        {
            FindNearestTarget();
		}
    }

	public void SetObjectOffset(float inOffset)
    {
		// The offset is stored negated, so SetObjectOffset(2) places element i at y = -2i. It must
		// be set before objects are added.
		mObjectOffset = -inOffset;
	}

    //! @brief Adds an object to the internal list
	public void AddObject(GameObject inObject)
    {
		inObject.transform.parent = transform;
        // This sets the world y, not a y relative to this transform. The layout is only consistent
        // if objects are added while this transform is at y 0.
        inObject.transform.position = new Vector3(transform.position.x, mObjectOffset * mObjectList.Count, inObject.transform.position.z);

		mObjectList.Add(inObject);

        SetScreenOnButton(inObject);
	}

    //! @brief Sets the screen on a GUI button
    void SetScreenOnButton(GameObject inGameObject)
    {
        foreach(Transform childTransform in inGameObject.transform)
        {
            GUIButton button = childTransform.gameObject.GetComponent<GUIButton>();
            if (button)
            {
                button.screen = screen;
            }

            SetScreenOnButton(childTransform.gameObject);
        }
    }

    //! @brief Enables/Disables all the buttons as children of a GameObject passed in
    //! @param inGameObject The GameObject to search for buttons in
    //! @param inEnable The status to set the buttons to
	void EnableButtons(GameObject inGameObject, bool inEnable)
    {
		foreach(Transform childTransform in inGameObject.transform)
        {
			GUIButton button = childTransform.gameObject.GetComponent<GUIButton>();
			if (button)
            {
				button.SetActivated(inEnable);
			}

			EnableButtons(childTransform.gameObject, inEnable);
		}
	}

    //! @brief Gets the state of the Drag Component
    //! @return the state of the Drag Component, as an eState
    //! @see eState
    public eState GetState()
    {
        return meState;
    }

    //! @brief Gets the global coordinates of the finger or mouse press.
    //! Converts mouse coordinate to mouse coordinates that correspond to
    //! measurements on the screen/viewport.
    //! @return The finger/mouse position
    Vector3 GetInputPosition()
    {
        Vector3 pos = Input.mousePosition;
        if (Input.touchCount > 0)
        {
            pos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
        }   

        // This returns viewport coordinates from 0 to 1, which is the unit every threshold in this
        // class uses.
        pos = Camera.main.ScreenToViewportPoint(pos);
        return pos;
    }

    public int GetObjectCount()
    {
        return mObjectList.Count;
    }

    public int GetSelectedElementID()
    {
        return mSelectedElementID;
    }

    public GameObject GetObject(int inObjectID)
    {
        // An index at or beyond the count returns null.
        if (inObjectID < GetObjectCount())
        {
            return mObjectList[inObjectID] as GameObject;
        }
        
        return null;
    }
}

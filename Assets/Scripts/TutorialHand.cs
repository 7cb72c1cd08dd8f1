using UnityEngine;

// The hand that shows the tutorial's scripted touch: shown while a tutorial runs, it sits where the touch is.
public class TutorialHand : MonoBehaviour
{
	private static TutorialHand sInstance = null;
	public static TutorialHand Instance
	{
		get
		{
			return sInstance;
		}
	}

	void Awake()
	{
		sInstance = this;
		renderer.enabled = false;
	}

	void Update()
	{
		if(renderer.enabled)
		{
			transform.position = InputManager.Instance.GetWorldTouchPosition(transform.position.z);
		}
	}

	public void Activate()
	{
		renderer.enabled = true;
	}

	public void Deactivate()
	{
		renderer.enabled = false;
	}
}

/*
 * Draggable horizontal slider knob whose value is its x offset from its parent, mapped onto 0..1
 * between minPosition and maxPosition. Update runs a two-state touch machine, but only while the
 * owning screen is active. A touch must start on the knob to grab it. The knob then follows the
 * touch, clamped to the range, until any release lets it go.
 */
using UnityEngine;

public class GUISlider : MonoBehaviour
{
	public float minPosition;
	public float maxPosition;
	public GUIScreen screen;

	enum eState
	{
		Up,
		Down
	};

	private eState meState;

	// Use this for initialization
	void Start () 
	{
		if ( screen == null )
		{
			// If no screen is assigned, the parent object's GUIScreen is used.
			screen = transform.parent.GetComponent<GUIScreen>();
		}
	}

	public void SetValue( float inValue )
	{
		// For example, min -2, max 2 and value 0.25 give -2 + 4 × 0.25 = -1 relative to the
		// parent.
		float selectedX = minPosition + ( maxPosition - minPosition ) * inValue;

		transform.position = new Vector3( gameObject.transform.parent.transform.position.x + selectedX, transform.position.y, transform.position.z );
	}

	// Update is called once per frame
	void Update () 
	{
		if ( screen.IsActive() )
		{
			if ( meState == eState.Up && InputManager.Instance.IsTouchDown() )
			{
				if ( GameMaths.IsInputColliding( InputManager.Instance.GetTouchPosition(), gameObject ) )
				{
					OnInputDown();
				}
			}
			else if ( meState == eState.Down && InputManager.Instance.IsTouchUp() )
			{
				// A release ends the drag wherever the touch lifts, on or off the knob.
				OnInputUp();
				OnButtonPressed();
			}
			else if ( meState == eState.Down )
			{
				Vector3 touchPosition = InputManager.Instance.GetWorldTouchPosition();
				float touchX = touchPosition.x - gameObject.transform.parent.transform.position.x;
				
				if ( touchX < minPosition )
				{
					touchX = minPosition;
				}
				else if ( touchX > maxPosition )
				{
					touchX = maxPosition;
				}
				
				transform.position = new Vector3( gameObject.transform.parent.transform.position.x + touchX, transform.position.y, transform.position.z );
			}
			
		}
	}

	public bool IsUpdatingValue()
	{
		return meState == eState.Down;
	}

	void OnInputDown()
	{
		meState = eState.Down;
	}


	void OnInputUp()
	{
		meState = eState.Up;
	}

	void OnButtonPressed()
	{
	}

	public float GetValue()
	{
		float length = maxPosition - minPosition;
		// Inverse of SetValue: with min -2 and max 2, a knob at -1 from the parent gives (-1 + 2)
		// / 4 = 0.25.
		float pos = transform.position.x - gameObject.transform.parent.transform.position.x - minPosition;
		return pos / length;
	}
}

using UnityEngine;

// The 3-2-1 shown at a fish before it is awarded. Hidden while its object is inactive.
public class Countdown : MonoBehaviour
{
	public TextMesh numberText;

	public void Show(Vector3 inPosition, int inNumber)
	{
		gameObject.active = true;
		transform.position = new Vector3(inPosition.x, inPosition.y, transform.position.z);
		numberText.text = inNumber.ToString();
	}

	public void Hide()
	{
		gameObject.active = false;
	}

	public bool IsHidden()
	{
		return !gameObject.active;
	}
}

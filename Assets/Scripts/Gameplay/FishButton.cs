using UnityEngine;
using System.Collections;

// A button of a fish-button level: it is pressed down while a shape that is not being dragged rests on it.
public class FishButton : GameplayEntity
{
	private ArrayList mContactingShapes = new ArrayList();

	void OnCollisionEnter(Collision inCollision)
	{
		if(ShapeDragComponent.IsDraggableObject(inCollision.gameObject))
		{
			mContactingShapes.Add(inCollision.gameObject.GetComponent<ShapeDragComponent>());
		}
	}

	void OnCollisionExit(Collision inCollision)
	{
		mContactingShapes.Remove(inCollision.gameObject.GetComponent<ShapeDragComponent>());
	}

	public bool IsPressedDown()
	{
		foreach(ShapeDragComponent tShape in mContactingShapes)
		{
			if(!tShape.IsBeingDragged())
			{
				return true;
			}
		}
		return false;
	}
}

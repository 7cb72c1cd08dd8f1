using UnityEngine;

public class ShapeResizer : MonoBehaviour 
{
	private int layer;
	
	public int largeSize = 100;
	public int mediumSize = 75;
	public int smallSize = 50;

	public void SetLayer( int inLayer )
	{
		layer = inLayer;
	}

	// Method: SetSize
	// Description:
	// Changes the size of the shape to be one of three options.
	// Returns: None
	public void SetSize(string inSizeName)
	{
		if(inSizeName == "Large") {
			ResizeMesh(gameObject, largeSize );
			ResizeChildren( gameObject, largeSize );
		}   
		else if (inSizeName == "Medium") {
            ResizeMesh(gameObject, mediumSize);
			ResizeChildren( gameObject, mediumSize );
		}
		else if (inSizeName == "Small") {
            ResizeMesh(gameObject, smallSize);
			ResizeChildren( gameObject, smallSize );
		}
	}
	
	// Method: ResizeChildren
	// Description:
	// Recursively recaled all the children attached to this shape.
	// Returns: None
	private void ResizeChildren( GameObject inGameObject, int inSize )
	{
		// The root gets only its mesh resized. Collider scale and position changes apply to
		// descendants only.
		foreach (Transform child in inGameObject.transform)
      	{
			ResizeCollision( child.gameObject, inSize );
			ResetPosition( child.gameObject, inSize );
			ResizeMesh( child.gameObject, inSize );
			ResizeChildren( child.gameObject, inSize );
      	}
	}
	
	// Method: ResizeMesh
	// Description:
	// Resize the Uni2D sprite.
	// Returns: None
	private void ResizeMesh(GameObject inGameObject, int inSize)
	{
		Uni2DSprite sprite = inGameObject.GetComponent<Uni2DSprite>();
        if (sprite != null)
        {
			sprite.spriteScale = inSize;
			// layer is 0 until SetLayer is called, so call SetLayer before SetSize.
			sprite.UpdateMesh( layer );
		}
	}
	
	// Method: ResizeCollision
	// Description:
	// Resize the collider on this shape.
	// Returns: None
	private void ResizeCollision( GameObject inGameObject, int inSize )
	{
		Collider collider = inGameObject.GetComponent<Collider>();
		
		if( collider != null )
		{
			// Sizes are percentages, so 75 gives a local scale of 0.75.
			float scalar = inSize/100.0f;
			inGameObject.transform.localScale = Vector3.one * scalar;
		}
	}
	
	// Method: ResetPosition
	// Description:
	// Changes the location of the wings (and only wings) to be scaled based on the shape.
	// Returns: None
	private void ResetPosition( GameObject inGameObject, int inSize )
	{
		float scalar = inSize/100.0f;
		
		Vector3 pos = inGameObject.transform.localPosition;
		
		// Scales the current position, not a stored original, so calls compound: two calls with 50
		// leave a child at a quarter of its offset.
		pos *= scalar;
		
		if( inGameObject.name.Contains("Wing") )
		{
			if( inGameObject.renderer != null )
			{
				// Wing depth follows the layer set by SetLayer, 0.1 beyond it, whatever z it had
				// before.
				pos.z = layer + 0.1f;
			}
		}

		inGameObject.transform.localPosition = pos;
	}
}

using UnityEngine;

// Turns the object about the view axis at a steady speed.
public class RotationAnimation : MonoBehaviour
{
	// Degrees a second.
	public float velocity = 0.0f;
	
	private float mAngle = 0.0f;
	
	void Update()
	{
		mAngle += velocity * Time.deltaTime;
		transform.rotation = Quaternion.Euler( 0, 0, mAngle );
	}
}

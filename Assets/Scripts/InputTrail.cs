/*
 * Moves this object to the input manager's world touch position every frame.
 */
using UnityEngine;

public class InputTrail : MonoBehaviour
{
	public TrailRenderer trailRenderer = null;
	
	void Start()
	{
	}
	
	void Update()
	{
		transform.position = InputManager.Instance.GetWorldTouchPosition();
	}
}

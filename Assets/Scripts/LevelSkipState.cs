using UnityEngine;

public class LevelSkipState : GameStateBase
{
	public CameraComponent cameraComponent;
	
	// Use this for initialization
	void Start()
	{
	}
	
	/// <summary>
	/// Locks camera movement on entry; nothing here unlocks it.
	/// </summary>
	public override void OnEnter()
	{
		cameraComponent.LockMovement();
	}
	
	// Update is called once per frame
	public override void Update()
	{
	}
}

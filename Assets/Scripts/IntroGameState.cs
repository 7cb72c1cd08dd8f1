using UnityEngine;

public class IntroGameState : GameStateBase 
{
	public CameraComponent cameraComponent;
	public Level level;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	public override void Update () 
	{
	}
	
	/// <summary>
	/// Locks the camera on entry; OnExit does not unlock it.
	/// </summary>
	public override void OnEnter()
	{
		cameraComponent.LockMovement();
	}

	public override void OnExit()
	{
	}
}

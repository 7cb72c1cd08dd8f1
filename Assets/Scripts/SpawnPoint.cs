using UnityEngine;

// Where a shape of the new wave waits above the tower. The shape follows the spawn point as the spawn area moves;
// a touch on it takes it off the spawn point and the player drags it from there.
public class SpawnPoint : LevelResetComponent
{
	private InGameState mInGameState;
	private ShapeDragComponent mCurrentShape;
	private Vector3 mStartPosition;

	public override void ResetState()
	{
		mCurrentShape = null;
	}

	void Awake()
	{
		mStartPosition = transform.localPosition;
	}

	void Update()
	{
		if(mCurrentShape != null)
		{
			mCurrentShape.transform.position = new Vector3(transform.position.x, transform.position.y, mCurrentShape.transform.position.z);

			if(!Game.IsPaused() &&
				InputManager.Instance.IsTouchDown() &&
				GameMaths.IsInputColliding(InputManager.Instance.GetTouchPosition(0.0f), mCurrentShape.gameObject))
			{
				ShapeDragComponent tSelectedShape = mCurrentShape;
				tSelectedShape.OnSelectionFromSpawnPoint();
				mInGameState.OnShapeSelectedFromSpawnPoint(tSelectedShape);
			}
		}
	}

	public void SetInGameState(InGameState inInGameState)
	{
		mInGameState = inInGameState;
	}

	public void SetCurrentShape(ShapeDragComponent inShape)
	{
		mCurrentShape = inShape;
	}

	public bool IsOccupied()
	{
		return mCurrentShape != null;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStartPosition;
	}

	// A wave of one shape waits in the middle of the spawn area.
	public void ZeroPosition()
	{
		transform.localPosition = new Vector3(0.0f, mStartPosition.y, mStartPosition.z);
	}
}

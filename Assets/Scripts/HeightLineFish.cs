using UnityEngine;

// The fish on the lower or the higher height line of the level. A placed shape resting in the tower with its top at
// the line makes the contact valid; once awarded the fish flies to the fish counter and hides until the level restarts.
public class HeightLineFish : MonoBehaviour
{
	public Level level;
	public bool isHigherLine = false;
	public RewardIcon fishAwardIcon;

	void Update()
	{
		float tHeight = isHigherLine ? level.GetHigherLineHeight() : level.GetLowerLineHeight();
		transform.position = new Vector3(transform.position.x, tHeight, transform.position.z);
	}

	public bool IsContactValid()
	{
		foreach(ShapeDragComponent tShape in FindObjectsOfType(typeof(ShapeDragComponent)))
		{
			if(IsRestingInTower(tShape) && GetBodyBounds(tShape).max.y >= transform.position.y)
			{
				return true;
			}
		}
		return false;
	}

	// A shape that was placed (not dragged, not waiting on a spawn point) and now rests on the tower.
	public static bool IsRestingInTower(ShapeDragComponent inShape)
	{
		return !inShape.IsBeingDragged() && !inShape.IsOnSpawnPoint() && !inShape.IsFalling() && inShape.GetCollisionCount() > 0;
	}

	// The box of the shape's body: its child Collision, that ShapeResizer sizes.
	public static Bounds GetBodyBounds(ShapeDragComponent inShape)
	{
		return inShape.transform.FindChild("Collision").collider.bounds;
	}

	public void SetFishAwarded()
	{
		GameAudio.PlaySound(GameAudio.instance.starFishAward1);
		fishAwardIcon.Activate(transform.position);
		gameObject.active = false;
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}
}

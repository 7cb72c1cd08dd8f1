using UnityEngine;

// The fish that floats at the level's target position. On a fish-button level it shows once every button is held down.
// A placed shape resting in the tower and touching it makes the contact valid; once awarded it flies to the fish counter.
public class TargetFish : MonoBehaviour
{
	public Level level;
	public RewardIcon fishAwardIcon;
	public float contactDistance = 40.0f;

	void Update()
	{
		Vector3 tPosition = level.GetTargetFishPosition();
		transform.position = new Vector3(tPosition.x, tPosition.y, transform.position.z);
		renderer.enabled = !Game.instance.TargetFishAwarded() && (!level.IsButtonLevel() || level.AreAllFishButtonsPressedDown());
	}

	public bool IsVisible()
	{
		return renderer.enabled;
	}

	public bool IsContactValid()
	{
		if(IsVisible())
		{
			foreach(ShapeDragComponent tShape in FindObjectsOfType(typeof(ShapeDragComponent)))
			{
				Vector3 tFishPoint = new Vector3(transform.position.x, transform.position.y, tShape.transform.position.z);
				if(HeightLineFish.IsRestingInTower(tShape) &&
					HeightLineFish.GetBodyBounds(tShape).SqrDistance(tFishPoint) <= contactDistance * contactDistance)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void SetFishAwarded()
	{
		GameAudio.PlaySound(GameAudio.instance.starFishAward1);
		fishAwardIcon.Activate(transform.position);
		renderer.enabled = false;
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}
}

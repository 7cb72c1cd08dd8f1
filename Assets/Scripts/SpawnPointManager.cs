using UnityEngine;

// The spawn area above the tower that holds the spawn points. It slides to the height it is given, and higher out of
// the way while the player places a shape of the wave.
public class SpawnPointManager : MonoBehaviour
{
	public float moveDuration = 1.0f;
	public float higherOffset = 200.0f;

	private float mSpawnAreaHeight;

	void Awake()
	{
		HideSpawnArea();
	}

	public void SetSpawnAreaHeight(float inHeight)
	{
		mSpawnAreaHeight = inHeight;
	}

	public void ShowSpawnArea()
	{
		EnableRender(gameObject, true);
		MoveTo(mSpawnAreaHeight);
	}

	public void HideSpawnArea()
	{
		EnableRender(gameObject, false);
	}

	public void MoveHigher()
	{
		MoveTo(mSpawnAreaHeight + higherOffset);
	}

	public void MoveLower()
	{
		MoveTo(mSpawnAreaHeight);
	}

	private void MoveTo(float inHeight)
	{
		Vector3 tTarget = new Vector3(transform.position.x, inHeight, transform.position.z);
		StopAllCoroutines();
		StartCoroutine(GameMaths.MoveToPosition(gameObject, transform.position, tTarget, moveDuration, false));
	}

	private void EnableRender(GameObject inGameObject, bool inEnable)
	{
		if(inGameObject.renderer != null)
		{
			inGameObject.renderer.enabled = inEnable;
		}

		foreach(Transform tChild in inGameObject.transform)
		{
			EnableRender(tChild.gameObject, inEnable);
		}
	}
}

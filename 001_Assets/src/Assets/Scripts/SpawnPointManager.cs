using UnityEngine;

// The spawn area above the tower that holds the spawn points. It slides to the height it is given, and higher out of
// the way while the player places a shape of the wave.
public class SpawnPointManager : MonoBehaviour
{
	public float moveDuration = 1.0f;
	public float higherOffset = 200.0f;

	private float mSpawnAreaHeight;
	private float mMoveStartHeight;
	private float mTargetHeight;
	private Tween mTween;

	void Awake()
	{
		mTween = Tween.Create(Tween.IgnoreTimeScale.False);
		mMoveStartHeight = transform.position.y;
		mTargetHeight = mMoveStartHeight;
		HideSpawnArea();
	}

	void Update()
	{
		float tHeight = Mathf.Lerp(mMoveStartHeight, mTargetHeight, mTween.GetValue());
		transform.position = new Vector3(transform.position.x, tHeight, transform.position.z);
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
		mMoveStartHeight = transform.position.y;
		mTargetHeight = inHeight;
		mTween.Run(Tween.EaseType.easeInOutQuad, moveDuration);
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

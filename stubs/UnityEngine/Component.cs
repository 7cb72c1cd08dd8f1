// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour (with coroutines), Transform and RequireComponent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.mTransform; }
		}

		public Rigidbody rigidbody
		{
			get { return mGameObject.rigidbody; }
		}

		public Collider collider
		{
			get { return mGameObject.collider; }
		}

		public Renderer renderer
		{
			get { return mGameObject.renderer; }
		}

		//! @brief The name of the component's GameObject.
		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return mGameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	//! @brief A game script: the engine sends it Awake, Start, Update, FixedUpdate and the other messages by name.
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool mAwoken = false;
		[NonSerialized] internal bool mStarted = false;

		//! @brief Runs inRoutine up to its first yield now, and on from there each frame after Update.
		public Coroutine StartCoroutine(IEnumerator inRoutine)
		{
			return Engine.StartCoroutine(this, inRoutine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}

	//! @brief A running coroutine; yielding it waits until it ends.
	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal object mWaitFor;
		internal double mResumeTime;
		internal int mLastFrame;
		internal Coroutine mWaiter;
		internal bool mDone = false;

		internal Coroutine(MonoBehaviour inOwner, IEnumerator inRoutine)
		{
			mOwner = inOwner;
			mRoutine = inRoutine;
		}
	}

	//! @brief Yielded by a coroutine: waits that many seconds of game time (scaled by Time.timeScale).
	public sealed class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float inSeconds)
		{
			mSeconds = inSeconds;
		}
	}

	//! @brief AddComponent adds a component of this type first when the object has none.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type mType;

		public RequireComponent(Type inType)
		{
			mType = inType;
		}
	}

	//! @brief Where an object is, how it is turned and sized, under which parent, with which children.
	public class Transform : Component, IEnumerable
	{
		internal Vector3 mLocalPosition = Vector3.zero;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		//! @brief The world scale (parents' scales times this one; rotation's skew is not kept).
		internal Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		//! @brief The parent; setting it keeps the world position, rotation and scale, as Unity does.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 tPosition = position;
				Quaternion tRotation = rotation;
				Vector3 tScale = lossyScale;
				Engine.ChangeActive(gameObject, () =>
				{
					if (mParent != null)
					{
						mParent.mChildren.Remove(this);
					}
					mParent = value;
					if (mParent != null)
					{
						mParent.mChildren.Add(this);
					}
				});
				position = tPosition;
				rotation = tRotation;
				mLocalScale = mParent == null ? tScale : Vector3.Scale(tScale, Invert(mParent.lossyScale));
			}
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public int GetChildCount()
		{
			return mChildren.Count;
		}

		//! @brief The child of that name, or null.
		public Transform Find(string inName)
		{
			return mChildren.Find(t => t.name == inName);
		}

		public Transform FindChild(string inName)
		{
			return Find(inName);
		}

		public IEnumerator GetEnumerator()
		{
			return mChildren.ToArray().GetEnumerator();
		}

		internal Vector3 TransformPoint(Vector3 inPoint)
		{
			Vector3 tPoint = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, inPoint);
			return mParent == null ? tPoint : mParent.TransformPoint(tPoint);
		}

		internal Vector3 InverseTransformPoint(Vector3 inPoint)
		{
			Vector3 tPoint = mParent == null ? inPoint : mParent.InverseTransformPoint(inPoint);
			return Vector3.Scale(Invert(mLocalScale), Quaternion.Inverse(mLocalRotation) * (tPoint - mLocalPosition));
		}

		//! @brief A world direction in this object's own axes (rotation only, as Unity does).
		public Vector3 InverseTransformDirection(Vector3 inDirection)
		{
			return Quaternion.Inverse(rotation) * inDirection;
		}

		//! @brief This object's GameObject and all below it, parents before children.
		internal List<GameObject> Subtree()
		{
			List<GameObject> tObjects = new List<GameObject> { gameObject };
			for (int i = 0; i < tObjects.Count; i++)
			{
				foreach (Transform tChild in tObjects[i].mTransform.mChildren)
				{
					tObjects.Add(tChild.gameObject);
				}
			}
			return tObjects;
		}

		private static Vector3 Invert(Vector3 inScale)
		{
			return new Vector3(1.0f / inScale.x, 1.0f / inScale.y, 1.0f / inScale.z);
		}
	}
}

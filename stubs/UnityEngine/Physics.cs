// Stand-in for UnityEngine's physics (Physics, Rigidbody, Collider, BoxCollider, Bounds, PhysicMaterial, Collision,
// ContactPoint, RaycastHit): a plain simulation of axis-aligned boxes. Bodies fall by gravity and move by their
// velocity; a box that overlaps another is pushed out along the axis of least overlap and loses its speed into it, so
// bodies stop on what they land on and stack. Rotation is not simulated. Touching boxes get OnCollisionEnter, Stay, Exit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		internal Vector3 min
		{
			get { return center - extents; }
		}

		public Vector3 max
		{
			get { return center + extents; }
		}

		//! @brief The squared distance from the point to the box (0 inside).
		public float SqrDistance(Vector3 inPoint)
		{
			Vector3 tMin = min;
			Vector3 tMax = max;
			Vector3 tOutside = new Vector3(
				Math.Max(Math.Max(tMin.x - inPoint.x, inPoint.x - tMax.x), 0.0f),
				Math.Max(Math.Max(tMin.y - inPoint.y, inPoint.y - tMax.y), 0.0f),
				Math.Max(Math.Max(tMin.z - inPoint.z, inPoint.z - tMax.z), 0.0f));
			return tOutside.sqrMagnitude;
		}
	}

	//! @brief Friction and bounce settings; the box simulation does not use them.
	public class PhysicMaterial : Object
	{
	}

	public abstract class Collider : Component
	{
		private PhysicMaterial mMaterial;

		public bool enabled = true;

		public PhysicMaterial material
		{
			get { return mMaterial; }
			set { mMaterial = value; }
		}

		public PhysicMaterial sharedMaterial
		{
			get { return mMaterial; }
			set { mMaterial = value; }
		}

		//! @brief The world box around the collider.
		public abstract Bounds bounds { get; }

		//! @brief The rigidbody on this object or the nearest parent that has one.
		internal Rigidbody AttachedBody()
		{
			for (Transform tTransform = transform; tTransform != null; tTransform = tTransform.mParent)
			{
				Rigidbody tBody = tTransform.gameObject.GetComponent<Rigidbody>();
				if (tBody != null)
				{
					return tBody;
				}
			}
			return null;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		//! @brief The world box around the collider's box (size times the object's scale, turned by its rotation).
		public override Bounds bounds
		{
			get
			{
				Vector3 tHalf = Vector3.Scale(size * 0.5f, transform.lossyScale);
				Quaternion tRotation = transform.rotation;
				Vector3 tX = tRotation * new Vector3(tHalf.x, 0.0f, 0.0f);
				Vector3 tY = tRotation * new Vector3(0.0f, tHalf.y, 0.0f);
				Vector3 tZ = tRotation * new Vector3(0.0f, 0.0f, tHalf.z);
				Bounds tBounds = new Bounds();
				tBounds.center = transform.position;
				tBounds.extents = new Vector3(
					Math.Abs(tX.x) + Math.Abs(tY.x) + Math.Abs(tZ.x),
					Math.Abs(tX.y) + Math.Abs(tY.y) + Math.Abs(tZ.y),
					Math.Abs(tX.z) + Math.Abs(tY.z) + Math.Abs(tZ.z));
				return tBounds;
			}
		}
	}

	public class Rigidbody : Component
	{
		[NonSerialized] internal Vector3 mForce = Vector3.zero;
		[NonSerialized] internal Vector3 mTorque = Vector3.zero;
		[NonSerialized] internal Vector3 mStepVelocity = Vector3.zero;

		public float mass = 1.0f;
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public bool isKinematic = false;
		public bool useGravity = true;
		public bool freezeRotation = false;
		public RigidbodyConstraints constraints;

		//! @brief A force in the body's own axes, applied over the next physics step.
		public void AddRelativeForce(Vector3 inForce)
		{
			mForce += transform.rotation * inForce;
		}

		//! @brief A torque in the body's own axes; it only changes angularVelocity (rotation is not simulated).
		public void AddRelativeTorque(Vector3 inTorque)
		{
			mTorque += transform.rotation * inTorque;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	//! @brief What a collision message says about the other collider.
	public class Collision
	{
		//! @brief The other body's object, or the other collider's when it has no body.
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		//! @brief How near two boxes count as touching.
		private const float sContactSkin = 0.5f;

		private class Contact
		{
			public Collider mA;
			public Collider mB;
		}

		private static Dictionary<long, Contact> sContacts = new Dictionary<long, Contact>();

		public static Vector3 gravity = new Vector3(0.0f, -9.81f, 0.0f);

		//! @brief Every enabled collider of an active object that the ray crosses within inDistance.
		public static RaycastHit[] RaycastAll(Ray inRay, float inDistance)
		{
			List<RaycastHit> tHits = new List<RaycastHit>();
			foreach (Collider tCollider in ActiveColliders())
			{
				Bounds tBounds = tCollider.bounds;
				float tNear = 0.0f;
				float tFar = inDistance;
				if (Slab(inRay.origin.x, inRay.direction.x, tBounds.min.x, tBounds.max.x, ref tNear, ref tFar) &&
					Slab(inRay.origin.y, inRay.direction.y, tBounds.min.y, tBounds.max.y, ref tNear, ref tFar) &&
					Slab(inRay.origin.z, inRay.direction.z, tBounds.min.z, tBounds.max.z, ref tNear, ref tFar))
				{
					tHits.Add(new RaycastHit { collider = tCollider });
				}
			}
			return tHits.ToArray();
		}

		//! @brief Narrows [ioNear, ioFar] to where the ray is between inMin and inMax on one axis; false when empty.
		private static bool Slab(float inOrigin, float inDirection, float inMin, float inMax, ref float ioNear, ref float ioFar)
		{
			if (inDirection == 0.0f)
			{
				return inOrigin >= inMin && inOrigin <= inMax;
			}
			float tA = (inMin - inOrigin) / inDirection;
			float tB = (inMax - inOrigin) / inDirection;
			ioNear = Math.Max(ioNear, Math.Min(tA, tB));
			ioFar = Math.Min(ioFar, Math.Max(tA, tB));
			return ioNear <= ioFar;
		}

		private static List<Collider> ActiveColliders()
		{
			List<Collider> tColliders = new List<Collider>();
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				if (tObject.activeInHierarchy)
				{
					foreach (Component tComponent in tObject.mComponents)
					{
						Collider tCollider = tComponent as Collider;
						if (tCollider != null && tCollider.enabled)
						{
							tColliders.Add(tCollider);
						}
					}
				}
			}
			return tColliders;
		}

		//! @brief One physics step: moves the bodies, pushes overlapping boxes apart, sends the collision messages.
		internal static void Step(float inDeltaTime)
		{
			List<Collider> tColliders = ActiveColliders();
			Rigidbody[] tBodies = tColliders.ConvertAll(c => c.AttachedBody()).ToArray();
			List<Rigidbody> tMoving = new List<Rigidbody>();
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				Rigidbody tBody = tObject.activeInHierarchy ? tObject.GetComponent<Rigidbody>() : null;
				if (tBody != null)
				{
					if (!tBody.isKinematic)
					{
						Move(tBody, inDeltaTime);
						tMoving.Add(tBody);
					}
					tBody.mStepVelocity = tBody.velocity;
				}
			}

			// Lower bodies first, so a stack settles from the bottom up.
			tMoving.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
			for (int tPass = 0; tPass < 4; tPass++)
			{
				foreach (Rigidbody tBody in tMoving)
				{
					for (int i = 0; i < tColliders.Count; i++)
					{
						if (!ReferenceEquals(tBodies[i], tBody))
						{
							continue;
						}
						for (int j = 0; j < tColliders.Count; j++)
						{
							if (!ReferenceEquals(tBodies[j], tBody))
							{
								Separate(tBody, tColliders[i], tColliders[j], tBodies[j]);
							}
						}
					}
				}
			}

			Bounds[] tBounds = tColliders.ConvertAll(c => c.bounds).ToArray();
			Dictionary<long, Contact> tContacts = new Dictionary<long, Contact>();
			for (int i = 0; i < tColliders.Count; i++)
			{
				for (int j = i + 1; j < tColliders.Count; j++)
				{
					if ((tBodies[i] != null || tBodies[j] != null) && !ReferenceEquals(tBodies[i], tBodies[j]) &&
						Overlaps(tBounds[i], tBounds[j], sContactSkin))
					{
						long tKey = ((long)Math.Min(tColliders[i].mId, tColliders[j].mId) << 32) | (long)Math.Max(tColliders[i].mId, tColliders[j].mId);
						tContacts[tKey] = new Contact { mA = tColliders[i], mB = tColliders[j] };
					}
				}
			}

			Dictionary<long, Contact> tOldContacts = sContacts;
			sContacts = tContacts;
			foreach (KeyValuePair<long, Contact> tPair in tContacts)
			{
				string tMessage = tOldContacts.ContainsKey(tPair.Key) ? "OnCollisionStay" : "OnCollisionEnter";
				Notify(tMessage, tPair.Value.mA, tPair.Value.mB);
				Notify(tMessage, tPair.Value.mB, tPair.Value.mA);
			}
			foreach (KeyValuePair<long, Contact> tPair in tOldContacts)
			{
				if (!tContacts.ContainsKey(tPair.Key))
				{
					Notify("OnCollisionExit", tPair.Value.mA, tPair.Value.mB);
					Notify("OnCollisionExit", tPair.Value.mB, tPair.Value.mA);
				}
			}
		}

		//! @brief Gravity and forces change the velocity (frozen axes stay still), the velocity moves the body.
		private static void Move(Rigidbody inBody, float inDeltaTime)
		{
			if (inBody.useGravity)
			{
				inBody.velocity += gravity * inDeltaTime;
			}
			inBody.velocity += inBody.mForce * (inDeltaTime / inBody.mass);
			inBody.angularVelocity += inBody.mTorque * (inDeltaTime / inBody.mass);
			inBody.mForce = Vector3.zero;
			inBody.mTorque = Vector3.zero;
			if ((inBody.constraints & RigidbodyConstraints.FreezePositionZ) != 0)
			{
				inBody.velocity.z = 0.0f;
			}
			inBody.transform.position += inBody.velocity * inDeltaTime;
		}

		//! @brief Pushes inBody out of another box along x or y, whichever overlaps less, and stops its speed into the
		//! other. Two moving bodies share a sideways push; upwards only the upper one is pushed.
		private static void Separate(Rigidbody inBody, Collider inMine, Collider inOther, Rigidbody inOtherBody)
		{
			Bounds tA = inMine.bounds;
			Bounds tB = inOther.bounds;
			if (!Overlaps(tA, tB, 0.0f))
			{
				return;
			}
			float tOverlapX = Math.Min(tA.max.x - tB.min.x, tB.max.x - tA.min.x);
			float tOverlapY = Math.Min(tA.max.y - tB.min.y, tB.max.y - tA.min.y);
			bool tOtherMoves = inOtherBody != null && !inOtherBody.isKinematic;
			Vector3 tOtherVelocity = inOtherBody != null ? inOtherBody.velocity : Vector3.zero;

			if (tOverlapY <= tOverlapX)
			{
				float tSide = tA.center.y < tB.center.y ? -1.0f : 1.0f;
				if (tOtherMoves && tSide < 0.0f)
				{
					return;
				}
				inBody.transform.position += new Vector3(0.0f, tSide * tOverlapY, 0.0f);
				if ((inBody.velocity.y - tOtherVelocity.y) * tSide < 0.0f)
				{
					inBody.velocity.y = tOtherVelocity.y;
				}
			}
			else
			{
				float tSide = tA.center.x < tB.center.x ? -1.0f : 1.0f;
				Vector3 tPush = new Vector3(tSide * tOverlapX * (tOtherMoves ? 0.5f : 1.0f), 0.0f, 0.0f);
				inBody.transform.position += tPush;
				if (tOtherMoves)
				{
					inOtherBody.transform.position -= tPush;
				}
				if ((inBody.velocity.x - tOtherVelocity.x) * tSide < 0.0f)
				{
					float tVelocityX = tOtherMoves ? (inBody.velocity.x + tOtherVelocity.x) * 0.5f : tOtherVelocity.x;
					inBody.velocity.x = tVelocityX;
					if (tOtherMoves)
					{
						inOtherBody.velocity.x = tVelocityX;
					}
				}
			}
		}

		private static bool Overlaps(Bounds inA, Bounds inB, float inSkin)
		{
			Vector3 tMinA = inA.min;
			Vector3 tMaxA = inA.max;
			Vector3 tMinB = inB.min;
			Vector3 tMaxB = inB.max;
			return tMinA.x - inSkin < tMaxB.x && tMinB.x - inSkin < tMaxA.x &&
				tMinA.y - inSkin < tMaxB.y && tMinB.y - inSkin < tMaxA.y &&
				tMinA.z - inSkin < tMaxB.z && tMinB.z - inSkin < tMaxA.z;
		}

		//! @brief Sends a collision message about inOther to the scripts on inSelf's object and on its body's object.
		private static void Notify(string inMessage, Collider inSelf, Collider inOther)
		{
			if (!inSelf || !inSelf.gameObject.activeInHierarchy)
			{
				return;
			}
			Rigidbody tSelfBody = inSelf.AttachedBody();
			Rigidbody tOtherBody = inOther.AttachedBody();
			Collision tCollision = new Collision();
			tCollision.gameObject = tOtherBody ? tOtherBody.gameObject : inOther.gameObject;
			tCollision.relativeVelocity = (tSelfBody ? tSelfBody.mStepVelocity : Vector3.zero) -
				(tOtherBody ? tOtherBody.mStepVelocity : Vector3.zero);
			tCollision.contacts = inMessage == "OnCollisionExit" ? new ContactPoint[0] :
				new ContactPoint[] { ContactBetween(inSelf.bounds, inOther.bounds) };

			List<GameObject> tReceivers = new List<GameObject> { inSelf.gameObject };
			if (tSelfBody && tSelfBody.gameObject != inSelf.gameObject)
			{
				tReceivers.Add(tSelfBody.gameObject);
			}
			foreach (GameObject tReceiver in tReceivers)
			{
				foreach (Component tComponent in tReceiver.mComponents.ToArray())
				{
					MonoBehaviour tScript = tComponent as MonoBehaviour;
					if (tScript && tScript.mAwoken)
					{
						Engine.Send(tScript, inMessage, tCollision);
					}
				}
			}
		}

		//! @brief The middle of where the boxes meet.
		private static ContactPoint ContactBetween(Bounds inSelf, Bounds inOther)
		{
			Vector3 tLow = new Vector3(Math.Max(inSelf.min.x, inOther.min.x), Math.Max(inSelf.min.y, inOther.min.y), Math.Max(inSelf.min.z, inOther.min.z));
			Vector3 tHigh = new Vector3(Math.Min(inSelf.max.x, inOther.max.x), Math.Min(inSelf.max.y, inOther.max.y), Math.Min(inSelf.max.z, inOther.max.z));
			ContactPoint tContact = new ContactPoint();
			tContact.point = (tLow + tHigh) * 0.5f;
			return tContact;
		}

		internal static void Reset()
		{
			gravity = new Vector3(0.0f, -9.81f, 0.0f);
			sContacts.Clear();
		}
	}
}

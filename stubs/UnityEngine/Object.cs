// Stand-in for UnityEngine's Object: names, "a destroyed object equals null", Instantiate with Unity's clone rules,
// Destroy at frame end, and the searches over the active objects of the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int sNextId = 1;

		//! @brief Which fields a clone copies, by component type.
		private static Dictionary<Type, FieldInfo[]> sCopiedFields = new Dictionary<Type, FieldInfo[]>();

		[NonSerialized] internal int mId = sNextId++;
		[NonSerialized] internal bool mDestroyed = false;
		[NonSerialized] private string mName = "";

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		//! @brief False for null and for a destroyed object.
		public static implicit operator bool(Object inObject)
		{
			return !ReferenceEquals(inObject, null) && !inObject.mDestroyed;
		}

		public static bool operator ==(Object inA, Object inB)
		{
			bool tANull = !inA;
			bool tBNull = !inB;
			if (tANull || tBNull)
			{
				return tANull && tBNull;
			}
			return ReferenceEquals(inA, inB);
		}

		public static bool operator !=(Object inA, Object inB)
		{
			return !(inA == inB);
		}

		public override bool Equals(object inOther)
		{
			return (inOther == null || inOther is Object) && this == (Object)inOther;
		}

		public override int GetHashCode()
		{
			return mId;
		}

		//! @brief Copies inOriginal's whole GameObject (children and components) into the scene; fields that point
		//! inside the original point to the copies. Returns the copy of inOriginal.
		public static Object Instantiate(Object inOriginal)
		{
			GameObject tOriginal = inOriginal as GameObject ?? ((Component)inOriginal).gameObject;
			Dictionary<Object, Object> tCopies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject tClone = Copy(tOriginal, tCopies);
			tClone.name = tOriginal.name + "(Clone)";
			tClone.transform.mLocalPosition = tOriginal.transform.position;
			tClone.transform.mLocalRotation = tOriginal.transform.rotation;

			foreach (KeyValuePair<Object, Object> tPair in tCopies)
			{
				if (tPair.Value is Component && !(tPair.Value is Transform))
				{
					foreach (FieldInfo tField in CopiedFields(tPair.Key.GetType()))
					{
						tField.SetValue(tPair.Value, Remap(tField.GetValue(tPair.Key), tCopies));
					}
				}
			}

			Engine.AwakeObjects(tClone.transform.Subtree());
			return tCopies[inOriginal];
		}

		private static GameObject Copy(GameObject inOriginal, Dictionary<Object, Object> inCopies)
		{
			GameObject tCopy = new GameObject(inOriginal.name);
			tCopy.tag = inOriginal.tag;
			tCopy.layer = inOriginal.layer;
			tCopy.mActiveSelf = inOriginal.mActiveSelf;
			tCopy.transform.mLocalPosition = inOriginal.transform.mLocalPosition;
			tCopy.transform.mLocalRotation = inOriginal.transform.mLocalRotation;
			tCopy.transform.mLocalScale = inOriginal.transform.mLocalScale;
			inCopies[inOriginal] = tCopy;
			inCopies[inOriginal.transform] = tCopy.transform;

			foreach (Component tComponent in inOriginal.mComponents)
			{
				if (!(tComponent is Transform))
				{
					inCopies[tComponent] = tCopy.Attach((Component)Activator.CreateInstance(tComponent.GetType(), true));
				}
			}
			foreach (Transform tChild in inOriginal.transform.mChildren)
			{
				GameObject tChildCopy = Copy(tChild.gameObject, inCopies);
				tChildCopy.transform.mParent = tCopy.transform;
				tCopy.transform.mChildren.Add(tChildCopy.transform);
			}
			return tCopy;
		}

		//! @brief The fields Unity keeps for a component: all of an engine type's own state, the public fields of a
		//! game type.
		private static FieldInfo[] CopiedFields(Type inType)
		{
			FieldInfo[] tFields;
			if (!sCopiedFields.TryGetValue(inType, out tFields))
			{
				List<FieldInfo> tList = new List<FieldInfo>();
				for (Type tType = inType; tType != typeof(Object); tType = tType.BaseType)
				{
					bool tIsEngineType = tType.Namespace == "UnityEngine";
					foreach (FieldInfo tField in tType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!tField.IsDefined(typeof(NonSerializedAttribute), false) && (tIsEngineType || tField.IsPublic))
						{
							tList.Add(tField);
						}
					}
				}
				tFields = tList.ToArray();
				sCopiedFields[inType] = tFields;
			}
			return tFields;
		}

		//! @brief The value for a clone's field: the copy of an object inside the original, a new array holding such
		//! copies, anything else as it is.
		private static object Remap(object inValue, Dictionary<Object, Object> inCopies)
		{
			Object tObject;
			Object tCopy;
			if ((tObject = inValue as Object) is not null && inCopies.TryGetValue(tObject, out tCopy))
			{
				return tCopy;
			}
			Array tArray = inValue as Array;
			if (tArray != null)
			{
				Array tNewArray = (Array)tArray.Clone();
				for (int i = 0; i < tArray.Length; i++)
				{
					tNewArray.SetValue(Remap(tArray.GetValue(i), inCopies), i);
				}
				return tNewArray;
			}
			return inValue;
		}

		//! @brief Destroys the object at the end of the frame (a GameObject with its children).
		public static void Destroy(Object inObject)
		{
			Engine.QueueDestroy(inObject);
		}

		public static void DestroyImmediate(Object inObject, bool inAllowDestroyingAssets)
		{
			Engine.DestroyNow(inObject);
		}

		public static Object FindObjectOfType(Type inType)
		{
			Object[] tFound = FindObjectsOfType(inType);
			return tFound.Length > 0 ? tFound[0] : null;
		}

		//! @brief The components of type inType on the active objects of the scene, as an array of that type.
		public static Object[] FindObjectsOfType(Type inType)
		{
			List<Object> tFound = new List<Object>();
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				if (tObject.activeInHierarchy)
				{
					foreach (Component tComponent in tObject.mComponents)
					{
						if (inType.IsInstanceOfType(tComponent))
						{
							tFound.Add(tComponent);
						}
					}
				}
			}
			Object[] tResult = (Object[])Array.CreateInstance(inType, tFound.Count);
			tFound.CopyTo(tResult);
			return tResult;
		}

		//! @brief Keeps the object (a GameObject with its children) when another scene loads.
		public static void DontDestroyOnLoad(Object inObject)
		{
			GameObject tObject = inObject as GameObject ?? ((Component)inObject).gameObject;
			tObject.mKeepOnLoad = true;
		}
	}
}

// Stand-in for UnityEngine's GameObject: a named, tagged object holding components, active or not, found by name or tag.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		//! @brief Component types by class name, for AddComponent(string) and GetComponent(string).
		private static Dictionary<string, Type> sTypesByName = new Dictionary<string, Type>();

		internal List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mIsAsset = false;
		internal bool mKeepOnLoad = false;

		public string tag = "";
		public int layer = 0;

		public GameObject(string inName)
		{
			name = inName;
			mTransform = (Transform)Attach(new Transform());
			Engine.Register(this);
		}

		//! @brief The object itself.
		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		//! @brief Active itself and all its parents.
		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
		}

		//! @brief Unity 4's old flag: reads activeInHierarchy, writes SetActive.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool inValue)
		{
			Engine.ChangeActive(this, () => mActiveSelf = inValue);
		}

		//! @brief Sets this object and all its children active or not.
		public void SetActiveRecursively(bool inValue)
		{
			Engine.ChangeActive(this, () =>
			{
				foreach (GameObject tObject in mTransform.Subtree())
				{
					tObject.mActiveSelf = inValue;
				}
			});
		}

		internal Component Attach(Component inComponent)
		{
			inComponent.mGameObject = this;
			mComponents.Add(inComponent);
			return inComponent;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type inType)
		{
			foreach (Component tComponent in mComponents)
			{
				if (inType.IsInstanceOfType(tComponent))
				{
					return tComponent;
				}
			}
			return null;
		}

		public Component GetComponent(string inType)
		{
			return GetComponent(ComponentType(inType));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		//! @brief Adds a component (after the ones its RequireComponent attributes ask for); it wakes at once when
		//! the object is active in the scene and no scene is being built.
		public Component AddComponent(Type inType)
		{
			foreach (RequireComponent tRequire in inType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(tRequire.mType) == null)
				{
					AddComponent(tRequire.mType);
				}
			}
			Component tComponent = Attach((Component)Activator.CreateInstance(inType, true));
			Engine.AwakeObjects(new List<GameObject> { this });
			return tComponent;
		}

		public Component AddComponent(string inClassName)
		{
			return AddComponent(ComponentType(inClassName));
		}

		//! @brief The component class of that name in any loaded assembly.
		private static Type ComponentType(string inName)
		{
			Type tType;
			if (!sTypesByName.TryGetValue(inName, out tType))
			{
				foreach (Assembly tAssembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (Type tCandidate in tAssembly.GetTypes())
					{
						if (tCandidate.Name == inName && typeof(Component).IsAssignableFrom(tCandidate))
						{
							tType = tCandidate;
						}
					}
				}
				sTypesByName[inName] = tType;
			}
			return tType;
		}

		//! @brief The active object of that name.
		public static GameObject Find(string inName)
		{
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				if (tObject.activeInHierarchy && tObject.name == inName)
				{
					return tObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string inTag)
		{
			List<GameObject> tFound = new List<GameObject>();
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				if (tObject.activeInHierarchy && tObject.tag == inTag)
				{
					tFound.Add(tObject);
				}
			}
			return tFound.ToArray();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PenguinPlayer
{
	//! @brief Makes the objects of a scene or a prefab the way the editor laid them out: named objects under
	//! their parents, buttons, texts, and the public fields the scenes set.
	internal static class Build
	{
		//! @brief Objects that several components of one scene point at, by the field name they use.
		private static Dictionary<string, Object> sShared = new Dictionary<string, Object>();

		//! @brief True while a prefab is made: its fields never point into a scene.
		private static bool sIsPrefab = false;

		//! @brief Types of which a scene holds one, found by every field of that type.
		private static Type[] sSceneTypes = { typeof(GUIScreen), typeof(GUIScreenManager), typeof(GameStateBase),
			typeof(GameStateManager), typeof(Game), typeof(Level), typeof(CameraComponent) };

		//! @brief Types of which a scene holds one, made where the first field of that type asks for it.
		private static Type[] sSharedTypes = { typeof(FishCounter), typeof(NextUpHUD), typeof(HUDWaveCount),
			typeof(SpawnPointManager) };

		//! @brief Starts a new scene: nothing is shared yet.
		public static void BeginScene()
		{
			sShared.Clear();
			sIsPrefab = false;
		}

		//! @brief Registers a prefab whose objects are made by inBuild when first asked for.
		public static void Prefab(string inPath, Func<GameObject> inBuild)
		{
			Engine.RegisterPrefab(inPath, () =>
			{
				bool tWasPrefab = sIsPrefab;
				sIsPrefab = true;
				GameObject tObject = inBuild();
				sIsPrefab = tWasPrefab;
				return tObject;
			});
		}

		//! @brief Makes inObject the one that fields named inFieldName point at.
		public static void Share(string inFieldName, Object inObject)
		{
			sShared[inFieldName] = inObject;
		}

		//! @brief Makes an object with a renderer under inParent (or at the top) at a local position.
		public static GameObject Make(string inName, GameObject inParent, float inX = 0.0f, float inY = 0.0f)
		{
			GameObject tObject = new GameObject(inName);
			if (inParent != null)
			{
				tObject.transform.parent = inParent.transform;
			}
			tObject.transform.localPosition = new Vector3(inX, inY, 0.0f);
			tObject.AddComponent<MeshRenderer>();
			return tObject;
		}

		//! @brief Makes an object holding a component of type T.
		public static T Make<T>(string inName, GameObject inParent, float inX = 0.0f, float inY = 0.0f) where T : Component
		{
			return Make(inName, inParent, inX, inY).AddComponent<T>();
		}

		//! @brief Makes an icon that swings when knocked (the fish won).
		public static GameObject Punch(string inName, GameObject inParent, float inX = 0.0f, float inY = 0.0f)
		{
			return Make<PunchRotationAnimation>(inName, inParent, inX, inY).gameObject;
		}

		//! @brief Makes a text.
		public static TextMesh Text(string inName, GameObject inParent, float inX, float inY, string inText = "")
		{
			TextMesh tText = Make<TextMesh>(inName, inParent, inX, inY);
			tText.text = inText;
			return tText;
		}

		//! @brief Makes a text that shows in the player's language (only its English words are written here).
		public static LocalisedTextComponent Words(string inName, GameObject inParent, float inX, float inY, string inEnglish, bool inShown = true)
		{
			GameObject tObject = inShown ? Text(inName, inParent, inX, inY).gameObject : Make(inName, inParent, inX, inY);
			LocalisedTextComponent tWords = tObject.AddComponent<LocalisedTextComponent>();
			tWords.englishText = inEnglish;
			return tWords;
		}

		//! @brief Makes a box collider of a size in local units.
		public static BoxCollider Box(GameObject inObject, float inWidth, float inHeight)
		{
			BoxCollider tBox = inObject.AddComponent<BoxCollider>();
			tBox.size = new Vector3(inWidth, inHeight, 10.0f);
			return tBox;
		}

		//! @brief Makes a button with up and down sprites and a collider, in the next free place of its parent's
		//! grid (three a row) unless a place is given.
		public static GUIButton Button(string inName, GameObject inParent, GameObject inNextScreen = null, bool inIsBack = false)
		{
			int tIndex = 0;
			foreach (Transform tChild in inParent.transform)
			{
				tIndex += tChild.GetComponent<GUIButton>() != null ? 1 : 0;
			}
			return Button(inName, inParent, -240.0f + (tIndex % 3) * 240.0f, 250.0f - (tIndex / 3) * 120.0f, inNextScreen, inIsBack);
		}

		public static GUIButton Button(string inName, GameObject inParent, float inX, float inY, GameObject inNextScreen = null, bool inIsBack = false)
		{
			GameObject tObject = Make(inName, inParent, inX, inY);
			Make("Up", tObject);
			Make("Down", tObject);
			Make("Locked", tObject);
			Box(tObject, 200.0f, 90.0f);
			GUIButton tButton = tObject.AddComponent<GUIButton>();
			tButton.nextScreenObject = inNextScreen;
			tButton.isBackButton = inIsBack;
			return tButton;
		}

		//! @brief Makes a screen of a screen manager.
		public static T Screen<T>(string inName, GameObject inManager) where T : GUIScreen
		{
			T tScreen = Make<T>(inName, inManager);
			Share(Lower(inName), tScreen.gameObject);
			return tScreen;
		}

		//! @brief Makes a placeholder sound.
		public static AudioClip Clip(string inName)
		{
			AudioClip tClip = new AudioClip();
			tClip.name = inName;
			return tClip;
		}

		//! @brief Sets the public fields of inComponent's own class that are still unset: to the shared object of
		//! that name or type, or to a new child named after the field holding what the field asks for (a sound
		//! or a material gets a placeholder of that name; a list stays empty; a text is empty, as a scene file
		//! keeps it). Fields named in inSkip stay unset.
		public static void Fill(Component inComponent, params string[] inSkip)
		{
			FieldInfo[] tFields = inComponent.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			foreach (FieldInfo tField in tFields)
			{
				object tValue = tField.GetValue(inComponent);
				bool tIsSet = tValue is Object ? (Object)tValue != null : tValue != null;
				if (tIsSet || Array.IndexOf(inSkip, tField.Name) >= 0)
				{
					continue;
				}

				tValue = ValueFor(inComponent.gameObject, tField.Name, tField.FieldType);
				if (tValue != null)
				{
					tField.SetValue(inComponent, tValue);
				}
			}
		}

		private static object ValueFor(GameObject inOwner, string inName, Type inType)
		{
			if (inType == typeof(string))
			{
				return string.Empty;
			}
			Object tShared;
			if (sShared.TryGetValue(inName, out tShared) && tShared != null)
			{
				GameObject tSharedObject = tShared is Component ? ((Component)tShared).gameObject : (GameObject)tShared;
				return inType == typeof(GameObject) ? (object)tSharedObject : tSharedObject.GetComponent(inType);
			}

			string tChildName = char.ToUpperInvariant(inName[0]) + inName.Substring(1);
			if (inType.IsArray)
			{
				return typeof(Object).IsAssignableFrom(inType.GetElementType()) ? Array.CreateInstance(inType.GetElementType(), 0) : null;
			}
			if (inType == typeof(GameObject))
			{
				return Make(tChildName, inOwner);
			}
			if (inType == typeof(AudioClip))
			{
				return Clip(tChildName);
			}
			if (inType == typeof(Material) || inType == typeof(PhysicMaterial))
			{
				Object tAsset = (Object)Activator.CreateInstance(inType);
				tAsset.name = tChildName;
				return tAsset;
			}
			if (!typeof(Component).IsAssignableFrom(inType) || inType == typeof(LocalisedTextComponent) || inType == typeof(LocalisedOptionTextComponent))
			{
				return null;
			}

			bool tIsSceneType = Array.Exists(sSceneTypes, t => t.IsAssignableFrom(inType));
			if (tIsSceneType || Array.Exists(sSharedTypes, t => t.IsAssignableFrom(inType)))
			{
				Component tFound = sIsPrefab || inType == typeof(GUIScreen) ? null : FindInScene(inType);
				if (tFound != null || tIsSceneType)
				{
					return tFound;
				}
			}

			GameObject tChild = Make(tChildName, inOwner);
			Component tComponent = tChild.GetComponent(inType);
			if (tComponent == null)
			{
				tComponent = tChild.AddComponent(inType);
			}
			if (inType.Assembly == typeof(Game).Assembly)
			{
				Fill(tComponent);
			}
			return tComponent;
		}

		private static Component FindInScene(Type inType)
		{
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				Component tComponent = tObject.GetComponent(inType);
				if (tComponent != null)
				{
					return tComponent;
				}
			}
			return null;
		}

		private static string Lower(string inName)
		{
			return char.ToLowerInvariant(inName[0]) + inName.Substring(1);
		}
	}
}

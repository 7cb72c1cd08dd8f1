// Stand-in for the Unity player's own part: the scenes and prefabs the start registers, the frame loop, the messages
// sent to scripts by name, coroutines, destruction at frame end and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Scene
		{
			public int mIndex;
			public string mName;
			public Action mBuild;
		}

		private class LevelLoad
		{
			public int mIndex;
			public string mName;
			public bool mAdditive;
		}

		private static List<Scene> sScenes = new List<Scene>();
		private static Dictionary<string, Func<GameObject>> sPrefabBuilds = new Dictionary<string, Func<GameObject>>();
		private static Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
		private static List<GameObject> sAssets = new List<GameObject>();
		private static List<GameObject> sSceneObjects = new List<GameObject>();
		private static List<Object> sPendingDestroys = new List<Object>();
		private static List<LevelLoad> sPendingLoads = new List<LevelLoad>();
		private static List<Coroutine> sCoroutines = new List<Coroutine>();
		private static Dictionary<Type, Dictionary<string, MethodInfo>> sMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static int sSceneBuildDepth = 0;
		private static int sPrefabBuildDepth = 0;
		private static double sFixedTimeLeft = 0.0;

		//! @brief inBuild creates the scene's objects; Awake runs for them once it returns.
		public static void RegisterScene(int inIndex, string inName, Action inBuild)
		{
			sScenes.Add(new Scene { mIndex = inIndex, mName = inName, mBuild = inBuild });
		}

		//! @brief An asset: built once when first asked for, kept outside the scene (no messages, not found by searches).
		public static void RegisterPrefab(string inPath, Func<GameObject> inBuild)
		{
			sPrefabBuilds[inPath] = inBuild;
		}

		public static GameObject GetPrefab(string inPath)
		{
			GameObject tPrefab;
			Func<GameObject> tBuild;
			if (!sPrefabs.TryGetValue(inPath, out tPrefab) && sPrefabBuilds.TryGetValue(inPath, out tBuild))
			{
				sPrefabBuildDepth++;
				try
				{
					tPrefab = tBuild();
				}
				finally
				{
					sPrefabBuildDepth--;
				}
				sPrefabs[inPath] = tPrefab;
			}
			return tPrefab;
		}

		//! @brief Every live object of the scene, active or not.
		public static List<GameObject> SceneObjects
		{
			get { return sSceneObjects; }
		}

		//! @brief Forgets every object, scene, prefab, time, input and pending load, as a fresh process would start.
		public static void Reset()
		{
			foreach (GameObject tObject in sSceneObjects)
			{
				MarkDestroyed(tObject);
			}
			foreach (GameObject tObject in sAssets)
			{
				MarkDestroyed(tObject);
			}
			sScenes.Clear();
			sPrefabBuilds.Clear();
			sPrefabs.Clear();
			sAssets.Clear();
			sSceneObjects.Clear();
			sPendingDestroys.Clear();
			sPendingLoads.Clear();
			sCoroutines.Clear();
			sSceneBuildDepth = 0;
			sPrefabBuildDepth = 0;
			sFixedTimeLeft = 0.0;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Physics.Reset();
			Random.Reset();
			Social.Reset();
		}

		//! @brief One frame of 1/60 s: input, Start for new scripts, FixedUpdate with the physics steps,
		//! Update, coroutines, destruction, then any scene load.
		public static void Frame()
		{
			Time.Advance();
			Input.NextFrame();

			bool tStarted = true;
			while (tStarted)
			{
				tStarted = false;
				foreach (MonoBehaviour tScript in SceneScripts())
				{
					if (!tScript.mStarted && IsRunning(tScript))
					{
						tScript.mStarted = true;
						Send(tScript, "Start", null);
						tStarted = true;
					}
				}
			}

			sFixedTimeLeft += Time.deltaTime;
			while (sFixedTimeLeft >= Time.fixedDeltaTime)
			{
				sFixedTimeLeft -= Time.fixedDeltaTime;
				SendFrameMessage("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}

			SendFrameMessage("Update");
			RunCoroutines();

			while (sPendingDestroys.Count > 0)
			{
				Object[] tObjects = sPendingDestroys.ToArray();
				sPendingDestroys.Clear();
				foreach (Object tObject in tObjects)
				{
					DestroyNow(tObject);
				}
			}

			LoadPendingLevels();
		}

		public static void RunSeconds(float inSeconds)
		{
			int tFrames = (int)Math.Round(inSeconds / Time.sFrameDuration);
			for (int i = 0; i < tFrames; i++)
			{
				Frame();
			}
		}

		internal static void Register(GameObject inObject)
		{
			inObject.mIsAsset = sPrefabBuildDepth > 0;
			(inObject.mIsAsset ? sAssets : sSceneObjects).Add(inObject);
		}

		//! @brief Awake for the scripts of those objects that are active in the scene and have not woken yet;
		//! nothing while a scene is being built (its builder first sets the fields, as a scene file would).
		internal static void AwakeObjects(List<GameObject> inObjects)
		{
			if (sSceneBuildDepth > 0)
			{
				return;
			}
			foreach (GameObject tObject in inObjects)
			{
				if (tObject.mIsAsset || !tObject || !tObject.activeInHierarchy)
				{
					continue;
				}
				foreach (Component tComponent in tObject.mComponents.ToArray())
				{
					MonoBehaviour tScript = tComponent as MonoBehaviour;
					if (tScript && !tScript.mAwoken)
					{
						tScript.mAwoken = true;
						Send(tScript, "Awake", null);
					}
				}
			}
		}

		//! @brief Applies a change of activity to inRoot's hierarchy: objects that become active wake, objects that
		//! become inactive lose their coroutines.
		internal static void ChangeActive(GameObject inRoot, Action inChange)
		{
			List<GameObject> tObjects = inRoot.transform.Subtree();
			bool[] tWasActive = tObjects.ConvertAll(o => o.activeInHierarchy).ToArray();
			inChange();
			for (int i = 0; i < tObjects.Count; i++)
			{
				if (tWasActive[i] && !tObjects[i].activeInHierarchy)
				{
					GameObject tObject = tObjects[i];
					StopCoroutines(c => ReferenceEquals(c.mOwner.mGameObject, tObject));
				}
			}
			AwakeObjects(tObjects);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour inOwner, IEnumerator inRoutine)
		{
			Coroutine tCoroutine = new Coroutine(inOwner, inRoutine);
			sCoroutines.Add(tCoroutine);
			Advance(tCoroutine);
			return tCoroutine;
		}

		internal static void StopCoroutines(MonoBehaviour inOwner)
		{
			StopCoroutines(c => ReferenceEquals(c.mOwner, inOwner));
		}

		private static void StopCoroutines(Predicate<Coroutine> inWhich)
		{
			foreach (Coroutine tCoroutine in sCoroutines.FindAll(inWhich))
			{
				tCoroutine.mDone = true;
			}
			sCoroutines.RemoveAll(inWhich);
		}

		//! @brief Runs a coroutine to its next yield and notes what it waits for: a frame (null), game seconds
		//! (WaitForSeconds), or another coroutine (a Coroutine, or an IEnumerator started as one). An exception
		//! is printed and ends the coroutine, as in Unity.
		private static void Advance(Coroutine inCoroutine)
		{
			while (!inCoroutine.mDone)
			{
				bool tGoesOn = false;
				try
				{
					tGoesOn = inCoroutine.mRoutine.MoveNext();
				}
				catch (Exception tException)
				{
					Console.Error.WriteLine(tException);
				}
				if (!tGoesOn)
				{
					inCoroutine.mDone = true;
					sCoroutines.Remove(inCoroutine);
					Coroutine tWaiter = inCoroutine.mWaiter;
					if (tWaiter != null && !tWaiter.mDone && tWaiter.mWaitFor == inCoroutine)
					{
						Advance(tWaiter);
					}
					return;
				}

				object tYielded = inCoroutine.mRoutine.Current;
				if (tYielded is IEnumerator)
				{
					tYielded = StartCoroutine(inCoroutine.mOwner, (IEnumerator)tYielded);
				}
				Coroutine tInner = tYielded as Coroutine;
				if (tInner == null || !tInner.mDone)
				{
					if (tInner != null)
					{
						tInner.mWaiter = inCoroutine;
					}
					WaitForSeconds tWait = tYielded as WaitForSeconds;
					inCoroutine.mWaitFor = tYielded;
					inCoroutine.mResumeTime = Time.sTime + (tWait != null ? tWait.mSeconds : 0.0);
					inCoroutine.mLastFrame = Time.sFrameCount;
					return;
				}
			}
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine tCoroutine in sCoroutines.ToArray())
			{
				if (!tCoroutine.mDone && !(tCoroutine.mWaitFor is Coroutine) && tCoroutine.mLastFrame != Time.sFrameCount &&
					Time.sTime >= tCoroutine.mResumeTime)
				{
					Advance(tCoroutine);
				}
			}
		}

		internal static void QueueDestroy(Object inObject)
		{
			if (inObject)
			{
				sPendingDestroys.Add(inObject);
			}
		}

		//! @brief Destroys now: OnDestroy for woken scripts, then the object (with its children) leaves the scene.
		internal static void DestroyNow(Object inObject)
		{
			if (!inObject)
			{
				return;
			}
			GameObject tObject = inObject as GameObject;
			Component tComponent = inObject as Component;
			if (tObject != null)
			{
				List<GameObject> tObjects = tObject.transform.Subtree();
				foreach (GameObject tDying in tObjects)
				{
					foreach (Component tPart in tDying.mComponents.ToArray())
					{
						SendOnDestroy(tPart);
					}
				}
				if (tObject.transform.mParent != null)
				{
					tObject.transform.mParent.mChildren.Remove(tObject.transform);
					tObject.transform.mParent = null;
				}
				foreach (GameObject tDying in tObjects)
				{
					MarkDestroyed(tDying);
					sSceneObjects.Remove(tDying);
				}
			}
			else if (tComponent != null)
			{
				SendOnDestroy(tComponent);
				tComponent.gameObject.mComponents.Remove(tComponent);
				tComponent.mDestroyed = true;
				StopCoroutines(c => ReferenceEquals(c.mOwner, tComponent));
			}
			else
			{
				inObject.mDestroyed = true;
			}
		}

		private static void SendOnDestroy(Component inComponent)
		{
			MonoBehaviour tScript = inComponent as MonoBehaviour;
			if (tScript != null && tScript.mAwoken)
			{
				Send(tScript, "OnDestroy", null);
			}
		}

		private static void MarkDestroyed(GameObject inObject)
		{
			inObject.mDestroyed = true;
			foreach (Component tComponent in inObject.mComponents)
			{
				tComponent.mDestroyed = true;
			}
			StopCoroutines(c => ReferenceEquals(c.mOwner.mGameObject, inObject));
		}

		internal static void QueueLevelLoad(int inIndex, string inName, bool inAdditive)
		{
			sPendingLoads.Add(new LevelLoad { mIndex = inIndex, mName = inName, mAdditive = inAdditive });
		}

		//! @brief Loads the asked scenes: a full load destroys the objects not kept by DontDestroyOnLoad, builds the
		//! new scene, wakes it and sends OnLevelWasLoaded; an additive load only builds and wakes.
		private static void LoadPendingLevels()
		{
			while (sPendingLoads.Count > 0)
			{
				LevelLoad tLoad = sPendingLoads[0];
				sPendingLoads.RemoveAt(0);
				Scene tScene = sScenes.Find(s => tLoad.mName != null ? s.mName == tLoad.mName : s.mIndex == tLoad.mIndex);
				if (tScene == null)
				{
					Console.WriteLine("Level '" + (tLoad.mName ?? tLoad.mIndex.ToString()) + "' couldn't be loaded");
					continue;
				}

				if (!tLoad.mAdditive)
				{
					foreach (GameObject tObject in sSceneObjects.ToArray())
					{
						if (tObject && tObject.transform.mParent == null && !tObject.mKeepOnLoad)
						{
							DestroyNow(tObject);
						}
					}
					Application.loadedLevel = tScene.mIndex;
					Application.loadedLevelName = tScene.mName;
				}

				sSceneBuildDepth++;
				try
				{
					tScene.mBuild();
				}
				finally
				{
					sSceneBuildDepth--;
				}
				AwakeObjects(new List<GameObject>(sSceneObjects));
				if (!tLoad.mAdditive)
				{
					SendToAll("OnLevelWasLoaded", tScene.mIndex);
				}
			}
		}

		//! @brief Sends a message to every woken script on the active objects of the scene.
		internal static void SendToAll(string inMessage, object inArgument)
		{
			foreach (MonoBehaviour tScript in SceneScripts())
			{
				if (tScript && tScript.mAwoken && tScript.gameObject.activeInHierarchy)
				{
					Send(tScript, inMessage, inArgument);
				}
			}
		}

		//! @brief Sends Update or FixedUpdate to the started, enabled scripts of active objects.
		private static void SendFrameMessage(string inMessage)
		{
			foreach (MonoBehaviour tScript in SceneScripts())
			{
				// a script that began running during this frame starts, and updates, on the next one
				if (IsRunning(tScript) && tScript.mStarted)
				{
					Send(tScript, inMessage, null);
				}
			}
		}

		private static bool IsRunning(MonoBehaviour inScript)
		{
			return inScript && inScript.mAwoken && inScript.enabled && inScript.gameObject.activeInHierarchy;
		}

		//! @brief The scripts of the scene as it is now (later changes do not alter the list).
		private static List<MonoBehaviour> SceneScripts()
		{
			List<MonoBehaviour> tScripts = new List<MonoBehaviour>();
			foreach (GameObject tObject in sSceneObjects)
			{
				foreach (Component tComponent in tObject.mComponents)
				{
					if (tComponent is MonoBehaviour)
					{
						tScripts.Add((MonoBehaviour)tComponent);
					}
				}
			}
			return tScripts;
		}

		//! @brief Calls the method of that name on the script (private, protected, public or overridden; with or
		//! without its one parameter). An exception is printed and the game goes on, as in Unity.
		internal static void Send(MonoBehaviour inTarget, string inMessage, object inArgument)
		{
			MethodInfo tMethod = FindMethod(inTarget.GetType(), inMessage);
			if (tMethod == null)
			{
				return;
			}
			try
			{
				tMethod.Invoke(inTarget, tMethod.GetParameters().Length == 0 ? null : new object[] { inArgument });
			}
			catch (TargetInvocationException tException)
			{
				Console.Error.WriteLine(tException.InnerException);
			}
		}

		private static MethodInfo FindMethod(Type inType, string inName)
		{
			Dictionary<string, MethodInfo> tMethods;
			if (!sMethods.TryGetValue(inType, out tMethods))
			{
				tMethods = new Dictionary<string, MethodInfo>();
				sMethods[inType] = tMethods;
			}
			MethodInfo tMethod;
			if (!tMethods.TryGetValue(inName, out tMethod))
			{
				for (Type tType = inType; tMethod == null && tType != typeof(MonoBehaviour); tType = tType.BaseType)
				{
					BindingFlags tFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					tMethod = Array.Find(tType.GetMethods(tFlags), m => m.Name == inName && m.GetParameters().Length <= 1);
				}
				tMethods[inName] = tMethod;
			}
			return tMethod;
		}
	}
}

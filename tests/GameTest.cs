using System;
using System.IO;
using PenguinPlayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PenguinTests
{
	//! @brief Each test starts a fresh game: a new data folder, the engine, the store, analytics and Game Center
	//! forgotten, and the player booted on scene 0.
	public abstract class GameTest : IDisposable
	{
		protected string mDataPath;

		protected GameTest()
		{
			mDataPath = Path.Combine(Path.GetTempPath(), "penguin-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("PENGUIN_DATA_PATH", mDataPath);
			Environment.SetEnvironmentVariable("PENGUIN_LANGUAGE", null);
			Boot();
		}

		public void Dispose()
		{
			Engine.Reset();
			Environment.SetEnvironmentVariable("PENGUIN_LANGUAGE", null);
			if (Directory.Exists(mDataPath))
			{
				Directory.Delete(mDataPath, true);
			}
		}

		//! @brief Starts the game as a new process would, on the data folder as it is.
		protected static void Boot()
		{
			Engine.Reset();
			Unibiller.Reset();
			NerdFlurry.Reset();
			Player.Boot();
		}

		protected static string Do(params string[] inCommands)
		{
			string tOutput = string.Empty;
			foreach (string tCommand in inCommands)
			{
				tOutput += Player.Execute(tCommand);
			}
			return tOutput;
		}

		protected static void Wait(float inSeconds)
		{
			Engine.RunSeconds(inSeconds);
		}

		//! @brief Runs frames until the condition holds, for at most inSeconds; returns whether it holds.
		protected static bool WaitFor(Func<bool> inCondition, float inSeconds)
		{
			for (int i = 0; i < inSeconds * 60.0f && !inCondition(); i++)
			{
				Engine.Frame();
			}
			return inCondition();
		}

		protected static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
		}

		//! @brief The screen manager of the scene (the HUD in the game).
		protected static GUIScreenManager Manager()
		{
			return Find<GUIScreenManager>();
		}

		protected static string Screen()
		{
			return Manager().GetCurrentScreenName();
		}

		protected static string State()
		{
			return Find<GameStateManager>().GetCurrentStateName();
		}

		protected static string Text(string inName)
		{
			return GameObject.Find(inName).GetComponent<TextMesh>().text;
		}

		protected static bool Shown(string inName)
		{
			GameObject tObject = GameObject.Find(inName);
			return tObject != null && (tObject.renderer == null || tObject.renderer.enabled);
		}

		//! @brief From the start to the title screen.
		protected static void ToTitle()
		{
			Wait(2.5f);
		}

		//! @brief From the start through profile A to the main menu.
		protected static void ToMainMenu()
		{
			Wait(2.5f);
			Do("tap ProfileA", "wait 1");
		}

		//! @brief From the start to the game at a level of a zone, unlocked for profile A.
		protected static void ToLevel(int inZone, int inLevel)
		{
			ToMainMenu();
			EnterLevel(inZone, inLevel);
		}

		//! @brief From the main menu to the game at a level of a zone, unlocked for the active profile.
		protected static void EnterLevel(int inZone, int inLevel)
		{
			PlayerData tData = PlayerData.instance;
			tData.UnlockZone(inZone);
			tData.UnlockLevel(inZone, inLevel);
			tData.SetCurrentZone(inZone);
			tData.SetCurrentLevel(inLevel);
			Manager().ActivateLoadingToLevel(2, false);
			Wait(2.5f);
		}

		//! @brief The shape waiting on a spawn point, or null.
		protected static ShapeDragComponent WaitingShape()
		{
			foreach (ShapeDragComponent tShape in UnityEngine.Object.FindObjectsOfType(typeof(ShapeDragComponent)))
			{
				if (tShape.IsOnSpawnPoint())
				{
					return tShape;
				}
			}
			return null;
		}

		//! @brief Waits for a shape on a spawn point and the view to settle there, drags it to a point in view (x, and y above the view's middle)
		//! and lets it settle; returns it.
		protected static ShapeDragComponent PlaceShape(float inX = 0.0f, float inY = -100.0f)
		{
			WaitFor(() => WaitingShape() != null && Find<CameraComponent>().GetState() != CameraComponent.eState.MovingToTarget, 10.0f);
			ShapeDragComponent tShape = WaitingShape();
			Drag(tShape.gameObject, new Vector3(inX, Camera.main.transform.position.y + inY, 0.0f));
			Wait(1.5f);
			return tShape;
		}

		//! @brief Level 2: wins the target and lower-line fish with two shapes, drops the next in the water and
		//! waits for the results to finish.
		protected static void WinTwoFishOfLevelTwo()
		{
			ToInGame();
			PlaceShape();
			PlaceShape();
			Wait(3.0f);
			PlaceShape(300.0f, -200.0f);
			WaitFor(() => Screen() == "ResultsScreen", 6.0f);
			Wait(10.0f);
		}

		//! @brief Touches the object, moves the touch to a world point over a second and lets go (as the player's
		//! drag, for one object among several of the same name).
		protected static void Drag(GameObject inObject, Vector3 inWorldEnd)
		{
			Vector3 tStart = ScreenPoint(inObject.transform.position);
			Vector3 tEnd = ScreenPoint(inWorldEnd);
			for (int i = 0; i <= 60; i++)
			{
				Input.SetMouse(Vector3.Lerp(tStart, tEnd, i / 60.0f), true);
				Engine.Frame();
			}
			Input.SetMouse(tEnd, false);
			Engine.Frame();
		}

		//! @brief Touches the object for one frame.
		protected static void Tap(GameObject inObject)
		{
			Input.SetMouse(ScreenPoint(inObject.transform.position), true);
			Engine.Frame();
			Input.SetMouse(ScreenPoint(inObject.transform.position), false);
			Engine.Frame();
		}

		private static Vector3 ScreenPoint(Vector3 inWorld)
		{
			Vector3 tPoint = Camera.main.WorldToScreenPoint(inWorld);
			tPoint.z = 0.0f;
			return tPoint;
		}

		//! @brief Through the intro (or, with a tap, the tutorial screen) into the in-game state.
		protected static void ToInGame()
		{
			Wait(3.5f);
			if (Screen() == "DragTutorialScreen")
			{
				Wait(2.0f);
				Do("tap TutorialText");
			}
			Wait(1.0f);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PenguinPlayer
{
	//! @brief Does the Unity player's part: registers the scenes and prefabs, loads the first scene and runs
	//! frames, touching and pressing keys as typed commands say, and printing what a person would see.
	public static class Player
	{
		private static int sFramesPerSecond = 60;

		//! @brief Starts the game: the scenes and prefabs registered, scene 0 loaded (a test resets the engine first).
		public static void Boot()
		{
			Engine.RegisterScene(0, "InitialLoad2D", FrontendScene.BuildInitialLoad);
			Engine.RegisterScene(1, "Frontend2D", FrontendScene.BuildFrontend);
			Engine.RegisterScene(2, "Game2D", GameScene.BuildGame);
			for (int i = 1; i <= Frontend.zoneCount; i++)
			{
				int tZone = i;
				Engine.RegisterScene(2 + i, "Zone" + i, () => GameScene.BuildZone(tZone));
			}
			Prefabs.Register();
			Application.LoadLevel(0);
			Engine.Frame();
		}

		//! @brief Runs one command and returns what it printed, with what the game logged meanwhile.
		public static string Execute(string inCommandLine)
		{
			TextWriter tOut = Console.Out;
			StringWriter tWriter = new StringWriter();
			Console.SetOut(tWriter);
			try
			{
				Run(inCommandLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			}
			finally
			{
				Console.SetOut(tOut);
			}
			return tWriter.ToString();
		}

		//! @brief Reads commands from the file given, or from the standard input, and prints each one's output,
		//! until the commands end or the game quits.
		static int Main(string[] args)
		{
			TextReader tInput = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Boot();
			string tLine;
			while (!Application.HasQuit && (tLine = tInput.ReadLine()) != null)
			{
				tLine = tLine.Trim();
				if (tLine.Length == 0 || tLine.StartsWith("#"))
				{
					continue;
				}
				Console.WriteLine("> " + tLine);
				try
				{
					Console.Write(Execute(tLine));
				}
				catch (Exception tException)
				{
					Console.WriteLine("error: " + tException);
				}
			}
			return 0;
		}

		private static void Run(string[] inWords)
		{
			string tCommand = inWords.Length > 0 ? inWords[0] : string.Empty;
			if (tCommand == "wait" && inWords.Length == 2)
			{
				Engine.RunSeconds(Number(inWords[1]));
			}
			else if ((tCommand == "tap" && inWords.Length == 2) || (tCommand == "drag" && inWords.Length == 4))
			{
				GameObject tTarget = FindShown(inWords[1]);
				if (tTarget == null)
				{
					Console.WriteLine("no active " + inWords[1] + " on screen");
				}
				else if (tCommand == "tap")
				{
					Tap(tTarget);
				}
				else
				{
					Drag(tTarget, new Vector3(Number(inWords[2]), Number(inWords[3]), 0.0f));
				}
			}
			else if (tCommand == "key" && inWords.Length == 2)
			{
				Input.PressKey(inWords[1]);
				Engine.Frame();
			}
			else if (tCommand == "show" && inWords.Length == 1)
			{
				Show();
			}
			else if (tCommand == "store" && inWords.Length == 2 && inWords[1] == "cancel")
			{
				// the player backs out of the store's dialog: billing is not rebuilt, so nothing is ever bought here
				if (!Unibiller.CancelPendingPurchase())
				{
					Console.WriteLine("no purchase waits for the store");
				}
				Engine.Frame();
			}
			else
			{
				Console.WriteLine("commands: wait S | tap NAME | drag NAME X Y | key NAME | show | store cancel");
			}
		}

		private static float Number(string inText)
		{
			return float.Parse(inText, CultureInfo.InvariantCulture);
		}

		//! @brief Touches the object's place for one frame and lets go.
		private static void Tap(GameObject inTarget)
		{
			Vector3 tPosition = ScreenPoint(inTarget.transform.position);
			Input.SetMouse(tPosition, true);
			Engine.Frame();
			Input.SetMouse(tPosition, false);
			Engine.Frame();
			Engine.Frame();
		}

		//! @brief Touches the object, moves the touch to a world point over a second, holds it there a moment
		//! and lets go.
		private static void Drag(GameObject inTarget, Vector3 inWorldEnd)
		{
			Vector3 tStart = ScreenPoint(inTarget.transform.position);
			Input.SetMouse(tStart, true);
			Engine.Frame();
			Vector3 tEnd = tStart;
			for (int i = 1; i <= sFramesPerSecond * 5 / 4; i++)
			{
				tEnd = ScreenPoint(inWorldEnd);
				Input.SetMouse(Vector3.Lerp(tStart, tEnd, Mathf.Min(1.0f, (float)i / sFramesPerSecond)), true);
				Engine.Frame();
			}
			Input.SetMouse(tEnd, false);
			Engine.Frame();
			Engine.Frame();
		}

		private static Vector3 ScreenPoint(Vector3 inWorldPosition)
		{
			Vector3 tPoint = Camera.main.WorldToScreenPoint(inWorldPosition);
			tPoint.z = 0.0f;
			return tPoint;
		}

		private static bool IsOnScreen(GameObject inObject)
		{
			Vector3 tPoint = ScreenPoint(inObject.transform.position);
			return tPoint.x >= 0.0f && tPoint.x <= Screen.width && tPoint.y >= 0.0f && tPoint.y <= Screen.height;
		}

		private static bool IsShown(GameObject inObject)
		{
			return inObject.activeInHierarchy && (inObject.renderer == null || inObject.renderer.enabled);
		}

		//! @brief The active object of that name on the screen: when several have the name, the shown one
		//! nearest the middle of the screen.
		private static GameObject FindShown(string inName)
		{
			GameObject tBest = null;
			float tBestScore = float.MaxValue;
			Vector3 tMiddle = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f);
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				if (tObject.name == inName && tObject.activeInHierarchy && IsOnScreen(tObject))
				{
					float tScore = (ScreenPoint(tObject.transform.position) - tMiddle).magnitude + (IsShown(tObject) ? 0.0f : 100000.0f);
					if (tScore < tBestScore)
					{
						tBest = tObject;
						tBestScore = tScore;
					}
				}
			}
			return tBest;
		}

		//! @brief What a getter gives, or "-" before the object's first frame has set it.
		private static string BeforeStart(Func<string> inGet)
		{
			try
			{
				return inGet();
			}
			catch (NullReferenceException)
			{
				return "-";
			}
		}

		//! @brief Prints the scene, each screen manager's screen, the game state, and the texts and buttons on screen.
		private static void Show()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			List<string> tTexts = new List<string>();
			List<string> tButtons = new List<string>();
			foreach (GameObject tObject in Engine.SceneObjects)
			{
				if (!tObject.activeInHierarchy)
				{
					continue;
				}
				GUIScreenManager tManager = tObject.GetComponent<GUIScreenManager>();
				if (tManager != null)
				{
					Console.WriteLine("screen: " + BeforeStart(tManager.GetCurrentScreenName) + " (" + tObject.name + ")");
				}
				GameStateManager tStates = tObject.GetComponent<GameStateManager>();
				if (tStates != null)
				{
					Console.WriteLine("state: " + BeforeStart(tStates.GetCurrentStateName));
				}
				TextMesh tText = tObject.GetComponent<TextMesh>();
				if (tText != null && tText.text.Length > 0 && IsShown(tObject) && IsOnScreen(tObject))
				{
					tTexts.Add(tObject.name + " \"" + tText.text.Replace("\n", " ") + "\"");
				}
				if (tObject.GetComponent<GUIButton>() != null && IsOnScreen(tObject))
				{
					tButtons.Add(tObject.name);
				}
			}
			foreach (string tText in tTexts)
			{
				Console.WriteLine("text: " + tText);
			}
			Console.WriteLine("buttons: " + string.Join(", ", tButtons));
		}
	}
}

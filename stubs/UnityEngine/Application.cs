// Stand-in for UnityEngine's Application, Resources and TextAsset: scene loading through the engine, the data
// folder and language from the environment, assets from the Resources folder beside the game and the registered prefabs.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		//! @brief Set by Quit, for the start and tests to read.
		public static bool HasQuit { get; private set; }

		//! @brief The last address OpenURL was asked to open.
		public static string LastOpenedURL { get; private set; }

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		//! @brief The desktop player of this machine (never the iPhone).
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsMacOS())
				{
					return RuntimePlatform.OSXPlayer;
				}
				return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		//! @brief The language named by the environment variable PENGUIN_LANGUAGE: English when unset, Unknown for a
		//! language the game has no text for.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage tLanguage;
				string tName = Environment.GetEnvironmentVariable("PENGUIN_LANGUAGE");
				if (string.IsNullOrEmpty(tName))
				{
					return SystemLanguage.English;
				}
				return Enum.TryParse(tName, true, out tLanguage) ? tLanguage : SystemLanguage.Unknown;
			}
		}

		//! @brief The folder named by PENGUIN_DATA_PATH, else "PenguinPileUpData" in the current folder; made if missing.
		public static string persistentDataPath
		{
			get
			{
				string tPath = Environment.GetEnvironmentVariable("PENGUIN_DATA_PATH");
				if (string.IsNullOrEmpty(tPath))
				{
					tPath = Path.Combine(Directory.GetCurrentDirectory(), "PenguinPileUpData");
				}
				Directory.CreateDirectory(tPath);
				return tPath;
			}
		}

		//! @brief Loads the scene at the end of the frame.
		public static void LoadLevel(int inIndex)
		{
			Engine.QueueLevelLoad(inIndex, null, false);
		}

		//! @brief Adds the scene's objects at the end of the frame, keeping the loaded ones.
		public static void LoadLevelAdditive(string inName)
		{
			Engine.QueueLevelLoad(-1, inName, true);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			HasQuit = true;
			Engine.SendToAll("OnApplicationQuit", null);
		}

		//! @brief No browser here: prints the address and keeps it.
		public static void OpenURL(string inURL)
		{
			Console.WriteLine("OpenURL " + inURL);
			LastOpenedURL = inURL;
		}

		//! @brief Nothing is drawn, so no picture is written; the request is printed.
		public static void CaptureScreenshot(string inFileName)
		{
			Console.WriteLine("CaptureScreenshot " + inFileName);
		}

		internal static void Reset()
		{
			HasQuit = false;
			LastOpenedURL = null;
			loadedLevel = 0;
			loadedLevelName = "";
			targetFrameRate = -1;
		}
	}

	public static class Resources
	{
		private static string[] sTextExtensions = { ".xml", ".json" };

		//! @brief A registered prefab (GameObject), or a TextAsset from the Resources folder beside the game.
		public static Object Load(string inPath, Type inType)
		{
			if (inType.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject tPrefab = Engine.GetPrefab(inPath);
				if (tPrefab != null)
				{
					return tPrefab;
				}
			}
			if (inType.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string tExtension in sTextExtensions)
				{
					string tFile = Path.Combine(AppContext.BaseDirectory, "Resources", inPath + tExtension);
					if (File.Exists(tFile))
					{
						return new TextAsset(Path.GetFileName(inPath), File.ReadAllBytes(tFile));
					}
				}
			}
			return null;
		}
	}

	//! @brief A text or binary file of the game's data.
	public class TextAsset : Object
	{
		private byte[] mBytes;

		internal TextAsset(string inName, byte[] inBytes)
		{
			name = inName;
			mBytes = inBytes;
		}

		public byte[] bytes
		{
			get { return mBytes; }
		}

		public string text
		{
			get
			{
				using (StreamReader tReader = new StreamReader(new MemoryStream(mBytes)))
				{
					return tReader.ReadToEnd();
				}
			}
		}
	}
}

// Stand-in for UnityEngine's Input, Touch, Gyroscope and Screen: the start sets the mouse and keys each frame
// (SetMouse, PressKey); there is no touch screen; the screen is 768 x 1024 pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	//! @brief No device is moved here: the gravity it senses is zero.
	public class Gyroscope
	{
		public bool enabled = false;

		public Vector3 gravity
		{
			get { return Vector3.zero; }
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 768; }
		}

		public static int height
		{
			get { return 1024; }
		}
	}

	public static class Input
	{
		private static Vector3 sMousePosition = Vector3.zero;
		private static bool sMouseHeldNext = false;
		private static bool sMouseHeld = false;
		private static bool sMouseDown = false;
		private static bool sMouseUp = false;
		private static List<string> sKeysNext = new List<string>();
		private static List<string> sKeys = new List<string>();
		private static Gyroscope sGyro = new Gyroscope();

		//! @brief Moves the mouse (screen pixels, origin bottom left) and holds or releases its left button;
		//! the press and release show as GetMouseButtonDown / Up in the next frame.
		public static void SetMouse(Vector3 inPosition, bool inButtonHeld)
		{
			sMousePosition = inPosition;
			sMouseHeldNext = inButtonHeld;
		}

		//! @brief Presses a key (by Unity's name: "escape", "s") for the next frame only.
		public static void PressKey(string inName)
		{
			sKeysNext.Add(inName);
		}

		//! @brief No touch screen here: the start plays with the mouse.
		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int inIndex)
		{
			throw new ArgumentOutOfRangeException("inIndex", "No touch " + inIndex + ": there is no touch screen");
		}

		public static Vector3 mousePosition
		{
			get { return sMousePosition; }
		}

		public static bool GetMouseButton(int inButton)
		{
			return inButton == 0 && sMouseHeld;
		}

		public static bool GetMouseButtonDown(int inButton)
		{
			return inButton == 0 && sMouseDown;
		}

		public static bool GetMouseButtonUp(int inButton)
		{
			return inButton == 0 && sMouseUp;
		}

		public static bool GetKeyDown(string inName)
		{
			return sKeys.Contains(inName);
		}

		public static bool GetKeyDown(KeyCode inKey)
		{
			return sKeys.Contains(inKey.ToString().ToLowerInvariant());
		}

		public static Gyroscope gyro
		{
			get { return sGyro; }
		}

		internal static void NextFrame()
		{
			sMouseDown = sMouseHeldNext && !sMouseHeld;
			sMouseUp = !sMouseHeldNext && sMouseHeld;
			sMouseHeld = sMouseHeldNext;
			sKeys = sKeysNext;
			sKeysNext = new List<string>();
		}

		internal static void Reset()
		{
			sMousePosition = Vector3.zero;
			sMouseHeldNext = false;
			sMouseHeld = false;
			sMouseDown = false;
			sMouseUp = false;
			sKeysNext.Clear();
			sKeys.Clear();
			sGyro = new Gyroscope();
		}
	}
}

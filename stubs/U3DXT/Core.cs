// Stand-in for the U3DXT iOS bridge (U3DXT.Core): the device is not rebuilt, so IsDevice is false here and
// the native side is never wired. Built with the game (PenguinPileUp.csproj), beside the bridge classes it serves.
using System;
using UnityEngine;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.Core
{
	public static class CoreXT
	{
		//! True only when running on an iOS device.
		public static bool IsDevice
		{
			get { return Application.platform == RuntimePlatform.IPhonePlayer; }
		}

		private static bool sIsInitialised = false;

		//! Wires the native object and callback caches once; off the device there is nothing to wire.
		public static void _Init()
		{
			if(sIsInitialised || !IsDevice)
			{
				return;
			}
			sIsInitialised = true;
			_ObjectCache._Init();
			_CallbackCache._Init();
		}
	}

	public class U3DXTException : Exception
	{
		public U3DXTException(string inMessage) : base(inMessage)
		{
		}
	}

	//! Marks a static method the native side calls back.
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type inDelegateType)
		{
		}
	}
}

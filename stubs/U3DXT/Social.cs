// Stand-in for the U3DXT iOS bridge (U3DXT.iOS.Social and the MessageUI/Social result enums): the device is not
// rebuilt, so there is no Twitter or Facebook composer here and Post posts nothing.
using System;
using UnityEngine;

namespace U3DXT.iOS.Native.MessageUI
{
	public enum MFMailComposeResult
	{
	}

	public enum MessageComposeResult
	{
	}
}

namespace U3DXT.iOS.Native.Social
{
	public enum SLComposeViewControllerResult
	{
	}
}

namespace U3DXT.iOS.Social
{
	public static class SocialXT
	{
		//! Comes when a composer the device showed is closed; with no device it never comes.
		public static event EventHandler PostCompleted;

		//! Off the device no composer is available for any service: nothing is posted and false comes back.
		public static bool Post(string inServiceType, string inMessage, Texture2D inImage, string inUrl, bool inCheckServiceAvailable)
		{
			Debug.Log("SocialXT: no " + inServiceType + " composer without a device, not posted: " + inMessage);
			return false;
		}

		//! Off the device there is no native side to wire.
		public static void _Init()
		{
		}
	}
}

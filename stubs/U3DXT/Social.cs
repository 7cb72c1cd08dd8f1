// Stand-in for the U3DXT iOS bridge (TELREVIK.iOS.Social and the MessageUI/Social result enums): the device is not
// rebuilt, so there is no Twitter or Facebook composer here and Post posts nothing.
using System;
using UnityEngine;
using TELREVIK.Core;
using TELREVIK.iOS.Native.Social;

namespace TELREVIK.iOS.Native.MessageUI
{
	//! Apple's values.
	public enum MFMailComposeResult
	{
		Cancelled = 0,
		Saved = 1,
		Sent = 2,
		Failed = 3,
	}

	//! Apple's values.
	public enum MessageComposeResult
	{
		Cancelled = 0,
		Sent = 1,
		Failed = 2,
	}
}

namespace TELREVIK.iOS.Native.Social
{
	//! Apple's values.
	public enum SLComposeViewControllerResult
	{
		Cancelled = 0,
		Done = 1,
	}
}

namespace TELREVIK.iOS.Social
{
	public class PostCompletedEventArgs : EventArgs
	{
		public readonly SLComposeViewControllerResult result;

		public PostCompletedEventArgs(SLComposeViewControllerResult inResult)
		{
			result = inResult;
		}
	}

	public static class SocialXT
	{
		//! Comes when a composer the device showed is closed; with no device it never comes.
		public static event EventHandler<PostCompletedEventArgs> PostCompleted;

		//! Off the device no composer is available for any service: nothing is posted and false comes back.
		public static bool Post(string inServiceType, string inMessage, Texture2D inImage, string inUrl, bool inCheckServiceAvailable)
		{
			Debug.Log("SocialXT: no " + inServiceType + " composer without a device, not posted: " + inMessage);
			return false;
		}

		public static void _Init()
		{
			CoreXT._Init();
		}
	}
}

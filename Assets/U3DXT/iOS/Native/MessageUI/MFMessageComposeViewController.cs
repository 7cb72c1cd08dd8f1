/*
 * Wraps a native text message compose controller in the same way as the mail controller. Each
 * member calls an __Internal entry point with the proxy's Uuid; objects travel as Uuid strings and
 * arrays as _Serializer strings. Availability changes are surfaced as NSNotificationCenter
 * observer events, either per instance or for all instances through AllInstances. Subscribing to
 * DidFinish installs a private delegate subclass as messageComposeDelegate. Because the delegate
 * base class is abstract, its _InitImplementedMethods registers the DidFinish callback without any
 * check, and the static helper rebuilds controller and result from the native argument dictionary.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.UIKit;

namespace U3DXT.iOS.Native.MessageUI {
	/// <summary>
	/// Interface MFMessageComposeViewController
	///Parent: UINavigationController
	///
	/// </summary>
	///
	public class MFMessageComposeViewController : UINavigationController
	{

		public const string TextMessageAvailabilityKey = @"__kMFMessageComposeViewControllerTextMessageAvailabilityKey";
		/// <summary>
		/// Notification name used by the availability events below when adding and removing
		/// observers.
		/// </summary>
		public const string MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification = @"__kMFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification";

		/// <summary>
		/// Created by the first DidFinish subscription and shared by all later subscribers.
		/// </summary>
		private _MFMessageComposeViewControllerDelegate _messageComposeDelegate;

		#region Generic Constructors

		///<param name="helper">A Native.Internals._NewHelper instance that guarantees we don't create un-initialized instances</param>
		public MFMessageComposeViewController(_IosBaseClass._NewHelper helper) : base(helper) {}

		///<summary>
		///Used internally to construct a new C# proxy object that binds to an existing Objective-C object.
		///</summary>
		///<param name="helper">A Native.Internals._NewHelper instance that guarantees we don't create un-initialized instances</param>
		///<param name="uuid">The UUID of the Objective-C this instance is binding to.</param>
		public MFMessageComposeViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init ("MFMessageComposeViewController", uuid);
		}

		///<summary>
		///Creates a new instance of MFMessageComposeViewController.
		///</summary>
		public MFMessageComposeViewController() : base(_IosBaseClass._newHelper) {
			// A null or empty Uuid from allocation leaves the proxy unbound with _uuid null rather
			// than calling _Init.
			String uuid = _IosBaseClass.UP_NSObject_alloc_init ("MFMessageComposeViewController");
			if (uuid != null && uuid.Length > 0) {
				_Init ("MFMessageComposeViewController", uuid);
			} else {
				_uuid = null;
			}
		}

		/// <summary>
		/// Runs SocialXT._Init once, before the type is first used.
		/// </summary>
		static MFMessageComposeViewController() {
			U3DXT.iOS.Social.SocialXT._Init();
		}

		#endregion


#region Notifications pattern for delegate methods


		///<summary>C# event wrapper for __kMFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification</summary>
		public event EventHandler<NSNotificationEventArgs> TextMessageAvailabilityDidChange
		{
			// Registers with this proxy as the object argument, whereas AllInstances passes null
			// there.
			add { NSNotificationCenter.DefaultCenter().AddObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, this, value); }
			remove { NSNotificationCenter.DefaultCenter().RemoveObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, this, value); }
		}

		///<summary>C# event wrapper for all notifications posted by this object</summary>
		public event EventHandler<NSNotificationEventArgs> AllNotifications
		{
		    // Passes null as the notification name while still giving this proxy as the object,
		    // unlike the availability event, which names one notification.
		    add { NSNotificationCenter.DefaultCenter().AddObserver(null, this, value); }
		    remove { NSNotificationCenter.DefaultCenter().RemoveObserver(null, this, value); }
		}
		///<summary>
		///Provides data for the DidFinish event.
		///</summary>
		public class DidFinishEventArgs : EventArgs
		{
			public readonly MessageComposeResult result;

			public DidFinishEventArgs(MessageComposeResult result)
			{
				this.result = result;
			}
		}


		internal class _MFMessageComposeViewControllerDelegate : MFMessageComposeViewControllerDelegate
		{
			#region DidFinish
			/// <summary>
			/// Multicast list of subscribers; null until the first handler is added.
			/// </summary>
			internal EventHandler<DidFinishEventArgs> _DidFinishHandlers;

			public override void DidFinish(MFMessageComposeViewController controller, MessageComposeResult result)
			{
				// A callback with no subscribers is dropped; the controller becomes the event
				// sender.
				if(_DidFinishHandlers != null)
				{
					_DidFinishHandlers(controller, new DidFinishEventArgs (result));
				}
			}
			#endregion
		}

		///<summary>C# event wrapper for messageComposeViewController:didFinishWithResult:</summary>
		public event EventHandler<DidFinishEventArgs> DidFinish
		{
			add 
			{
				// The wrapper is created once and then assigned natively only when the delegate
				// read back from native differs from it, so a delegate set elsewhere is replaced.
				if(_messageComposeDelegate == null)
				{
					_messageComposeDelegate = new _MFMessageComposeViewControllerDelegate ();
				}
				if(messageComposeDelegate != _messageComposeDelegate)
				{
					messageComposeDelegate = _messageComposeDelegate;
				}

				_messageComposeDelegate._DidFinishHandlers += value;
			}
			remove
			{
				// Removing before any add does nothing, and the native delegate stays assigned
				// after the last handler goes.
				if(_messageComposeDelegate != null)
				{
					_messageComposeDelegate._DidFinishHandlers -= value;
				}
			}
		}
#endregion

		#region Selector Checking Methods

		/// <summary>
		/// Check to see if all instances of this MFMessageComposeViewController responds to the given selector.
		/// </summary>
		/// <param name="selectorName">Selector name.</param>
		public static bool InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector ("MFMessageComposeViewController", selectorName);
		}

		/// <summary>
		/// True if this platform supports <c>MFMessageComposeViewController</c>.
		/// </summary> 
		public static bool ClassExists
		{
			// Support is judged by whether instances respond to init.
			get { return InstancesRespondToSelector("init"); }
		}
		#endregion 


		#region Shared Methods




		[DllImport("__Internal", EntryPoint="UP_MFMessageComposeViewController_canSendText")]
		protected static extern bool UP_MFMessageComposeViewController_canSendText();
		/// <summary>
		/// Static native query that needs no controller instance.
		/// </summary>
		public static bool CanSendText() {
			return UP_MFMessageComposeViewController_canSendText();
		}



#endregion

#region Public Properties

		[DllImport("__Internal")]
		protected static extern string UP_MFMessageComposeViewController_get_body(string objUuid);
		[DllImport("__Internal")]
		protected static extern void UP_MFMessageComposeViewController_set_body(string objUuid, string value);
		/// <summary>
		/// Getter/Setter for body: NSString
		/// </summary>
		public virtual string body {
			// Both accessors pass the string straight through to native with no conversion.
			get {return UP_MFMessageComposeViewController_get_body(Uuid); }
			set {UP_MFMessageComposeViewController_set_body(Uuid, value);}
		}
		[DllImport("__Internal")]
		protected static extern string UP_MFMessageComposeViewController_get_messageComposeDelegate(string objUuid);
		[DllImport("__Internal")]
		protected static extern void UP_MFMessageComposeViewController_set_messageComposeDelegate(string objUuid, string value);
		/// <summary>
		/// Getter/Setter for messageComposeDelegate: MFMessageComposeViewControllerDelegate
		/// </summary>
		public virtual MFMessageComposeViewControllerDelegate messageComposeDelegate {
			// Each read fetches the delegate's Uuid from native and resolves it through
			// _ObjectCache; a null delegate is written as an empty string.
			get {string uuid = UP_MFMessageComposeViewController_get_messageComposeDelegate(Uuid); return _ObjectCache._Create(typeof(MFMessageComposeViewControllerDelegate), uuid) as MFMessageComposeViewControllerDelegate;}
			set {UP_MFMessageComposeViewController_set_messageComposeDelegate(Uuid, value == null ? "" : value.Uuid);}
		}
		[DllImport("__Internal")]
		protected static extern string UP_MFMessageComposeViewController_get_recipients(string objUuid);
		[DllImport("__Internal")]
		protected static extern void UP_MFMessageComposeViewController_set_recipients(string objUuid, string value);
		/// <summary>
		/// Getter/Setter for recipients: NSArray
		/// </summary>
		public virtual Object[] recipients {
			// The native array comes back as a _Serializer string; the as-cast yields null when
			// the deserialized value is not an Object[].
			get {return _Serializer._Deserialize(UP_MFMessageComposeViewController_get_recipients(Uuid)) as Object[];}
			set {UP_MFMessageComposeViewController_set_recipients(Uuid, _Serializer._Serialize(value));}
		}
#endregion  //Properties

		#region Object Instance Event Handlers

		public static class AllInstances
		{
			public static event  EventHandler<NSNotificationEventArgs> TextMessageAvailabilityDidChange
			{
				// Passes null as the object argument, so the observer is not tied to one proxy.
				add { NSNotificationCenter.DefaultCenter().AddObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, null, value); }
				remove { NSNotificationCenter.DefaultCenter().RemoveObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, null, value); }
			}

		}

	
		#endregion
	}


	///<summary>Simple delegate class for MFMessageComposeViewController.</summary>
	public abstract class MFMessageComposeViewControllerDelegate : _IosBaseDelegate
	{
		#region Private Delegate fields

		/// <summary>
		/// Keeps a managed reference to the DidFinish delegate registered with native.
		/// </summary>
		Action<MFMessageComposeViewController, MessageComposeResult> _messageComposeViewController_didFinishWithResult__handler_ref;
		[DllImport("__Internal")]
		protected static extern void UP_MFMessageComposeViewControllerDelegate_set__messageComposeViewController_didFinishWithResult__handler(string objUuid, string value);

		#endregion


		/// <summary>
		/// Binds to the native helper class named by the string; a concrete subclass must implement
		/// DidFinish.
		/// </summary>
		public MFMessageComposeViewControllerDelegate() : base(_IosBaseClass._newHelper, "UP_MFMessageComposeViewControllerDelegate") {}

		protected MFMessageComposeViewControllerDelegate(_IosBaseClass._NewHelper helper, string className) : base(helper, className) {}

		static MFMessageComposeViewControllerDelegate() {
			U3DXT.iOS.Social.SocialXT._Init();
		}


		protected override void _InitImplementedMethods()
		{
			base._InitImplementedMethods();


				// No override check is needed because DidFinish is abstract, so every concrete
				// subclass supplies it and the handler is always registered. Unlike the mail
				// delegate, no optionals list is sent.
				_messageComposeViewController_didFinishWithResult__handler_ref = new Action<MFMessageComposeViewController, MessageComposeResult>(DidFinish);
				_messageComposeViewController_didFinishWithResult__handler = _messageComposeViewController_didFinishWithResult__handler_ref;
		}

		#region MFMessageComposeViewController

		public abstract void DidFinish(MFMessageComposeViewController controller, MessageComposeResult result);


		Action<MFMessageComposeViewController, MessageComposeResult> _messageComposeViewController_didFinishWithResult__handler
		{
			set {
				// The action is stored in _CallbackCache with the static unpacking helper, and the
				// returned string goes to native; null clears it with an empty string.
				UP_MFMessageComposeViewControllerDelegate_set__messageComposeViewController_didFinishWithResult__handler(Uuid, value == null ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__messageComposeViewController_didFinishWithResult__handler_value_callback), value, null, false));
			}
		}

		static object _set__messageComposeViewController_didFinishWithResult__handler_value_callback(System.Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Action<MFMessageComposeViewController, MessageComposeResult> _callback = _callbackGeneric as Action<MFMessageComposeViewController, MessageComposeResult>;
			// The controller entry is a Uuid string resolved through _ObjectCache, and result is
			// converted to the enum by its underlying value.
			MFMessageComposeViewController controller = _ObjectCache._Create(typeof(MFMessageComposeViewController), args["controller"] as string) as MFMessageComposeViewController;
			MessageComposeResult result = (MessageComposeResult)Enum.ToObject(typeof(MessageComposeResult), args["result"]);
			// Invokes the stored action and returns null, since there is no result to pass back.
			_callback(controller, result);
			return null;
		}
		#endregion
	}


}

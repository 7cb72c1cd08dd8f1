/*
 * Wraps a native mail compose controller as a C# proxy. Each member calls an __Internal entry
 * point with the proxy's Uuid string. Objects cross the boundary as Uuid strings, with an empty
 * string for null, and arrays cross as _Serializer strings. Subscribing to DidFinish installs a
 * private delegate subclass as mailComposeDelegate. That subclass's _InitImplementedMethods
 * registers a callback through _CallbackCache, and the static helper rebuilds controller, result
 * and error from a native argument dictionary before the C# handlers are raised.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.UIKit;

namespace U3DXT.iOS.Native.MessageUI {
	/// <summary>
	/// Interface MFMailComposeViewController
	///Parent: UINavigationController
	///
	/// </summary>
	///
	public class MFMailComposeViewController : UINavigationController
	{

		public const string MFMailComposeErrorDomain = @"MFMailComposeErrorDomain";

		/// <summary>
		/// Created by the first DidFinish subscription and reused afterwards, so every subscriber
		/// shares one delegate object.
		/// </summary>
		private _MFMailComposeViewControllerDelegate _mailComposeDelegate;

		#region Generic Constructors

		///<param name="helper">A Native.Internals._NewHelper instance that guarantees we don't create un-initialized instances</param>
		public MFMailComposeViewController(_IosBaseClass._NewHelper helper) : base(helper) {}

		///<summary>
		///Used internally to construct a new C# proxy object that binds to an existing Objective-C object.
		///</summary>
		///<param name="helper">A Native.Internals._NewHelper instance that guarantees we don't create un-initialized instances</param>
		///<param name="uuid">The UUID of the Objective-C this instance is binding to.</param>
		public MFMailComposeViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init ("MFMailComposeViewController", uuid);
		}

		///<summary>
		///Creates a new instance of MFMailComposeViewController.
		///</summary>
		public MFMailComposeViewController() : base(_IosBaseClass._newHelper) {
			// Allocates and initialises the native object; a null or empty Uuid means no native
			// object came back, so the proxy is left unbound with _uuid null instead of calling
			// _Init.
			String uuid = _IosBaseClass.UP_NSObject_alloc_init ("MFMailComposeViewController");
			if (uuid != null && uuid.Length > 0) {
				_Init ("MFMailComposeViewController", uuid);
			} else {
				_uuid = null;
			}
		}

		/// <summary>
		/// Runs SocialXT._Init once, before the first instance is built or any static member of
		/// this type is used.
		/// </summary>
		static MFMailComposeViewController() {
			U3DXT.iOS.Social.SocialXT._Init();
		}

		#endregion


#region Notifications pattern for delegate methods


		///<summary>
		///Provides data for the DidFinish event.
		///</summary>
		public class DidFinishEventArgs : EventArgs
		{
			public readonly MFMailComposeResult result;
			public readonly U3DXT.iOS.Native.Foundation.NSError error;

			public DidFinishEventArgs(MFMailComposeResult result, U3DXT.iOS.Native.Foundation.NSError error)
			{
				this.result = result;
				this.error = error;
			}
		}


		/// <summary>
		/// Bridges the native callback to the C# event; because it overrides DidFinish, the base
		/// class's override check registers the native selector for it.
		/// </summary>
		internal class _MFMailComposeViewControllerDelegate : MFMailComposeViewControllerDelegate
		{
			#region DidFinish
			internal EventHandler<DidFinishEventArgs> _DidFinishHandlers;

			public override void DidFinish(MFMailComposeViewController controller, MFMailComposeResult result, U3DXT.iOS.Native.Foundation.NSError error)
			{
				// With no subscribers the callback is dropped; the controller becomes the event
				// sender.
				if(_DidFinishHandlers != null)
				{
					_DidFinishHandlers(controller, new DidFinishEventArgs (result, error));
				}
			}
			#endregion
		}

		///<summary>C# event wrapper for mailComposeController:didFinishWithResult:error:</summary>
		public event EventHandler<DidFinishEventArgs> DidFinish
		{
			add 
			{
				// The wrapper is created once and then assigned natively only when
				// mailComposeDelegate, read back from native, differs from it, so later
				// subscriptions normally skip the native assignment while a delegate set elsewhere
				// is replaced.
				if(_mailComposeDelegate == null)
				{
					_mailComposeDelegate = new _MFMailComposeViewControllerDelegate ();
				}
				if(mailComposeDelegate != _mailComposeDelegate)
				{
					mailComposeDelegate = _mailComposeDelegate;
				}

				_mailComposeDelegate._DidFinishHandlers += value;
			}
			remove
			{
				// Removing before any add does nothing; the native delegate stays assigned even
				// after the last handler is removed.
				if(_mailComposeDelegate != null)
				{
					_mailComposeDelegate._DidFinishHandlers -= value;
				}
			}
		}
#endregion

		#region Selector Checking Methods

		/// <summary>
		/// Check to see if all instances of this MFMailComposeViewController responds to the given selector.
		/// </summary>
		/// <param name="selectorName">Selector name.</param>
		public static bool InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector ("MFMailComposeViewController", selectorName);
		}

		/// <summary>
		/// True if this platform supports <c>MFMailComposeViewController</c>.
		/// </summary> 
		public static bool ClassExists
		{
			// Reports support by asking whether instances respond to init.
			get { return InstancesRespondToSelector("init"); }
		}
		#endregion 


		#region Shared Methods




		[DllImport("__Internal", EntryPoint="UP_MFMailComposeViewController_canSendMail")]
		protected static extern bool UP_MFMailComposeViewController_canSendMail();
		/// <summary>
		/// Static native query; it needs no instance.
		/// </summary>
		public static bool CanSendMail() {
			return UP_MFMailComposeViewController_canSendMail();
		}



#endregion

#region Public Properties

		[DllImport("__Internal")]
		protected static extern string UP_MFMailComposeViewController_get_mailComposeDelegate(string objUuid);
		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewController_set_mailComposeDelegate(string objUuid, string value);
		/// <summary>
		/// Getter/Setter for mailComposeDelegate: MFMailComposeViewControllerDelegate
		/// </summary>
		public virtual MFMailComposeViewControllerDelegate mailComposeDelegate {
			// Each read asks native for the delegate's Uuid and resolves it to a proxy through
			// _ObjectCache.
			get {string uuid = UP_MFMailComposeViewController_get_mailComposeDelegate(Uuid); return _ObjectCache._Create(typeof(MFMailComposeViewControllerDelegate), uuid) as MFMailComposeViewControllerDelegate;}
			// A null delegate is sent as an empty Uuid string; AddAttachmentData treats a null
			// attachment the same way.
			set {UP_MFMailComposeViewController_set_mailComposeDelegate(Uuid, value == null ? "" : value.Uuid);}
		}
		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewController_addAttachmentData_mimeType_fileName_(string objUuid, string attachment, string mimeType, string filename);

		public virtual void AddAttachmentData(NSData attachment, string mimeType, string filename) {
			UP_MFMailComposeViewController_addAttachmentData_mimeType_fileName_(Uuid, attachment == null ? "" : attachment.Uuid, mimeType, filename);
		}



		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewController_setBccRecipients_(string objUuid, string bccRecipients);

		public virtual void SetBccRecipients(Object[] bccRecipients) {
			// The array is flattened to one string by _Serializer before crossing to native; the
			// Cc and To setters work the same way.
			UP_MFMailComposeViewController_setBccRecipients_(Uuid, _Serializer._Serialize(bccRecipients));
		}



		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewController_setCcRecipients_(string objUuid, string ccRecipients);

		public virtual void SetCcRecipients(Object[] ccRecipients) {
			UP_MFMailComposeViewController_setCcRecipients_(Uuid, _Serializer._Serialize(ccRecipients));
		}



		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewController_setMessageBody_isHTML_(string objUuid, string body, bool isHTML);

		public virtual void SetMessageBody(string body, bool isHTML) {
			UP_MFMailComposeViewController_setMessageBody_isHTML_(Uuid, body, isHTML);
		}



		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewController_setSubject_(string objUuid, string subject);

		public virtual void SetSubject(string subject) {
			UP_MFMailComposeViewController_setSubject_(Uuid, subject);
		}



		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewController_setToRecipients_(string objUuid, string toRecipients);

		public virtual void SetToRecipients(Object[] toRecipients) {
			UP_MFMailComposeViewController_setToRecipients_(Uuid, _Serializer._Serialize(toRecipients));
		}
		
#endregion  //Properties
	}


	///<summary>Simple delegate class for MFMailComposeViewController.</summary>
	public class MFMailComposeViewControllerDelegate : _IosBaseDelegate
	{
		#region Private Delegate fields

		/// <summary>
		/// Keeps a managed reference to the DidFinish delegate that was handed to the native side.
		/// </summary>
		Action<MFMailComposeViewController, MFMailComposeResult, NSError> _mailComposeController_didFinishWithResult_error__handler_ref;
		[DllImport("__Internal")]
		protected static extern void UP_MFMailComposeViewControllerDelegate_set__mailComposeController_didFinishWithResult_error__handler(string objUuid, string value);

		#endregion


		public MFMailComposeViewControllerDelegate() : base(_IosBaseClass._newHelper, "UP_MFMailComposeViewControllerDelegate") {}

		protected MFMailComposeViewControllerDelegate(_IosBaseClass._NewHelper helper, string className) : base(helper, className) {}

		static MFMailComposeViewControllerDelegate() {
			U3DXT.iOS.Social.SocialXT._Init();
		}


		protected override void _InitImplementedMethods()
		{
			base._InitImplementedMethods();
			System.Type ourType = typeof(MFMailComposeViewControllerDelegate);

			List<string> optionals = new List<string>();

			// Binding DidFinish to this instance resolves the most-derived override, so its
			// DeclaringType shows whether a subclass overrode it. For
			// _MFMailComposeViewControllerDelegate the type differs and the selector is
			// registered; for a plain MFMailComposeViewControllerDelegate it matches, optionals
			// stays empty and nothing is sent.
			if(new Action<MFMailComposeViewController, MFMailComposeResult, NSError>(DidFinish).Method.DeclaringType != ourType)
			{
				_mailComposeController_didFinishWithResult_error__handler_ref = new Action<MFMailComposeViewController, MFMailComposeResult, NSError>(DidFinish);
				_mailComposeController_didFinishWithResult_error__handler = _mailComposeController_didFinishWithResult_error__handler_ref;
				optionals.Add("mailComposeController:didFinishWithResult:error:");
			}

			// Optional selectors are sent to native only when at least one was found.
			if(optionals.Count > 0)
			{
				UP_ProtocolBase_add_optionals(Uuid, _Serializer._Serialize(optionals));
			}
		}

		#region MFMailComposeViewController

		/// <summary>
		/// Empty default; only an override causes the native callback to be registered.
		/// </summary>
		public virtual void DidFinish(MFMailComposeViewController controller, MFMailComposeResult result, NSError error) {}


		Action<MFMailComposeViewController, MFMailComposeResult, NSError> _mailComposeController_didFinishWithResult_error__handler
		{
			set {
				// Registers the action with _CallbackCache under the static unpacking helper and
				// passes the returned string to native; a null action clears the handler with an
				// empty string.
				UP_MFMailComposeViewControllerDelegate_set__mailComposeController_didFinishWithResult_error__handler(Uuid, value == null ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__mailComposeController_didFinishWithResult_error__handler_value_callback), value, null, false));
			}
		}

		static object _set__mailComposeController_didFinishWithResult_error__handler_value_callback(System.Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Action<MFMailComposeViewController, MFMailComposeResult, NSError> _callback = _callbackGeneric as Action<MFMailComposeViewController, MFMailComposeResult, NSError>;
			// Native arguments arrive as a dictionary keyed controller, result and error. Object
			// entries are Uuid strings turned back into proxies through _ObjectCache, and result
			// is converted to the enum by its underlying value.
			MFMailComposeViewController controller = _ObjectCache._Create(typeof(MFMailComposeViewController), args["controller"] as string) as MFMailComposeViewController;
			MFMailComposeResult result = (MFMailComposeResult)Enum.ToObject(typeof(MFMailComposeResult), args["result"]);
			NSError error = _ObjectCache._Create(typeof(NSError), args["error"] as string) as NSError;
			_callback(controller, result, error);
			// The callback has no return value, so null goes back to the cache.
			return null;
		}
		#endregion
	}


}

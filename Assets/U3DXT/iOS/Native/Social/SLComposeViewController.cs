using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.UIKit;

namespace U3DXT.iOS.Native.Social {
	/// <summary>
	/// Interface SLComposeViewController
	///Parent: UIViewController
	///
	/// </summary>
	///
	public class SLComposeViewController : UIViewController
	{
		#region Generic Constructors

		///<param name="helper">A Native.Internals._NewHelper instance that guarantees we don't create un-initialized instances</param>
		public SLComposeViewController(_IosBaseClass._NewHelper helper) : base(helper) {}

		///<summary>
		///Used internally to construct a new C# proxy object that binds to an existing Objective-C object.
		///</summary>
		///<param name="helper">A Native.Internals._NewHelper instance that guarantees we don't create un-initialized instances</param>
		///<param name="uuid">The UUID of the Objective-C this instance is binding to.</param>
		public SLComposeViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init ("SLComposeViewController", uuid);
		}

		///<summary>
		///Creates a new instance of SLComposeViewController.
		///</summary>
		public SLComposeViewController() : base(_IosBaseClass._newHelper) {
			String uuid = _IosBaseClass.UP_NSObject_alloc_init ("SLComposeViewController");
			if (uuid != null && uuid.Length > 0) {
				_Init ("SLComposeViewController", uuid);
			} else {
				_uuid = null;
			}
		}

		static SLComposeViewController() {
			U3DXT.iOS.Social.SocialXT._Init();
		}

		#endregion



		#region Selector Checking Methods

		/// <summary>
		/// Check to see if all instances of this SLComposeViewController responds to the given selector.
		/// </summary>
		/// <param name="selectorName">Selector name.</param>
		public static bool InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector ("SLComposeViewController", selectorName);
		}

		/// <summary>
		/// True if this platform supports <c>SLComposeViewController</c>.
		/// </summary> 
		public static bool ClassExists
		{
			get { return InstancesRespondToSelector("init"); }
		}
		#endregion 


		#region Shared Methods


		[DllImport("__Internal")]
		protected static extern string UP_SLComposeViewController_composeViewControllerForServiceType_(string serviceType);
		public static U3DXT.iOS.Native.Social.SLComposeViewController ComposeViewController(string serviceType) {
			string returnUuid= UP_SLComposeViewController_composeViewControllerForServiceType_(serviceType);
			return _ObjectCache._Create(typeof(SLComposeViewController), returnUuid) as SLComposeViewController;
		}



		[DllImport("__Internal", EntryPoint="UP_SLComposeViewController_isAvailableForServiceType_")]
		protected static extern bool UP_SLComposeViewController_isAvailableForServiceType_(string serviceType);
		public static bool IsAvailable(string serviceType) {
			return UP_SLComposeViewController_isAvailableForServiceType_(serviceType);
		}



#endregion

#region Public Properties

		[DllImport("__Internal")]
		protected static extern void UP_SLComposeViewController_set_completionHandler(string objUuid, string value);
		/// <summary>
		/// Setter for completionHandler: Action(SLComposeViewControllerResult)
		/// </summary>
		public virtual System.Action<U3DXT.iOS.Native.Social.SLComposeViewControllerResult> completionHandler {
			set {UP_SLComposeViewController_set_completionHandler(Uuid, value == null ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set_completionHandler_value_callback), value, Uuid, false));}
		}
		static object _set_completionHandler_value_callback(System.Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Action<SLComposeViewControllerResult> _callback = _callbackGeneric as Action<SLComposeViewControllerResult>;
			SLComposeViewControllerResult result = (SLComposeViewControllerResult)Enum.ToObject(typeof(SLComposeViewControllerResult), args["result"]);
			_callback(result);
			return null;
		}
		[DllImport("__Internal")]
		protected static extern string UP_SLComposeViewController_get_serviceType(string objUuid);
		/// <summary>
		/// Getter for serviceType: NSString
		/// </summary>
		public virtual string serviceType {
			get {return UP_SLComposeViewController_get_serviceType(Uuid); }
		}
#endregion  //Properties

		#region Virtual Methods
		[DllImport("__Internal")]
		protected static extern bool UP_SLComposeViewController_addImage_(string objUuid, string image);

		public virtual bool AddImage(UIImage image) {
			return UP_SLComposeViewController_addImage_(Uuid, image == null ? "" : image.Uuid);
		}


		[DllImport("__Internal")]
		protected static extern bool UP_SLComposeViewController_addURL_(string objUuid, string url);

		public virtual bool AddURL(NSURL url) {
			return UP_SLComposeViewController_addURL_(Uuid, url == null ? "" : url.Uuid);
		}


		[DllImport("__Internal")]
		protected static extern bool UP_SLComposeViewController_removeAllImages(string objUuid);

		public virtual bool RemoveAllImages() {
			return UP_SLComposeViewController_removeAllImages(Uuid);
		}


		[DllImport("__Internal")]
		protected static extern bool UP_SLComposeViewController_removeAllURLs(string objUuid);

		public virtual bool RemoveAllURLs() {
			return UP_SLComposeViewController_removeAllURLs(Uuid);
		}


		[DllImport("__Internal")]
		protected static extern bool UP_SLComposeViewController_setInitialText_(string objUuid, string text);

		public virtual bool SetInitialText(string text) {
			return UP_SLComposeViewController_setInitialText_(Uuid, text);
		}

		#endregion
	}


}

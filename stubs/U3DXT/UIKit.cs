// Stand-in for the U3DXT iOS bridge (UIKit types the bridge files use but that no file holds): the device is not
// rebuilt. Each class only binds an existing native object by uuid; off the device _IosBaseClass refuses to create one.
using TELREVIK.Core;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public class UIViewController : NSObject
	{
		public UIViewController(_IosBaseClass._NewHelper helper) : base(helper) { }

		public UIViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("UIViewController", uuid); }

		static UIViewController() { CoreXT._Init(); }
	}

	public class UINavigationController : UIViewController
	{
		public UINavigationController(_IosBaseClass._NewHelper helper) : base(helper) { }

		public UINavigationController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("UINavigationController", uuid); }

		static UINavigationController() { CoreXT._Init(); }
	}

	public class UIImage : NSObject
	{
		public UIImage(_IosBaseClass._NewHelper helper) : base(helper) { }

		public UIImage(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("UIImage", uuid); }

		static UIImage() { CoreXT._Init(); }
	}
}

// Stand-in for the U3DXT iOS bridge (UIKit types the bridge files use but that no file holds): the device is not
// rebuilt. The controllers only serve as bases for the bridge's own; off the device _IosBaseClass refuses to create one.
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.UIKit
{
	public class UIViewController : NSObject
	{
		public UIViewController(_IosBaseClass._NewHelper helper) : base(helper) { }
	}

	public class UINavigationController : UIViewController
	{
		public UINavigationController(_IosBaseClass._NewHelper helper) : base(helper) { }
	}

	public class UIImage : NSObject
	{
	}
}

// Stand-in for the U3DXT iOS bridge (Foundation types the bridge files use but that no file holds): the device is not
// rebuilt. A class the bridge looks up by uuid only binds that native object; off the device _IosBaseClass refuses to create one.
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native
{
	//! CGSize.
	public struct Size
	{
	}
}

namespace U3DXT.iOS.Native.Foundation
{
	public class NSError : NSObject
	{
		public NSError(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSError", uuid); }
	}

	public class NSURL : NSObject
	{
		public NSURL(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSURL", uuid); }
	}

	public class NSData : NSObject
	{
	}

	public class NSDateComponents : NSObject
	{
		public NSDateComponents(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSDateComponents", uuid); }
	}

	public class NSExpression : NSObject
	{
		public NSExpression(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSExpression", uuid); }
	}

	public class NSLocale : NSObject
	{
		public NSLocale(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSLocale", uuid); }
	}

	public class NSTimeZone : NSObject
	{
		public NSTimeZone(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSTimeZone", uuid); }
	}

	public enum NSCalendarUnit : uint
	{
	}

	public enum NSComparisonPredicateModifier : uint
	{
	}

	public enum NSComparisonPredicateOptions : uint
	{
	}

	public enum NSPredicateOperatorType : uint
	{
	}
}

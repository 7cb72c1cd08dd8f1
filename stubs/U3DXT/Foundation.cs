// Stand-in for the U3DXT iOS bridge (Foundation types the bridge files use but that no file holds): the device is not
// rebuilt. Each class only binds an existing native object by uuid; off the device _IosBaseClass refuses to create one.
using System;
using TELREVIK.Core;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native
{
	//! CGSize.
	public struct Size
	{
		public float width;
		public float height;
	}
}

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSError : NSObject
	{
		public NSError(_IosBaseClass._NewHelper helper) : base(helper) { }

		public NSError(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSError", uuid); }

		static NSError() { CoreXT._Init(); }
	}

	public class NSURL : NSObject
	{
		public NSURL(_IosBaseClass._NewHelper helper) : base(helper) { }

		public NSURL(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSURL", uuid); }

		static NSURL() { CoreXT._Init(); }
	}

	public class NSData : NSObject
	{
		public NSData(_IosBaseClass._NewHelper helper) : base(helper) { }

		public NSData(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSData", uuid); }

		static NSData() { CoreXT._Init(); }
	}

	public class NSDateComponents : NSObject
	{
		public NSDateComponents(_IosBaseClass._NewHelper helper) : base(helper) { }

		public NSDateComponents(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSDateComponents", uuid); }

		static NSDateComponents() { CoreXT._Init(); }
	}

	public class NSExpression : NSObject
	{
		public NSExpression(_IosBaseClass._NewHelper helper) : base(helper) { }

		public NSExpression(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSExpression", uuid); }

		static NSExpression() { CoreXT._Init(); }
	}

	public class NSLocale : NSObject
	{
		public NSLocale(_IosBaseClass._NewHelper helper) : base(helper) { }

		public NSLocale(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSLocale", uuid); }

		static NSLocale() { CoreXT._Init(); }
	}

	public class NSTimeZone : NSObject
	{
		public NSTimeZone(_IosBaseClass._NewHelper helper) : base(helper) { }

		public NSTimeZone(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSTimeZone", uuid); }

		static NSTimeZone() { CoreXT._Init(); }
	}

	//! NSCalendarUnit flags, Apple's values.
	[Flags]
	public enum NSCalendarUnit : uint
	{
		Era = 1 << 1,
		Year = 1 << 2,
		Month = 1 << 3,
		Day = 1 << 4,
		Hour = 1 << 5,
		Minute = 1 << 6,
		Second = 1 << 7,
		Week = 1 << 8,
		Weekday = 1 << 9,
		WeekdayOrdinal = 1 << 10,
		Quarter = 1 << 11,
		WeekOfMonth = 1 << 12,
		WeekOfYear = 1 << 13,
		YearForWeekOfYear = 1 << 14,
		Nanosecond = 1 << 15,
		Calendar = 1 << 20,
		TimeZone = 1 << 21,
	}

	//! Apple's values.
	public enum NSComparisonPredicateModifier : uint
	{
		Direct = 0,
		All = 1,
		Any = 2,
	}

	//! Apple's values.
	[Flags]
	public enum NSComparisonPredicateOptions : uint
	{
		None = 0,
		CaseInsensitive = 1,
		DiacriticInsensitive = 2,
		Normalized = 4,
	}

	//! Apple's values.
	public enum NSPredicateOperatorType : uint
	{
		LessThan = 0,
		LessThanOrEqualTo = 1,
		GreaterThan = 2,
		GreaterThanOrEqualTo = 3,
		EqualTo = 4,
		NotEqualTo = 5,
		Matches = 6,
		Like = 7,
		BeginsWith = 8,
		EndsWith = 9,
		In = 10,
		CustomSelector = 11,
		Contains = 99,
		Between = 100,
	}
}

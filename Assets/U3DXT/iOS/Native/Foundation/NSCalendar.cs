/*
 * Exposes a native calendar to C# through string handles. Factory methods and getters return
 * handle strings that _ObjectCache._Create turns into NSCalendar, NSDateComponents, NSLocale or
 * NSTimeZone wrappers. NSRange results arrive serialized and go through _Serializer._Deserialize.
 * A DateTime crosses the boundary as seconds: it is converted to UTC and its Ticks are divided by
 * 10,000,000. Returned seconds are multiplied back into the ticks of a Utc DateTime. Enum
 * arguments such as NSCalendarUnit are passed as UInt32 values, and null object arguments as empty
 * strings.
 */
using System;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.Foundation
{
    public class NSCalendar : NSObject
    {

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_autoupdatingCurrentCalendar();
        public static NSCalendar AutoupdatingCurrentCalendar() {
            String result = UP_NSCalendar_autoupdatingCurrentCalendar();
            return _ObjectCache._Create(typeof(NSCalendar), result) as NSCalendar;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_currentCalendar();
        public static NSCalendar CurrentCalendar() {
            String result = UP_NSCalendar_currentCalendar();
            return _ObjectCache._Create(typeof(NSCalendar), result) as NSCalendar;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_calendarIdentifier(String objUuid);
        /// <summary>
        /// Returns the identifier string exactly as native code gives it, with no conversion.
        /// </summary>
        public virtual String CalendarIdentifier() {
            return UP_NSCalendar_calendarIdentifier(Uuid);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_components_fromDate_(String objUuid, UInt32 unitFlags, Double date);
        /// <summary>
        /// The date is sent as seconds counted from DateTime.MinValue in UTC. A local time is first
        /// shifted to UTC, then Ticks, in 100-nanosecond units, is divided by 10,000,000, so
        /// 15,000,000 ticks become 1.5 seconds.
        /// </summary>
        public virtual NSDateComponents Components(uint unitFlags, DateTime date) {
            String result = UP_NSCalendar_components_fromDate_(Uuid, unitFlags, date.ToUniversalTime().Ticks/10000000.0);
            return _ObjectCache._Create(typeof(NSDateComponents), result) as NSDateComponents;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_components_fromDate_toDate_options_(String objUuid, UInt32 unitFlags, Double startingDate, Double resultDate, UInt32 opts);
        /// <summary>
        /// Both dates use the same seconds conversion as the single-date Components overload;
        /// unitFlags and opts are passed through as raw bits.
        /// </summary>
        public virtual NSDateComponents Components(uint unitFlags, DateTime startingDate, DateTime resultDate, uint opts) {
            String result = UP_NSCalendar_components_fromDate_toDate_options_(Uuid, unitFlags, startingDate.ToUniversalTime().Ticks/10000000.0, resultDate.ToUniversalTime().Ticks/10000000.0, opts);
            return _ObjectCache._Create(typeof(NSDateComponents), result) as NSDateComponents;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern Double UP_NSCalendar_dateByAddingComponents_toDate_options_(String objUuid, String comps, Double date, UInt32 opts);
        /// <summary>
        /// The native result in seconds is multiplied by 10,000,000 and truncated to long ticks, so
        /// 1.5 seconds becomes 15,000,000 ticks. The result is always marked Utc, whatever the kind
        /// of the input date. A null comps is sent as an empty string.
        /// </summary>
        public virtual DateTime DateByAddingComponents(NSDateComponents comps, DateTime date, uint opts) {
            DateTime result = new DateTime((long)(UP_NSCalendar_dateByAddingComponents_toDate_options_(Uuid, (comps == null) ? "" : comps.Uuid, date.ToUniversalTime().Ticks/10000000.0, opts) * 10000000.0), DateTimeKind.Utc);
            return result;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern Double UP_NSCalendar_dateFromComponents_(String objUuid, String comps);
        /// <summary>
        /// Converts back the same way as DateByAddingComponents: seconds times 10,000,000,
        /// truncated to ticks, with DateTimeKind.Utc.
        /// </summary>
        public virtual DateTime Date(NSDateComponents comps) {
            DateTime result = new DateTime((long)(UP_NSCalendar_dateFromComponents_(Uuid, (comps == null) ? "" : comps.Uuid) * 10000000.0), DateTimeKind.Utc);
            return result;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_NSCalendar_firstWeekday(String objUuid);
        public virtual UInt32 FirstWeekday() {
            return UP_NSCalendar_firstWeekday(Uuid);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_alloc_initWithCalendarIdentifier_(String className, String ident);
        /// <summary>
        /// Creates a calendar for the given identifier. If native creation returns null or an empty
        /// string, _uuid is left null and the object wraps no native calendar.
        /// </summary>
        public NSCalendar(String ident) : base(_newHelper) {
            var _uuid = UP_NSCalendar_alloc_initWithCalendarIdentifier_("NSCalendar", ident);
            if(_uuid != null && _uuid.Length > 0) _Init("NSCalendar", _uuid);
            else this._uuid = null;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_locale(String objUuid);
        public virtual NSLocale Locale() {
            String result = UP_NSCalendar_locale(Uuid);
            return _ObjectCache._Create(typeof(NSLocale), result) as NSLocale;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_maximumRangeOfUnit_(String objUuid, UInt32 unit);
        /// <summary>
        /// The unit enum is sent as its UInt32 value. The range comes back as a serialized string,
        /// which _Serializer._Deserialize rebuilds and which is then cast to NSRange.
        /// </summary>
        public virtual NSRange MaximumRangeOfUnit(NSCalendarUnit unit) {
            String result = UP_NSCalendar_maximumRangeOfUnit_(Uuid, (UInt32)unit);
            return (NSRange)_Serializer._Deserialize(result);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_NSCalendar_minimumDaysInFirstWeek(String objUuid);
        public virtual UInt32 MinimumDaysInFirstWeek() {
            return UP_NSCalendar_minimumDaysInFirstWeek(Uuid);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_minimumRangeOfUnit_(String objUuid, UInt32 unit);
        /// <summary>
        /// Follows the same serialized-range path as MaximumRangeOfUnit.
        /// </summary>
        public virtual NSRange MinimumRangeOfUnit(NSCalendarUnit unit) {
            String result = UP_NSCalendar_minimumRangeOfUnit_(Uuid, (UInt32)unit);
            return (NSRange)_Serializer._Deserialize(result);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_NSCalendar_ordinalityOfUnit_inUnit_forDate_(String objUuid, UInt32 smaller, UInt32 larger, Double date);
        /// <summary>
        /// The date uses the same UTC seconds conversion as Components, and the native ordinal is
        /// returned unchanged as UInt32.
        /// </summary>
        public virtual UInt32 OrdinalityOfUnit(NSCalendarUnit smaller, NSCalendarUnit larger, DateTime date) {
            return UP_NSCalendar_ordinalityOfUnit_inUnit_forDate_(Uuid, (UInt32)smaller, (UInt32)larger, date.ToUniversalTime().Ticks/10000000.0);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_rangeOfUnit_inUnit_forDate_(String objUuid, UInt32 smaller, UInt32 larger, Double date);
        /// <summary>
        /// Encodes units as in OrdinalityOfUnit and decodes the NSRange as in MaximumRangeOfUnit.
        /// </summary>
        public virtual NSRange RangeOfUnit(NSCalendarUnit smaller, NSCalendarUnit larger, DateTime date) {
            String result = UP_NSCalendar_rangeOfUnit_inUnit_forDate_(Uuid, (UInt32)smaller, (UInt32)larger, date.ToUniversalTime().Ticks/10000000.0);
            return (NSRange)_Serializer._Deserialize(result);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern void UP_NSCalendar_setFirstWeekday_(String objUuid, UInt32 weekday);
        public virtual void SetFirstWeekday(UInt32 weekday) {
            UP_NSCalendar_setFirstWeekday_(Uuid, weekday);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern void UP_NSCalendar_setLocale_(String objUuid, String locale);
        /// <summary>
        /// A null locale is sent as an empty string in place of a handle.
        /// </summary>
        public virtual void SetLocale(NSLocale locale) {
            UP_NSCalendar_setLocale_(Uuid, (locale == null) ? "" : locale.Uuid);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern void UP_NSCalendar_setMinimumDaysInFirstWeek_(String objUuid, UInt32 mdw);
        public virtual void SetMinimumDaysInFirstWeek(UInt32 mdw) {
            UP_NSCalendar_setMinimumDaysInFirstWeek_(Uuid, mdw);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern void UP_NSCalendar_setTimeZone_(String objUuid, String tz);
        public virtual void SetTimeZone(NSTimeZone tz) {
            UP_NSCalendar_setTimeZone_(Uuid, (tz == null) ? "" : tz.Uuid);
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSCalendar_timeZone(String objUuid);
        public virtual NSTimeZone TimeZone() {
            String result = UP_NSCalendar_timeZone(Uuid);
            return _ObjectCache._Create(typeof(NSTimeZone), result) as NSTimeZone;
        }

        public NSCalendar(_IosBaseClass._NewHelper helper) : base(helper) { }

        public NSCalendar(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSCalendar", uuid); }

        /// <summary>
        /// Allocates a plain native calendar through UP_NSObject_alloc_init. As with the identifier
        /// constructor, a null or empty handle leaves _uuid null.
        /// </summary>
        public NSCalendar() : base(_newHelper) {
            var _uuid = _IosBaseClass.UP_NSObject_alloc_init("NSCalendar");
            if(_uuid != null && _uuid.Length > 0) _Init("NSCalendar", _uuid);
            else this._uuid = null;
        }

        /// <summary>
        /// Runs CoreXT._Init once, before any static or instance member of NSCalendar is first
        /// used.
        /// </summary>
        static NSCalendar() {
            U3DXT.Core.CoreXT._Init();
        }

        public static bool InstancesRespondToSelector(string selectorName) {
            return NSObject.UP_NSObject_instancesRespondToSelector("NSCalendar", selectorName);
        }

        /// <summary>
        /// Reports whether the native NSCalendar class is available, judged by whether its
        /// instances respond to the init selector.
        /// </summary>
        public static bool ClassExists {
            get {
                return InstancesRespondToSelector("init");
            }
        }
    }
}

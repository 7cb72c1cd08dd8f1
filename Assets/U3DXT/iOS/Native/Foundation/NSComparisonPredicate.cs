/*
 * Wraps a native comparison predicate built from two NSExpression handles plus modifier, operator
 * and option enums, all three enums sent to native code as UInt32 values. The getters read these
 * parts back, casting the numbers to the enums and wrapping expression handles with
 * _ObjectCache._Create. The static Predicate overloads are declared new and return plain
 * NSPredicate wrappers. The block overload registers a managed function with _CallbackCache, and
 * native code calls back into _predicateWithBlock__block_callback to evaluate objects.
 */
using System;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.Foundation
{
    public class NSComparisonPredicate : NSPredicate
    {
        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_NSComparisonPredicate_comparisonPredicateModifier(String objUuid);
        /// <summary>
        /// The native UInt32 becomes the enum by a plain cast, so any number native code returns is
        /// kept, even one with no named member.
        /// </summary>
        public virtual NSComparisonPredicateModifier ComparisonPredicateModifier() {
            UInt32 result = UP_NSComparisonPredicate_comparisonPredicateModifier(Uuid);
            return (NSComparisonPredicateModifier)result;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSComparisonPredicate_alloc_initWithLeftExpression_rightExpression_modifier_type_options_(String className, String lhs, String rhs, UInt32 modifier, UInt32 type, UInt32 options);
        /// <summary>
        /// Null expressions are sent as empty strings. If native creation returns a null or empty
        /// handle, _Init is skipped and _uuid stays null.
        /// </summary>
        public NSComparisonPredicate(NSExpression lhs, NSExpression rhs, NSComparisonPredicateModifier modifier, NSPredicateOperatorType type, NSComparisonPredicateOptions options) : base(_newHelper) {
            var _uuid = UP_NSComparisonPredicate_alloc_initWithLeftExpression_rightExpression_modifier_type_options_("NSComparisonPredicate", (lhs == null) ? "" : lhs.Uuid, (rhs == null) ? "" : rhs.Uuid, (UInt32)modifier, (UInt32)type, (UInt32)options);
            if(_uuid != null && _uuid.Length > 0) _Init("NSComparisonPredicate", _uuid);
            else this._uuid = null;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSComparisonPredicate_leftExpression(String objUuid);
        public virtual NSExpression LeftExpression() {
            String result = UP_NSComparisonPredicate_leftExpression(Uuid);
            return _ObjectCache._Create(typeof(NSExpression), result) as NSExpression;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_NSComparisonPredicate_options(String objUuid);
        public virtual NSComparisonPredicateOptions Options() {
            UInt32 result = UP_NSComparisonPredicate_options(Uuid);
            return (NSComparisonPredicateOptions)result;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_NSComparisonPredicate_predicateOperatorType(String objUuid);
        public virtual NSPredicateOperatorType PredicateOperatorType() {
            UInt32 result = UP_NSComparisonPredicate_predicateOperatorType(Uuid);
            return (NSPredicateOperatorType)result;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSComparisonPredicate_rightExpression(String objUuid);
        public virtual NSExpression RightExpression() {
            String result = UP_NSComparisonPredicate_rightExpression(Uuid);
            return _ObjectCache._Create(typeof(NSExpression), result) as NSExpression;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSComparisonPredicate_predicateWithValue_(bool value);
        /// <summary>
        /// Marked new, so it hides any base Predicate with the same signature. The handle is
        /// wrapped as an NSPredicate rather than an NSComparisonPredicate.
        /// </summary>
        public new static NSPredicate Predicate(bool value) {
            String result = UP_NSComparisonPredicate_predicateWithValue_(value);
            return _ObjectCache._Create(typeof(NSPredicate), result) as NSPredicate;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSComparisonPredicate_predicateWithFormat_argumentArray_(String predicateFormat, String arguments);
        /// <summary>
        /// _Serializer turns the argument array into one string before it crosses to native code,
        /// where it fills the placeholders of predicateFormat.
        /// </summary>
        public new static NSPredicate Predicate(String predicateFormat, object[] arguments) {
            String result = UP_NSComparisonPredicate_predicateWithFormat_argumentArray_(predicateFormat, _Serializer._Serialize(arguments));
            return _ObjectCache._Create(typeof(NSPredicate), result) as NSPredicate;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_NSComparisonPredicate_predicateWithBlock_(String block);
        /// <summary>
        /// Unpacks the native request: "evaluatedObject" and "bindings" are deserialized. The
        /// bindings are cast to a dictionary, which gives null if they are another type. The bool
        /// from the user's function is serialized and returned as the callback's result for native
        /// code.
        /// </summary>
        private static object _predicateWithBlock__block_callback(Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
            var _callback = _callbackGeneric as Func<object, System.Collections.Generic.Dictionary<object, object>, bool>;
            var evaluatedObject = _Serializer._Deserialize(args["evaluatedObject"]);
            var bindings = _Serializer._Deserialize(args["bindings"]) as System.Collections.Generic.Dictionary<object, object>;

            var _ret = _Serializer._Serialize(_callback(evaluatedObject, bindings));
            return _ret;
        }
        /// <summary>
        /// A null block sends an empty string and registers nothing. Otherwise the key from
        /// _CallbackCache._Add is sent, with null where instance methods pass Uuid, since a static
        /// method has no instance.
        /// </summary>
        public new static NSPredicate Predicate(Func<object, System.Collections.Generic.Dictionary<object, object>, bool> block) {
            String result = UP_NSComparisonPredicate_predicateWithBlock_((block == null) ? "" : _CallbackCache._Add(_predicateWithBlock__block_callback, block, null, true));
            return _ObjectCache._Create(typeof(NSPredicate), result) as NSPredicate;
        }

        public NSComparisonPredicate(_IosBaseClass._NewHelper helper) : base(helper) { }

        public NSComparisonPredicate(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSComparisonPredicate", uuid); }

        /// <summary>
        /// Allocates through UP_NSObject_alloc_init with the class name; a null or empty handle
        /// leaves _uuid null.
        /// </summary>
        public NSComparisonPredicate() : base(_newHelper) {
            var _uuid = _IosBaseClass.UP_NSObject_alloc_init("NSComparisonPredicate");
            if(_uuid != null && _uuid.Length > 0) _Init("NSComparisonPredicate", _uuid);
            else this._uuid = null;
        }

        static NSComparisonPredicate() {
            U3DXT.Core.CoreXT._Init();
        }

        public static bool InstancesRespondToSelector(string selectorName) {
            return NSObject.UP_NSObject_instancesRespondToSelector("NSComparisonPredicate", selectorName);
        }

        /// <summary>
        /// True when instances answer the init selector, which serves here as the test that the
        /// native class exists.
        /// </summary>
        public static bool ClassExists {
            get {
                return InstancesRespondToSelector("init");
            }
        }
    }
}

/*
 * Wraps a native NSValue that boxes geometry structs, ranges or an object reference. The static
 * Value overloads turn their argument into a string with _Serializer, hand it to a native factory
 * and wrap the returned uuid through _ObjectCache. The instance accessors go the other way: they
 * read a string from the native object by its Uuid and deserialize it back into the struct. Both
 * directions depend on _Serializer writing and reading the same string form for each type.
 */
using System.Runtime.InteropServices;

using UnityEngine;

using U3DXT.iOS.Native;
using U3DXT.iOS.Native.Internals;
using U3DXT.Core;
using U3DXT.Utils;

namespace U3DXT.iOS.Native.Foundation
{
    public class NSValue : NSObject
    {
        #region constructors
        
        /// <summary>
        /// Runs only the base checks and leaves _uuid unset.
        /// </summary>
        public NSValue(
            _IosBaseClass._NewHelper helper)
            : base(helper)
        {
        }
        
        /// <summary>
        /// This is the reflection target of _ObjectCache._Create, so its parameter types must stay
        /// (_NewHelper, string).
        /// </summary>
        public NSValue(
            _IosBaseClass._NewHelper helper,
            string uuid) : base(helper)
        {
            _Init("NSValue", uuid);
        }
        
        public NSValue() : base(_IosBaseClass._newHelper)
        {
            // A null or empty uuid leaves this wrapper with a null Uuid and keeps it out of the
            // cache.
            string uuid = UP_NSObject_alloc_init("NSValue");
            if(uuid != null && uuid.Length > 0)
            {
                _Init("NSValue", uuid);
            }
            else
            {
                _uuid = null;
            }
        }

        #endregion
        
        [DllImport("__Internal")]
        protected static extern string UP_NSValue_valueWithCGAffineTransform_(
            string transform);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_valueWithCGPoint_(
            string point);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_valueWithCGRect_(
            string rect);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_valueWithCGSize_(
            string size);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_valueWithNonretainedObject_(
            string anObject);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_valueWithRange_(
            string range);
        
        [DllImport("__Internal")]
        protected static extern string UP_NSValue_CGAffineTransformValue(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_CGPointValue(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_CGRectValue(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_CGSizeValue(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern bool UP_NSValue_isEqualToValue_(
            string objUuid,
            string value);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_nonretainedObjectValue(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSValue_rangeValue(
            string objUuid);
        
        #region utility methods
        
        /// <summary>
        /// Runs CoreXT._Init once, before the first instance is made or any static member,
        /// including the Value factories, is used.
        /// </summary>
        static NSValue()
        {
            CoreXT._Init();
        }
        
        /// <summary>
        /// Asks the native runtime whether NSValue instances answer selectorName; ClassExists calls
        /// it with init.
        /// </summary>
        public static bool InstancesRespondToSelector(
            string selectorName)
        {
            return UP_NSObject_instancesRespondToSelector("NSValue", selectorName);
        }

        public static bool ClassExists
        {
            get { return InstancesRespondToSelector("init"); }
        }

        //  +(NSValue *)valueWithCGAffineTransform:(Matrix4x4)transform
        public static NSValue Value(
            Matrix4x4 transform)
        {
            // The matrix is serialized to a string for the native factory. The returned uuid is
            // wrapped through the cache, so a null or empty result gives null.
            var uuid = UP_NSValue_valueWithCGAffineTransform_(_Serializer._Serialize(transform));
            return _ObjectCache._Create(typeof(NSValue), uuid) as NSValue;
        }
        
        //  +(NSValue *)valueWithCGPoint:(Vector2)point
        public static NSValue Value(
            Vector2 point)
        {
            var uuid = UP_NSValue_valueWithCGPoint_(_Serializer._Serialize(point));
            return _ObjectCache._Create(typeof(NSValue), uuid) as NSValue;
        }
        
        //  +(NSValue *)valueWithCGRect:(Rect)rect
        public static NSValue Value(
            Rect rect)
        {
            var uuid = UP_NSValue_valueWithCGRect_(_Serializer._Serialize(rect));
            return _ObjectCache._Create(typeof(NSValue), uuid) as NSValue;
        }
        
        //  +(NSValue *)valueWithCGSize:(Size)size
        public static NSValue Value(
            Size size)
        {
            var uuid = UP_NSValue_valueWithCGSize_(_Serializer._Serialize(size));
            return _ObjectCache._Create(typeof(NSValue), uuid) as NSValue;
        }
        
        //  +(NSValue *)valueWithNonretainedObject:(id)anObject
        public static NSValue Value(
            object anObject)
        {
            // anObject goes through _Serializer like the struct overloads, so what is sent depends
            // on how _Serializer encodes its runtime type.
            var uuid = UP_NSValue_valueWithNonretainedObject_(_Serializer._Serialize(anObject));
            return _ObjectCache._Create(typeof(NSValue), uuid) as NSValue;
        }
        
        //  +(NSValue *)valueWithRange:(NSRange)range
        public static NSValue Value(
            NSRange range)
        {
            var uuid = UP_NSValue_valueWithRange_(_Serializer._Serialize(range));
            return _ObjectCache._Create(typeof(NSValue), uuid) as NSValue;
        }
        
        #endregion
        
        #region instance methods
        
        //  Matrix4x4 CGAffineTransformValue()
        public virtual Matrix4x4 CGAffineTransformValue()
        {
            // The cast unboxes, so _Deserialize must return a boxed Matrix4x4; a null or any other
            // type throws at the cast. The same holds for the point, rect, size and range
            // accessors below.
            return (Matrix4x4) _Serializer._Deserialize(UP_NSValue_CGAffineTransformValue(Uuid));
        }
        
        //  Vector2 CGPointValue()
        public virtual Vector2 CGPointValue()
        {
            return (Vector2) _Serializer._Deserialize(UP_NSValue_CGPointValue(Uuid));
        }
        
        //  Rect CGRectValue()
        public virtual Rect CGRectValue()
        {
            return (Rect) _Serializer._Deserialize(UP_NSValue_CGRectValue(Uuid));
        }
        
        //  Size CGSizeValue()
        public virtual Size CGSizeValue()
        {
            return (Size) _Serializer._Deserialize(UP_NSValue_CGSizeValue(Uuid));
        }
        
        //  BOOL isEqualToValue(NSValue* value)
        public virtual bool IsEqualToValue(
            NSValue value)
        {
            // A null argument is sent as an empty uuid string.
            return UP_NSValue_isEqualToValue_(Uuid, value == null ? "" : value.Uuid);
        }
        
        //  NSValue* nonretainedObjectValue()
        public virtual NSValue NonretainedObjectValue()
        {
            var uuid = UP_NSValue_nonretainedObjectValue(Uuid);
            // The uuid is always wrapped as NSValue. If the cache already holds a live wrapper of
            // another type for that uuid, _Create returns that wrapper and the as cast yields
            // null.
            return _ObjectCache._Create(typeof(NSValue), uuid) as NSValue;
        }
        
        //  NSRange rangeValue()
        public virtual NSRange RangeValue()
        {
            return (NSRange) _Serializer._Deserialize(UP_NSValue_rangeValue(Uuid));
        }
        
        #endregion
    }
}

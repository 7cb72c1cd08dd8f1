/*
 * Base for the native wrappers. Each instance names a native object by the uuid string in _uuid
 * and registers itself in _ObjectCache through _Init, and its finalizer hands the uuid back to the
 * cache for later release. Constructors are gated by the shared _newHelper instance.
 * _IosBaseDelegate adds native allocation by class name and a hook for subclasses.
 */
using System.Runtime.InteropServices;

using UnityEngine;

using U3DXT.Core;
using U3DXT.Utils;

namespace U3DXT.iOS.Native.Internals
{
    public class _IosBaseClass
    {
        internal string _className;
        protected string _uuid;

        [DllImport("__Internal")]
        protected static extern string UP_NSObject_alloc_init(
            string className);
        
        [DllImport("__Internal")]
        private static extern string UP_newObject(
            string className);

        #region constructors
        
        public class _NewHelper
        {
            public _NewHelper()
            {
            }
        }
        
        public static _NewHelper _newHelper = new _NewHelper();
        
        /// <summary>
        /// Throws unless helper is the shared _newHelper instance and CoreXT reports a device, so
        /// no wrapper can be built off device.
        /// </summary>
        public _IosBaseClass(
            _NewHelper helper)
        {
            if(helper != _newHelper)
            {
                throw new U3DXTException("DO NOT use this constructor.");
            }
            if(!CoreXT.IsDevice)
            {
                throw new U3DXTException("Creating native objects is only supported on device.");
            }
        }

        protected void _Init(
            string className,
            string uuid)
        {
            _className = className;
            // A given uuid, even one not made here, is adopted and cached. With no uuid, a new
            // native object is made by class name, and a failure to get one throws.
            if(uuid != null)
            {
                _uuid = uuid;
                _ObjectCache._Add(_uuid, this);
            }
            else if(_className != null)
            {
                _uuid = UP_newObject(_className);
                if(_uuid == null || _uuid.Length == 0)
                {
                    throw new U3DXTException("Error creating native object of type " + _className);
                }
                _ObjectCache._Add(_uuid, this);
            }
            else
            {
                throw new U3DXTException("Error creating instance of _IosBaseClass");
            }
        }

        ~_IosBaseClass ()
        {
            // By the time this runs, the cache's weak reference to this wrapper is already
            // cleared. _Remove therefore queues the uuid unless a newer wrapper now holds it, and
            // it ignores a null _uuid.
            _ObjectCache._Remove(_uuid);
        }
        
        #endregion
        
        #region properties

        public string Uuid { get { return _uuid; } }

        #endregion
        
        public override string ToString()
        {
            return string.Format("[{0}: Uuid={1}]", _className, Uuid);
        }
    }
    
    public class _IosBaseDelegate : _IosBaseClass
    {
        #region constructors
        
        protected _IosBaseDelegate() : base(_newHelper)
        {
        }
        
        protected _IosBaseDelegate(_NewHelper helper, string className) : base(helper)
        {
            string uuid = UP_NSObject_alloc_init(className);
            if(uuid == null || uuid.Length == 0)
            {
                throw new U3DXTException("Error creating native object of type " + className);
            }
            // _InitImplementedMethods runs from this base constructor, before the subclass
            // constructor body, so overrides cannot rely on fields that body assigns.
            _Init(className, uuid);
            _InitImplementedMethods();
        }
        
        #endregion
        
        protected virtual void _InitImplementedMethods()
        {
        }
        
        [DllImport("__Internal")]
        protected static extern void UP_ProtocolBase_add_optionals(
            string objUuid,
            string optionalsJson);
    }
}

using System;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.CoreFoundation
{
    public class CFType : _IosBaseClass
    {
        private CFType _referenced = null;
        public CFType(_IosBaseClass._NewHelper helper) : base(_newHelper) { }

        public CFType(_IosBaseClass._NewHelper helper, string uuid) : base(_newHelper) { _Init("CFType", uuid); }

        //Cast to different type is similar to AS3
        //http://help.adobe.com/en_US/FlashPlatform/beta/reference/actionscript/3/package-detail.html#cast%28%29
        //This is not pure conversion, the underlaying reference and object instances will be the same.
        //The returned object will point to the original object
        private static Type[] s_constructorTypes = { typeof(CFType._NewHelper) };
        public T Cast<T>() where T : CFType {

            Type t = typeof(T);
            var constructor = t.GetConstructor(s_constructorTypes);

            var result = constructor.Invoke(new object[] { _newHelper }) as T;
            result._className = t.Name;
            result._uuid = Uuid;
            result._referenced = this;

            return result;
        }

        public CFType referenced {
            get {
                return _referenced;
            }
        }
    }
}

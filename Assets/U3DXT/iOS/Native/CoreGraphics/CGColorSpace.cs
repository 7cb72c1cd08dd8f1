/*
 * Managed wrapper for a native CGColorSpace handle, offering only the helper constructors and a
 * static constructor that runs CoreXT._Init.
 */
using U3DXT.iOS.Native.CoreFoundation;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.CoreGraphics
{
    public class CGColorSpace : CoreFoundation.CFType
    {
        public CGColorSpace(_IosBaseClass._NewHelper helper) : base(helper) { }

        public CGColorSpace(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("CGColorSpace", uuid); }

        static CGColorSpace() {
            U3DXT.Core.CoreXT._Init();
        }
    }
}

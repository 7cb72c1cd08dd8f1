/*
 * Managed wrapper for a native CGPath handle; only constructors and the static CoreXT._Init call
 * are defined here.
 */
using U3DXT.iOS.Native.CoreFoundation;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.CoreGraphics
{
    public class CGPath : CoreFoundation.CFType
    {
        public CGPath(_IosBaseClass._NewHelper helper) : base(helper) { }

        public CGPath(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("CGPath", uuid); }

        static CGPath() {
            U3DXT.Core.CoreXT._Init();
        }
    }
}

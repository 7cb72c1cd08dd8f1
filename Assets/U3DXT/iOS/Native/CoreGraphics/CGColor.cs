/*
 * Managed wrapper for a native CGColor handle; it adds nothing beyond the helper constructors and
 * the static CoreXT._Init call.
 */
using U3DXT.iOS.Native.CoreFoundation;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.CoreGraphics
{
    public class CGColor : CoreFoundation.CFType
    {
        public CGColor(_IosBaseClass._NewHelper helper) : base(helper) { }

        public CGColor(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("CGColor", uuid); }

        static CGColor() {
            U3DXT.Core.CoreXT._Init();
        }
    }
}

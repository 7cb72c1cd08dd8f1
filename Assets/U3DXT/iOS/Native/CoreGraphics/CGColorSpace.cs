using TELREVIK.iOS.Native.CoreFoundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.CoreGraphics
{
    public class CGColorSpace : CoreFoundation.CFType
    {
        public CGColorSpace(_IosBaseClass._NewHelper helper) : base(helper) { }

        public CGColorSpace(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("CGColorSpace", uuid); }

        static CGColorSpace() {
            TELREVIK.Core.CoreXT._Init();
        }
    }
}

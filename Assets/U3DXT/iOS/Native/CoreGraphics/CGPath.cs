using TELREVIK.iOS.Native.CoreFoundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.CoreGraphics
{
    public class CGPath : CoreFoundation.CFType
    {
        public CGPath(_IosBaseClass._NewHelper helper) : base(helper) { }

        public CGPath(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("CGPath", uuid); }

        static CGPath() {
            TELREVIK.Core.CoreXT._Init();
        }
    }
}

using TELREVIK.iOS.Native.CoreFoundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.CoreGraphics
{
    public class CGColor : CoreFoundation.CFType
    {
        public CGColor(_IosBaseClass._NewHelper helper) : base(helper) { }

        public CGColor(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("CGColor", uuid); }

        static CGColor() {
            TELREVIK.Core.CoreXT._Init();
        }
    }
}

using UnityEngine;

using TELREVIK.Core;
using TELREVIK.Utils;

namespace TELREVIK.iOS.Native.Internals
{
    public class NativePointer
    {
        internal uint _address;

        public NativePointer(
            uint address)
        {
            _address = address;
        }

        public uint NativeAddress
        {
            get
            {
                return _address;
            }
        }
    }
}

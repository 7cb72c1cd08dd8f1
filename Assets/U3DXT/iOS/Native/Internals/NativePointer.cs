/*
 * Holds a native memory address as an unsigned 32-bit number, read-only outside this assembly
 * through NativeAddress.
 */
using UnityEngine;

using U3DXT.Core;
using U3DXT.Utils;

namespace U3DXT.iOS.Native.Internals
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

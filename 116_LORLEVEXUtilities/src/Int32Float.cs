/*
 * Reinterprets the same four bytes as an unsigned integer, a signed integer or a float, because
 * all three fields share offset zero.
 */
using System;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities
{
    [StructLayout(LayoutKind.Explicit)]
    [System.Diagnostics.DebuggerDisplay("{UInt32}")]
    public struct Int32Float
    {
        [FieldOffset(0)]
        public UInt32 UInt32;
        
        [FieldOffset(0)]
        public Single Float;
        
        [FieldOffset(0)]
        public Int32 Int32;
    }
}

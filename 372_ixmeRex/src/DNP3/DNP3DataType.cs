/*
 * Lists nine DNP3 value encodings as byte codes 0 to 8, from single bits up to 64-bit integers and
 * floating-point numbers.
 */
using System;

namespace ixmeRex.DNP3
{
    public enum DNP3DataType : byte
    {
        Bit = 0,
        Bit2 = 1,
        Byte = 2,
        Int16 = 3,
        Int32 = 4,
        Int48 = 5,
        Int64 = 6,
        Single = 7,
        Double = 8
    }
}

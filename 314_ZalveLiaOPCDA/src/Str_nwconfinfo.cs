/*
 * A 16-bit count and offset, laid out like Str_nwrouting.
 */
using System;

namespace ZalveLia.OPC.DA
{
    public struct Str_nwconfinfo
    {
        public UInt16 nb;
        public UInt16 offset;
    };
}

/*
 * A 16-bit count and offset, laid out like Str_nwconfinfo.
 */
using System;

namespace ZalveLia.OPC.DA
{
    public struct Str_nwrouting
    {
        public UInt16 nb;
        public UInt16 offset;
    };
}

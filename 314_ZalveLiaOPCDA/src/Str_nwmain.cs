/*
 * Two 32-bit fields, info and routing.
 */
using System;

namespace ZalveLia.OPC.DA
{
    public struct Str_nwmain
    {
        public UInt32 info;
        public UInt32 routing;
    };
}

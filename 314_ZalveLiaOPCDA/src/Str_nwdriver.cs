/*
 * Five 32-bit fields that describe a network driver entry.
 */
using System;

namespace ZalveLia.OPC.DA
{
    public struct Str_nwdriver
    {
        public UInt32 drvname;
        public UInt32 oemnetwork;
        public UInt32 oemhardware;
        public UInt32 oemnetsize;
        public UInt32 oemhardsize;
    }
}

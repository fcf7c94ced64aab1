/*
 * Identifies a resource on the network: two 16-bit numbers followed by five 32-bit fields.
 */
using System;

namespace ZalveLia.OPC.DA
{
    public struct Str_nwresid
    {
        public UInt16 resnum;
        public UInt16 loc;
        public UInt32 drvname;
        public UInt32 oems;
        public UInt32 oemsize;
        public UInt32 confname;
        public UInt32 resname;
    };
}

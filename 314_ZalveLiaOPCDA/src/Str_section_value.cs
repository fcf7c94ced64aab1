/*
 * Pairs a 32-bit section value with its section name.
 */
using System;

namespace ZalveLia.OPC.DA
{
    public struct Str_section_value
    {
        public UInt32 sectionValue;
        public String sectionName;
    }
}

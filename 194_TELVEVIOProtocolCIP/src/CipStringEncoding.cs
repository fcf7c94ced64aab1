using System;

namespace TELVEVIO.Protocol.CIP
{
    /// <summary>
    /// The reader and writer handle only String2 and throw NotImplementedException for the other
    /// values.
    /// </summary>
    public enum CipStringEncoding
    {
        String=0,
        String2 = 1,
        Stringn=2,
        ShortString
    }
}

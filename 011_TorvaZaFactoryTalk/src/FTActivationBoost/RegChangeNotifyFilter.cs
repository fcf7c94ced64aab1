/*
 * Bit flags, each a distinct power of two, so filters combine with bitwise OR.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    [Flags]
    ///
    /// registry filters.
    /// 
    public enum RegChangeNotifyFilter
    {
        Key = 1,
        Attribute = 2,
        Value = 4,
        Security = 8
    }
}

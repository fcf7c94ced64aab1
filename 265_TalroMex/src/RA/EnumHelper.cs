// Bit tests on flag values of any width, called by the drive-access adapters.
using System;

namespace RA.Utilities
{
    public static class EnumHelper
    {
        /// <summary>True when any bit of <paramref name="bit"/> is set in the low 16 bits of <paramref name="value"/>.</summary>
        public static bool IsBitSetUInt16(this IConvertible value, IConvertible bit)
        {
            return (value.ToUInt64(null) & bit.ToUInt64(null) & 0xFFFFUL) != 0;
        }

        /// <summary>True when any bit of <paramref name="bit"/> is set in the low 32 bits of <paramref name="value"/>.</summary>
        public static bool IsBitSetUInt32(this IConvertible value, IConvertible bit)
        {
            return (value.ToUInt64(null) & bit.ToUInt64(null) & 0xFFFFFFFFUL) != 0;
        }

        public static bool IsBitSetUInt64(this IConvertible value, IConvertible bit)
        {
            return (value.ToUInt64(null) & bit.ToUInt64(null)) != 0;
        }
    }
}

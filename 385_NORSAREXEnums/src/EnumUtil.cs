using System;

namespace NORSAREX.Enums
{
    /// <summary>
    /// Conversions between enum members and the strings the device data and catalog numbers hold.
    /// </summary>
    /// <typeparam name="T">The enum type.</typeparam>
    public static class EnumUtil<T> where T : struct
    {
        /// <summary>
        /// Gets the member named (case-insensitively) or numbered by <paramref name="value"/>;
        /// <paramref name="defaultValue"/> when no member matches.
        /// </summary>
        public static T? GetEnumFromString(string value, T? defaultValue = null)
        {
            T result;
            if (!string.IsNullOrEmpty(value) && Enum.TryParse(value.Trim(), true, out result)
                && Enum.IsDefined(typeof(T), result))
            {
                return result;
            }

            return defaultValue;
        }
    }
}

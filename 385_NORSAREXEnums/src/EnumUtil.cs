using System;
using System.Collections.Generic;
using System.Linq;
using NORSAREX.Globalization;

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

        /// <summary>An item for each member, in declaration order (aliases of one value once).</summary>
        public static IEnumerable<EnumItem<T>> GetEnumItems()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Distinct().Select(v => new EnumItem<T>(v)).ToList();
        }

        /// <summary>The text the user sees for a member ("TypeName_Member" in EnumRes); the member name when it has none.</summary>
        public static string GetDisplayText(T? value)
        {
            if (!value.HasValue) return string.Empty;
            string name = value.Value.ToString();
            return EnumRes.ResourceManager.GetString(typeof(T).Name + "_" + name, EnumRes.Culture) ?? name;
        }

        /// <summary>The member's value as its underlying integer type (null stays null).</summary>
        public static object GetUnderlyingValueFromEnum(T? value)
        {
            return value.HasValue ? Convert.ChangeType(value.Value, Enum.GetUnderlyingType(typeof(T))) : null;
        }
    }
}

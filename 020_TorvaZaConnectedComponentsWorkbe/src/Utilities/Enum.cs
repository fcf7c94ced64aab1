using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// The constraints cannot require an enum, so the static constructor enforces it; a non-enum T
    /// fails on first use with TypeInitializationException.
    /// </summary>
    public static class Enum<T> where T : struct, IComparable, IFormattable, IConvertible
    {
        static Enum()
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Type T must be an enum.", "T");
            }
        }


        /// <summary>
        /// Parses a string value and returns the corresponding enum instance.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T Parse(string value)
        {
            return Parse(value, false);
        }

        /// <summary>
        /// Parses a string value in a case-insensitive manner and returns the
        /// corresponding enum instance.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        public static T Parse(string value, bool ignoreCase)
        {
            try
            {
                return (T)Enum.Parse(typeof(T), value, ignoreCase);
            }
            catch (ArgumentException aex)
            {
                // The original exception is kept as the inner exception; a null value throws
                // ArgumentNullException, which is not wrapped.
                throw new ArgumentException("Could not parse '" + value
                    + "' into a " + typeof(T).FullName + " enum constant.", aex);
            }
        }

        /// <summary>
        /// Retrieves the names of the constants in the specified enum.
        /// </summary>
        /// <returns>The names.</returns>
        public static string[] GetNames()
        {
            return Enum.GetNames(typeof(T));
        }

        /// <summary>
        /// Formats the given enum value (by calling the <see cref="Enum.Format"/> method).
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string Format(T value, string format)
        {
            return Enum.Format(typeof(T), value, format);
        }

        /// <summary>
        /// Retrieves an array of the values of the constants in the specified enum.
        /// </summary>
        /// <returns>An array of the values in the specified enum.</returns>
        public static T[] GetValues()
        {
            return (T[])Enum.GetValues(typeof(T));
        }

        /// <summary>
        /// Retrieves the name of the constant in the specified enum.
        /// </summary>
        /// <returns>The name of the constant.</returns>
        public static string GetName(T value)
        {
            return Enum.GetName(typeof(T), value);
        }

        /// <summary>
        /// Returns the underlying type of an enumeration.
        /// </summary>
        /// <returns>The base type of the enumeration</returns>
        public static Type GetUnderlyingType()
        {
            return Enum.GetUnderlyingType(typeof(T));
        }

        /// <summary>
        /// Returns an indication whether a constant with a specified value
        /// exists in the enum.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsDefined(object value)
        {
            return Enum.IsDefined(typeof(T), value);
        }
    }
}

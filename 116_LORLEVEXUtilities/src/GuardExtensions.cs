using System;

namespace LORLEVEX.Utilities
{
    public static class GuardExtensions
    {
        /// <summary>
        /// Throws ArgumentNullException naming the argument when it is null.
        /// </summary>
        public static void ArgumentNotNull<T>(this T argumentValue, string argumentName) where T : class
        {
            if (argumentValue == null) throw new ArgumentNullException(argumentName);
        }
    }
}

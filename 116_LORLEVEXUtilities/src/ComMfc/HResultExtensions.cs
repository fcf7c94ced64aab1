using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    /// Tests look only at the sign bit of the HRESULT: negative is failure, and S_FALSE (1) counts
    /// as success.
    /// </summary>
    [DebuggerStepThrough]
    public static class HResultExtensions
    {
        /// <returns>
        /// True if result was a non-negative HResult, false otherwise.
        /// </returns>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static bool Succeeded(this HResult result)
        {
            return (int)result >= 0;
        }

        /// <returns>
        /// True if result was a negative HResult, false otherwise.
        /// </returns>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static bool Failed(this HResult result)
        {
            return (int)result < 0;
        }

        /// <summary>
        /// Throws an exception if result was a negative HResult.
        /// </summary>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static void ThrowOnFail(this HResult result)
        {
            // Does nothing for zero or positive values.
            Marshal.ThrowExceptionForHR((int)result);
        }

        /// <summary>
        /// Returns null if result is not negative (if success).
        /// </summary>
        /// <returns>
        /// An exception object representing the negative HResult.
        /// </returns>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static Exception GetException(this HResult result)
        {
            // Returns null for any non-negative HRESULT, so callers test the result for null.
            return Marshal.GetExceptionForHR((int)result);
        }
    }
}

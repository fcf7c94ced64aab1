/*
 * Argument guard that throws ArgumentNullException with the given parameter name when the object
 * is null, and otherwise returns.
 */
using System;

namespace Trending.Common
{
    public static class GuardHelper
    {
        public static void ThrowIfNull(object obj, string name)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}

/*
 * Exception type for trend failures, taking a message and optionally the inner exception that
 * caused it.
 */
using System;

namespace Trending.Common
{
    public class TrendException : Exception
    {
        public TrendException(string message) : base(message)
        {
        }

        public TrendException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

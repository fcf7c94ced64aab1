using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A basic exception that is expected by many functions.
    /// </summary>
    public class UdcException : ApplicationException
    {
        /// <summary>
        /// The result that might be passed to caller
        /// </summary>
        public Result Result { get; private set; }

        /// <summary>
        /// Create a udc exception with a result.
        /// </summary>
        public UdcException(Result result) : base(result.IsNull() ? null : result.Header)
        {
            // The base constructor runs first, so its argument tests for null as well. Without
            // that, the failure would be a NullReferenceException instead of this exception.
            if(result.IsNull())
            {
                throw new ArgumentNullException("result", "result must be for a failure.");
            }

            this.Result = result;
        }
    }
}

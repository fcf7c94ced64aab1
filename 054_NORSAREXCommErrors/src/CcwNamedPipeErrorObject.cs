using System;

namespace NORSAREX.CommErrors
{
    /// <summary>
    /// Object to be returned upon a failure
    /// </summary>
    [Serializable]
    public class CcwNamedPipeErrorObject : LcErrorObjectBase
    {
        /// <summary>Initializes a new instance of the <see cref="CcwNamedPipeErrorObject"/> class.</summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorMsg">The error message.</param>
        public CcwNamedPipeErrorObject(long errorCode, string errorMsg) : base(errorCode, errorMsg)
        {
            // A pipe error always marks the response as failed, unlike the protocol and service
            // variants, which leave it false.
            IsResponseFailed = true;
        }
    }
}

using System;

namespace NORSAREX.CommErrors
{
    /// <summary>
    /// Object to be returned upon a failure
    /// </summary>
    [Serializable]
    public class LcErrorObject : LcErrorObjectBase
    {
        /// <summary>Initializes a new instance of the <see cref="LcErrorObject"/> class.</summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorMsg">The error message.</param>
        public LcErrorObject(long errorCode, string errorMsg) : base(errorCode, errorMsg)
        {
            // Every instance of this type reports a failed response, whatever the code.
            IsResponseFailed = true;
        }

        /// <summary>Gets a value indicating whether this instance is connected.</summary>
        /// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>
        public bool IsConnected
        {
            get
            {
                // Only the exact code 0xffffffff (4294967295) means disconnected; every other
                // code, zero included, reports connected.
                return this.ErrorCode != 0xffffffffL;
            }
        }
    }
}

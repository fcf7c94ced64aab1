using System;

namespace NORSAREX.CommErrors
{
    /// <summary>The base error object</summary>
    [Serializable]
    public class LcErrorObjectBase
    {
        /// <summary>Message pertaining to the error</summary>
        protected string Message { get; set; }

        /// <summary>Gets the error code.</summary>
        /// <value>The error code.</value>
        public long ErrorCode { get; private set; }

        /// <summary>Gets the is response failed.</summary>
        public bool IsResponseFailed { get; protected set; }

        /// <summary>Initializes a new instance of the <see cref="LcErrorObjectBase"/> class.</summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorMsg">The error message.</param>
        public LcErrorObjectBase(long errorCode, string errorMsg)
        {
            // Message may be null; string.Format then prints it as an empty string.
            this.Message = errorMsg;
            this.ErrorCode = errorCode;
        }

        /// <summary>Converts to string.</summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // The x8 specifier pads to at least eight lowercase hex digits, so code 10 prints as
            // "0x0000000a"; a negative long prints all sixteen digits of its two's complement
            // form.
            return string.Format("0x{0:x8} - {1}", this.ErrorCode, this.Message);
        }
    }
}

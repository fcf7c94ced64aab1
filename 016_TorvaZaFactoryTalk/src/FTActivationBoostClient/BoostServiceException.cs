/*
 * Carries the error code from a service reply alongside the exception message. The code is always
 * the first argument, so with the two-part constructor Message reads "code: info" while ErrorCode
 * stays "code".
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
    /// <summary>
    /// For exceptions returned from the activation boost service.
    /// </summary> 
    public class BoostServiceException : Exception
    {
        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        private string errorCode;

        public string ErrorCode
        {
            get { return errorCode; }
        }

        public BoostServiceException()
        {
        }

        public BoostServiceException(string message)
            : base(message)
        {
            errorCode = message;
        }

        public BoostServiceException(string message, string additionalInfo)
            :base(String.Format("{0}: {1}", message, additionalInfo))
        {
            errorCode = message;
        }

        public BoostServiceException(string message, Exception inner)
            : base(message, inner)
        {
            errorCode = message;
        }
    }
}

/*
 * Two exception types that carry a numeric code with the message: RSLinxException holds a general
 * status plus a list of extra status bytes, and NamedPipeException holds a pipe error code.
 * PipeCommsExceptionPolicy swallows ERR_BAD_PATH and ERR_PIPE_EXISTS and rethrows every other
 * code.
 */
using System;
using System.Collections.Generic;

namespace SELDALOR.CCWCommsExceptions
{
    public class RSLinxException : CCWException
    {
        public RSLinxException(UInt32 generalStatus, String message) : base(message)
        {
            this.GeneralStatus = generalStatus;
            this.AdditionalStatus = new List<byte>();
        }

        public RSLinxException(UInt32 generalStatus, byte[] additionalStatus, String message) : base(message)
        {
            this.GeneralStatus = generalStatus;
            // A null array becomes an empty list and a given array is copied into a new list, so
            // every constructor leaves AdditionalStatus non-null.
            this.AdditionalStatus = ((additionalStatus != null) ? new List<byte>(additionalStatus) : new List<byte>());
        }


        /// <summary>
        /// GeneralStatus stays 0 here and in the two message constructors, a value none of the
        /// error codes below uses.
        /// </summary>
        public RSLinxException() 
        {
            this.AdditionalStatus = new List<byte>();
        }

        public RSLinxException(String message) : base(message)
        {
            this.AdditionalStatus = new List<byte>();
        }

        public RSLinxException(String message, Exception innerException) : base(message, innerException)
        {
            this.AdditionalStatus = new List<byte>();
        }

        #region error codes
        public const UInt32 ERR_SERVERERR_BROWSER_FAILURE = 0x00000001;//1
        public const UInt32 ERR_BAD_PATH                  = 0x00000002;//2
        public const UInt32 ERR_SERVER_SENDMESSAGE_TIMEOUT  = 0x00000003;//3
        #endregion

        #region properties

        public UInt32 GeneralStatus
        {
            get;
            set; 
        }

        /// <summary>
        /// The setter is public, so the non-null list the constructors create can be replaced after
        /// construction.
        /// </summary>
        public List<byte> AdditionalStatus
        {
            get;
            set;
        }

        #endregion
    }

    public class NamedPipeException : CCWException
    {
        public NamedPipeException(UInt32 err, String message)
            : base(message)
        {
            this.PipeError = err;
        }

        /// <summary>
        /// Constructors without an explicit code set ERR_NOERROR, which the policy rethrows like
        /// every code except ERR_PIPE_EXISTS.
        /// </summary>
        public NamedPipeException()
        {
            this.PipeError = ERR_NOERROR;
        }

        public NamedPipeException(String message)
            : base(message)
        {
            this.PipeError = ERR_NOERROR;
        }

        public NamedPipeException(String message, Exception innerException)
            : base(message, innerException)
        {
            this.PipeError = ERR_NOERROR;
        }

        #region error codes
        public const UInt32 ERR_NOERROR = 0;
        public const UInt32 ERR_PIPEBROKEN = 1;
        public const UInt32 ERR_CLIENT_TIMEOUT = 2;
        public const UInt32 ERR_PIPE_EXISTS = 3;
        public const UInt32 ERR_PIPE_SERVER_DOES_NOT_EXIST = 4;
        #endregion

        #region properties

        public UInt32 PipeError
        {
            get;
            set;
        }

        #endregion
    }
}

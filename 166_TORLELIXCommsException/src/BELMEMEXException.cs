/*
 * Defines a base exception for the comms layer and two subclasses that carry numeric error codes.
 * RSLinxException holds a general status and a list of additional status bytes. NamedPipeException
 * holds a pipe error code. PipeCommsExceptionPolicy reads these codes to decide which failures to
 * swallow and which to rethrow.
 */
using System;
using System.Collections.Generic;

namespace TORLELIX.CommsException
{
    [Serializable()]
    public class BELMEMEXException : Exception
    {
        public BELMEMEXException() : base() { }
        public BELMEMEXException(string message) : base(message) { }
        public BELMEMEXException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    public class RSLinxException : BELMEMEXException
    {
        public const UInt32 ERR_SERVERERR_BROWSER_FAILURE = 1; //rslinx browse failed
        public const UInt32 ERR_BAD_PATH = 2;  //unable to connect to PLC
        public const UInt32 ERR_SERVER_SENDMESSAGE_TIMEOUT = 3;

        public System.Collections.Generic.List<byte> AdditionalStatus { get; set; }
        public UInt32 GeneralStatus { get; set; }

        /// <summary>
        /// Passes null for the additional status, so AdditionalStatus ends up as an empty list.
        /// </summary>
        public RSLinxException( UInt32 generalStatus, string message) : this(generalStatus, null, message)
        {}

        public RSLinxException(UInt32 generalStatus, byte[] additionalStatus, string message)
            : base(message)
        {
            GeneralStatus = generalStatus;
            // Copies the bytes into a new list so AdditionalStatus is never null after any
            // constructor runs, and later edits to the caller's array do not reach it; for
            // example, {0x01, 0x02} gives a two-element list.
            AdditionalStatus = additionalStatus != null ? new List<byte>(additionalStatus) : new List<byte>();
        }

        /// <summary>
        /// Each constructor without a status sets AdditionalStatus to an empty list and leaves
        /// GeneralStatus at 0, which matches none of the defined codes.
        /// </summary>
        public RSLinxException() : base() { AdditionalStatus = new List<byte>();}
        public RSLinxException(string message) : base(message) { AdditionalStatus = new List<byte>();}
        public RSLinxException(string message, System.Exception innerException) : base(message, innerException) { AdditionalStatus = new List<byte>();}
    }

    public class NamedPipeException : BELMEMEXException
    {
        public const UInt32 ERR_NOERROR = 0;
        public const UInt32 ERR_PIPEBROKEN = 1;
        public const UInt32 ERR_CLIENT_TIMEOUT = 2;
        public const UInt32 ERR_PIPE_EXISTS = 3;
        public const UInt32 ERR_PIPE_SERVER_DOES_NOT_EXIST = 4;

        /// <summary>
        /// The code is stored as given and is not checked against the ERR_ constants.
        /// </summary>
        public NamedPipeException(UInt32 err, string message) : base(message)
        {
            PipeError = err;
        }
        public UInt32 PipeError { get; set;}

        public NamedPipeException()
            : base()
        {
            // Constructors without a code default to ERR_NOERROR (0), so the policy treats the
            // exception like any other pipe error and rethrows it.
            PipeError = ERR_NOERROR;
        }

        public NamedPipeException(string message)
            : base(message) 
        {
            PipeError = ERR_NOERROR;
        }
        public NamedPipeException(string message, System.Exception innerException)
            : base(message, innerException) 
        {
            PipeError = ERR_NOERROR;
        }
    }


}

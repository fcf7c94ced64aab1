/*
 * Base class of RSLinxException and NamedPipeException; its three constructors only forward
 * message and inner exception to Exception.
 */
using System;

namespace SELDALOR.CCWCommsExceptions
{
    [Serializable]
    public class CCWException : Exception
    {
        public CCWException()
        {
        }

        public CCWException( string message) : base(message)
        {
        }

        public CCWException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }   
}

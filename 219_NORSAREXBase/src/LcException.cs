/*
 * Exception whose constructors log the message through LcLogger.Error under the given type name at
 * creation, whether or not it is then thrown.
 */
using NORSAREX.Logger;
using System;
using System.Diagnostics.CodeAnalysis;

namespace NORSAREX.Base
{
    public class LcException : Exception
    {
        public LcException(string typeName, string message) : base(message)
        {
            LcLogger.Error(typeName, message);
        }

        public LcException(string typeName, string message, Exception innerException)
            : base(message, innerException)
        {
            LcLogger.Error(typeName, message);
        }
    }
}

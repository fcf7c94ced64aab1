/*
 * An exception type whose parameterless constructor takes its message from a localized resource,
 * while the other two constructors pass the caller's message and inner exception straight to
 * Exception.
 */
using System;

namespace SELDALOR.CommsUtility
{
    public class CCWControllerConnectionPermissionException : Exception
    {
        public CCWControllerConnectionPermissionException() : base(Micro800.Globalization.GeneralUtilitesRes.ControllerConnectionPermissionExceptionMessage)
        {
        }

        public CCWControllerConnectionPermissionException(string message) : base(message)
        {
        }

        public CCWControllerConnectionPermissionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

/*
 * An exception type whose constructors pass the message and inner exception unchanged to
 * Exception.
 */
using System;

namespace PluginsInstall
{
    /// <summary>
    /// Without an access modifier the class is internal, so only this assembly can use it.
    /// </summary>
    class ClosingException : Exception
    {
        public ClosingException() : base()
        { }
        public ClosingException(string message) : base(message)
        { }
        public ClosingException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}

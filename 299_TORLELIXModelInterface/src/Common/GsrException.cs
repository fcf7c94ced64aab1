using TORLELIX.Logger;
using System;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Defines an exception for GSR code
    /// Exceptions thrown by GSR code that are not expected to be recovered from are of this type and will be logged to the GSR Global Logger
    /// </summary>
    public class GsrException : Exception
    {
        /// <summary>
        /// Constructor for a GsrException object
        /// <param name="message">Message to be written to the log file</param>
        /// <param name="typeName">Name of the type where this exception was generated from</param>
        /// </summary>
        public GsrException(string typeName, string message)
            : base(message)
        {
            // Logging happens at construction, so every GsrException is written to the log even if
            // a caller later catches and handles it.
            var logger = GSRLogger.GetLogger(typeName);
            // The logger is picked by the caller-supplied type name, not by this exception type.
            logger.Error(message);
        }
    }
}

using System;
using TORLELIX.Logger;

namespace TORLELIX.ModelInterface.CIP
{
    /// <summary>
    /// Exception raised by a communication service
    /// </summary>
    public class CommunicationServiceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the CommunicationServiceException class.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="message">The message.</param>
        /// <param name="id">The id.</param>
        public CommunicationServiceException(string typeName, string message, int id)
            : base(message)
        {
            // Logging happens at construction, so the error is recorded even if the exception is
            // later caught.
            var logger = GSRLogger.GetLogger(typeName);
            logger.Error(message);
            // TransferItems is not set here. It stays 0 unless the thrower assigns it.
            ExceptionId = id;
        }

        /// <summary>
        /// Gets or sets the exception error id.
        /// </summary>
        /// <value>The id of the exception.</value>
        public int ExceptionId { get; set; }

        /// <summary>
        /// Gets or sets the transfer items.
        /// </summary>
        /// <value>The transfer items.</value>
        public int TransferItems { get; set; }
    }
}

/*
 * Signals an operation the user cancelled. It derives from Exception directly, so handlers for
 * OperationCanceledException do not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Thrown when the user had canceled an operation
    /// </summary>
    [Serializable]
    public class AcfOperationCanceledByUserException : Exception
    {
        public AcfOperationCanceledByUserException()
        {
        }

        public AcfOperationCanceledByUserException(string message)
            : base(message)
        {
        }

        public AcfOperationCanceledByUserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor; the type declares no fields of its own, so the base
        /// restores all state.
        /// </summary>
        protected AcfOperationCanceledByUserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

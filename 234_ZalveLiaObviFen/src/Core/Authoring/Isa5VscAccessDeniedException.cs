using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// Acf exception that is thrown to indicate that VSC access was denied.
    /// </summary>
    [global::System.Serializable]
    public class Isa5VscAccessDeniedException : AcfElementAccessDeniedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class.
        /// </summary>
        public Isa5VscAccessDeniedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public Isa5VscAccessDeniedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// accessed element.
        /// </summary>
        /// <param name="accessedElementId">Id of an element to which the VSC access was denied.</param>
        public Isa5VscAccessDeniedException(IAcfPersistId accessedElementId)
            : base(accessedElementId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// accessed elements.
        /// </summary>
        /// <param name="accessedElementIds">Ids of elements to which the VSC access was denied.</param>
        public Isa5VscAccessDeniedException(IEnumerable<IAcfPersistId> accessedElementIds)
            : base(accessedElementIds)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// error message and an accessed element.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="accessedElementId">Id of an element to which the VSC access was denied.</param>
        public Isa5VscAccessDeniedException(string message, IAcfPersistId accessedElementId)
            : base(message, accessedElementId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// error message and an accessed elements.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="accessedElementIds">Ids of elements to which the VSC access was denied.</param>
        public Isa5VscAccessDeniedException(string message, IEnumerable<IAcfPersistId> accessedElementIds)
            : base(message, accessedElementIds)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If <paramref
        /// name="innerException"/> is not null, the current exception is raised in a catch block that handles the inner
        /// exception.</param>
        public Isa5VscAccessDeniedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being
        /// thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected Isa5VscAccessDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// error message, a reference to the inner exception that is the cause of this exception, and an specified
        /// accessed element.
        /// </summary>
        /// <param name="message">The message that describes the VSC access denied.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If <paramref
        /// name="innerException"/> is not null, the current exception is raised in a catch block that handles the inner
        /// exception.</param>
        /// <param name="accessedElementId">Id of an element to which the VSC access was denied.</param>
        public Isa5VscAccessDeniedException(string message, Exception innerException, IAcfPersistId accessedElementId)
            : base(message, innerException, accessedElementId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5VscAccessDeniedException"/> class with a specified
        /// error message, a reference to the inner exception that is the cause of this exception, and specified
        /// accessed elements.
        /// </summary>
        /// <param name="message">The message that describes the VSC access denied.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If <paramref
        /// name="innerException"/> is not null, the current exception is raised in a catch block that handles the inner
        /// exception.</param>
        /// <param name="accessedElementIds">Ids of elements to which the VSC access was denied.</param>
        public Isa5VscAccessDeniedException(string message, Exception innerException, IEnumerable<IAcfPersistId> accessedElementIds)
            : base(message, innerException, accessedElementIds)
        {
        }
    }
}

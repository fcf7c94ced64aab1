using System;
using System.Runtime.Serialization;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Exception thrown when the ZalveLia 5 device client library cannot find an embedded file in the ZalveLia 5 management assembly.
    /// </summary>
    [Serializable]
    public class Isa5MissingEmbeddedFileException : Exception
    {
        #region private fields

        /// <summary>
        /// Serialization key shared by GetObjectData and the deserializing constructor; both must
        /// use the same string, typo included.
        /// </summary>
        private const string MISSING_FILE_PATH_KEY = "MissingEmdeddedFile_MissingFilePath";

        #endregion private fields

        #region ctors

        /// <summary>
        /// Initializes a new instance of the Isa5MissingEmbeddedFileException.
        /// </summary>
        public Isa5MissingEmbeddedFileException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Isa5MissingEmbeddedFileException.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public Isa5MissingEmbeddedFileException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Isa5MissingEmbeddedFileException.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public Isa5MissingEmbeddedFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Isa5MissingEmbeddedFileException.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected Isa5MissingEmbeddedFileException(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
            // GetString throws SerializationException when the key is absent, so data written
            // without the MissingFilePath entry cannot be deserialized by this constructor.
            MissingFilePath = info.GetString(MISSING_FILE_PATH_KEY);
        }

        /// <summary>
        /// Initializes a new instance of the Isa5MissingEmbeddedFileException.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="missingFilePath">The missing embedded file path in the ZalveLia 5 management assembly.</param>
        public Isa5MissingEmbeddedFileException(string message, string missingFilePath)
            : base(message)
        {
            // The path is kept apart from the message so callers can read which embedded file was
            // missing without parsing text; a null path is stored as given.
            MissingFilePath = missingFilePath;
        }

        /// <summary>
        /// Initializes a new instance of the Isa5MissingEmbeddedFileException.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="missingFilePath">The missing embedded file path in the ZalveLia 5 management assembly.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public Isa5MissingEmbeddedFileException(string message, string missingFilePath, Exception innerException)
            : base(message, innerException)
        {
            // Same as the two-argument form, with the inner exception passed on to the base so the
            // original cause stays reachable.
            MissingFilePath = missingFilePath;
        }

        #endregion ctors

        #region public properties

        /// <summary>
        /// Gets the missing embedded file path in the ZalveLia 5 management assembly.
        /// </summary>
        public string MissingFilePath { get; private set; }

        #endregion public properties

        #region public methods

        /// <summary>
        /// When overridden in a derived class, sets the System.Runtime.Serialization.SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call must run so the message, inner exception and stack trace are stored
            // alongside the path; without it the serialized exception would carry only the path.
            base.GetObjectData(info, context);
            // The path is written under the same key the deserializing constructor reads, so
            // renaming MISSING_FILE_PATH_KEY changes the stored form and older serialized data no
            // longer deserializes.
            info.AddValue(MISSING_FILE_PATH_KEY, MissingFilePath, typeof(String));
        }


        #endregion public methods

    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Raised when access to one or more elements is denied.
    /// </summary>
    [Serializable]
    public class AcfElementAccessDeniedException : Exception
    {
        #region Private and const fields

        // Serialized properties names..
        private const string AccessedElementIdsPropertyName = "AccessedElementIds";

        /// <summary>
        /// Initialized at declaration, so every constructor starts with an empty, non-null list.
        /// Constructors that take no ids leave it empty.
        /// </summary>
        private readonly List<IAcfPersistId> _accessedElementIds = new List<IAcfPersistId>();

        #endregion

        #region Ctors

        /// <summary>
        /// AccessedElementIds stays empty.
        /// </summary>
        public AcfElementAccessDeniedException()
        {
        }

        public AcfElementAccessDeniedException(string message)
            : base(message)
        {
        }

        public AcfElementAccessDeniedException(IAcfPersistId accessedElementId)
        {
            // A null id is added as it is, so the list can hold null entries.
            _accessedElementIds.Add(accessedElementId);
        }

        public AcfElementAccessDeniedException(IEnumerable<IAcfPersistId> accessedElementIds)
        {
            // AddRange throws ArgumentNullException when the sequence itself is null. Null items
            // inside the sequence are kept.
            _accessedElementIds.AddRange(accessedElementIds);
        }

        public AcfElementAccessDeniedException(string message, IAcfPersistId accessedElementId)
            : base(message)
        {
            _accessedElementIds.Add(accessedElementId);
        }

        public AcfElementAccessDeniedException(string message, IEnumerable<IAcfPersistId> accessedElementIds)
            : base(message)
        {
            _accessedElementIds.AddRange(accessedElementIds);
        }

        public AcfElementAccessDeniedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected AcfElementAccessDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the list under the same key that GetObjectData writes, and replaces the empty
            // list from the initializer. Each stored id must itself be serializable for this round
            // trip.
            _accessedElementIds = (List<IAcfPersistId>) info.GetValue(AccessedElementIdsPropertyName, typeof (List<IAcfPersistId>));
        }

        public AcfElementAccessDeniedException(string message, Exception innerException, IAcfPersistId accessedElementId)
            : base(message, innerException)
        {
            _accessedElementIds.Add(accessedElementId);
        }

        public AcfElementAccessDeniedException(string message, Exception innerException, IEnumerable<IAcfPersistId> accessedElementIds)
            : base(message, innerException)
        {
            _accessedElementIds.AddRange(accessedElementIds);
        }
        #endregion

        #region Public properties
        /// <summary>Persistent IDs of the elements whose access was denied.</summary>
        public IEnumerable<IAcfPersistId> AccessedElementIds
        {
            // Returns the backing list itself, not a copy.
            get { return _accessedElementIds; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param><param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Written after the base exception data. The key must stay the same as the one read in
            // the serialization constructor.
            info.AddValue(AccessedElementIdsPropertyName, _accessedElementIds);
        }
        #endregion

    }
}

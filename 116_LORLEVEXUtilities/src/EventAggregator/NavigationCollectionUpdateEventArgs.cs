using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class NavigationCollectionUpdateEventArgs : ScopedEventArgsBase
    {
        public NavigationCollectionUpdateEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }

        /// <summary>
        /// Integer flags whose meaning is decided by the screens that publish and handle this
        /// event.
        /// </summary>
        public int IsDirtyCheck { get; set; }

        /// <summary>
        ///     Additional information about the collection to be sent via the EventAggregator
        /// </summary>
        public bool WasCollectionDirtyStateUpdated { get; set; }

        /// <summary>
        ///     Additional information about the collection to be sent via the EventAggregator
        /// </summary>
        public int NodeChanged { get; set; }
    }
}

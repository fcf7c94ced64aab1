using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class EthernetAddressEventArgs : ScopedEventArgsBase
    {
        /// <summary>
        /// Both flags default to false until the publisher sets them.
        /// </summary>
        public EthernetAddressEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
        /// <summary>
        /// Indicates if the Ethernet type changed.  False, means just the data changes.
        /// </summary>
        public bool EthernetTypeChanged { get; set; }
        /// <summary>
        /// Defaults to false, which keeps the advanced link hidden unless a sender sets it.
        /// </summary>
        public bool ShowAdvancedEthernetLink { get; set; }
    }
}

/*
 * Scoped event payload adding one settable flag to the inherited scope identifier.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class RevisionEventArgs : ScopedEventArgsBase
    {
        public RevisionEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
        public bool RevisionChanged { get; set; }
    }
}

/*
 * Event payload carrying only the scope identifier kept by ScopedEventArgsBase.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class ClosedConnectionEventArgs : ScopedEventArgsBase
    {
        public ClosedConnectionEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
    }
}

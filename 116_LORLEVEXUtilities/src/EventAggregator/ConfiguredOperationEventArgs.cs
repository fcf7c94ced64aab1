/*
 * Event payload with no data of its own beyond the base scope identifier.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class ConfiguredOperationEventArgs : ScopedEventArgsBase
    {
        public ConfiguredOperationEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
    }
}

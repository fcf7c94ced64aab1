/*
 * Base for scoped event payloads: stores the GUID given at construction, and the private setter
 * means only this class can change it afterwards.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class ScopedEventArgsBase : IEventScope
    {
        public ScopedEventArgsBase(Guid scopeIdentifier)
        {
            ScopeIdentifier = scopeIdentifier;
        }

        public Guid ScopeIdentifier { get; private set; }
    }
}

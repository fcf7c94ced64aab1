/*
 * Scoped event payload carrying nothing but the identifier passed to its base.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class ReloadRepositoryEventArgs : ScopedEventArgsBase
    {
		public ReloadRepositoryEventArgs(Guid scopeIdentifier): base(scopeIdentifier){}
    }
}

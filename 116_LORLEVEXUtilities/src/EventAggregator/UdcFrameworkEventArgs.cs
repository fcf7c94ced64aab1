/*
 * Scope-keyed event arguments that also carry an untyped navigation item.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class UdcFrameworkEventArgs : ScopedEventArgsBase
    {
        public UdcFrameworkEventArgs(Guid scopeIdentifier)
            :base(scopeIdentifier){ }

        public object NavItem { get; set; }
     }
}

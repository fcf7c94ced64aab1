/*
 * Scoped event payload that adds one settable string to the inherited scope identifier.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class NameChangedArgs : ScopedEventArgsBase
    {
        public string CurrentNameValue { get; set; }
        public NameChangedArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
    }
}

/*
 * Scoped event payload with no members beyond its constructor and the inherited scope identifier.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class SetFocusEventArgs : ScopedEventArgsBase
    {
        public SetFocusEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
    }
}

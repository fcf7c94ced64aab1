/*
 * Publishes ParentWindowMenuEventArgs through the shared event aggregator to switch the parent
 * window's close button on or off; each call builds new arguments tied to the given scope
 * identifier.
 */
using LORLEVEX.Utilities.EventAggregator;
using System;

namespace LORLEVEX.WpfViews.EventAggregator
{
    public static class ParentWindowEventHelper
    {
        public static void EnableParentWindowCloseButton(Guid udcGlobalEventScopeIdentifier)
        {
            var args = new ParentWindowMenuEventArgs(udcGlobalEventScopeIdentifier);
            args.DisableCloseButton = false;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(args);
        }

        public static void DisableParentWindowCloseButton(Guid udcGlobalEventScopeIdentifier)
        {
            var args = new ParentWindowMenuEventArgs(udcGlobalEventScopeIdentifier);
            args.DisableCloseButton = true;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(args);
        }
    }


}

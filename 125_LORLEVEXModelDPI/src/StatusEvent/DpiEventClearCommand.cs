/*
 * Command to clear single events of one status event item. It is offered only when the owner's
 * support bits include SupportsClearEvents and its event queue holds at least one entry. Otherwise
 * the base command's support rule decides.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
    using System;

    internal class DpiEventClearCommand :
            DpiEventCommand,
            IDpiEventClearCommand
    {
        public DpiEventClearCommand(IDpiStatusEventItem owner, String pathID, String description)
            : base(owner, pathID, description)
        {
        }

        public override bool IsSupported
        {
            get
            {
                // Must have support and at least one event in the queue to display.
                if (!this.Owner.SupportBits.HasFlag(StatusEventItemSupportBits.SupportsClearEvents)
                    || this.Owner.EventQueue.Count == 0)
                {
                    return false;
                }

                return base.IsSupported;
            }
        }
    }
}

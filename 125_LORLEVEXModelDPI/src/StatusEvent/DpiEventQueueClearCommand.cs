/*
 * Command to clear a status event item's whole queue. It is offered only when the owner's support
 * bits include SupportsClearQueue and its event queue is not empty. Otherwise it defers to the
 * base command's support rule.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
    using System;

    internal class DpiEventQueueClearCommand : 
            DpiEventCommand,
            IDpiEventQueueClearCommand
    {
        public DpiEventQueueClearCommand(IDpiStatusEventItem owner, String pathID, String description)
            : base(owner, pathID, description)
        {
        }

        public override bool IsSupported
        {
            get
            {
                // Must have support and at least one event in the queue to display.
                if (!this.Owner.SupportBits.HasFlag(StatusEventItemSupportBits.SupportsClearQueue)
                    || this.Owner.EventQueue.Count == 0)
                {
                    return false;
                }

                return base.IsSupported;
            }
        }
    }
}

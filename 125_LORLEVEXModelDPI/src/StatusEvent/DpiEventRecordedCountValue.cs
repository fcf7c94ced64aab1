/*
 * Ushort value for a status event item's recorded event count. It is hidden whenever the owner's
 * event queue is empty, and otherwise follows the base value's support rule.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
    using DM = LORLEVEX.Model;
    using System;

    internal class DpiEventRecordedCountValue : 
            DpiEventUshortValue,
            IDpiEventRecordedCountValue
    {
        public DpiEventRecordedCountValue(IDpiStatusEventItem owner, String pathID, String description)
            : base(owner, pathID, description)
        {
        }

        public override bool IsSupported
        {
            get
            {
                // Must have at least one event in the queue to display.
                if (this.Owner.EventQueue.Count == 0)
                {
                    return false;
                }

                return base.IsSupported;
            }
        }
    }
}

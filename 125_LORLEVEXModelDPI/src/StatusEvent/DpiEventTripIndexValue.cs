namespace LORLEVEX.Model.DPI.StatusEvent
{
    using DM = LORLEVEX.Model;
    using DPI = LORLEVEX.Model.DPI;
    using LORLEVEX.Utilities;
    using System;

    /// <summary>
    /// Trip index value, tied to the first queue entry.
    /// </summary>
    internal class DpiEventTripIndexValue : 
            DpiEventUshortValue,
            IDpiEventTripIndexValue
    {
        public DpiEventTripIndexValue(IDpiStatusEventItem owner, String pathID, String description)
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

                // PowerFlex 7000 special case for Feature 3.004 firmware
                //
                if (base.Manager.DefinitionData.Version == Math2.Version0
                    && ((IDpiModuleData) base.Manager).DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral))
                {
                    return false;
                }

                // GS1 and GS2 special case. Support this parameter only if the first event has the Trip severity level.
                //
                if (base.Manager.DefinitionData.Version != Math2.Version0
                    && this.Owner.EventQueue[0].Data.Value.Severity != EventSeverity.Trip)
                {
                    return false;
                }
                        
                return base.IsSupported;
            }
        }
    }
}

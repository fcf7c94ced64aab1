using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    /// <summary>
    /// For each Product (including standard drive), define names for common logic status bits 2&3 combinations
    /// </summary>
    public class DpiCmnLgcStsBit2_3Redef
    {
        /// <summary>
        /// Common Logic Status
        /// Bit 2 = Off, Bit 3 = Off
        /// </summary>
        public string OffOffState { get; private set; }
        /// <summary>
        /// Common Logic Status
        /// Bit 2 = Off, Bit 3 = On
        /// </summary>
        public string OffOnState { get; private set; }
        /// <summary>
        /// Common Logic Status
        /// Bit 2 = On, Bit 3 = Off
        /// </summary>
        public string OnOffState { get; private set; }
        /// <summary>
        /// Common Logic Status
        /// Bit 2 = On, Bit 3 = On
        /// </summary>
        public string OnOnState { get; private set; }

        /// <summary>
        /// List of the values for the Common Logic Status bit 2
        /// </summary>
        public string Bit2Status { get; private set; }

        /// <summary>
        /// List of the values for the Common Logic Status bit 3
        /// </summary>
        public string Bit3Status { get; private set; }

        /// <summary>
        /// Create an instance of bits 2 and 3 Common Logic Status automation codes
        /// </summary>
        /// <param name="offOffState">The Logic Status when bit 2 and 3 are off, that is 0,1, or none</param>
        /// <param name="offOnState">The Logic Status when bit 2 is off and 3 is on, that is 2</param>
        /// <param name="onOffState">The Logic Status when bit 2 is on and 3 is off, that is 0 or 1</param>
        /// <param name="onOnState">The Logic Status when bothbit 2 and 3 are on, that is 3</param>
        /// <param name="bit2Status">The way bit 2 is defined, usually "MODE"</param>
        /// <param name="bit3Status">The way bit 3 is defined, usually "START CMD"</param>
        public DpiCmnLgcStsBit2_3Redef(string offOffState, string offOnState, string onOffState, string onOnState, string bit2Status, string bit3Status)
        {
            OffOffState = offOffState;
            OffOnState = offOnState;
            OnOffState = onOffState;
            OnOnState = onOnState;
            Bit2Status = bit2Status;
            Bit3Status = bit3Status;
        }
    }
}

using System.ComponentModel;

namespace ixmeRex.WMP
{
    /// <summary>
    /// Defines the operating mode of the WMP0524 radio
    /// </summary>
    public enum WMPMode : byte
    {
        /// <summary>
        /// The description text has a trailing space, which display code will show as it stands.
        /// </summary>
        [Description("WMP Disabled ")]
        WMP_MODE_OFF,
        [Description("TRANSMITTER Mode")]
        WMP_MODE_TRANSMITTER
    }
}

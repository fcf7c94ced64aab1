using System.ComponentModel;

namespace ixmeRex.WMP
{
    /// <summary>
    /// Defines whether attached WMP0524 is WMP_MODE Power or Battery Operated
    /// </summary>
    public enum WMPOperatingMode : byte
    {
        /// <summary>
        /// Undefined is 0, so a default or unset value reads as Undefined, not Battery.
        /// </summary>
        Undefined,
        [Description("Battery Mode")]
        Battery,
        [Description("Powered Mode")]
        Power
    }
}

using System;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Specifies how SaveConfigData should operate.
    /// </summary>
    [Flags]
    public enum SaveConfigOptions : uint
    {
        /// <summary>
        /// No options.
        /// </summary>
        None = 0,
        /// <summary>
        /// Bit 0 (value 1); it combines with SaveModuleDataInfo, so setting both gives 3.
        /// </summary>
        PureConfigDataOnly = 1 << 0,
        /// <summary>
        /// Save the module data info.
        /// </summary>
        SaveModuleDataInfo = 1 << 1,
    }
}

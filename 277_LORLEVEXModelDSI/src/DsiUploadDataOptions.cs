using System;

namespace LORLEVEX.Model.DSI
{
    /// <summary>
    /// Options selecting which data is uploaded
    /// </summary>
    [Flags]
    public enum DsiUploadDataOptions : uint
    {
        /// <summary>
        /// Flags: the values can be combined, so 3 selects both config and non-config data.
        /// </summary>
        None = 0,
        ConfigData = 1,
        NonConfigData = 2,
    }
}

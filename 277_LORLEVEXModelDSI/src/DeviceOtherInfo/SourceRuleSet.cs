namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    /// <summary>
    /// Which set of rules applies to the port source selection.
    /// </summary>
    internal enum SourceRuleSet : int
    {
        /// <summary>
        /// Rules of the 4-class devices.
        /// </summary>
        _4Class = 0,

        /// <summary>
        /// Rules of the 520-series devices.
        /// </summary>
        _520Series = 1
    }
}

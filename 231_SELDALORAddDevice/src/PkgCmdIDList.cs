namespace SELDALOR.AddDevice
{
    /// <summary>
    /// Command ID list
    /// </summary>
    internal static class PkgCmdIDList
    {
        /// <summary>
        /// This must equal the command ID in the package command table, or the menu command will
        /// not reach its handler.
        /// </summary>
        public const uint cmdAddDevice = 0x104;
    }
}

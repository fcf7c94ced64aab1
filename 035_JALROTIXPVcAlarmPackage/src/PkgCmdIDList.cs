namespace JALROTIX.PVcAlarmPackage
{
    /// <summary>
    /// Helper class that exposes the command ids used across VS Package.
    /// </summary>
    static class PkgCmdIDList
    {
        // Define ids for commands

        /// <summary>
        /// Command id.
        /// </summary>
        public const uint cmdidPVcAlarm = 0x101;
    }
}

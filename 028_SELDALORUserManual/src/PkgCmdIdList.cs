namespace SELDALOR.UserManual
{
    /// <summary>
    /// Helper class that encapsulates all CommandIDs uses across VS Package.
    /// </summary>
    static class PkgCmdIdList
    {
        /// <summary>
        /// Must equal the command ID declared in the .vsct menu resource.
        /// </summary>
        public const uint CmdidDeviceManual = 0x100;
    };
}

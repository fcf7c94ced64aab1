/*
 * Integer identifiers for the package's menus and commands. The component commands sit at
 * 0x3001–0x3005, the device commands at 0x1201–0x1208, and the two menus at 0x1001 and 0x1002.
 */
namespace TORLELIX.Vsx
{
    /// <summary>
    /// Command identifiers of the package.
    /// </summary>
    internal static class PkgCmdIDList
    {
        public static readonly int GSRComponentContextMenu = 0x1001;
        /// <summary>
        /// The value 0x3002 is not used between CommandOpen and CommandBuild.
        /// </summary>
        public static readonly int CommandOpen = 0x3001;
        public static readonly int CommandBuild = 0x3003;
        public static readonly int CommandUpgrade = 0x3004;
        public static readonly int CommandUpdateFirmware = 0x3005;
        public static readonly int DeviceTopLevelMenu = 0x1002;
        public static readonly int CmdidConnect = 0x1201;
        public static readonly int CmdidDisconnect = 0x1202;
        public static readonly int CmdidDownload = 0x1203;
        public static readonly int CmdidUpload = 0x1204;
        public static readonly int CmdidEdit = 0x1205;
        public static readonly int CmdidBuild = 0x1206;
        public static readonly int CmdidVerify = 0x1207;
        public static readonly int CmdidUpgrade = 0x1208;
    }
}

/*
 * Holds the fixed integer IDs for the package's menus and commands, in ranges 0x1001–0x1002,
 * 0x1201–0x1204 and 0x3001–0x3005.
 */
namespace NORSAREX.Vsx
{
    static class PkgCmdIdList
    {
        public const int LcComponentContextMenu = 0x1001;

		public const int CommandOpen	        = 0x3001;
		/// <summary>
		/// Values don't follow declaration order: Export is 0x3003 and Import is 0x3002.
		/// </summary>
		public const int CommandExport          = 0x3003;
		public const int CommandImport          = 0x3002;
		public const int CommandUpdateFirmware     = 0x3004;
        public const int CommandUpdateFirmware_OID = 0x3005;

        public const int DeviceTopLevelMenu    = 0x1002;

        public const int CmdidConnect = 0x1201;

        public const int CmdidDisconnect = 0x1202;

        public const int CmdidDiagnose = 0x1203;

        public const int CmdidParameter = 0x1204;
    };
}

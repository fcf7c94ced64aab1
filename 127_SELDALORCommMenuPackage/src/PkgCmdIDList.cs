/*
 * Command IDs combined with the command-set Guid to form each CommandID.
 */
namespace SELDALOR.CommMenuPackage
{
    static class PkgCmdIDList
    {
        public const uint CmdidCommMeun = 0x100;
        public const uint CmdidSelectComm = 0x101;
    };
}

/*
 * Command IDs that Initialize pairs with the command-set GUID.
 */
namespace SELDALOR.CatalogPackage
{
    public static class PkgCmdIDList
    {
        public const uint CmdIdDeviceToolbox          = 0x0101;
        public const uint CmdDiscover = 0x0200;
    }
}

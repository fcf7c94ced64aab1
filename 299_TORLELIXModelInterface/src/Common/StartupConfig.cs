/*
 * Startup configuration source: stored (0) or DHCP (2); the value 1 has no member.
 */
namespace TORLELIX.ModelInterface.Common
{
    public enum StartupConfig
    {
        Store = 0x00,
        DHCP = 0x02
    }
}

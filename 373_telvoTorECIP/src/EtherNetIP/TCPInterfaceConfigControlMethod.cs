/*
 * Byte codes choosing how the interface gets its IP configuration: Static, BOOTP or DHCP.
 */
namespace telvoTor.ECIP.EtherNetIP
{
    public enum TCPInterfaceConfigControlMethod : byte
    {
        Static  = 0x00,
        BOOTP   = 0x01,
        DHCP    = 0x02
    }
}

/*
 * Byte codes for an Ethernet interface's state; zero means Unknown.
 */
namespace telvoTor.ECIP.EtherNetIP
{
    public enum EthernetLinkInterfaceState : byte
    {
        Unknown     = 0x00,
        Enabled     = 0x01,
        Disabled    = 0x02,
        Testing     = 0x03
    }
}

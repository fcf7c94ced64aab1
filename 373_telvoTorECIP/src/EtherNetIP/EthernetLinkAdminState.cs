/*
 * Byte codes for an Ethernet link's administrative state; zero is Reserved.
 */
namespace telvoTor.ECIP.EtherNetIP
{
    public enum EthernetLinkAdminState : byte
    {
        Reserved = 0x00,
        Enable = 0x01,
        Disable = 0x02
    }
}

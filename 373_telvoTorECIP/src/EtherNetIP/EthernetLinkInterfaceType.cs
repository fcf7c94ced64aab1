/*
 * Byte codes for an Ethernet interface's physical medium; zero means Unknown.
 */
namespace telvoTor.ECIP.EtherNetIP
{
    public enum EthernetLinkInterfaceType : byte
    {
        Unknown         = 0x00,
        Internal        = 0x01,
        TwistedPair     = 0x02,
        OpticalFiber    = 0x03
    }
}

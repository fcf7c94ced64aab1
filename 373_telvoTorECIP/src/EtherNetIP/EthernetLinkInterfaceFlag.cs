/*
 * Byte codes naming link negotiation progress and outcome, from InProgress (0) to ForcedNotAuto
 * (4).
 */
namespace telvoTor.ECIP.EtherNetIP
{
    public enum EthernetLinkInterfaceFlag : byte
    {
        InProgress      = 0x00,
        ANFailedSpeedFailed = 0x01,
        ANFailedSpeedOk = 0x02,
        Success         = 0x03,
        ForcedNotAuto   = 0x04,
    }
}

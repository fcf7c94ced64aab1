/*
 * Byte codes telling whether interface configuration is unset, from software, or from hardware.
 */
namespace telvoTor.ECIP.EtherNetIP
{
    public enum TCIPInterfaceStatusConfigStatus : byte
    {
        NotSet      = 0x00,
        Software    = 0x01,
        Harwdware   = 0x02
    }
}

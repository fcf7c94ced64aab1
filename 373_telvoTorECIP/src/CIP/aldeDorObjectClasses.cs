/*
 * Names CIP object classes by their 16-bit class numbers; the ushort base lets a value cast
 * straight to a class ID.
 */
namespace telvoTor.ECIP.CIP
{
    public enum aldeDorObjectClasses : ushort
    {
        FlashObject = 0xA1,

        /// <summary>
        /// Two consecutive runs follow: 0x0400–0x0403, then 0x0410–0x0416.
        /// </summary>
        iXC2General = 0x0400,
        ENIPBridge = 0x0401,
        DNP3Bridge = 0x0402,
        EnronBridge = 0x0403,

        iXMSConfigGeneral       = 0x0410,
        iXMSDiagGeneral = 0x0411,
        iXMSENIP                = 0x0412,
        iXMSDiagDNP3            = 0x0413,
        iXMSDiagModAndEnron     = 0x0414,
        iXMSDiagConduit         = 0x0415,
        iXMSDiagSDCard          = 0x0416,
    }
}

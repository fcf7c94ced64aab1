/*
 * Names single-byte CIP service codes, so each value casts directly to a request service byte.
 */
namespace telvoTor.ECIP.CIP
{
    public enum aldeDorServiceCodes : byte
    {
        ConfigAdminWrite = 0x61,
        ConfigAdminRead = 0x62,
        ConfigChunkWrite = 0x63,
        ConfigChunkRead = 0x64,

        /// <summary>
        /// These continue the 0x61–0x64 run without gaps, up to 0x6B.
        /// </summary>
        ReadConnectionStatus = 0x65,
        ReadModbusRegister = 0x66,
        WriteModbusRegister = 0x67,
        ReadImageData = 0x68,
        ResetStats = 0x69,
        FormatSD = 0x6A,
        SessionPswSet = 0x6B

    }
}

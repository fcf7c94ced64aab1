namespace TORLELIX.Utility
{
    /// <summary>
    /// CRC of the configuration files and of the project. The results are stored in the device's
    /// verification file and compared with the CRCs the device returns, so the algorithm is the
    /// tree's device CRC-16/MODBUS: start value 0xFFFF, reflected polynomial 0xA001.
    /// </summary>
    public static class CRCCalculator
    {
        public static ushort CalculateCRC(byte[] buffer)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in buffer)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }

            return crc;
        }
    }
}

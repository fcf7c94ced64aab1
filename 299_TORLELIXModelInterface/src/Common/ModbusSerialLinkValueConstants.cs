/*
 * Byte-backed enums for a Modbus serial link: the device role (master, slave or auto) and the
 * RS-232 media wiring.
 */
namespace TORLELIX.ModelInterface.Common
{
    public static class ModbusSerialLinkValueConstants
    {
        public enum eModbusRole : byte
        {
            Master = 0x00,
            Slave = 0x01,
            Auto = 0x02
        }

        public enum eMedia : byte
        {
            RS232_3_Wire = 0x01,
            RS232_RTS_CTS = 0x02
        }

    }

}

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Serial port constants
    /// </summary>
    public static class SerialPortValueConstants
    {
        /// <summary>
        /// Optional baud rate value for serial port configuration
        /// </summary>
        public static readonly string[] BaudRateArray = new string[] { "1200", "2400", "4800", "9600", "19200", "38400" };

        /// <summary>
        /// The control line type of a serial port.
        /// </summary>
        public enum eControlLine: byte
        {
            /// <summary>
            /// Do not return data unless the buffer is full
            /// </summary>
            NoHandShake = 0,

            /// <summary>
            /// Enable N9 at Idle state
            /// </summary>
            FullDuplex = 1,

            /// <summary>
            /// Always enable N9
            /// </summary>
            HalfDuplex = 2,

            /// <summary>
            /// Disable N9 at Idle state, and always enable N9 at active state.
            /// </summary>
            Half_Duplex_Continuous_Carrier = 3,
        }

        /// <summary>
        /// Data bit size for serial port
        /// </summary>
        public enum eDataBits : byte
        {
            /// <summary>
            /// Seven data bits
            /// </summary>
            _7Bit = 7,

            /// <summary>
            /// Eight data bits
            /// </summary>
            _8Bit = 8
        }

        /// <summary>
        /// Driver type for serial port
        /// </summary>
        public enum eDriver : byte
        {
            /// <summary>
            /// Disabled; not in use
            /// </summary>
            ShutDown = 0,

            /// <summary>
            /// Modbus driver
            /// </summary>
            Modbus = 0x46,

            /// <summary>
            /// CIP serial driver
            /// </summary>
            CIPSerial = 0xA2
        }

        /// <summary>
        /// Parity type for serial port
        /// </summary>
        public enum eParity : byte
        {
            /// <summary>
            /// No odd-even parity involved
            /// </summary>
            None = 0,

            /// <summary>
            /// Odd parity
            /// </summary>
            Odd = 1,

            /// <summary>
            /// Even parity
            /// </summary>
            Even = 2
        }

        /// <summary>
        /// Stop bit size for serial port
        /// </summary>
        public enum eStopBits : byte
        {
            /// <summary>
            /// One stop bit
            /// </summary>
            _1Bit = 1,

            /// <summary>
            /// Two stop bits
            /// </summary>
            _2Bit = 2
        }
    }

    #region CIP Serial Specific
    /// <summary>
    /// CIP Serial specific constant values
    /// </summary>
    public static class CIPSerialValueConstants
    {
        /// <summary>
        /// CIP Serial station address value bounds
        /// </summary>
        public static readonly ushort[] DF1StationAddrBounds = new ushort[] { 0, 254 };

        /// <summary>
        /// Operation mode of the embedded responses
        /// </summary>
        public enum eEmbeddedResponse : byte
        {
            /// <summary>
            /// Send an embedded response after responding to one received message
            /// </summary>
            AfterOneReceived = 0,

            /// <summary>
            /// Send embedded responses unconditionally
            /// </summary>
            Unconditionally = 1
        }

        /// <summary>
        /// Error check code
        /// </summary>
        public enum eErrorDetection : byte
        {
            /// <summary>
            /// Block check sequence
            /// </summary>
            BCC = 0,

            /// <summary>
            /// Cyclic Redundancy Check
            /// </summary>
            CRC = 1
        }

        /// <summary>
        /// DF1 operation mode
        /// </summary>
        public enum eDF1Mode : byte
        {
            /// <summary>
            /// These values are stored as byte codes, so keep the numbers when renaming or
            /// reordering. ShutDown is 255, not the next value in order.
            /// </summary>
            PointToPoint = 0,

            Slave = 1,

            Master = 2,

            ShutDown = 255
        }
    }
    #endregion
}

using System;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Serial (RSI) parameters of a network: port name, baud rate, parity ('N', 'O' or 'E'), stop
    /// bits and hardware flow control, as the project's network parameters give them (Port,
    /// BaudRate, Parity, StopBit, HardwareFlowControl).
    /// </summary>
    public class netParamRSI
    {
        public string port;
        public uint baudrate;
        public char parity;
        public ushort stopbit;
        public bool flowcontrol;

        public netParamRSI()
            : this(16)
        {
        }

        /// <summary>
        /// The size is that of the port name field of the target's parameter block; a managed name
        /// needs no buffer, so no parameter is set yet: no port, no parity, one stop bit.
        /// </summary>
        public netParamRSI(int portNameSize)
        {
            port = string.Empty;
            parity = 'N';
            stopbit = 1;
        }
    }
}

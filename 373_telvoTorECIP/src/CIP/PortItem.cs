/*
 * Converts one port entry to and from four bytes: the port type as a 16-bit value, then the 16-bit
 * port number, both in BitConverter's host byte order.
 */
using System;
using System.Text;

namespace telvoTor.ECIP.CIP
{
    public class PortItem
    {
        private byte[] rawData;
        private PortObjectPortTypes portType;
        private ushort portNumber;
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

        public PortObjectPortTypes PortType { get { return this.portType; } set { this.portType = value; } }

        public ushort PortNumber { get { return this.portNumber; } set { this.portNumber = value; } }

        public PortItem()
        {
            this.portType = PortObjectPortTypes.None;
            this.portNumber = (ushort)0;
        }

        public void Encode()
        {
            int portTypeOffset = 0;
            int size = 4;
            byte[] buffer = new byte[size < 0 ? 0 : size];
            Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)this.portType), 0, (Array)buffer, portTypeOffset, 2);
            int portNumberOffset = portTypeOffset + 2;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.portNumber), 0, (Array)buffer, portNumberOffset, 2);
            this.rawData = buffer;
        }

        /// <summary>
        /// Returns false below 4 bytes; longer input is accepted and anything after the first four
        /// bytes is ignored. Any 16-bit type number is cast to the enum, whether or not it has a
        /// name.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < 4)
                return false;
            int portTypeOffset = 0;
            this.portType = (PortObjectPortTypes)BitConverter.ToUInt16(this.rawData, portTypeOffset);
            int portNumberOffset = portTypeOffset + 2;
            this.portNumber = BitConverter.ToUInt16(this.rawData, portNumberOffset);
            return true;
        }
    }
}

/*
 * Converts a port instance to and from bytes in this order: port type, port number, path length in
 * 16-bit words, the EPath bytes, a one-byte name length, and the ASCII name. Encode reads the path
 * from PortObjectEPath.RawData, and Decode builds a new padded EPath from the path bytes it finds.
 */
using System;
using System.Text;

namespace telvoTor.ECIP.CIP
{
    public class PortObject
    {
        private byte[] rawData;
        private PortObjectPortTypes portType;
        private ushort portNumber;
        private EPath portObjectEPath;
        private string portName;
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

        public PortObjectPortTypes PortType { get { return this.portType; } set { this.portType = value; } }

        public ushort PortNumber { get { return this.portNumber; } set { this.portNumber = value; } }

        public EPath PortObjectEPath { get { return this.portObjectEPath; } set { this.portObjectEPath = value; } }

        public string PortName { get { return this.portName; } set { this.portName = value; } }

        public PortObject()
        {
            this.portType = PortObjectPortTypes.None;
            this.portNumber = (ushort)0;
            this.portObjectEPath = new EPath();
            this.portName = "Unknown";
        }

        /// <summary>
        /// The size is 7 fixed bytes plus the path and the name, so an empty path with the name
        /// "Port1" gives 7 + 0 + 5 = 12. The name length uses the character count, which matches
        /// the ASCII byte count because the encoder writes one byte per character.
        /// </summary>
        public void Encode()
        {
            int portTypeOffset = 0;
            int size = 7 + this.portObjectEPath.RawData.Length + this.portName.Length;
            byte[] buffer = new byte[size < 0 ? 0 : size];
            Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)this.portType), 0, (Array)buffer, portTypeOffset, 2);
            int portNumberOffset = portTypeOffset + 2;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.portNumber), 0, (Array)buffer, portNumberOffset, 2);
            int pathWordsOffset = portNumberOffset + 2;
            // The path length is stored in words, so an odd path byte count is rounded down here,
            // while all path bytes are still copied below.
            Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)((uint)this.portObjectEPath.RawData.Length / 2U)), 0, (Array)buffer, pathWordsOffset, 2);
            int afterPathWords = pathWordsOffset + 2;
            int pathOffset = afterPathWords < 0 ? 0 : afterPathWords;
            Buffer.BlockCopy((Array)this.portObjectEPath.RawData, 0, (Array)buffer, pathOffset, this.portObjectEPath.RawData.Length);
            int afterPath = pathOffset + this.portObjectEPath.RawData.Length;
            int nameLengthOffset = afterPath < 0 ? 0 : afterPath;
            buffer[nameLengthOffset] = (byte)this.portName.Length;
            int afterNameLength = nameLengthOffset + 1;
            int nameOffset = afterNameLength < 0 ? 0 : afterNameLength;
            byte[] bytes = Encoding.ASCII.GetBytes(this.portName);
            Buffer.BlockCopy((Array)bytes, 0, (Array)buffer, nameOffset, bytes.Length);
            this.rawData = buffer;
        }

        /// <summary>
        /// Reads the layout Encode writes and checks the length twice: first that the path fits
        /// after the 6-byte header, then that the name fits after its length byte. For example, a
        /// path word count of 3 puts the path at bytes 6-11, the name length at 12 and the name
        /// from 13 on.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < 7)
                return false;
            int portTypeOffset = 0;
            this.portType = (PortObjectPortTypes)BitConverter.ToUInt16(this.rawData, portTypeOffset);
            int portNumberOffset = portTypeOffset + 2;
            this.portNumber = BitConverter.ToUInt16(this.rawData, portNumberOffset);
            int pathWordsOffset = portNumberOffset + 2;
            int pathLength = (int)BitConverter.ToUInt16(this.rawData, pathWordsOffset) * 2;
            int pathOffset = pathWordsOffset + 2;
            if (this.rawData.Length < pathOffset + pathLength)
                return false;
            byte[] dst = new byte[pathLength];
            Buffer.BlockCopy((Array)this.rawData, pathOffset, (Array)dst, 0, pathLength);
            this.portObjectEPath = new EPath();
            this.portObjectEPath.PackingType = EPath.EPathPackingType.Padded;
            this.portObjectEPath.RawData = dst;
            int nameLengthOffset = pathOffset + pathLength;
            int nameLength = (int)this.rawData[nameLengthOffset];
            int nameStart = nameLengthOffset + 1;
            if (this.rawData.Length < nameStart + nameLength)
                return false;
            this.portName = Encoding.ASCII.GetString(this.rawData, nameStart, nameLength);
            return true;
        }
    }
}

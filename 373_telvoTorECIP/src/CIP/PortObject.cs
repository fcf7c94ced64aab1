using System;
using System.Text;

namespace telvoTor.ECIP.CIP
{
    /// <summary>
    /// Port object: type, number, path length in 16-bit words, the path, then a name with a
    /// one-byte length prefix.
    /// </summary>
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

        public void Encode()
        {
            int num1 = 0;
            // 7 fixed bytes are the type, number and word count (2 each) plus the name length
            // byte. The name is counted by characters, which matches its byte count only for
            // ASCII.
            int val2 = 7 + this.portObjectEPath.RawData.Length + this.portName.Length;
            int num2 = val2 < 0 ? 0 : val2;
            byte[] buffer = new byte[num2];
            Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)this.portType), 0, (Array)buffer, num1, 2);
            int num3 = num1 + 2;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.portNumber), 0, (Array)buffer, num3, 2);
            int num4 = num3 + 2;
            // The path length is stored in 16-bit words, so an odd path byte count loses its last
            // byte in the count.
            Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)((uint)this.portObjectEPath.RawData.Length / 2U)), 0, (Array)buffer, num4, 2);
            int val2_1 = num4 + 2;
            int startIndex1 = val2_1 < 0 ? 0 : val2_1;
            Buffer.BlockCopy((Array)this.portObjectEPath.RawData, 0, (Array)buffer, startIndex1, this.portObjectEPath.RawData.Length);
            int val2_2 = startIndex1 + this.portObjectEPath.RawData.Length;
            int num5 = val2_2 < 0 ? 0 : val2_2;
            buffer[num5] = (byte)this.portName.Length;
            int val2_3 = num5 + 1;
            int startIndex2 = val2_3 < 0 ? 0 : val2_3;
            byte[] bytes = Encoding.ASCII.GetBytes(this.portName);
            Buffer.BlockCopy((Array)bytes, 0, (Array)buffer, startIndex2, bytes.Length);
            this.rawData = buffer;
        }

        public bool Decode()
        {
            if ((int)this.rawData.Length < 7)
                return false;
            int num1 = 0;
            this.portType = (PortObjectPortTypes)BitConverter.ToUInt16(this.rawData, num1);
            int num2 = num1 + 2;
            this.portNumber = BitConverter.ToUInt16(this.rawData, num2);
            int num3 = num2 + 2;
            // The stored word count is turned back into bytes; for example, 3 words means 6 path
            // bytes.
            int pathLength = (int)BitConverter.ToUInt16(this.rawData, num3) * 2;
            int num4 = num3 + 2;
            if ((int)this.rawData.Length < num4 + pathLength)
                return false;
            byte[] dst = new byte[pathLength];
            Buffer.BlockCopy((Array)this.rawData, num4, (Array)dst, 0, pathLength);
            this.portObjectEPath = new EPath();
            // A decoded path is always marked Padded, whatever packing the sender used.
            this.portObjectEPath.PackingType = EPath.EPathPackingType.Padded;
            this.portObjectEPath.RawData = dst;
            int num5 = num4 + pathLength;
            // The 7-byte minimum doesn't cover a non-empty path, so this index can fall past the
            // end when the path fills the buffer.
            int nameLength = (int)this.rawData[num5];
            int nameStart = num5 + 1;
            if ((int)this.rawData.Length < nameStart + nameLength)
                return false;
            this.portName = Encoding.ASCII.GetString(this.rawData, nameStart, nameLength);
            return true;
        }
    }
}

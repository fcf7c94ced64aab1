/*
 * Wraps an embedded request in an outer service addressed to class 6, instance 1. Encode writes
 * service code 82, that fixed path, the priority and timeout bytes, the length of Data, Data
 * padded to an even length, and last the route Path with its word count. The caller supplies Path
 * and Data, and RawData holds the result.
 */
using System;
using System.Text;
using telvoTor.Utility;

namespace telvoTor.ECIP.CIP
{
    internal class UnconnectedSendRequest
    {
        private byte[] rawData;
        private byte priority;
        private byte timeOut;
        private byte[] data;
        private EPath path;
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

        public byte Priority { get { return this.priority; } set { this.priority = value; } }

        public byte TimeOut { get { return this.timeOut; } set { this.timeOut = value; } }

        public byte[] Data { get { return this.data; } set { this.data = value; } }

        public EPath Path { get { return this.path; } set { this.path = value; } }

        public UnconnectedSendRequest()
        {
            this.priority = (byte)0;
            this.timeOut = (byte)0;
            this.data = new byte[0];
            this.path = new EPath();
        }

        /// <summary>
        /// The fixed part is 6 bytes plus the fixed path: service, path words, priority, timeout
        /// and a 2-byte data length. The padded data and the route path are added after it.
        /// </summary>
        public void Encode()
        {
            EPath epath = new EPath();
            epath.AppendLogicalSegment(EPath.EPathLogicalType.ClassID, 6U);
            epath.AppendLogicalSegment(EPath.EPathLogicalType.InstanceID, 1U);
            int serviceOffset = 0;
            int length = 6 + epath.RawData.Length;
            byte[] dst = new byte[length < 0 ? 0 : length];
            dst[serviceOffset] = 82;
            int index = serviceOffset + 1 < 0 ? 0 : serviceOffset + 1;
            dst[index] = (byte)((uint)epath.RawData.Length / 2U);
            int pathOffset = index + 1 < 0 ? 0 : index + 1;
            Buffer.BlockCopy(epath.RawData, 0, dst, pathOffset, epath.RawData.Length);
            int priorityOffset = pathOffset + epath.RawData.Length;
            // Only the first byte of the widened short is copied, which is the value itself on a
            // little-endian host.
            Buffer.BlockCopy(BitConverter.GetBytes((short)this.priority), 0, dst, priorityOffset, 1);
            int timeOutOffset = priorityOffset + 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)this.timeOut), 0, dst, timeOutOffset, 1);
            int dataLengthOffset = timeOutOffset + 1;
            // The length written is the length of Data before padding, so a 5-byte embedded
            // request records 5 while 6 bytes follow.
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)this.data.Length), 0, dst, dataLengthOffset, 2);
            byte[] paddedData = this.data;
            ArrayHelper.PadArrayToEven(ref paddedData);
            ArrayHelper.AppendToArray(ref dst, paddedData);
            // The route path carries its word count in two bytes here, unlike the one-byte count
            // of the outer path.
            byte[] routePath = new byte[this.path.RawData.Length + 2];
            byte[] bytes = BitConverter.GetBytes((ushort)((uint)this.path.RawData.Length / 2U));
            Buffer.BlockCopy(bytes, 0, routePath, 0, 2);
            Buffer.BlockCopy(this.path.RawData, 0, routePath, 2, this.path.RawData.Length);
            ArrayHelper.AppendToArray(ref dst, routePath);
            this.rawData = dst;
        }

        public bool Decode()
        {
            if (this.rawData.Length < 2)
                return false;
            return false;
        }
    }
}

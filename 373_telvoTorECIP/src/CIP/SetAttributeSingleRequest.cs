/*
 * Builds a request that writes one attribute: service code 16, the path length in words, a padded
 * EPath of class, instance and attribute segments, then the Data bytes as given. Encode builds the
 * path again from ClassID, InstanceID and AttributeID on every call, so changing them and encoding
 * again gives a new request.
 */
using System;

namespace telvoTor.ECIP.CIP
{
    internal class SetAttributeSingleRequest
    {
        private byte[] rawData;
        private ushort classID;
        private ushort instanceID;
        private ushort attributeID;
        private byte[] data;
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

        public ushort ClassID { get { return this.classID; } set { this.classID = value; } }

        public ushort InstanceID { get { return this.instanceID; } set { this.instanceID = value; } }

        public ushort AttributeID { get { return this.attributeID; } set { this.attributeID = value; } }

        public byte[] Data { get { return this.data; } set { this.data = value; } }

        public SetAttributeSingleRequest()
        {
            this.classID = (ushort)0;
            this.instanceID = (ushort)0;
            this.attributeID = (ushort)0;
            this.data = new byte[0];
        }

        public void Encode()
        {
            EPath epath = new EPath();
            epath.PackingType = EPath.EPathPackingType.Padded;
            epath.AppendLogicalSegment(EPath.EPathLogicalType.ClassID, (uint)this.classID);
            epath.AppendLogicalSegment(EPath.EPathLogicalType.InstanceID, (uint)this.instanceID);
            epath.AppendLogicalSegment(EPath.EPathLogicalType.AttributeID, (uint)this.attributeID);
            // For example, a 6-byte path with 4 data bytes makes a request of 2 + 6 + 4 = 12
            // bytes, with 3 in byte 1 and the data starting at offset 8.
            int length = 2 + epath.RawData.Length + this.data.Length;
            byte[] request = new byte[length < 0 ? 0 : length];
            request[0] = (byte)16;
            request[1] = (byte)((uint)epath.RawData.Length / 2U);
            int pathOffset = 2;
            Buffer.BlockCopy((Array)epath.RawData, 0, (Array)request, pathOffset, epath.RawData.Length);
            int dataOffset = pathOffset + epath.RawData.Length;
            // Data is copied without padding, and an empty array adds nothing.
            Buffer.BlockCopy((Array)this.data, 0, (Array)request, dataOffset, this.data.Length);
            this.rawData = request;
        }

        public bool Decode()
        {
            if (this.rawData.Length < 2)
                return false;
            return false;
        }
    }
}

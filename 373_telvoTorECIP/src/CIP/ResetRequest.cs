/*
 * Builds a reset service request addressed by class and instance: service code 5, the path length
 * in 16-bit words, then a padded EPath holding the class and instance segments. Encode is the only
 * method that fills RawData.
 */
using System;

namespace telvoTor.ECIP.CIP
{
    internal class ResetRequest
    {
        private byte[] rawData;
        private ushort classID;
        private ushort instanceID;
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

        public ushort ClassID { get { return this.classID; } set { this.classID = value; } }

        public ushort InstanceID { get { return this.instanceID; } set { this.instanceID = value; } }

        public ResetRequest()
        {
            this.classID = (ushort)0;
            this.instanceID = (ushort)0;
        }

        public void Encode()
        {
            EPath epath = new EPath();
            epath.PackingType = EPath.EPathPackingType.Padded;
            epath.AppendLogicalSegment(EPath.EPathLogicalType.ClassID, (uint)this.classID);
            epath.AppendLogicalSegment(EPath.EPathLogicalType.InstanceID, (uint)this.instanceID);
            // The request is 2 header bytes plus the path; byte 1 holds the path length halved,
            // cast to one byte.
            int length = 2 + epath.RawData.Length;
            byte[] request = new byte[length < 0 ? 0 : length];
            request[0] = (byte)5;
            request[1] = (byte)((uint)epath.RawData.Length / 2U);
            int pathOffset = 2;
            Buffer.BlockCopy((Array)epath.RawData, 0, (Array)request, pathOffset, epath.RawData.Length);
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

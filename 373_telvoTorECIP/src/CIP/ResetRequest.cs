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

        /// <summary>
        /// Message layout: service byte 5, path size in words, then a padded class and instance
        /// path.
        /// </summary>
        public void Encode()
        {
            EPath epath = new EPath();
            epath.PackingType = EPath.EPathPackingType.Padded;
            epath.AppendLogicalSegment(EPath.EPathLogicalType.ClassID, (uint)this.classID);
            epath.AppendLogicalSegment(EPath.EPathLogicalType.InstanceID, (uint)this.instanceID);
            int length = 2 + epath.RawData.Length;
            byte[] numArray1 = new byte[length < 0 ? 0 : length];
            numArray1[0] = (byte)5;
            numArray1[1] = (byte)((uint)epath.RawData.Length / 2U);
            int num2 = 2;
            Buffer.BlockCopy((Array)epath.RawData, 0, (Array)numArray1, num2, epath.RawData.Length);
            this.rawData = numArray1;
        }

        /// <summary>
        /// Always returns false; a reset request can be encoded but not decoded.
        /// </summary>
        public bool Decode()
        {
            if ((int)this.rawData.Length < 2)
                return false;
            return false;
        }
    }
}

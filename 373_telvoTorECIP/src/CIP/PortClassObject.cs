using System;
using System.Collections.Generic;
using System.Text;

namespace telvoTor.ECIP.CIP
{
    /// <summary>
    /// Port list object: max instance, instance count, entry port, then 4 bytes per port, all as
    /// little-endian ushorts.
    /// </summary>
    public class PortClassObject
    {
        private byte[] rawData;
        private ushort maxInstance;
        private ushort numInstances;
        private ushort entryPort;
        private byte[] portInstanceData;
        private List<PortItem> portItems;

        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

        public ushort MaxInstance { get { return this.maxInstance; } set { this.maxInstance = value; } }

        public ushort NumInstances { get { return this.numInstances; } set { this.numInstances = value; } }

        public ushort EntryPort { get { return this.entryPort; } set { this.entryPort = value; } }

        public byte[] PortInstanceData { get { return this.portInstanceData; } set { this.portInstanceData = value; } }

        public List<PortItem> PortItems { get { return this.portItems; } set { this.portItems = value; } }

        public PortClassObject()
        {
            this.maxInstance = (ushort)0;
            this.numInstances = (ushort)0;
            this.entryPort = (ushort)0;
            this.portInstanceData = new byte[0];
            this.portItems = new List<PortItem>();
        }

        public void Encode()
        {
            int num1 = 0;
            // 6 header bytes plus 4 per port; for example, 3 ports give an 18-byte buffer.
            int val2 = 6 + 4 * this.portItems.Count;
            int num2 = val2 < 0 ? 0 : val2;
            byte[] buffer = new byte[num2];
            // Both counts are always taken from the current list, so any values set earlier are
            // overwritten.
            this.numInstances = (ushort)this.portItems.Count;
            this.maxInstance = (ushort)this.portItems.Count;

            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.maxInstance), 0, (Array)buffer, num1, 2);
            int num3 = num1 + 2;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.numInstances), 0, (Array)buffer, num3, 2);
            int val2_1 = num3 + 2;
            int num4 = val2_1 < 0 ? 0 : val2_1;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.entryPort), 0, (Array)buffer, num4, 2);
            int num5 = num4 + 2;
            foreach (PortItem portItem in this.portItems)
            {
                Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)portItem.PortType), 0, (Array)buffer, num5, 2);
                int val2_2 = num5 + 2;
                int num6 = val2_2 < 0 ? 0 : val2_2;
                Buffer.BlockCopy((Array)BitConverter.GetBytes(portItem.PortNumber), 0, (Array)buffer, num6, 2);
                num5 = num6 + 2;
            }
            this.rawData = buffer;
        }

        /// <summary>
        /// Checks that the declared count of 4-byte entries fits before reading any of them.
        /// </summary>
        public bool Decode()
        {
            if ((int)this.rawData.Length < 6)
                return false;
            int num1 = 0;
            this.maxInstance = BitConverter.ToUInt16(this.rawData, num1);
            int num2 = num1 + 2;
            this.numInstances = BitConverter.ToUInt16(this.rawData, num2);
            int num3 = num2 + 2;
            this.entryPort = BitConverter.ToUInt16(this.rawData, num3);
            int num4 = num3 + 2;
            if ((int)this.rawData.Length < num4 + (int)this.numInstances * 4)
                return false;
            // Items are appended to the current list and it is not cleared first, so decoding
            // twice adds the ports twice.
            for (int index = 0; index < (int)this.numInstances; ++index)
            {
                byte[] dst = new byte[4];
                Buffer.BlockCopy((Array)this.rawData, num4, (Array)dst, 0, 4);
                num4 += 4;
                PortItem portItem = new PortItem();
                portItem.RawData = dst;
                portItem.Decode();
                this.portItems.Add(portItem);
            }
            return true;
        }
    }
}

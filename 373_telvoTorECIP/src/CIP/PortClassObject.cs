/*
 * Converts a port class record to and from bytes: a 6-byte header of maximum instance, instance
 * count and entry port, then four bytes for each port. Each port is a PortItem holding a type and
 * a number. Encode takes both counts from PortItems before writing. Decode reads the header, then
 * gives each 4-byte slice to a new PortItem to parse.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace telvoTor.ECIP.CIP
{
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

        /// <summary>
        /// For example, two ports give 6 + 2 * 4 = 14 bytes, with both counts written as 2.
        /// </summary>
        public void Encode()
        {
            int maxInstanceOffset = 0;
            int size = 6 + 4 * this.portItems.Count;
            byte[] buffer = new byte[size < 0 ? 0 : size];
            // Both counts are overwritten from the list size, so values set through the properties
            // are not kept.
            this.numInstances = (ushort)this.portItems.Count;
            this.maxInstance = (ushort)this.portItems.Count;

            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.maxInstance), 0, (Array)buffer, maxInstanceOffset, 2);
            int numInstancesOffset = maxInstanceOffset + 2;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.numInstances), 0, (Array)buffer, numInstancesOffset, 2);
            int afterNumInstances = numInstancesOffset + 2;
            int entryPortOffset = afterNumInstances < 0 ? 0 : afterNumInstances;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(this.entryPort), 0, (Array)buffer, entryPortOffset, 2);
            int portOffset = entryPortOffset + 2;
            // Writes each port's type and number directly instead of calling PortItem.Encode,
            // producing the same 4-byte layout that PortItem.Decode reads.
            foreach (PortItem portItem in this.portItems)
            {
                Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)portItem.PortType), 0, (Array)buffer, portOffset, 2);
                int afterPortType = portOffset + 2;
                int portNumberOffset = afterPortType < 0 ? 0 : afterPortType;
                Buffer.BlockCopy((Array)BitConverter.GetBytes(portItem.PortNumber), 0, (Array)buffer, portNumberOffset, 2);
                portOffset = portNumberOffset + 2;
            }
            this.rawData = buffer;
        }

        /// <summary>
        /// Needs the 6-byte header plus 4 bytes per counted instance, so 3 instances need at least
        /// 18 bytes. A shorter buffer returns false after the header fields are already set.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < 6)
                return false;
            int maxInstanceOffset = 0;
            this.maxInstance = BitConverter.ToUInt16(this.rawData, maxInstanceOffset);
            int numInstancesOffset = maxInstanceOffset + 2;
            this.numInstances = BitConverter.ToUInt16(this.rawData, numInstancesOffset);
            int entryPortOffset = numInstancesOffset + 2;
            this.entryPort = BitConverter.ToUInt16(this.rawData, entryPortOffset);
            int portOffset = entryPortOffset + 2;
            if (this.rawData.Length < portOffset + (int)this.numInstances * 4)
                return false;
            // Parsed items are appended to the existing list, which Decode does not clear, so
            // decoding twice into one object repeats its ports.
            for (int index = 0; index < (int)this.numInstances; ++index)
            {
                byte[] dst = new byte[4];
                Buffer.BlockCopy((Array)this.rawData, portOffset, (Array)dst, 0, 4);
                portOffset += 4;
                PortItem portItem = new PortItem();
                portItem.RawData = dst;
                // The return value is not checked; each slice is exactly 4 bytes, which passes
                // PortItem's length test.
                portItem.Decode();
                this.portItems.Add(portItem);
            }
            return true;
        }
    }
}

/*
 * Decodes a fixed block of eight unsigned 32-bit counters into named fields. The caller sets
 * RawData and then calls Decode. The counters are read 4 bytes each, in the running machine's byte
 * order, in this sequence: rx packets, tx packets, unit disabled, map item not found, illegal
 * function, too many bits requested, invalid tag address and event index. There is no encoder, and
 * EnronEventIndex changes only through Decode.
 */
using System;

namespace ixmeRex.EnronModbusIXMS
{
    public class IXMSEnronSlaveStats
    {
        /// <summary>
        /// Size of the block Decode requires: 8 counters times 4 bytes.
        /// </summary>
        public static byte numberOfBytes = 32;
        private byte[] rawData;
        private uint rxPacketCount;
        private uint txPacketCount;
        private uint unitDisabledCount;
        private uint mapItemNotFound;
        private uint illegalFunction;
        private uint tooManyBitsRequested;
        private uint invalidTagAddress;
        /// <summary>
        /// Unlike the other counters, its property has no setter.
        /// </summary>
        private uint enronEventIndex;
        public byte[] RawData
        {
            get { return this.rawData; }
            set { this.rawData = value; }
        }
        public uint RxPacketCount
        {
            get { return this.rxPacketCount; }
            set { this.rxPacketCount = value; }
        }
        public uint TxPacketCount
        {
            get { return this.txPacketCount; }
            set { this.txPacketCount = value; }
        }
        public uint UnitDisabledCount
        {
            get { return this.unitDisabledCount; }
            set { this.unitDisabledCount = value; }
        }
        public uint MapItemNotFound
        {
            get { return this.mapItemNotFound; }
            set { this.mapItemNotFound = value; }
        }
        public uint IllegalFunction
        {
            get { return this.illegalFunction; }
            set { this.illegalFunction = value; }
        }
        public uint TooManyBitsRequested
        {
            get { return this.tooManyBitsRequested; }
            set { this.tooManyBitsRequested = value; }
        }
        public uint InvalidTagAddress
        {
            get { return this.invalidTagAddress; }
            set { this.invalidTagAddress = value; }
        }

        /// <summary>
        /// All counters start at zero, and RawData stays null until it is assigned.
        /// </summary>
        public IXMSEnronSlaveStats()
        {
            this.rxPacketCount = 0;
            this.txPacketCount = 0;
            this.unitDisabledCount = 0;
            this.mapItemNotFound = 0;
            this.illegalFunction = 0;
            this.tooManyBitsRequested = 0;
            this.invalidTagAddress = 0;
            this.enronEventIndex = 0;
        }
        public uint EnronEventIndex
        {
            get { return this.enronEventIndex; }
        }
        public bool Decode()
        {
            // A block shorter than 32 bytes leaves every counter unchanged; bytes beyond 32 are
            // ignored.
            if (this.rawData.Length < numberOfBytes) return false;
            int bytePtr = 0;
            this.rxPacketCount = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            this.txPacketCount = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            this.unitDisabledCount = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            this.mapItemNotFound = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            this.illegalFunction = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            this.tooManyBitsRequested = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            this.invalidTagAddress = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            // The last counter sits at offset 28, the final 4 bytes of the required 32.
            this.enronEventIndex = BitConverter.ToUInt32(this.rawData, bytePtr);
            return true;
        }
    }
}

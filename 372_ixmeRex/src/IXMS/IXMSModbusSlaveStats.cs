/*
 * Holds seven 32-bit counters unpacked from a 28-byte block: a caller puts the bytes in RawData
 * and then calls Decode, which fills the counters in a fixed order. Until Decode succeeds, each
 * counter keeps the zero set by the constructor or whatever a setter last stored. The setters and
 * Decode write the same fields, so a later Decode overwrites any values set by hand.
 */
using System;

namespace ixmeRex.IXMS
{
    public class IXMSModbusSlaveStats
    {
        /// <summary>
        /// Length Decode requires: seven counters of four bytes each, 7 × 4 = 28.
        /// </summary>
        public static byte numberOfBytes = 28;

        private byte[] rawData;

        private uint rxPacketCount;

        private uint txPacketCount;

        private uint unitDisabledCount;

        private uint mapItemNotFound;

        private uint illegalFunction;

        private uint tooManyBitsRequested;

        private uint invalidTagAddress;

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

        public IXMSModbusSlaveStats()
        {
            this.rxPacketCount = 0U;
            this.txPacketCount = 0U;
            this.unitDisabledCount = 0U;
            this.mapItemNotFound = 0U;
            this.illegalFunction = 0U;
            this.tooManyBitsRequested = 0U;
            this.invalidTagAddress = 0U;
        }

        /// <summary>
        /// RawData must be set first. A buffer shorter than 28 bytes returns false and leaves every
        /// counter unchanged. A longer buffer decodes its first 28 bytes and ignores the rest.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < IXMSModbusSlaveStats.numberOfBytes)
            {
                return false;
            }
            int c = 0;
            // Counters sit back to back at offsets 0, 4, 8, 12, 16, 20 and 24, read in the host's
            // byte order by BitConverter; on a little-endian host, bytes 01 00 00 00 at offset 0
            // give RxPacketCount 1.
            this.rxPacketCount = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            this.txPacketCount = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            this.unitDisabledCount = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            this.mapItemNotFound = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            this.illegalFunction = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            this.tooManyBitsRequested = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            this.invalidTagAddress = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            return true;
        }
    }
}

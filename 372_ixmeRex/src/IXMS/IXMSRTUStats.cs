/*
 * Unpacks two 32-bit counters from an eight-byte block: set RawData, call Decode, then read
 * DBMismatchCount and NodeMismatchCount.
 */
using System;

namespace ixmeRex.IXMS
{
    public class IXMSRTUStats
    {
        /// <summary>
        /// Two counters of four bytes each: 2 × 4 = 8.
        /// </summary>
        public const byte numberOfBytes = 0x08;

        private byte[] rawData;

        private uint dBMismatchCount;

        private uint nodeMismatchCount;

        public IXMSRTUStats()
        {
            this.dBMismatchCount = 0U;
            this.nodeMismatchCount = 0U;
        }

        public byte[] RawData
        {
            get { return this.rawData; }
            set { this.rawData = value; }
        }

        public uint DBMismatchCount
        {
            get { return this.dBMismatchCount; }
            set { this.dBMismatchCount = value; }
        }

        public uint NodeMismatchCount
        {
            get { return this.nodeMismatchCount; }
            set { this.nodeMismatchCount = value; }
        }

        /// <summary>
        /// RawData must be set first; under eight bytes returns false with both counters unchanged.
        /// Otherwise it reads offsets 0 and 4 in the host's byte order and ignores any extra bytes.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < IXMSRTUStats.numberOfBytes)
            {
                return false;
            }
            int c = 0;
            this.dBMismatchCount = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            this.nodeMismatchCount = BitConverter.ToUInt32(this.rawData, c);
            c += 4;
            return true;
        }
    }
}

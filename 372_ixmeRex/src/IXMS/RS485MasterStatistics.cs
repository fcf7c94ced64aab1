/*
 * Decodes four 32-bit counters for the RS485 master port from RawData, and Decode must be called
 * after RawData is set. It returns false, leaving the fields as they were, when fewer than sixteen
 * bytes are present.
 */
using System;

namespace ixmeRex.IXMS
{
	public class RS485MasterStatistics
	{
		public const byte numberOfBytes = 8;

		private uint rXByteCount;
		private uint tXByteCount;
		private uint errCount;
		private uint uSecSinceReset;

		private byte[] rawData;

		public RS485MasterStatistics()
		{
			this.rXByteCount = 0;
			this.tXByteCount = 0;
			this.errCount = 0;
			this.uSecSinceReset = 0;
		}

        public byte[] RawData
        {
            get { return this.rawData; }
            set { this.rawData = value; }
        }

        public uint RXByteCount
        {
            get { return this.rXByteCount; }
            set { this.rXByteCount = value; }
        }

        public uint TXByteCount
        {
            get { return this.tXByteCount; }
            set { this.tXByteCount = value; }
        }

		public bool Decode()
		{
			// Needs 4 * 4 = 16 bytes, twice numberOfBytes. The reads start at offsets 0, 4, 8 and
			// 12.
			if(this.rawData.Length < 4 * sizeof(UInt32))
				return false;

			// decode stats
			int offset = 0;

			this.rXByteCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.tXByteCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.errCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.uSecSinceReset = BitConverter.ToUInt32(this.rawData, offset);

			return true;

		}
	}
}

/*
 * Holds four 32-bit mismatch counters decoded from a raw byte block. A caller assigns RawData,
 * then calls Decode, which fills the counters in a fixed order and reports whether enough bytes
 * were present.
 */
using System;

namespace ixmeRex.IXMS
{
	public class IXMSTCPStats
	{
		public const byte numberOfBytes = 16;

		private uint modDBMismatchCount;
		private uint modNodeMismatchCount;
		private uint enronDBMismatchCount;
		private uint enronNodeMismatchCount;

		private byte[] rawData;

		public byte[] RawData
		{ 
			get { return this.rawData; }
			set { this.rawData = value; }
		}

		public uint ModbusDBMismatchCount
		{
			get { return this.modDBMismatchCount; }
			set { this.modDBMismatchCount = value; }
		}

		public uint ModbusNodeMismatchCount
		{
			get { return this.modNodeMismatchCount; }
			set { this.modNodeMismatchCount = value; }
		}

		public uint EnronDBMismatchCount
		{
			get { return this.enronDBMismatchCount; }
			set { this.enronDBMismatchCount = value; }
		}

		public uint EnronNodeMismatchCount
		{
			get { return this.enronNodeMismatchCount; }
			set { this.enronNodeMismatchCount = value; }
		}

		public IXMSTCPStats()
		{
			this.modDBMismatchCount = 0;
			this.modNodeMismatchCount = 0;
			this.enronDBMismatchCount = 0;
			this.enronNodeMismatchCount = 0;
		}

		public bool Decode()
		{
			// Four counters of four bytes need 16 bytes. Shorter data returns false and leaves the
			// counters unchanged, while a null RawData throws here.
			if(this.rawData.Length < IXMSTCPStats.numberOfBytes)
				return false;

			int offset = 0;

			// Offsets run 0, 4, 8 and 12. BitConverter reads in the host machine's byte order.
			this.modDBMismatchCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.modNodeMismatchCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.enronDBMismatchCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.enronNodeMismatchCount = BitConverter.ToUInt32(this.rawData, offset);

			return true;
		}
	}
}

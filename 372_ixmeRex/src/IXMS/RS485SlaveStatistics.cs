/*
 * Decodes the RS485 slave port's counters. After RawData is assigned, Decode reads ten consecutive
 * unsigned 32-bit values, from byte and error counts through Modbus RTU and DNP3 counts, into
 * fields that the properties expose. A buffer shorter than forty bytes makes Decode return false
 * with no field changed, and a null buffer throws.
 */
using System;

namespace ixmeRex.IXMS
{
	public class RS485SlaveStatistics
	{
		/// <summary>
		/// Decode checks the buffer against 10 * sizeof(UInt32), not against this constant.
		/// </summary>
		public const byte numberOfBytes = 28;

		private byte[] rawData;

		private uint rXByteCount;
		private uint tXByteCount;
		private uint errCount;
		private uint uSecSinceReset;

		private uint	resetCount;
		private uint	modRtuPacketCount;
		private uint	modRtuDisabledCount;
		private uint	dNP3PacketCount;
		private uint	dNP3DisabledCount;
		private uint	dNP3HdrCrcInvalidCount;

		/// <summary>
		/// Counters read zero until a Decode succeeds. resetCount is left at its runtime default of
		/// zero.
		/// </summary>
		public RS485SlaveStatistics()
		{
			this.rXByteCount = 0;
			this.tXByteCount = 0;
			this.errCount = 0;
			this.uSecSinceReset = 0;
			this.modRtuPacketCount = 0;
			this.modRtuDisabledCount = 0;
			this.dNP3PacketCount = 0;
			this.dNP3DisabledCount = 0;
			this.dNP3HdrCrcInvalidCount = 0;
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

		public uint ResetCount
		{
			get { return this.resetCount; }
			set { this.resetCount = value; }
		}

		public uint ModRtuPacketCount
		{
			get { return this.modRtuPacketCount; }
			set { this.modRtuPacketCount = value; }
		}

		public uint ModRtuDisabledCount
		{
			get { return this.modRtuDisabledCount; }
			set { this.modRtuDisabledCount = value; }
		}

		public uint DNP3PacketCount
		{
			get { return this.dNP3PacketCount; }
			set { this.dNP3PacketCount = value; }
		}

		public uint DNP3HdrCrcInvalidCount
		{
			get { return this.dNP3HdrCrcInvalidCount; }
			set { this.dNP3HdrCrcInvalidCount = value; }
		}

		public uint DNP3DisabledCount
		{
			get { return this.dNP3DisabledCount; }
			set { this.dNP3DisabledCount = value; }
		}

		public bool Decode()
		{
			// Ten counters of four bytes need 40 bytes, and trailing bytes beyond that are
			// ignored.
			if(this.rawData.Length < 10 * sizeof(UInt32))
				return false;

			// decode stats
			int offset = 0;

			// Offsets run 0, 4, 8 and so on up to 36. This read order is the order of the data, so
			// moving a statement changes which counter each field receives.
			this.rXByteCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.tXByteCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.errCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.uSecSinceReset = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.resetCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.modRtuPacketCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.modRtuDisabledCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.dNP3PacketCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			// In the data the DNP3 disabled count comes before the header CRC count, the reverse
			// of the property order above.
			this.dNP3DisabledCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			this.dNP3HdrCrcInvalidCount = BitConverter.ToUInt32(this.rawData, offset);

			return true;
		}
	}
}

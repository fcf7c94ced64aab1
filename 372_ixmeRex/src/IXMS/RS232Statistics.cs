/*
 * Holds serial port counters decoded from a raw byte block. The caller sets RawData, then Decode
 * reads ten consecutive unsigned 32-bit values in a fixed order into the fields. Byte, error,
 * timing, reset, Modbus RTU and DNP3 counts all come from that one pass. Decode returns false
 * without changing any field when fewer than forty bytes are present.
 */
using System;

namespace ixmeRex.IXMS
{
	public class RS232Statistics
	{
		/// <summary>
		/// Decode tests the buffer against 10 * sizeof(UInt32), not against this constant.
		/// </summary>
		public const byte numberOfByte = 28;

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
		private uint	dNP3InvalidCrcCount;

		/// <summary>
		/// Every counter reads zero until a Decode succeeds. resetCount keeps the runtime default
		/// of zero.
		/// </summary>
		public RS232Statistics()
		{
			this.rXByteCount = 0;
			this.tXByteCount = 0;
			this.errCount = 0;
			this.uSecSinceReset = 0;
			this.modRtuPacketCount = 0;
			this.modRtuDisabledCount = 0;
			this.dNP3PacketCount = 0;
			this.dNP3DisabledCount = 0;
			this.dNP3InvalidCrcCount = 0;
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

		public uint DNP3DisabledCount
		{
			get { return this.dNP3DisabledCount; }
			set { this.dNP3DisabledCount = value; }
		}

		public uint DNP3InvalidCrcCount
		{
			get { return this.dNP3InvalidCrcCount; }
			set { this.dNP3InvalidCrcCount = value; }
		}

		public bool Decode()
		{
			// Ten four-byte counters need 10 * 4 = 40 bytes, and extra trailing bytes are ignored.
			// A null RawData throws a NullReferenceException here instead of returning false.
			if(this.rawData.Length < 10 * sizeof(UInt32))
				return false;

			// decode stats
			int offset = 0;

			// Each counter is read at the running offset, which advances by four: 0, 4, 8 and so
			// on up to 36 for the last one. The read order is the layout of the data, so
			// reordering these statements changes what each field means.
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

			this.dNP3DisabledCount = BitConverter.ToUInt32(this.rawData, offset);
			offset += sizeof(UInt32);

			// The last read needs no offset advance since nothing follows it.
			this.dNP3InvalidCrcCount = BitConverter.ToUInt32(this.rawData, offset);

			return true;
		}
	}
}

/*
 * Serializes and parses a fixed answer body: a 4-byte error number and a 2-byte negated return
 * code, followed by a 4-byte checksum over those 6 bytes. Building appends a checksum computed
 * from the writer's underlying memory stream. Reading copies the 6 body bytes into a private
 * stream, checksums and parses them, then reads the transmitted checksum and records whether the
 * two agree. Both directions share ComputeBodyOnlyChecksum.
 */
using ZalveLia.Opc.Api;
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiGenericAnswerBody : IRsiBodySerialization
	{
		/// <summary>
		/// This is the size of the checksummed part only; ReadBodyFromNet reads exactly this many
		/// bytes before the separate checksum.
		/// </summary>
		public const uint RSI_GENERIC_ANSWER_BODY_SIZE = 6u;
		private uint errNo;
		private ushort negative_rc_Trc;
		private IsaReturnedCheck rc_Trc;
		private uint txBodyChecksum;
		private uint rxBodyChecksum;
		private bool rxBodyChecksumOK;
		public uint ErrNo
		{
			get
			{
				return this.errNo;
			}
		}
		public IsaReturnedCheck Rc_Trc
		{
			get
			{
				return this.rc_Trc;
			}
		}
		public bool IsRxBodyChecksumOK
		{
			get
			{
				return this.rxBodyChecksumOK;
			}
		}
		public uint RxBodyChecksum
		{
			get
			{
				return this.rxBodyChecksum;
			}
		}
		public RsiGenericAnswerBody()
		{
			this.errNo = 0u;
			this.negative_rc_Trc = 0;
		}
		public void BuildBodyForNet(BinaryWriter bw)
		{
			if (BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt32(this.errNo);
			}
			else
			{
				bw.Write(this.errNo);
			}
			if (BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt16(this.negative_rc_Trc);
			}
			else
			{
				bw.Write(this.negative_rc_Trc);
			}
			// The writer's base stream must be a MemoryStream that holds only this body, because
			// the checksum covers it from position 0 to its end. The helper leaves the position at
			// the end, so the checksum is appended after the 6 bytes.
			this.txBodyChecksum = this.ComputeBodyOnlyChecksum((MemoryStream)bw.BaseStream);
			if (BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt32(this.txBodyChecksum);
				return;
			}
			bw.Write(this.txBodyChecksum);
		}
		public void ReadBodyFromNet(BinaryReader brNet)
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			byte[] array = new byte[6u];
			// BinaryReader.ReadBytes returns fewer bytes than requested if the stream ends first;
			// the checksum and parsing then work on whatever arrived.
			array = brNet.ReadBytes(array.Length);
			binaryWriter.Write(array);
			uint computedChecksum = this.ComputeBodyOnlyChecksum(memoryStream);
			// Rewound because the write left the position at the end.
			memoryStream.Position = 0L;
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			if (BitConverter.IsLittleEndian)
			{
				this.errNo = binaryReader.ReadLittleEndianUInt32();
			}
			else
			{
				this.errNo = binaryReader.ReadUInt32();
			}
			if (BitConverter.IsLittleEndian)
			{
				this.negative_rc_Trc = binaryReader.ReadLittleEndianUInt16();
			}
			else
			{
				this.negative_rc_Trc = binaryReader.ReadUInt16();
			}
			// The wire carries the return code negated. Negating it back and keeping the low byte
			// turns 0xFFFE into 2, and 0 stays 0.
			this.rc_Trc = (IsaReturnedCheck)(byte)(-this.negative_rc_Trc);
			if (this.rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
			{
				Form1.OPCLog.Warn(string.Concat(new object[]
				{
					"RsiGenericAnswerBody errNo: (",
					this.errNo,
					") rc_Trc : ",
					this.rc_Trc
				}));
			}
			// The checksum follows the body on the original reader, not in the copied stream.
			if (BitConverter.IsLittleEndian)
			{
				this.rxBodyChecksum = brNet.ReadLittleEndianUInt32();
			}
			else
			{
				this.rxBodyChecksum = brNet.ReadUInt32();
			}
			if (Form1.OPCLog.IsDebugEnabled)
			{
				Form1.OPCLog.Debug("RsiGenericAnswerBody.ReadBodyFromNet: RX body: " + BitConverter.ToString(array, 0) + ", CRC=" + this.rxBodyChecksum.ToString("X"));
			}
			// A mismatch does not throw, so callers must check IsRxBodyChecksumOK.
			if (computedChecksum == this.rxBodyChecksum)
			{
				this.rxBodyChecksumOK = true;
			}
			else
			{
				this.rxBodyChecksumOK = false;
			}
			if (memoryStream != null)
			{
				memoryStream.Close();
				memoryStream = null;
			}
			if (binaryWriter != null)
			{
				binaryWriter.Close();
				binaryWriter = null;
			}
			if (binaryReader != null)
			{
				binaryReader.Close();
				binaryReader = null;
			}
		}
		/// <summary>
		/// Sums the stream as 32-bit words built most significant byte first, then adds one more
		/// word packed from the 1 to 3 leftover bytes. For the bytes 00 00 00 01 00 02, the full
		/// word is 1 and the leftover word is 0x0002, giving 3. Sums wrap modulo 2^32 in an
		/// unchecked context, and an empty stream gives 0.
		/// </summary>
		private uint ComputeBodyOnlyChecksum(MemoryStream theStream)
		{
			uint checksum = 0u;
			theStream.Position = 0L;
			uint word;
			long length = theStream.Length;
			if (length == 0L)
			{
				return 0u;
			}
			long wordCount = length / 4L;
			long leftoverCount = length % 4L;
			byte[] array = new byte[length];
			int count = (int)length;
			theStream.Read(array, 0, count);
			long byteIndex = 0L;
			for (long wordIndex = 0L; wordIndex < wordCount; wordIndex += 1L)
			{
				word = 0u;
				for (long byteInWord = 0L; byteInWord < 4L; byteInWord += 1L)
				{
					word <<= 8;
					word += (uint)array[(int)byteIndex];
					byteIndex += 1L;
				}
				checksum += word;
			}
			word = 0u;
			for (long leftoverIndex = 0L; leftoverIndex < leftoverCount; leftoverIndex += 1L)
			{
				word <<= 8;
				word += (uint)array[(int)byteIndex];
				byteIndex += 1L;
			}
			return checksum + word;
		}
	}
}

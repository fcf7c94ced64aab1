/*
 * Queries the target for its name, a version number and an operating-system string. The request
 * body is four reserved bytes. The answer packs two reserved bytes, a 15-character name, one byte,
 * the 2-byte version, a 15-character OS string and a final byte.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiGetSystemInfo : RsiMessageProc
	{
		private const byte ISA_RQ_CMG_GET_SYSTEM_INFO = 111;
		private const byte ANSWER_NAME_SIZE = 15;
		private byte reservedByte;
		private string targetName;
		private ushort targetVersion;
		private string targetOS;
		public string TargetName
		{
			get
			{
				return this.targetName;
			}
		}
		public string TargetOS
		{
			get
			{
				return this.targetOS;
			}
		}
		public ushort TargetVersion
		{
			get
			{
				return this.targetVersion;
			}
		}
		public RsiGetSystemInfo()
		{
			this.requestCode = 111;
			// This is 21 plus the 4 reserved body bytes.
			this.requestSize = 25u;
			this.reservedByte = 0;
			this.targetName = "";
			this.targetVersion = 0;
			this.targetOS = "";
		}
		public bool SendGetSystemInfo(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				// Reset so a failed exchange leaves empty strings and 0, not values from an
				// earlier call.
				this.targetName = "";
				this.targetVersion = 0;
				this.targetOS = "";
				flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
				result = flag;
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendGetSystemInfo : Timeout ", ex);
				throw;
			}
			catch (Exception ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendGetSystemInfo : Exception ", ex);
				throw;
			}
			finally
			{
				base.Dispose();
			}
			return result;
		}
		public override void BuildBodyForNet(BinaryWriter bw)
		{
			bw.Write(this.reservedByte);
			bw.Write(this.reservedByte);
			bw.Write(this.reservedByte);
			bw.Write(this.reservedByte);
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
			this.reservedByte = br.ReadByte();
			this.reservedByte = br.ReadByte();
			char[] array = new char[15];
			array = br.ReadChars(array.Length);
			// The string keeps every character read, including any trailing null characters.
			this.targetName = new string(array);
			this.reservedByte = br.ReadByte();
			if (BitConverter.IsLittleEndian)
			{
				this.targetVersion = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.targetVersion = br.ReadUInt16();
			}
			// Reuses the array's length, which is 15 unless the earlier read came up short at the
			// end of the stream.
			array = br.ReadChars(array.Length);
			this.targetOS = new string(array);
			this.reservedByte = br.ReadByte();
		}
	}
}

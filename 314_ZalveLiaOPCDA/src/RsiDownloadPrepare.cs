/*
 * Sends a download-prepare request that carries a configuration size, and reads back a size field
 * and a maximum packet size. SendDownloadPrepare stores the size and hands the exchange to the
 * base SendMessage. The two overrides lay out the outgoing body and parse the answer.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiDownloadPrepare : RsiMessageProc
	{
		private const byte ISA_RQ_DWN_PREP = 16;
		private byte reservedByte;
		private uint configSize;
		private uint maxPacketSize;
		public uint ConfigSize
		{
			get
			{
				return this.configSize;
			}
			set
			{
				this.configSize = value;
			}
		}
		public uint MaxPacketSize
		{
			get
			{
				return this.maxPacketSize;
			}
		}
		public RsiDownloadPrepare()
		{
			this.requestCode = 16;
			// As in the other request classes here, this is 21 plus the bytes BuildBodyForNet
			// writes: 2 reserved bytes plus a 4-byte size gives 27.
			this.requestSize = 27u;
			this.reservedByte = 0;
			this.configSize = 0u;
			this.maxPacketSize = 0u;
		}
		public bool SendDownloadPrepare(Stream theNetStream, BinaryReader br, uint theConfigSizeToDownload, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				// Cleared first so a failed exchange leaves 0 rather than an earlier answer's
				// value; the argument also replaces anything set through ConfigSize.
				this.maxPacketSize = 0u;
				this.configSize = theConfigSizeToDownload;
				flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
				result = flag;
			}
			catch (IOException ex)
			{
				// An IOException is recorded as a timeout and any other exception as a system
				// exception; both are logged and rethrown, so the caller still sees them.
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendDownloadPrepare : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendDownloadPrepare : Exception ", ex2);
				throw;
			}
			finally
			{
				// Runs on every path, including after an exception.
				base.Dispose();
			}
			return result;
		}
		public override void BuildBodyForNet(BinaryWriter bw)
		{
			bw.Write(this.reservedByte);
			bw.Write(this.reservedByte);
			if (BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt32(this.configSize);
				return;
			}
			bw.Write(this.configSize);
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
			this.reservedByte = br.ReadByte();
			this.reservedByte = br.ReadByte();
			if (BitConverter.IsLittleEndian)
			{
				// The answer's size field overwrites the value that was sent, so ConfigSize
				// afterwards reports what the peer returned.
				this.configSize = br.ReadLittleEndianUInt32();
			}
			else
			{
				this.configSize = br.ReadUInt32();
			}
			if (BitConverter.IsLittleEndian)
			{
				this.maxPacketSize = br.ReadLittleEndianUInt32();
				return;
			}
			this.maxPacketSize = br.ReadUInt32();
		}
	}
}

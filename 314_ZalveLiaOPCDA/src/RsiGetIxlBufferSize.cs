/*
 * Asks the peer for two buffer sizes, one for each direction, using an empty request body.
 * SendGetIxlBufferSize zeroes both sizes before the exchange, and ReadBodyFromNet fills them from
 * two 4-byte fields, client-to-server first.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiGetIxlBufferSize : RsiMessageProc
	{
		private const byte ISA_RQ_TGT_GETIXLBUFSZ = 123;
		private uint clientToServerBufferSize;
		private uint serverToClientBufferSize;
		public uint ClientToServerBufferSize
		{
			get
			{
				return this.clientToServerBufferSize;
			}
		}
		public uint ServerToClientBufferSize
		{
			get
			{
				return this.serverToClientBufferSize;
			}
		}
		public RsiGetIxlBufferSize()
		{
			this.requestCode = 123;
			// This is 21 with nothing added, since the body is empty.
			this.requestSize = 21u;
		}
		public bool SendGetIxlBufferSize(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				// Zeroed so that a failed exchange leaves 0 rather than sizes from an earlier
				// call.
				this.clientToServerBufferSize = 0u;
				this.serverToClientBufferSize = 0u;
				flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
				result = flag;
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendGetIxlBufferSize : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendGetIxlBufferSize : Exception ", ex2);
				throw;
			}
			finally
			{
				base.Dispose();
			}
			return result;
		}
		/// <summary>
		/// Writes no body bytes.
		/// </summary>
		public override void BuildBodyForNet(BinaryWriter bw)
		{
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
			if (BitConverter.IsLittleEndian)
			{
				this.clientToServerBufferSize = br.ReadLittleEndianUInt32();
			}
			else
			{
				this.clientToServerBufferSize = br.ReadUInt32();
			}
			if (BitConverter.IsLittleEndian)
			{
				this.serverToClientBufferSize = br.ReadLittleEndianUInt32();
				return;
			}
			this.serverToClientBufferSize = br.ReadUInt32();
		}
	}
}

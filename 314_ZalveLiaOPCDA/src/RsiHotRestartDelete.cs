/*
 * Asks the target to delete a named hot-restart item. The request is a reserved byte, a one-byte
 * name length, the name and a zero byte; no answer body is parsed.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiHotRestartDelete : RsiMessageProc
	{
		private const byte ISA_RQ_HOT_DELETE = 52;
		private byte reservedByte;
		private byte dsaNameSize;
		private string dsaName;
		public RsiHotRestartDelete()
		{
			this.requestCode = 52;
			this.reservedByte = 0;
			this.dsaNameSize = 0;
		}
		public bool SendHotRestartDelete(Stream theNetStream, BinaryReader br, string theDsaName, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				// The length must fit in one byte, so 255 is the largest accepted. A null name
				// throws inside the try and is logged as a system exception.
				if (theDsaName.Length > 255)
				{
					result = false;
				}
				else
				{
					this.dsaNameSize = (byte)theDsaName.Length;
					this.dsaName = theDsaName;
					// Totals 24 plus the name length, for example 32 for an 8-character name. That
					// equals 21 plus the n + 3 body bytes when each character writes as one byte.
					this.requestSize = 16u;
					this.requestSize += 1u;
					this.requestSize += 1u;
					this.requestSize += 1u;
					this.requestSize += (uint)this.dsaName.Length;
					this.requestSize += 1u;
					this.requestSize += 4u;
					flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
					result = flag;
				}
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendHotRestartDelete : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendHotRestartDelete : Exception ", ex2);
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
			bw.Write(this.dsaNameSize);
			char[] value = this.dsaName.ToCharArray();
			// BinaryWriter encodes these characters with its own encoding.
			bw.Write(value);
			bw.Write((byte)0);
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}

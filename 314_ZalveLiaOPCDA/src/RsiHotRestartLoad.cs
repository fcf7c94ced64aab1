/*
 * Asks the target to load a named hot-restart item. The request body is a reserved byte, the name
 * length as one byte, the name characters and a zero byte; no answer body is read.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiHotRestartLoad : RsiMessageProc
	{
		private const byte ISA_RQ_HOT_LOAD = 51;
		private byte reservedByte;
		private byte dsaNameSize;
		private string dsaName;
		public RsiHotRestartLoad()
		{
			this.requestCode = 51;
			this.reservedByte = 0;
			this.dsaNameSize = 0;
		}
		public bool SendHotRestartLoad(Stream theNetStream, BinaryReader br, string theDsaName, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				// Names over 255 characters are refused with false because their length travels in
				// one byte. A null name raises NullReferenceException, which is logged and
				// rethrown.
				if (theDsaName.Length > 255)
				{
					result = false;
				}
				else
				{
					this.dsaNameSize = (byte)theDsaName.Length;
					this.dsaName = theDsaName;
					// Sums to 24 plus the name length, so a 10-character name gives 34: 21 plus
					// the 13 body bytes when each character is one byte.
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
				Form1.OPCLog.Error("SendHotRestartLoad : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendHotRestartLoad : Exception ", ex2);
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
			bw.Write(value);
			// The zero byte follows the name and is not counted in the length byte.
			bw.Write((byte)0);
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}

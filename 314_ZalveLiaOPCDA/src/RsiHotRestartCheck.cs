/*
 * Sends a hot-restart check at a chosen level and reads back a 4-byte error word. Levels above 2
 * are refused before anything is sent; otherwise the one-byte level is the whole body.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiHotRestartCheck : RsiMessageProc
	{
		private const byte ISA_RQ_HOT_CHECK = 48;
		private byte checkLevel;
		private uint errorInfo;
		public byte CheckLevel
		{
			get
			{
				return this.checkLevel;
			}
			set
			{
				this.checkLevel = value;
			}
		}
		public uint ErrorInfo
		{
			get
			{
				return this.errorInfo;
			}
		}
		public RsiHotRestartCheck()
		{
			this.requestCode = 48;
			// This is 21 plus the one-byte level.
			this.requestSize = 22u;
			this.checkLevel = 0;
		}
		public bool SendHotRestartCheck(Stream theNetStream, BinaryReader br, byte theCheckLevel, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				this.checkLevel = theCheckLevel;
				// Rejection returns false without setting rsiStatus or retCheck, and the refused
				// level stays in CheckLevel.
				if (this.checkLevel > 2)
				{
					result = false;
				}
				else
				{
					// Cleared so ErrorInfo only shows a value from this exchange.
					this.errorInfo = 0u;
					flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
					result = flag;
				}
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendHotRestartCheck : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendHotRestartCheck : Exception ", ex2);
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
			bw.Write(this.checkLevel);
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
			if (BitConverter.IsLittleEndian)
			{
				this.errorInfo = br.ReadLittleEndianUInt32();
				return;
			}
			this.errorInfo = br.ReadUInt32();
		}
	}
}

/*
 * Sends a hot-restart restore request whose only body byte is the safe flag, and reads back a
 * 4-byte error word. SafeRestore starts true, but each call replaces it with the argument.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiHotRestartRestore : RsiMessageProc
	{
		private const byte ISA_RQ_HOT_REALIZE = 49;
		private bool safeRestore;
		private uint errorInfo;
		public bool SafeRestore
		{
			get
			{
				return this.safeRestore;
			}
			set
			{
				this.safeRestore = value;
			}
		}
		public uint ErrorInfo
		{
			get
			{
				return this.errorInfo;
			}
		}
		public RsiHotRestartRestore()
		{
			this.requestCode = 49;
			// This is 21 plus one body byte.
			this.requestSize = 22u;
			this.safeRestore = true;
		}
		public bool SendHotRestartRestore(Stream theNetStream, BinaryReader br, bool theSafeFlag, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				this.safeRestore = theSafeFlag;
				// Cleared so a failed exchange leaves 0 in ErrorInfo.
				this.errorInfo = 0u;
				flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
				result = flag;
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendHotRestartRestore : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendHotRestartRestore : Exception ", ex2);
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
			// BinaryWriter writes a bool as a single byte: 1 for true, 0 for false.
			bw.Write(this.safeRestore);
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

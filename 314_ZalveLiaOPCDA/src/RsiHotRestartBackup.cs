/*
 * Sends a hot-restart backup request that has no body in either direction. The only outcome is the
 * base SendMessage result. An IOException is recorded as a timeout and any other exception as a
 * system exception, and both are rethrown.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiHotRestartBackup : RsiMessageProc
	{
		private const byte ISA_RQ_HOT_BACKUP = 47;
		public RsiHotRestartBackup()
		{
			this.requestCode = 47;
			// This is 21 with no body bytes added.
			this.requestSize = 21u;
		}
		public bool SendHotRestartBackup(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				bool flag = true;
				flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
				result = flag;
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendHotRestartBackup : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendHotRestartBackup : Exception ", ex2);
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
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}

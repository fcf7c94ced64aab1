/*
 * Sends request code 34 with a 32-bit save-options word and reads a 32-bit word back into the same
 * property. After a send whose answer is read, SaveOptions holds the peer's value rather than the
 * one sent. The options are bit flags; the default constructor picks ISA_SPC_RESMDF_SAVE, which is
 * 2.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
	class CipOnLineChangeAccept : CipMessageProc
	{
		private const byte ISA_RQ_DWNMDF_DLT_ACCEPT = 34;
		private const uint ISA_SPC_RESCODE_SAVE = 0x00000001;
		private const uint ISA_SPC_RESMDF_SAVE =  0x00000002;
		private const uint ISA_SPC_RESSYM_SAVE =  0x00000004;
		/// <summary>
		/// 1 | 2 = 3.
		/// </summary>
		private const uint ISA_SPC_RESALLSAVE =  (ISA_SPC_RESCODE_SAVE | ISA_SPC_RESMDF_SAVE);

		private uint saveOptions;

        public uint SaveOptions
        {
            get { return saveOptions; }
            set { saveOptions = value; }
        }

		public CipOnLineChangeAccept() 
        {
			requestCode = ISA_RQ_DWNMDF_DLT_ACCEPT;
            // 10 plus the 4-byte options word.
            requestSize = 14;
            saveOptions =  ISA_SPC_RESMDF_SAVE;
		}
		public CipOnLineChangeAccept(uint saveOpt) 
        {
			requestCode = ISA_RQ_DWNMDF_DLT_ACCEPT;
            requestSize = 14;
            saveOptions = saveOpt;
		}

		public bool SendOnLineChangeAccept(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
		{
			try
			{
				bool res = true;

				// Passes 30000 here, where every other request in these files passes 15000.
				res = SendMessage(theNetStream, br, notificationID, 30000);
				return res;
			}
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendOnLineChangeAccept : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendOnLineChangeAccept : Exception ", e);
                throw;
            }
			finally
			{
				Dispose();
			}
		}

		public override void BuildBodyForNet(BinaryWriter bw)
		{
			if(BitConverter.IsLittleEndian)
				bw.WriteLittleEndianUInt32(saveOptions);
			else
				bw.Write(saveOptions);
		}

		public override void ReadBodyFromNet(BinaryReader br)
        {
			// Overwrites the options that were sent, so a caller that needs the sent value must
			// keep its own copy.
			if(BitConverter.IsLittleEndian)
				SaveOptions = br.ReadLittleEndianUInt32();
			else
				SaveOptions = br.ReadUInt32();
        }
    }
}

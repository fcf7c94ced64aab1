/*
 * Sends request code 46 carrying a 32-bit delta CRC after two fixed bytes, 0 then 1, and reads
 * nothing from the answer. The CRC comes from the send parameter, which replaces any value set
 * earlier through DeltaCRC.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
	class CipOnLineChangeCrcAdd : CipMessageProc
	{
		private const byte ISA_RQ_DWNMDF_RDBCRCADD = 46;
		private readonly byte reservedByte1 = 0;
		private readonly byte reservedByte2 = 1;
		private uint deltaCRC = 0;

        public uint DeltaCRC
        {
            get { return deltaCRC; }
            set { deltaCRC = value; }
        }

		public CipOnLineChangeCrcAdd()
        {
			requestCode = ISA_RQ_DWNMDF_RDBCRCADD;
			// 10 plus 6 body bytes: two single bytes and the 4-byte CRC.
			requestSize = 16;
            deltaCRC = 0;
        }

		public bool SendOnLineChangeCrcAdd(NetworkStream theNetStream, BinaryReader br, uint theDeltaCRC, ushort notificationID)
		{
			try
			{
				bool res = true;
                // Stored before SendMessage so that BuildBodyForNet writes this call's value.
                deltaCRC = theDeltaCRC;
				res = SendMessage(theNetStream, br, notificationID, 15000);
				return res;
			}
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendOnLineChangeCrcAdd : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendOnLineChangeCrcAdd : Exception ", e);
                throw;
            }
			finally
			{
				Dispose();
			}
		}

		public override void BuildBodyForNet(BinaryWriter bw)
		{
			bw.Write(reservedByte1);
			// The second fixed byte is 1, not 0; keep the bytes in this order.
			bw.Write(reservedByte2);
            if (BitConverter.IsLittleEndian)
				bw.WriteLittleEndianUInt32(deltaCRC);
			else
				bw.Write(deltaCRC);
		}

		public override void ReadBodyFromNet(BinaryReader br)
        {
		}
    }
}

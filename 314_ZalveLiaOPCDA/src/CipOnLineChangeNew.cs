/*
 * Opens a delta download with request code 31. The request carries a delta type and its total
 * size, and the answer returns the type and size along with a maximum packet size and a delta ID.
 * The public ISA_MDF_DLTTYP_* constants are the values for the type argument. DeltaID and
 * MaxPacketSize are read-only and set only from the answer, so they mean something only after a
 * send whose reply was read.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
	class CipOnLineChangeNew : CipMessageProc
	{
		private const byte ISA_RQ_DWNMDF_DLT_NEW = 31;

		public const byte ISA_MDF_DLTTYP_POU = 1;
		public const byte ISA_MDF_DLTTYP_CST = 2;
		public const byte ISA_MDF_DLTTYP_CNF = 3;
		public const byte ISA_MDF_DLTTYP_UPD = 4;

		private byte reservedByte = 0;
        private byte deltaType;
        private uint deltaSize;
		private uint maxPacketSize;
		private ushort deltaID;

        public byte DeltaType
        {
            get { return deltaType; }
            set { deltaType = value; }
        }
        public uint DeltaSize
        {
            get { return deltaSize; }
            set {  deltaSize = value; }
        }
        public ushort DeltaID
        {
            get { return deltaID; }
        }
        public uint MaxPacketSize
        {
            get { return maxPacketSize; }
        }

		public CipOnLineChangeNew() 
        {
			requestCode = ISA_RQ_DWNMDF_DLT_NEW;
            // 10 plus 6 body bytes: reserved, type and the 4-byte size.
            requestSize = 16;
            reservedByte = 0;
            deltaSize = 0;
            maxPacketSize = 0;
		}

		public bool SendOnLineChangeNew(NetworkStream theNetStream, BinaryReader br, 
                                        byte theDeltaTypeToDownload, uint theDeltaSizeToDownload, ushort notificationID)
		{
			try
			{
				bool res = true;
                // Reset so that a send whose answer is not read leaves 0 rather than the previous
                // maximum; deltaID is not reset.
                maxPacketSize= 0;
                // Type and size also stay readable through DeltaType and DeltaSize until the
                // answer overwrites them.
                deltaType = theDeltaTypeToDownload;
                deltaSize = theDeltaSizeToDownload;

				res = SendMessage(theNetStream, br, notificationID, 15000);
				return res;
			}
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendOnLineChangeNew : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendOnLineChangeNew : Exception ", e);
                throw;
            }
			finally
			{
				Dispose();
			}
		}

		public override void BuildBodyForNet(BinaryWriter bw)
		{
			bw.Write(reservedByte);
			bw.Write(deltaType);
			if(BitConverter.IsLittleEndian)
				bw.WriteLittleEndianUInt32(deltaSize);
			else
				bw.Write(deltaSize);
		}

		public override void ReadBodyFromNet(BinaryReader br)
        {
            // Answer layout: reserved byte, type, 4-byte size, 4-byte maximum packet size and
            // 2-byte ID, 12 bytes in all.
            reservedByte = br.ReadByte();
            deltaType = br.ReadByte();
			if(BitConverter.IsLittleEndian)
				deltaSize = br.ReadLittleEndianUInt32();
			else
			    deltaSize = br.ReadUInt32();
			if(BitConverter.IsLittleEndian)
				maxPacketSize = br.ReadLittleEndianUInt32();
			else
				maxPacketSize = br.ReadUInt32();
			if(BitConverter.IsLittleEndian)
				deltaID = br.ReadLittleEndianUInt16();
			else
				deltaID = br.ReadUInt16();
        }
    }
}

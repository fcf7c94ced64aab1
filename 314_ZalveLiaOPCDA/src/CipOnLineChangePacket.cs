/*
 * Sends one chunk of delta data with request code 32: the delta ID, the chunk size, its offset and
 * the raw bytes. Unlike the fixed-size requests here, requestSize is worked out on every send from
 * the chunk length. The answer echoes the ID, size and offset back into the same fields, with no
 * reserved byte in front.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;


namespace ZalveLia.OPC.DA
{
    class CipOnLineChangePacket : CipMessageProc
    {
        private const byte ISA_RQ_DWNMDF_DLT_PKT = 32;

        private readonly byte reservedByte = 0;
        private ushort deltaID;
        private uint deltaPacketOffset;
        private uint deltaPacketSize;
        /// <summary>
        /// Holds the caller's array itself, not a copy, until the next send.
        /// </summary>
        private byte[] deltaPacketData;

        public CipOnLineChangePacket() 
        {
            requestCode = ISA_RQ_DWNMDF_DLT_PKT;
            reservedByte = 0;
            deltaID = 0;
            deltaPacketSize = 0;
            deltaPacketOffset =0;
        }

        public bool SendOnLineChangePacket(NetworkStream theNetStream, BinaryReader br, 
                                            ushort theDeltaID, uint theDeltaPacketOffset, byte[] theDeltaPacketData, ushort notificationID)
        {
            try
            {
                bool res = true;
                deltaID = theDeltaID;
                deltaPacketData = theDeltaPacketData;
                // A null array throws here; the general catch logs it, sets the system-exception
                // status and rethrows.
                deltaPacketSize = (uint)theDeltaPacketData.Length;
                deltaPacketOffset = theDeltaPacketOffset;
                // Example: a 100-byte chunk gives 12 + 8 + 100 + 1 = 121. That is 10 plus the 111
                // body bytes (1 reserved, 2 ID, 4 size, 4 offset, 100 data).
                requestSize = 12;
                requestSize += 8;
                requestSize += deltaPacketSize;
                requestSize += 1;

                res = SendMessage(theNetStream, br, notificationID, 15000);
                return res;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendOnLineChangePacket : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendOnLineChangePacket : Exception ", e);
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
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(deltaID);
            else
                bw.Write(deltaID);
            // Size goes on the wire before offset, the reverse of the parameter order.
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(deltaPacketSize);
            else
                bw.Write(deltaPacketSize);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(deltaPacketOffset);
            else
                bw.Write(deltaPacketOffset);
            bw.Write(deltaPacketData);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Overwrites the sent values with the answer's.
            if (BitConverter.IsLittleEndian)
                deltaID = br.ReadLittleEndianUInt16();
            else
                deltaID = br.ReadUInt16();
            if (BitConverter.IsLittleEndian)
                deltaPacketSize = br.ReadLittleEndianUInt32();
            else
                deltaPacketSize = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                deltaPacketOffset = br.ReadLittleEndianUInt32();
            else
                deltaPacketOffset = br.ReadUInt32();
        }
    }
}

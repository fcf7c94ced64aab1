/*
 * Reads one uint, stored as resourceRdcc, from the controller. The request body is a single zero
 * byte, and the four-byte reply is kept for the ResourceRdcc property. SendResourceGetRdcc clears
 * the old value, sends through the inherited SendMessage, logs and rethrows on failure, and
 * disposes the instance on every exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipResourceGetRdcc : CipMessageProc
    {
        const byte ISA_RQ_TGT_RDCCGET = 0x77;

        readonly byte reservedByte;
        uint resourceRdcc;

        public uint ResourceRdcc
        {
            get { return resourceRdcc; }
        }


        public CipResourceGetRdcc()
            : base()
        {
            this.requestCode = ISA_RQ_TGT_RDCCGET;
            // The header plus one byte for the reserved zero that BuildBodyForNet writes.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH + 1;

            this.reservedByte = 0;
            this.resourceRdcc = 0;
        }


        public Boolean SendResourceGetRdcc(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                // The value is reset so that a reply that is not parsed leaves 0 in place of an
                // earlier result.
                this.resourceRdcc = 0;

                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetRdcc : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetRdcc : Exception ", eX);
                throw;
            }
            finally
            {
                this.Dispose();
            }

            return retCheck;
        }


        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(this.reservedByte);
        }


        /// <summary>
        /// The reply body is exactly one uint. Its byte order is chosen per host, in the same way
        /// as in the writers.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                this.resourceRdcc = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.resourceRdcc = br.ReadUInt32();
            }
        }
    }
}

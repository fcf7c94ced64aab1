/*
 * Sends the save request with a four-byte flags value and reads four bytes back into the same
 * field. SendResourceSaveCode stores the caller's flags, sends with 30000 as the last SendMessage
 * argument (the other requests here pass 15000), logs and rethrows on failure, and disposes the
 * instance on every exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipResourceSaveCode : CipMessageProc
    {
        readonly byte ISA_RQ_CTL_RESSAVE = 0x1A;

        uint saveFlags;


        public CipResourceSaveCode()
            : base()
        {
            this.requestCode = ISA_RQ_CTL_RESSAVE;
            // The header plus the four bytes of saveFlags.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH + 4;
        }
        /// <summary>
        /// Flags given here are replaced by the theSaveFlags argument of SendResourceSaveCode, so
        /// only the flags passed to the send method reach the wire.
        /// </summary>
        public CipResourceSaveCode(uint theSaveFlags)
            : base()
        {
            this.requestCode = ISA_RQ_CTL_RESSAVE;
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH + 4;

            this.saveFlags = theSaveFlags;
        }


        public Boolean SendResourceSaveCode(NetworkStream theNetStream, BinaryReader br, ushort notificationID, uint theSaveFlags)
        {
            Boolean retCheck = true;

            try
            {
                this.saveFlags = theSaveFlags;

                retCheck = SendMessage(theNetStream, br, notificationID, 30000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceSaveCode : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceSaveCode : Exception ", eX);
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
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.saveFlags);
            }
            else
            {
                bw.Write(this.saveFlags);
            }
        }


        /// <summary>
        /// The reply's four bytes overwrite saveFlags, so after a send the field holds the value
        /// that came back and no longer the value that was sent.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                this.saveFlags = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.saveFlags = br.ReadUInt32();
            }
        }
    }
}

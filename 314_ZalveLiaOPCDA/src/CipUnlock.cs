/*
 * Sends an unlock request naming an address and a size, and ignores any reply body.
 * SendIoUnlockEnh stores both values for BuildBodyForNet, sends through SendMessage with 15000 as
 * its last argument, logs and rethrows on failure, and disposes the instance on every exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipUnlock : CipMessageProc
    {
        const byte ISA_RQ_IO_UNLOCK_ENH = 0x3F;

        readonly byte reservedByte;
        uint varVA;
        uint varSize;

        public CipUnlock()
            : base()
        {
            this.requestCode = ISA_RQ_IO_UNLOCK_ENH;
            // The header plus 9 bytes: the reserved byte, varVA and varSize.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH + 1 + 4 + 4;
            this.reservedByte = 0;
        }


        /// <summary>
        /// Returns the result of SendMessage; theVA and theSize are sent exactly as given.
        /// </summary>
        public Boolean SendIoUnlockEnh(NetworkStream theNetStream, BinaryReader br, uint theVA, uint theSize, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                this.varVA = theVA;
                this.varSize = theSize;

                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendIoUnlockEnh : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendIoUnlockEnh : Exception ", eX);
                throw;
            }
            finally
            {
                this.Dispose();
            }

            return retCheck;
        }


        /// <summary>
        /// Writes the reserved zero byte, then varVA and varSize, each in the byte order chosen for
        /// this host.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(this.reservedByte);
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.varVA);
            }
            else
            {
                bw.Write(this.varVA);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.varSize);
            }
            else
            {
                bw.Write(this.varSize);
            }
        }


        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}

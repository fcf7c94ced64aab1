/*
 * Sends request code 62 through the base CipMessageProc machinery. SendIoLockEnh stores the VA and
 * size, and SendMessage then calls BuildBodyForNet to write them; no body is read from the answer.
 * On failure the method logs, sets etcpStatus and rethrows.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    class CipLock : CipMessageProc
    {
        private const byte ISA_RQ_IO_LOCK_ENH = 62;
        private readonly byte reservedByte = 0;
        private uint varVA = 0;
        private uint varSize = 0;


        public CipLock()
        {
            requestCode = ISA_RQ_IO_LOCK_ENH;
            // 19 is 10 plus the 9 body bytes written below (1 reserved, 4 VA, 4 size); the
            // empty-body CipOnLineChangeClean uses 10.
            requestSize = 19;
        }

        public bool SendIoLockEnh(NetworkStream theNetStream, BinaryReader br, uint theVA,uint theSize, ushort notificationID)
        {
            try
            {
                bool res = true;
                // These must be set before SendMessage, because the body is built from these
                // fields during the send.
                varVA = theVA;
                varSize = theSize;

                res = SendMessage(theNetStream, br, notificationID, 15000);
                return res;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendIoLockEnh : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendIoLockEnh : Exception ", e);
                throw;
            }
            finally
            {
                // Runs whether SendMessage returns or throws.
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            // Host byte order, from BitConverter.IsLittleEndian, picks the writer here and for the
            // size below.
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(varVA);
            else
                bw.Write(varVA);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(varSize);
            else
                bw.Write(varSize);

         }

        public override void ReadBodyFromNet(BinaryReader br)
        {

        }

    }
}

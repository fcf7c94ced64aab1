/*
 * Sends the terminate request for one resource number and ignores any reply body.
 * SendTerminateResource stores the number for BuildBodyForNet, sends through SendMessage with
 * 15000 as its last argument, logs and rethrows on failure, and disposes the instance on every
 * exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipTerminateResource : CipMessageProc
    {
        const byte ISA_RQ_CMG_KER_TERMINATE = 0x51;

        readonly byte retCode;
        ushort resourceNumber;


        public CipTerminateResource()
            : base()
        {
            this.requestCode = ISA_RQ_CMG_KER_TERMINATE;
            // The header plus the one retCode byte and the two-byte resource number.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH + 1 + 2;
            this.retCode = 0;
        }


        public Boolean SendTerminateResource(NetworkStream theNetStream, BinaryReader br, ushort resNumber, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                this.resourceNumber = resNumber;

                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendTerminateResource : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendTerminateResource : Exception ", eX);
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
            // The constant zero retCode byte comes first, then the resource number in the byte
            // order chosen for this host.
            bw.Write(this.retCode);
			if (BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt16(this.resourceNumber);
			}
			else
			{
				bw.Write(this.resourceNumber);
			}
        }


        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}

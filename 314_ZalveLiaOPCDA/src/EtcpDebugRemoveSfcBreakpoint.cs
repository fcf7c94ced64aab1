/*
 * Asks the controller to delete an SFC breakpoint identified only by a 32-bit step or transition
 * address. SendDebugRemoveSfcBreakpoint records the address and calls the base Execute.
 * BuildBodyForNet emits two reserved bytes followed by the address, and the reply has no body.
 * Errors are logged and rethrown, and Dispose runs on every exit.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal class EtcpDebugRemoveSfcBreakpoint : EtcpMessageProc
    {
        private const byte ISA_RQ_BKPSFC_DEL = 0x2C;
        private byte reservedByte;
        private UInt32 stepOrTransitionVa;



        public EtcpDebugRemoveSfcBreakpoint()
            : base()
        {
            this.requestCode = ISA_RQ_BKPSFC_DEL;
            this.requestSize = ETCP_HEADER_SIZE + 7 + 1;
            this.reservedByte = 0x00;
            this.stepOrTransitionVa = 0;

        }


        public bool SendDebugRemoveSfcBreakpoint(NetworkStream theNetStream, BinaryReader br, UInt32 theBreakpointVA, UInt16 notificationID)
        {
            try
            {
                bool retVal = true;
                // Stored for BuildBodyForNet, which receives only the writer.
                this.stepOrTransitionVa = theBreakpointVA;


                retVal = Execute(theNetStream, br, notificationID);


                return retVal;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugRemoveSfcBreakpoint : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugRemoveSfcBreakpoint : Exception ", e);
                throw;
            }
            finally
            {
                this.Dispose();
            }

        }

        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            // Two reserved zero bytes come before the address, where the non-SFC breakpoint
            // requests use one.
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            if(BitConverter.IsLittleEndian)
            {
                // The address is the only data field; host byte order picks the writer method.
                bw.WriteLittleEndianUInt32(this.stepOrTransitionVa);
            }
            else
            {
                bw.Write(this.stepOrTransitionVa);
            }
        }

        /// <summary>
        /// No reply body to read.
        /// </summary>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }


    }
}

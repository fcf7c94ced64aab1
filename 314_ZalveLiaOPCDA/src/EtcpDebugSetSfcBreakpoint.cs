/*
 * Asks the controller to set an SFC breakpoint of a given type at a 32-bit step or transition
 * address. SendDebugSetSfcBreakpoint stores the type and address, then calls the base Execute.
 * BuildBodyForNet writes two reserved bytes, the type as one byte, and then the address. No reply
 * body is read. Errors are logged and rethrown, and Dispose runs on every exit.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal class EtcpDebugSetSfcBreakpoint : EtcpMessageProc
    {
        private const byte ISA_RQ_BKPSFC_SET = 0x2B;
        private byte reservedByte;
        private UInt32 stepOrTransitionVa;
        private IsaSfcBreakpointType breakpointType;


        public EtcpDebugSetSfcBreakpoint()
            : base()
        {
            this.requestCode = ISA_RQ_BKPSFC_SET;
            this.requestSize = ETCP_HEADER_SIZE + 8 + 1;
            this.reservedByte = 0x00;
            this.stepOrTransitionVa = 0;
            // Starts as the unknown type until a send supplies one.
            this.breakpointType = IsaSfcBreakpointType.IsaSfcBreakpointUnknown;

        }


        public bool SendDebugSetSfcBreakpoint(NetworkStream theNetStream, BinaryReader br, IsaSfcBreakpointType theBreakpointType, UInt32 theBreakpointVA, UInt16 notificationID)
        {
            try
            {
                bool retVal = true;
                this.stepOrTransitionVa = theBreakpointVA;
                // Both values must be in fields before Execute, since BuildBodyForNet reads them
                // from there.
                this.breakpointType = theBreakpointType;

                retVal = Execute(theNetStream, br, notificationID);


                return retVal;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugSetSfcBreakpoint : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugSetSfcBreakpoint : Exception ", e);
                throw;
            }
            finally
            {
                this.Dispose();
            }

        }

        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            // The enum is cast to a single byte, so only its low eight bits travel.
            bw.Write((byte)this.breakpointType);
            if(BitConverter.IsLittleEndian)
            {
                // Host byte order picks how the 32-bit address is written.
                bw.WriteLittleEndianUInt32(this.stepOrTransitionVa);
            }
            else
            {
                bw.Write(this.stepOrTransitionVa);
            }
        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }


    }
}

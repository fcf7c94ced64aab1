/*
 * Asks the controller to set one breakpoint, given as a pouNumber and stepID.
 * SendDebugSetBreakpoint stores the breakpoint and hands off to the base Execute. BuildBodyForNet
 * writes a reserved byte, the 16-bit pouNumber and the 32-bit stepID, and no reply body is read.
 * I/O errors are logged as timeouts and others as system exceptions; both are rethrown, and
 * Dispose runs on every exit.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// ISA_RQ_DBG_BKP_SET
    /// </summary>
    internal class EtcpDebugSetBreakpoint : EtcpMessageProc
    {
        private const byte ISA_RQ_DBG_BKP_SET = 0x35;
        private byte reservedByte;
        private Str_breakpoint breakpointToSet;



        /// <summary>
        /// Constructor
        /// </summary>
        public EtcpDebugSetBreakpoint()
            : base()
        {
            this.requestCode = ISA_RQ_DBG_BKP_SET;
            this.requestSize = ETCP_HEADER_SIZE + 8 + 1;
            this.reservedByte = 0x00;
            this.breakpointToSet.pouNumber = 0;
            this.breakpointToSet.stepID = 0;

        }


        public bool SendDebugSetBreakpoint(NetworkStream theNetStream, BinaryReader br, Str_breakpoint theBreakpoint, UInt16 notificationID)
        {
            try
            {
                bool retVal = true;
                // Kept in a field because BuildBodyForNet reads the breakpoint from there and
                // receives only the writer.
                this.breakpointToSet = theBreakpoint;


                retVal = Execute(theNetStream, br, notificationID);


                return retVal;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugSetBreakpoint : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugSetBreakpoint : Exception ", e);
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
            // Seven body bytes: the reserved byte, pouNumber (2) and stepID (4). Host byte order
            // decides which writer method is used.
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.breakpointToSet.pouNumber);
                bw.WriteLittleEndianUInt32(this.breakpointToSet.stepID);
            }
            else
            {
                bw.Write(this.breakpointToSet.pouNumber);
                bw.Write(this.breakpointToSet.stepID);
            }
        }

        /// <summary>
        /// The reply has nothing after the header.
        /// </summary>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }

    }
}

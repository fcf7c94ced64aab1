/*
 * Asks the controller to remove one breakpoint, named by its pouNumber and stepID.
 * SendDebugRemoveBreakpoint stores the breakpoint and hands off to the base Execute.
 * BuildBodyForNet writes a reserved byte, the 16-bit pouNumber and the 32-bit stepID, and the
 * reply has no body to read. I/O errors are logged as timeouts and other failures as system
 * exceptions; both are rethrown, and Dispose runs on every exit.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// ISA_RQ_DBG_BKP_REM
    /// </summary>
    internal class EtcpDebugRemoveBreakpoint : EtcpMessageProc
    {
        private const byte ISA_RQ_DBG_BKP_REM = 0x36;
        private byte reservedByte;
        private Str_breakpoint breakpointToRemove;



        /// <summary>
        /// Constructor
        /// </summary>
        public EtcpDebugRemoveBreakpoint()
            : base()
        {
            this.requestCode = ISA_RQ_DBG_BKP_REM;
            this.requestSize = ETCP_HEADER_SIZE + 8 + 1;
            this.reservedByte = 0x00;
            this.breakpointToRemove.pouNumber = 0;
            this.breakpointToRemove.stepID = 0;

        }


        public bool SendDebugRemoveBreakpoint(NetworkStream theNetStream, BinaryReader br, Str_breakpoint theBreakpoint,  UInt16 notificationID)
        {
            try
            {
                bool retVal = true;
                // Kept in a field because BuildBodyForNet reads the breakpoint from there; it
                // receives only the writer.
                this.breakpointToRemove = theBreakpoint;


                retVal = Execute(theNetStream, br, notificationID);


                return retVal;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugRemoveBreakpoint : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugRemoveBreakpoint : Exception ",e );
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
            if(BitConverter.IsLittleEndian)
            {
                // Seven body bytes in all: the reserved byte, pouNumber (2) and stepID (4). Host
                // byte order picks the writer method.
                bw.WriteLittleEndianUInt16(this.breakpointToRemove.pouNumber);
                bw.WriteLittleEndianUInt32(this.breakpointToRemove.stepID);
            }
            else
            {
                bw.Write(this.breakpointToRemove.pouNumber);
                bw.Write(this.breakpointToRemove.stepID);
            }

        }

        /// <summary>
        /// The reply carries nothing after the header, so nothing is read.
        /// </summary>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }


    }
}

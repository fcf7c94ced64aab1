using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Set Breakpoint Message
    /// </summary>
    internal class CipDebugSetBreakpoint : CipMessageProc
    {
        /// <summary>
        /// Cip Set Breakpoint Message Code
        /// </summary>
        private const byte ISA_RQ_DBG_BKP_SET = 53;

        /// <summary>
        /// First Byte of the message
        /// </summary>
        private readonly byte reservedByte;

        /// <summary>
        /// BreakPoint Informations
        /// </summary>
        private Str_breakpoint breakpointToSet;

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDebugSetBreakpoint()
        {
            //Request Header Informations

            requestCode = ISA_RQ_DBG_BKP_SET;
            // 10 header bytes, 2 for the POU number, 4 for the step ID and 1 reserved byte: 17
            // bytes in all, which matches the 7-byte body plus header.
            requestSize = 10U + 2U + 4U + 1U; //size of this message to send

            reservedByte = 0x00;

            // Both fields stay zero until SendDebugSetBreakpoint copies in the caller's
            // breakpoint.
            breakpointToSet.pouNumber = (ushort)0;
            breakpointToSet.stepID = (uint)0;
        }

        /// <summary>
        /// Send Debug Set Breakpoint Message
        /// </summary>
        /// <param name="theNetStream">NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="theBreakpoint">Breakpoint Information</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDebugSetBreakpoint(NetworkStream theNetStream, System.IO.BinaryReader br, Str_breakpoint theBreakpoint, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //breakpoint to set
                breakpointToSet = theBreakpoint;

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                // An IOException from the stream is recorded as a timeout; the status is set
                // before logging and rethrowing, so the caller can read it after catching.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDebugSetBreakpoint : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDebugSetBreakpoint : Exception ", ex);
                throw;
            }
            finally
            {
                // Dispose runs whether the send returns or throws.
                Dispose();
            }
        }

        /// <summary>
        /// Build Body For Net
        /// </summary>
        /// <param name="bw">Binary Writer</param>
        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            // Wire order is reserved byte, POU number (2 bytes), step ID (4 bytes); both branches
            // below must keep this order.
            bw.Write(reservedByte);

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt16(bw, breakpointToSet.pouNumber);
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, breakpointToSet.stepID);
            }
            else
            {
                bw.Write(breakpointToSet.pouNumber);
                bw.Write(breakpointToSet.stepID);
            }
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }

        #region Nested Classe(s)/Struct(s)

        #endregion

    }
}

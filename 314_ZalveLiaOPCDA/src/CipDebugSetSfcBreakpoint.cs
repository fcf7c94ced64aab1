using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Set Sfc Breakpoint Message
    /// </summary>
    internal class CipDebugSetSfcBreakpoint : CipMessageProc
    {
        /// <summary>
        /// Cip Set Breakpoint Sfc Message Code
        /// </summary>
        private const byte ISA_RQ_BKPSFC_SET = 43;

        /// <summary>
        /// First Byte of the message
        /// </summary>
        private readonly byte reservedByte;

        /// <summary>
        /// SFC Virtual Address
        /// </summary>
        private uint stepOrTransitionVa;

        /// <summary>
        /// Breakpoint Type
        /// </summary>
        private IsaSfcBreakpointType breakpointType;

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDebugSetSfcBreakpoint()
        {
            //Request Header Informations
            requestCode = ISA_RQ_BKPSFC_SET;
            // 10 header bytes plus a 7-byte body: two single bytes, the type byte and the 4-byte
            // address, written as 2 + 1 + 4 here as 2U + 4U + 1U = 17.
            requestSize = 10U + 2U + 4U + 1U; //size of this message to send

            reservedByte = 0x00;

            stepOrTransitionVa = 0;
            breakpointType = IsaSfcBreakpointType.IsaSfcBreakpointUnknown;
        }

        /// <summary>
        /// Send Debug Set Sfc Breakpoint Message
        /// </summary>
        /// <param name="theNetStream">NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="theBreakpointType">Sfc Breakpoint Type</param>
        /// <param name="theBreakpointVA">Sfc Virtual Address</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDebugSetSfcBreakpoint(NetworkStream theNetStream, System.IO.BinaryReader br,
                                              IsaSfcBreakpointType theBreakpointType, uint theBreakpointVA, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //breakpoint to set
                stepOrTransitionVa = theBreakpointVA;
                // The type is taken as given; it is cast to a byte when the body is built.
                breakpointType = theBreakpointType;

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDebugSetSfcBreakpoint : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                // Any non-I/O exception, including a failure inside SendMessage, is recorded as a
                // system exception before rethrowing.
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDebugSetSfcBreakpoint : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Build Body For Net
        /// </summary>
        /// <param name="bw">Binary Writer</param>
        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            // The same zero field fills both the cpu number and the reserved byte.
            bw.Write(reservedByte); //cpu number

            bw.Write(reservedByte); //Reserved

            // Enum values must fit in one byte, or the cast drops the high bits.
            bw.Write((byte)breakpointType);

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // The 4-byte address comes last, after the three single bytes.
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, stepOrTransitionVa);
            }
            else
            {
                bw.Write(stepOrTransitionVa);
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

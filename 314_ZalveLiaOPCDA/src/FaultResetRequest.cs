/*
 * Sends a fault-reset request on an already open stream and keeps the fault list that comes back
 * as text. ExecuteFaultReset stores the action byte and then runs the inherited Execute. The two
 * overrides of the EtcpMessageProc base write the two body bytes and parse the reply body into
 * faultList, which the FaultList property exposes. On failure the status goes into etcpStatus, the
 * exception is logged and rethrown, and Dispose runs on every path.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace ZalveLia.OPC.DA
{
    class FaultResetRequest : EtcpMessageProc
    {
        private const byte ISA_RQ_SYS_FAULT_RESET = 0xB0;
        private byte reservedByte;		// to manage ushort alignment on odd addresses
        private byte actionType;
        private uint bufferLength;
        /// <summary>
        /// Starts empty and stays empty until a reply body has been parsed; the setter lets callers
        /// overwrite it.
        /// </summary>
        private string faultList = "";

        public FaultResetRequest()
        {
            requestCode = 0xB0;
            reservedByte = 0;
            actionType = 0;
            faultList = "";
            requestSize = 12;			// size in bytes of complete frame
        }

        public string FaultList
        {
            get { return faultList; }
            set { faultList = value;}
        }

        public bool ExecuteFaultReset(NetworkStream theNetStream, BinaryReader br, ushort Action, ushort notificationID)
        {
            // Only the low byte of Action is kept, so 0x0102 is sent as 0x02.
            actionType = (byte)Action;
            try
            {
                bool retVal = true;
                retVal = Execute(theNetStream, br, notificationID);
                return retVal;
            }
            catch (IOException e)
            {
                // An IOException is recorded as a timeout and any other exception as a system
                // exception; both are rethrown after logging.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendFaultResetRequest : Timeout ", e);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendFaultResetRequest : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            bw.Write(actionType);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Two leading reply bytes are read and thrown away before the length field.
            br.ReadUInt16();

            if (BitConverter.IsLittleEndian)
            {
                bufferLength = br.ReadLittleEndianUInt32();
            }
            else
            {
                bufferLength = br.ReadUInt32();
            }
            // One byte more than the announced length is read, so a length of 5000 means 5001
            // bytes, taken as a 4096-byte chunk and then a 905-byte chunk; the long type keeps
            // uint.MaxValue plus one from wrapping.
            long remaining = (long)bufferLength + 1;
            using (var tmpBuffer = new MemoryStream())
            {
                while (remaining > 0)
                {
                    int chunkSize = (int)Math.Min(remaining, 4096);
                    byte[] chunk = br.ReadBytes(chunkSize);
                    // ReadBytes returns an empty array only at end of stream; without this check
                    // the loop would never end on a closed connection.
                    if (chunk.Length == 0)
                    {
                        throw new EndOfStreamException();
                    }
                    tmpBuffer.Write(chunk, 0, chunk.Length);
                    remaining -= chunk.Length;
                }

                // The whole buffer, including the extra byte, is decoded as UTF-8.
                faultList = Encoding.UTF8.GetString(tmpBuffer.ToArray());
            }
        }
    }
}

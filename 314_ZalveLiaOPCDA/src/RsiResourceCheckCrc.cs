/*
 * Asks a remote resource to check a 32-bit CRC value: SendResourceCheckCrc stores the value and
 * runs the exchange through the base class's SendMessage. The body is two zero bytes followed by
 * the CRC; the reply body is not parsed, so the result is SendMessage's return value.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    class RsiResourceCheckCrc : RsiMessageProc
    {
        private const byte ISA_RQ_RES_RDBCRCCHK = 0x76;
        private const byte ISA_RC_BADRDBCRC = 0x78;

        private byte reservedByte1;
        private UInt32 crcToCheck;

        public RsiResourceCheckCrc()
        {
            requestCode = ISA_RQ_RES_RDBCRCCHK;
            requestSize = RSI_REQ_MIN_SIZE + 5;
            reservedByte1 = 0x00;
        }

        public bool SendResourceCheckCrc(Stream theNetStream, BinaryReader br, 
            UInt32 theCrcToCheck, UInt16 destResNumber, UInt16 rsiChannel)
        {
            // IOException is logged and recorded as a timeout, anything else as a system
            // exception; both rethrow, and Dispose runs whether the send succeeded or not.
            try
            {
                bool retVal = true;
                this.crcToCheck = theCrcToCheck;
                retVal = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return retVal;
            }
            catch (System.IO.IOException ioEx)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceCheckCrc : Timeout ", ioEx);
                throw;
            }
            catch (Exception ex)
            {

                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendResourceCheckCrc : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // reservedByte1 is written twice, giving two zero bytes ahead of the CRC.
            bw.Write(reservedByte1);
            bw.Write(reservedByte1);

            if (BitConverter.IsLittleEndian == true)
            {
                bw.WriteLittleEndianUInt32(crcToCheck);
            }
            else
            {
                bw.Write(crcToCheck);
            }

        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}

/*
 * Asks a remote resource to remove one resource: SendRemoveResource stores the resource number and
 * hands the exchange to the base class's SendMessage with the destination resource and channel.
 * BuildBodyForNet writes a return-code byte followed by the 16-bit resource number, and the reply
 * body is not parsed.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    class RsiRemoveResource : RsiMessageProc
    {
        private const byte ISA_RQ_CMG_RES_REMOVE = 0x55;

        private byte retCode;
        private UInt16 resourceNumber;

        public RsiRemoveResource()
        {
            requestCode = ISA_RQ_CMG_RES_REMOVE;
            requestSize = 24;
            retCode = 0x00;
        }

        public bool SendRemoveResource(Stream theNetStream, BinaryReader br, UInt16 resNumber, UInt16 destResNumber, UInt16 rsiChannel)
        {
            // IOException is recorded as a timeout and any other exception as a system exception;
            // both are logged and rethrown, and Dispose runs on every exit, success included.
            try
            {
                bool retVal = true;
                resourceNumber = resNumber;
                retVal = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return retVal;
            }
            catch (System.IO.IOException ioEx)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendRemoveResource : Timeout ", ioEx);

                throw;
            }
            catch (Exception ex)
            {

                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendRemoveResource : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The return code is always 0 in a request.
            bw.Write(retCode);

            if (BitConverter.IsLittleEndian == true)
            {
                bw.WriteLittleEndianUInt16(resourceNumber);
            }
            else
            {
                bw.Write(resourceNumber);
            }
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}

/*
 * Queries a remote resource for its version and capability flags. SendResourceGetCapabilities
 * zeroes the results and runs the exchange through the base class's SendMessage, with a request
 * body of a single zero byte. ReadBodyFromNet decodes a reply of major and minor version bytes, a
 * 32-bit capability word and three reserved 32-bit words, and the read-only properties expose what
 * it last decoded.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    class RsiResourceGetCapabilities : RsiMessageProc 
    {
        private const byte ISA_RQ_RES_CAP_GET = 0x78;

        private byte reservedByte1;
        private byte resourceVersionMajor;
        private byte resourceVersionMinor;
        private UInt32 resourceCapabilities;
        /// <summary>
        /// Only absorbs the three trailing reserved words; each read overwrites it.
        /// </summary>
        private UInt32 reservedDword;

        public byte ResourceVersionMajor
        {
            get { return resourceVersionMajor; }
        }

        public byte ResourceVersionMinor
        {
            get { return resourceVersionMinor; }
        }

        public UInt32 ResourceCapabilities
        {
            get { return resourceCapabilities; }
        }

        public RsiResourceGetCapabilities()
        {
            requestCode = ISA_RQ_RES_CAP_GET;
            requestSize = RSI_REQ_MIN_SIZE;
            reservedByte1 = 0x00;
            resourceVersionMinor = 0x00;
            resourceVersionMajor = 0x00;
            resourceCapabilities = 0x00000000;
        }

        public bool SendResourceGetCapabilities(Stream theNetStream, BinaryReader br, UInt16 destResNumber,
            UInt16 rsiChannel)
        {
            try
            {
                bool retVal = true;
                // Results are cleared before sending, so if no reply body is decoded the
                // properties read 0 instead of an earlier answer's values.
                resourceVersionMajor = 0x00;
                resourceVersionMinor = 0x00;
                resourceCapabilities = 0x00000000;
                retVal = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return retVal;

            }
            catch (System.IO.IOException ioEx)
            {
                // IOException is logged and recorded as a timeout, other exceptions as a system
                // exception; both rethrow after Dispose runs in the finally block.
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetCapabilities : Timeout ", ioEx);

                throw;
            }
            catch (Exception ex)
            {

                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetCapabilities : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte1);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Reply layout read in order: major, minor, capabilities, then 12 reserved bytes, 18
            // bytes in all; the reserved words are read only to move past them.
            resourceVersionMajor = br.ReadByte();
            resourceVersionMinor = br.ReadByte();

            if (BitConverter.IsLittleEndian == true)
            {
                resourceCapabilities = br.ReadLittleEndianUInt32();
            }
            else
            {
                resourceCapabilities = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian == true)
            {
                reservedDword = br.ReadLittleEndianUInt32();
            }
            else
            {
                reservedDword = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian == true)
            {
                reservedDword = br.ReadLittleEndianUInt32();
            }
            else
            {
                reservedDword = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian == true)
            {
                reservedDword = br.ReadLittleEndianUInt32();
            }
            else
            {
                reservedDword = br.ReadUInt32();
            }
        }
    }
}

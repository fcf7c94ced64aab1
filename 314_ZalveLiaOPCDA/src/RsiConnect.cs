/*********************************************************************
 * SOFTWARE:    GALVETO.EXE
 * MODULE_FILE: RsiConnect.cs
 *
 * DESCRIPTION: Class and subroutines for Connect messages
 *********************************************************************/

using System;
using System.IO;


namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Class for RSi Connect Messages.
    /// </summary>
    internal class RsiConnect : IRsiBodySerialization
    {
        /// <summary>
        /// For commandCode in the header.
        /// They are defined in the specification
        /// </summary>
        private const byte INL_ISXL_CONNECT_QUE = 0x03;
        /// <summary>
        /// The answer codes are the question code 0x03 with 0x80 set (normal, 0x83) or 0xC0 set
        /// (error, 0xC3). Only 0x83 is accepted by SendConnect.
        /// </summary>
        private const byte NORMAL_CONNECT_ANS = 0x83;
        private const byte ERROR_CONNECT_ANS = 0xC3;
        /// <summary>
        /// version of protocol this is single place to define this
        /// </summary>
        private const ushort RSI_PROTOCOL_VERSION = 0x0001;
        /// <summary>
        /// QUESTION_SIZE 28 = 16 header + 8 body (four 16-bit fields) + 4 body checksum.
        /// ANSWER_SIZE 26 = 16 header + 6 body + 4 body checksum.
        /// </summary>
        private const byte QUESTION_SIZE = 28;
        private const byte ANSWER_SIZE = 26;
        /// <summary>
        /// The 6 answer body bytes read before the checksum: a 2-byte channel ID followed by 4
        /// reserved bytes.
        /// </summary>
        public const uint RSI_CONNECT_ANSWER_BODY_SIZE = 6;

        // variables used for RSI Connect Questions and Answers.

        private ushort localRsiAddress;
        private ushort localResourceID;
        private ushort channelType;
        private ushort protocolCode;
        /// <summary>
        /// txBodyChecksum is computed in BuildBodyForNet. rxBodyChecksum is read from the answer
        /// and compared with the sum of the received body bytes.
        /// </summary>
        private uint txBodyChecksum;
        private uint rxBodyChecksum;
        private bool rxBodyChecksumOK;
        /// <summary>
        /// SendConnect resets this to zero and ReadBodyFromNet fills it from the answer. It is
        /// filled even when a later check fails, so callers should rely on the return value or
        /// RsiStatus.
        /// </summary>
        private ushort channelID;
        private uint reserved;
        public bool IsRxBodyChecksumOK
        {
            get { return rxBodyChecksumOK; }
        }
        public uint RxBodyChecksum
        {
            get { return rxBodyChecksum; }
        }
        public ushort ChannelID
        {
            get { return channelID; }
        }

        /**
         * @brief The RSI status/error result from the previous function called.
         */
        private RsiError rsiStatus;
        /**
         * @brief Get the RSI status/error result from the previous function called.
         * @return RsiError Because functions return a simple boolean result, the reason for the failure can be referenced here.
         * @sa RsiError
         */
        public RsiError RsiStatus
        {
            get { return rsiStatus; }
        }


        /// <summary>
        /// These fixed values are sent in the body of every connect question.
        /// </summary>
        public RsiConnect()
        {
            localRsiAddress = 0x0001;
            localResourceID = 0xFFA1;
            channelType = 0x0001;
            protocolCode = 0x0001;
            channelID = 0x0000;
            rsiStatus = RsiError.Rsi_Err_OK;
        }

        /*****************************************************
         * Function: SendConnect
         * Description: This function sends a connect message and returns the
         *  channel ID.  The function returns the overall status or 0 if it
         *  receives no answer.
         *****************************************************/
        public bool SendConnect(Stream theNetStream, BinaryReader br, ushort resNumber, ushort rsiChannel)
        {
            // Returns true only when the answer has a good header checksum, a good body checksum,
            // command code 0x83 and length 26. Otherwise RsiStatus gives the reason.
            RsiCommonHeader txHeader = null;
            RsiCommonHeader rxHeader = null;
            BinaryWriter bw = null;
            MemoryStream ms = null;
            bool result = true;
            // Calls on the same RsiNetworkStream lock its SerialHandler, so one question and its
            // answer are not interleaved with another exchange. For any other stream, the lock is
            // a new object local to this call.
            object serialLock = new object();
            RsiNetworkStream rsiHandler = theNetStream as RsiNetworkStream;

            // With a null stream or reader, the method returns false and leaves channelID and
            // rsiStatus unchanged.
            if ((theNetStream == null) || (br == null))
            {
                return (false);
            }
            if (theNetStream is RsiNetworkStream)
            {
                serialLock = rsiHandler.SerialHandler;
            }
            lock (serialLock)
            {
                channelID = 0x0000;
                rsiStatus = RsiError.Rsi_Err_OK;
                try
                {
                    ms = new MemoryStream();
                    bw = new BinaryWriter(ms);
                    if (theNetStream is RsiNetworkStream)
                    {
                        txHeader = new RsiCommonHeader(RsiConnect.INL_ISXL_CONNECT_QUE, QUESTION_SIZE, resNumber, rsiChannel, rsiHandler.RemoteRsiAddress);
                    }
                    else
                    {
                        txHeader = new RsiCommonHeader(RsiConnect.INL_ISXL_CONNECT_QUE, QUESTION_SIZE, resNumber, rsiChannel);
                    }
                    rxHeader = new RsiCommonHeader();
                    // The header must come first. Its checksum requires the stream to hold only
                    // those 14 bytes when it is computed, and the body checksum reads from offset
                    // 16 of the same stream.
                    txHeader.BuildHeaderForNet(bw);
                    BuildBodyForNet(bw);
                    // The whole 28-byte question goes out in a single write.
                    theNetStream.Write(ms.ToArray(), 0, (int)ms.Length);
                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        // For logging only: the header bytes are read back, and the body length is
                        // taken from header bytes 3 and 4 minus 16.
                        byte[] b = new byte[RsiCommonHeader.RSI_HEADER_SIZE];
                        ms.Seek(0, SeekOrigin.Begin);
                        ms.Read(b, 0, RsiCommonHeader.RSI_HEADER_SIZE); // header
                        int h = (b[3] * 256) + b[4];
                        int s = h - RsiCommonHeader.RSI_HEADER_SIZE;
                        byte[] b2 = new byte[s];
                        ms.Seek(RsiCommonHeader.RSI_HEADER_SIZE, SeekOrigin.Begin);
                        ms.Read(b2, 0, s); // body
                        Form1.OPCLog.Debug("RsiConnect.SendConnect: TX header: " + BitConverter.ToString(b, 0) + " , TX body: " + BitConverter.ToString(b2, 0));
                    }
                    // The return value is not used. A ping or code-137 header fails the command
                    // code check below, because its code is not 0x83.
                    rxHeader.ReadHeaderFromNet(br);
                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        // Re-serialises the received header for the log. The logged checksum is
                        // recomputed from the fields, not the one that was received.
                        MemoryStream ms2 = new MemoryStream();
                        BinaryWriter bw2 = new BinaryWriter(ms2);
                        rxHeader.BuildHeaderForNet(bw2);
                        Form1.OPCLog.Debug("RsiConnect.SendConnect: RX header: " + BitConverter.ToString(ms2.ToArray(), 0));
                    }
                    if (!rxHeader.IsRxHeaderChecksumOK)
                    {
                        rsiStatus = RsiError.Rsi_Err_BadHeaderChecksum;
                        result = false;
                    }
                    // The body is read even when the header checksum failed, so the answer's 10
                    // body and checksum bytes are always consumed.
                    ReadBodyFromNet(br);
                       
                    if (!rxBodyChecksumOK)
                    {
                        rsiStatus = RsiError.Rsi_Err_BadBodyChecksum;
                        result = false;
                    }
                    // The checks run in sequence without returning early, so when several fail,
                    // rsiStatus keeps the last one. A wrong length overrides a wrong code, which
                    // in turn overrides body and header checksum errors.
                    if (rxHeader.CommandCode != NORMAL_CONNECT_ANS)
                    {
                        rsiStatus = RsiError.Rsi_Err_RxBadAnswerCode;
                        result = false;
                    }
                    if (rxHeader.MessageLength != ANSWER_SIZE)
                    {
                        rsiStatus = RsiError.Rsi_Err_RxBadAnswerSize;
                        result = false;
                    }
                    return result;
                }
                catch (TimeoutException e1)
                {
                    rsiStatus = RsiError.Rsi_Err_TimeOut;

                    e1.GetHashCode();
                    Form1.OPCLog.Error("RsiConnect.SendConnect : Timeout");
                    return (false);
                }
                catch (IOException e2)
                {
                    // An IOException is also reported as Rsi_Err_TimeOut; only the log line tells
                    // it apart from a timeout.
                    rsiStatus = RsiError.Rsi_Err_TimeOut;
                    Form1.OPCLog.Error("RsiConnect.SendConnect : IO : ", e2);
                    return (false);
                }
                catch (Exception e3)
                {
                    rsiStatus = RsiError.Rsi_Err_SystemException;
                    Form1.OPCLog.Error("RsiConnect.SendConnect : Exception : ", e3);
                    return (false);
                }
                finally
                {
                    // The finally block runs after the return value is fixed and releases the
                    // question buffer and its writer.
                    if (ms != null)
                    {
                        ms.Close();
                        ms = null;
                    }
                    if (bw != null)
                    {
                        bw.Close();
                        bw = null;
                    }
                }
            }//lock

        }

        /// <summary>
        /// Writes four 16-bit fields, then the 32-bit body checksum, which must follow a header
        /// already written to the same MemoryStream.
        /// </summary>
        public void BuildBodyForNet(BinaryWriter bw)
        {
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.localRsiAddress);
            }
            else
            {
                bw.Write(this.localRsiAddress);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.localResourceID);
            }
            else
            {
                bw.Write(this.localResourceID);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.channelType);
            }
            else
            {
                bw.Write(this.channelType);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.protocolCode);
            }
            else
            {
                bw.Write(this.protocolCode);
            }

            // The checksum covers the bytes from offset 16 up to the current end, i.e. just the 8
            // body bytes written above.
            this.txBodyChecksum = ComputeTxBodyChecksum((MemoryStream)bw.BaseStream);
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.txBodyChecksum);
            }
            else
            {
                bw.Write(this.txBodyChecksum);
            }
        }

        /// <summary>
        /// Reads the 6 answer body bytes, then the 4-byte checksum, from brNet. The checksum is
        /// computed over the raw received bytes before the fields are decoded from the same buffer.
        /// </summary>
        public void ReadBodyFromNet(BinaryReader brNet)
        {
            MemoryStream msChecksum = new MemoryStream();
            BinaryWriter bwChecksum = new BinaryWriter(msChecksum);
            byte[] rxBody = new byte[RSI_CONNECT_ANSWER_BODY_SIZE];
            // ReadBytes returns fewer than 6 bytes only when the stream ends first, and the
            // checksum then covers only the bytes that arrived.
            rxBody = brNet.ReadBytes(rxBody.Length);
            bwChecksum.Write(rxBody);
            uint boChecksum = ComputeBodyOnlyChecksum(msChecksum);
            // ComputeBodyOnlyChecksum leaves the position at the end, so it is rewound before the
            // fields are decoded.
            msChecksum.Position = 0;
            BinaryReader brChecksum = new BinaryReader(msChecksum);
            if (BitConverter.IsLittleEndian)
            {
                this.channelID = brChecksum.ReadLittleEndianUInt16();
            }
            else
            {
                this.channelID = brChecksum.ReadUInt16();
            }

            if (BitConverter.IsLittleEndian)
            {
                this.reserved = brChecksum.ReadLittleEndianUInt32();
            }
            else
            {
                this.reserved = brChecksum.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                this.rxBodyChecksum = brNet.ReadLittleEndianUInt32();
            }
            else
            {
                this.rxBodyChecksum = brNet.ReadUInt32();
            }
            if (Form1.OPCLog.IsDebugEnabled)
            {
                Form1.OPCLog.Debug("RsiConnect.ReadBodyFromNet: RX body: " + BitConverter.ToString(rxBody, 0) + ", CRC=" + this.rxBodyChecksum.ToString("X"));
            }
            // A mismatch only sets the flag; SendConnect turns it into Rsi_Err_BadBodyChecksum.
            if (boChecksum == this.rxBodyChecksum)
            {
                this.rxBodyChecksumOK = true;
            }
            else
            {
                this.rxBodyChecksumOK = false;
            }
            if (msChecksum != null)
            {
                msChecksum.Close();
                msChecksum = null;
            }
            if (bwChecksum != null)
            {
                bwChecksum.Close();
                bwChecksum = null;
            }
            if (brChecksum != null)
            {
                brChecksum.Close();
                brChecksum = null;
            }
        }
        // This function takes a memory stream and computes a CRC.
        //Warning: Note the length of the Packet, keep this even per the XL-4000 spec.
        private uint ComputeTxBodyChecksum(MemoryStream theStream)
        {
            // Reads the body as most-significant-first 32-bit words and adds them; 1 to 3 trailing
            // bytes form one final smaller word. For example, 01 02 03 04 05 06 gives 0x01020304 +
            // 0x0506 = 0x0102080A. A stream holding no more than the header returns 0.
            uint sum = 0;
            UInt32 tmpSum;

            // go to body, skipping common header, which is 16 bytes
            long oldPostion = theStream.Position;
            // The position must be restored afterwards, because the writer appends the checksum at
            // the stream's current position.
            theStream.Position = RsiCommonHeader.RSI_HEADER_SIZE;
            long length = theStream.Length - RsiCommonHeader.RSI_HEADER_SIZE;
            if (length <= 0) return (0);
            long length4Bytes = length / RsiCommonHeader.RSI_FOOTER_SIZE;
            long lengthleft = length % RsiCommonHeader.RSI_FOOTER_SIZE;
            byte[] holder = new byte[length];
            int holderLength = (int)length;
            theStream.Read(holder, 0, holderLength);
            long j = 0;
            for (long i = 0; i < length4Bytes; i++)
            {
                tmpSum = 0;
                for (long x = 0; x < RsiCommonHeader.RSI_FOOTER_SIZE; x++)
                {
                    tmpSum <<= 8;
                    tmpSum += holder[j];
                    j++;
                }
                // The uint total wraps modulo 2^32 in C#'s default unchecked context.
                sum += tmpSum;
            }
            tmpSum = 0;
            for (long i = 0; i < lengthleft; i++)
            {
                tmpSum <<= 8;
                tmpSum += holder[j];
                j++;
            }
            sum += tmpSum;
            //return the stream to the state it was in
            //this function is not destructive
            theStream.Position = oldPostion;
            return sum;
        }

        private uint ComputeBodyOnlyChecksum(MemoryStream theStream)
        {
            // Same word sum as ComputeTxBodyChecksum, but over the whole stream from offset 0,
            // with the position left at the end. For example, 00 07 00 00 00 00 gives 0x00070000.
            uint sum = 0;
            theStream.Position = 0;
            uint tmpSum;
            long length = theStream.Length;
            // An empty buffer sums to 0.
            if (length == 0)
            {
                return 0;
            }
            long length4Bytes = length / RsiCommonHeader.RSI_FOOTER_SIZE;
            long lengthleft = length % RsiCommonHeader.RSI_FOOTER_SIZE;
            byte[] holder = new byte[length];
            int holderLength = (int)length;
            theStream.Read(holder, 0, holderLength);
            long j = 0;
            for (long i = 0; i < length4Bytes; i++)
            {
                tmpSum = 0;
                for (long x = 0; x < RsiCommonHeader.RSI_FOOTER_SIZE; x++)
                {
                    tmpSum <<= 8;
                    tmpSum += holder[j];
                    j++;
                }
                sum += tmpSum;
            }
            tmpSum = 0;
            for (long i = 0; i < lengthleft; i++)
            {
                tmpSum <<= 8;
                tmpSum += holder[j];
                j++;
            }
            sum += tmpSum;
            return sum;
        }
    }


}

using System;
using System.IO;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Base of the RSI (serial) message-processing requests. A request is one frame: the RSI
    /// common header (message-processing command, total frame size = requestSize, destination
    /// resource, RSI channel and, on a serial link, the remote RSI address), the request code, the
    /// body that the derived class writes, and the 4-byte body checksum. The answer comes back with
    /// the normal answer command and the same layout (answer code, return check, body, checksum),
    /// or with the generic error answer (RsiGenericAnswerBody). Access to a shared serial link is
    /// serialised on its handler, as the other RSI exchanges do.
    /// </summary>
    internal abstract class RsiMessageProc : IRsiBodySerialization, IDisposable
    {
        protected const byte INL_ISXL_MSG_PROC_QUE = 0x06;
        protected const byte NORMAL_MSG_PROC_ANS = 0x86;
        protected const byte GENERIC_MSG_PROC_ANS = 0xC6;

        /// <summary>Size of a request without body: header, request code and checksum.</summary>
        protected const uint RSI_REQ_MIN_SIZE = RsiCommonHeader.RSI_HEADER_SIZE + 1 + RsiCommonHeader.RSI_FOOTER_SIZE;

        protected byte requestCode;
        protected byte answerCode;
        protected uint requestSize;
        protected uint answerSize;
        protected uint errNo;
        protected IsaReturnedCheck retCheck;
        protected RsiError rsiStatus;
        protected RsiCommonHeader txHeader;
        protected RsiCommonHeader rxHeader;
        protected BinaryWriter bw;
        protected MemoryStream txMemStream;

        protected RsiMessageProc()
        {
            requestCode = 0x00;
            requestSize = 0x00;
            retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
            rsiStatus = RsiError.Rsi_Err_OK;
        }

        public uint ErrNo
        {
            get { return errNo; }
        }

        public IsaReturnedCheck RetCheck
        {
            get { return retCheck; }
        }

        public RsiError RsiStatus
        {
            get { return rsiStatus; }
        }

        public abstract void BuildBodyForNet(BinaryWriter bw);

        public abstract void ReadBodyFromNet(BinaryReader br);

        public void Dispose()
        {
            if (txMemStream != null)
            {
                txMemStream.Close();
                txMemStream = null;
            }
            if (bw != null)
            {
                bw.Close();
                bw = null;
            }
        }

        /// <summary>
        /// SendMessage as the requests' Send methods run it: a time-out or other exception is
        /// logged under the operation's name, recorded in RsiStatus and thrown again; the request
        /// is disposed in every case.
        /// </summary>
        protected bool Send(string theOperation, Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                return SendMessage(theNetStream, br, destResNumber, rsiChannel);
            }
            catch (IOException e)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error(theOperation + " : Timeout ", e);
                throw;
            }
            catch (Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error(theOperation + " : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>The 8-byte password encoding of the controller dialog, the one ETCP uses.</summary>
        protected static byte[] EncryptPassword8(char[] thePassword)
        {
            return new EtcpPasswordCheck().EncryptPassword8(thePassword);
        }

        protected static void WriteUInt16(BinaryWriter writer, ushort value)
        {
            if (BitConverter.IsLittleEndian)
            {
                writer.WriteLittleEndianUInt16(value);
            }
            else
            {
                writer.Write(value);
            }
        }

        protected static ushort ReadUInt16(BinaryReader reader)
        {
            return BitConverter.IsLittleEndian ? reader.ReadLittleEndianUInt16() : reader.ReadUInt16();
        }

        /// <summary>
        /// Sends the request and reads its answer; false with RsiStatus, RetCheck and ErrNo
        /// telling the failure.
        /// </summary>
        protected bool SendMessage(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            if (theNetStream == null || br == null)
            {
                retCheck = IsaReturnedCheck.ISA_RC_BADPARAM;
                rsiStatus = RsiError.Rsi_Err_BadParameter;
                return false;
            }

            RsiNetworkStream rsiStream = theNetStream as RsiNetworkStream;
            object serialLock = rsiStream != null && rsiStream.SerialHandler != null ? (object)rsiStream.SerialHandler : new object();
            lock (serialLock)
            {
                errNo = 0;
                retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
                rsiStatus = RsiError.Rsi_Err_OK;

                txMemStream = new MemoryStream();
                bw = new BinaryWriter(txMemStream);
                txHeader = rsiStream != null
                    ? new RsiCommonHeader(INL_ISXL_MSG_PROC_QUE, requestSize, destResNumber, rsiChannel, rsiStream.RemoteRsiAddress)
                    : new RsiCommonHeader(INL_ISXL_MSG_PROC_QUE, requestSize, destResNumber, rsiChannel);
                txHeader.BuildHeaderForNet(bw);
                bw.Write(requestCode);
                BuildBodyForNet(bw);
                WriteUInt32(bw, ComputeTxBodyChecksum(txMemStream));
                theNetStream.Write(txMemStream.ToArray(), 0, (int)txMemStream.Length);

                rxHeader = new RsiCommonHeader();
                // Unsolicited frames are read and dropped by the header reader, which answers false for them.
                while (!rxHeader.ReadHeaderFromNet(br))
                {
                }
                if (!rxHeader.IsRxHeaderChecksumOK)
                {
                    rsiStatus = RsiError.Rsi_Err_BadHeaderChecksum;
                }

                if (rxHeader.CommandCode == GENERIC_MSG_PROC_ANS)
                {
                    RsiGenericAnswerBody errorBody = new RsiGenericAnswerBody();
                    errorBody.ReadBodyFromNet(br);
                    errNo = errorBody.ErrNo;
                    retCheck = errorBody.Rc_Trc;
                    rsiStatus = errorBody.IsRxBodyChecksumOK ? RsiError.Rsi_Err_RxGenericError : RsiError.Rsi_Err_BadBodyChecksum;
                    return false;
                }

                answerSize = rxHeader.MessageLength;
                long bodySize = (long)answerSize - RsiCommonHeader.RSI_HEADER_SIZE - RsiCommonHeader.RSI_FOOTER_SIZE;
                if (bodySize < 0)
                {
                    rsiStatus = RsiError.Rsi_Err_RxBadAnswerSize;
                    return false;
                }
                byte[] body = br.ReadBytes((int)bodySize);
                uint rxChecksum = ReadUInt32(br);
                MemoryStream rxMemStream = new MemoryStream(body);
                if (ComputeRxBodyChecksum(rxMemStream) != rxChecksum)
                {
                    rsiStatus = RsiError.Rsi_Err_BadBodyChecksum;
                    return false;
                }
                if (rxHeader.CommandCode != NORMAL_MSG_PROC_ANS)
                {
                    rsiStatus = RsiError.Rsi_Err_RxBadIxlAnswerCode;
                    return false;
                }

                rxMemStream.Position = 0;
                BinaryReader rxReader = new BinaryReader(rxMemStream);
                answerCode = rxReader.ReadByte();
                if (answerCode != requestCode)
                {
                    Form1.OPCLog.Warn("RsiMessageProc: bad answer code (0x" + answerCode.ToString("X2") + ") from the target");
                    retCheck = IsaReturnedCheck.ISA_RC_RC_BAD_RET;
                    rsiStatus = RsiError.Rsi_Err_RxBadRetCheck;
                    return false;
                }
                retCheck = (IsaReturnedCheck)rxReader.ReadByte();
                if (retCheck != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
                {
                    Form1.OPCLog.Info("Command Code: " + requestCode.ToString("X2") + ", Result: " + TargetReturnedCodeManager.GetTargetReturnedCodeText(retCheck));
                    rsiStatus = RsiError.Rsi_Err_RxGenericError;
                    return false;
                }
                ReadBodyFromNet(rxReader);
                return rsiStatus == RsiError.Rsi_Err_OK;
            }
        }

        /// <summary>
        /// Checksum of a frame body: the bytes after the 16-byte header, added up as big-endian
        /// 4-byte words, a short last word taking the bytes left. The stream position is kept.
        /// </summary>
        public static uint ComputeTxBodyChecksum(MemoryStream theStream)
        {
            return Checksum(theStream, RsiCommonHeader.RSI_HEADER_SIZE);
        }

        /// <summary>Checksum of a received body held alone in the stream (no header).</summary>
        public static uint ComputeRxBodyChecksum(MemoryStream theStream)
        {
            return Checksum(theStream, 0);
        }

        private static uint Checksum(MemoryStream theStream, long start)
        {
            long oldPosition = theStream.Position;
            long length = theStream.Length - start;
            if (length <= 0)
            {
                return 0;
            }
            byte[] holder = new byte[length];
            theStream.Position = start;
            theStream.Read(holder, 0, (int)length);
            theStream.Position = oldPosition;

            uint sum = 0;
            uint word = 0;
            for (long i = 0; i < length; i++)
            {
                word = (word << 8) + holder[i];
                if ((i + 1) % RsiCommonHeader.RSI_FOOTER_SIZE == 0 || i == length - 1)
                {
                    sum += word;
                    word = 0;
                }
            }
            return sum;
        }

        protected static void WriteUInt32(BinaryWriter writer, uint value)
        {
            if (BitConverter.IsLittleEndian)
            {
                writer.WriteLittleEndianUInt32(value);
            }
            else
            {
                writer.Write(value);
            }
        }

        protected static uint ReadUInt32(BinaryReader reader)
        {
            return BitConverter.IsLittleEndian ? reader.ReadLittleEndianUInt32() : reader.ReadUInt32();
        }
    }
}

/*
 * Builds, sends and checks one write message that carries several variables over an RSI
 * connection. SendRequest first works out the message size from the request items. It then writes
 * a header, a variable count, one block per item and a trailing checksum into a reused memory
 * buffer, and sends that buffer to the network stream in one write. It then reads the reply header
 * and body from the given reader and checks them. The result comes back three ways: the bool
 * return, the ErrNo/RetCheck/RsiStatus values kept from the latest call, and the Quality set on
 * every ReadWriteRequest.
 */
using ZalveLia.Opc.Api;
using ZalveLia.Opc.ConfigurationInfo;
using Softing.OPCToolbox;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// One instance keeps the send buffer, its writer and the reply header and body objects between
    /// calls. txHeader is rebuilt on each SendRequest, and the status fields are overwritten by
    /// each call.
    /// </summary>
    internal class RsiWriteRequest
    {
        /// <summary>
        /// Command code placed in the request header for this write.
        /// </summary>
        private const byte INL_ISXL_WRITE_QUE = 0x02;

        /// <summary>
        /// Reply command code treated as a normal write answer; its body is read into rxBody and
        /// then checked.
        /// </summary>
        private const byte NORMAL_WRITE_ANS = 0x82;
        /// <summary>
        /// Reply command code handled on its own path: its body is read as an EtcpGenericAnswerBody
        /// and the call fails at once.
        /// </summary>
        private const byte GENERIC_MSG_PROC_ANS = 0xC2;
        /// <summary>
        /// Two bytes: the ushort variable count written right after the header.
        /// </summary>
        public const byte RSI_WR_OVERHEAD_SIZE = 0x02;
        /// <summary>
        /// Fixed bytes in each variable block: 4 for the VA, 1 for the type code and 4 for the
        /// element count, before the value bytes.
        /// </summary>
        public const byte RSI_WR_VAR_BLOCK_OVERHEAD_SIZE = 0x09;
        public const byte RSI_WR_VAR_BLOCK_SIZE = 0x0D;

        /// <summary>
        /// Rebuilt on each call with the remote resource number and channel.
        /// </summary>
        RsiCommonHeader txHeader;
        /// <summary>
        /// Reply header and body objects are created once and refilled by each read from the
        /// network.
        /// </summary>
        RsiCommonHeader rxHeader;
        RsiGenericAnswerBody rxBody;

        /// <summary>
        /// Number of request items, cast to ushort; a count above 65535 would wrap in the cast.
        /// </summary>
        ushort numberOfVariable = 0;

        /// <summary>
        /// Scratch fields, each holding the last value of its type written to the buffer.
        /// </summary>
        bool txBoolValue;
        sbyte txSintValue;
        byte txUsintValue;
        short txIntValue;
        ushort txUintValue;
        int txDintValue;
        uint txUdintValue;
        uint txTimeValue;
        uint txDateValue;
        float txRealValue;
        double txDoubleValue;
        long txLintValue;
        ulong txUlintValue;
        string txStringValue;

        /// <summary>
        /// All outgoing bytes go through bw into txMemStream, so after a build the stream holds the
        /// whole message: header, count, blocks and checksum.
        /// </summary>
        BinaryWriter bw;
        MemoryStream txMemStream;

        /// <summary>
        /// Error number and return check from a failing reply body. Before reading a reply, both
        /// are reset to 0 and success.
        /// </summary>
        uint errNo = 0;
        ZalveLia.Opc.Api.IsaReturnedCheck retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;

        RsiError rsiStatus = RsiError.Rsi_Err_OK;

        /// <summary>
        /// Only the reply objects and the send buffer are made here; txHeader is created by each
        /// SendRequest.
        /// </summary>
        public RsiWriteRequest()
        {
            rxHeader = new RsiCommonHeader();
            rxBody = new RsiGenericAnswerBody();

            txMemStream = new MemoryStream();
            bw = new BinaryWriter(txMemStream);
        }

        /// <summary>
        /// Closes and clears the buffer and writer. A SendRequest after this fails inside the try
        /// when it touches the null stream, so it ends in the general exception handler with
        /// Rsi_Err_SystemException and BAD_COMM_FAILURE on every item.
        /// </summary>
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
        /// Error number from the latest reply body that reported an error, or 0.
        /// </summary>
        public uint ErrNo
        {
            get
            {
                return errNo;
            }
        }

        /// <summary>
        /// Return check from the latest call: a network or parameter code for early rejects, or the
        /// code from the reply body.
        /// </summary>
        public ZalveLia.Opc.Api.IsaReturnedCheck RetCheck
        {
            get
            {
                return retCheck;
            }
        }

        /// <summary>
        /// Outcome of the latest call. When several reply checks fail, it holds the status of the
        /// last check that failed.
        /// </summary>
        public RsiError RsiStatus
        {
            get
            {
                return rsiStatus;
            }
        }

        /// <summary>
        /// Sends all values in theRequestList as one message and waits for the reply on brNet.
        /// targetLockable sets the top bit of each VA. remoteResNumber and rsiChannel go into the
        /// header. Every value must be a ReadWriteRequest; the sizing loop runs before the try, so
        /// a bad cast there reaches the caller. Returns true only when the reply has a good header
        /// checksum, the normal answer code, a good body checksum and a successful return check.
        /// </summary>
        public bool SendRequest(Stream theNetStream, BinaryReader brNet, Hashtable theRequestList,
                                bool targetLockable, ushort remoteResNumber, ushort rsiChannel)
        {
            // Nothing is sent without both a stream and a reader. The status marks a network
            // error, and item qualities are left as they were.
            if (theNetStream == null || brNet == null)
            {
                errNo = 0;
                retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_NET_ERROR;
                rsiStatus = RsiError.Rsi_Err_BadParameter;
                return false;
            }

            // An empty list is rejected before any bytes are built, and nothing is sent.
            if (theRequestList.Count == 0)
            {
                errNo = 0;
                retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BADPARAM;
                rsiStatus = RsiError.Rsi_Err_BadParameter;
                return false;
            }

            bool retFlag = true;

            // With an RsiNetworkStream, the lock is on its SerialHandler, so requests sharing that
            // handler send and read their replies one at a time. With any other stream, the lock
            // is on a new object each call and excludes no other caller.
            Object syncObject = new Object();
            RsiNetworkStream rsiStream = theNetStream as RsiNetworkStream;
            if (theNetStream is RsiNetworkStream)
            {
                syncObject = rsiStream.SerialHandler;
            }

            lock (syncObject)
            {

                // ------ make request ------- 

                if (theNetStream is RsiNetworkStream)
                {
                    // Only an RsiNetworkStream supplies a remote RSI address for the header; other
                    // streams use the header constructor without one.
                    txHeader = new RsiCommonHeader(INL_ISXL_WRITE_QUE, 0, remoteResNumber, rsiChannel, rsiStream.RemoteRsiAddress);
                }
                else
                {
                    txHeader = new RsiCommonHeader(INL_ISXL_WRITE_QUE, 0, remoteResNumber, rsiChannel);
                }
                // The Hashtable values are walked three times, for sizing, for writing and for
                // setting qualities. The table is not changed in between, so the sizes and the
                // blocks line up item by item.
                ICollection valuesList = theRequestList.Values;

                numberOfVariable = (ushort)valuesList.Count;
                // Size counts the 2-byte variable count, then 16 for the header and 4 for the
                // trailing checksum. Example: one Int and one Real give 2+16+4 + (9+2) + (9+4) =
                // 46.
                uint xRsiWrSize = RSI_WR_OVERHEAD_SIZE;
                xRsiWrSize += 16;
                xRsiWrSize += 4;

                foreach (ReadWriteRequest varRequest in valuesList)
                {
                    xRsiWrSize += RSI_WR_VAR_BLOCK_OVERHEAD_SIZE;

                    // A type not listed here adds only the 9-byte block overhead, and the write
                    // switch below writes no value bytes for it.
                    switch (varRequest.Type)
                    {
                        case IsaVariableIXLSimpleType.IsaBool:
                        case IsaVariableIXLSimpleType.IsaSint:
                        case IsaVariableIXLSimpleType.IsaUsint:
                            xRsiWrSize += 1;
                            break;
                        case IsaVariableIXLSimpleType.IsaInt:
                        case IsaVariableIXLSimpleType.IsaUint:
                            xRsiWrSize += 2;
                            break;
                        case IsaVariableIXLSimpleType.IsaDint:
                        case IsaVariableIXLSimpleType.IsaTime:
                        case IsaVariableIXLSimpleType.IsaReal:
                        case IsaVariableIXLSimpleType.IsaUdint:
                        case IsaVariableIXLSimpleType.IsaDate:
                            xRsiWrSize += 4;
                            break;
                        case IsaVariableIXLSimpleType.IsaLint:
                        case IsaVariableIXLSimpleType.IsaUlint:
                        case IsaVariableIXLSimpleType.IsaLreal:
                            xRsiWrSize += 8;
                            break;
                        case IsaVariableIXLSimpleType.IsaString:
                            txStringValue = varRequest.ValueString;
                            // A string block carries a max-size byte, a length byte and a trailing
                            // zero byte around its characters, hence the extra 3. The size uses
                            // the character count clipped to the capacity, so it matches the bytes
                            // written only when each character encodes to one byte.
                            xRsiWrSize += (uint)(Math.Min(txStringValue.Length, (byte)(varRequest.Size - 3)) + 3);
                            break;
                    }
                }

                // Assigned here so the total is in place when txHeader is serialized at the start
                // of the try.
                txHeader.MessageLength = xRsiWrSize;

                // Cleared before building, so the early-return paths below report only this call's
                // outcome. A type mismatch leaves errNo 0 and retCheck successful.
                errNo = 0;
                retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
                rsiStatus = RsiError.Rsi_Err_OK;

                // Collects type mismatches across all items. The loop keeps writing the other
                // items, and the verdict is applied after the loop.
                bool xREQ_S_OK = true;

                //
                // Write request
                //
                try
                {
                    // prepare for data
                    txMemStream.SetLength(0);
                    // Truncate and rewind so no bytes from an earlier message stay in the buffer.
                    txMemStream.Position = 0;

                    // The header must come first; the variable count and blocks are appended
                    // behind it.
                    txHeader.BuildHeaderForNet(bw);

                    if (BitConverter.IsLittleEndian)
                    {
                        // The byte order depends on the host through BitConverter.IsLittleEndian;
                        // the same choice is made for every multi-byte field below.
                        BinaryStreamExtension.WriteLittleEndianUInt16(bw, numberOfVariable);
                    }
                    else
                    {
                        bw.Write(numberOfVariable);
                    }


                    uint xVA;
                    foreach (ReadWriteRequest varRequest in valuesList)
                    {
                        // Each block starts with the item's VA.
                        xVA = varRequest.VA;

                        if (targetLockable)
                        {
                            xVA |= 0x80000000;  // enable interlocking
                        }

                        if (BitConverter.IsLittleEndian)
                        {
                            BinaryStreamExtension.WriteLittleEndianUInt32(bw, xVA);
                        }
                        else
                        {
                            bw.Write(xVA);
                        }

                        // The type code byte tells the receiver which value size follows.
                        bw.Write((byte)varRequest.Type);

                        if (BitConverter.IsLittleEndian)
                        {
                            // Element count of 1 per block, the last 4 bytes of the block
                            // overhead.
                            BinaryStreamExtension.WriteLittleEndianUInt32(bw, 1);
                        }
                        else
                        {
                            bw.Write((int)1);
                        }

                        // Let the boolean do the Big/Little Endian mess...
                        switch (varRequest.Type)
                        {
                            case IsaVariableIXLSimpleType.IsaBool:
                                // Each case writes only when the runtime type of Value matches the
                                // declared type exactly. For example, an int in an IsaUint item
                                // fails the ushort test, so it counts as a mismatch and is not
                                // converted.
                                if (varRequest.Value is bool)
                                {
                                    txBoolValue = (bool)varRequest.ValueBool;
                                    bw.Write(txBoolValue);
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaSint:
                                if (varRequest.Value is sbyte)
                                {
                                    txSintValue = (sbyte)varRequest.ValueSbyte;
                                    bw.Write(txSintValue);
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            // Dint, Time, Real, Udint and Date each write 4 bytes, matching the
                            // sizes counted above.
                            case IsaVariableIXLSimpleType.IsaDint:
                                if (varRequest.Value is int)
                                {
                                    txDintValue = (int)varRequest.ValueInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianInt32(bw, txDintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txDintValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaTime:
                                if (varRequest.Value is uint)
                                {
                                    txTimeValue = (uint)varRequest.ValueUInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianUInt32(bw, txTimeValue);
                                    }
                                    else
                                    {
                                        bw.Write(txTimeValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaReal:
                                if (varRequest.Value is float)
                                {
                                    txRealValue = (float)varRequest.ValueFloat;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianFloat(bw, txRealValue);
                                    }
                                    else
                                    {
                                        bw.Write(txRealValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            // Lreal, Lint and Ulint each write 8 bytes.
                            case IsaVariableIXLSimpleType.IsaLreal:
                                if (varRequest.Value is double)
                                {
                                    txDoubleValue = (double)varRequest.ValueDouble;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianDouble(bw, txDoubleValue);
                                    }
                                    else
                                    {
                                        bw.Write(txDoubleValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaUsint:
                                if (varRequest.Value is byte)
                                {
                                    txUsintValue = (byte)varRequest.ValueByte;
                                    bw.Write(txUsintValue);
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaInt:
                                if (varRequest.Value is short)
                                {
                                    txIntValue = (short)varRequest.ValueInt16;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianInt16(bw, txIntValue);
                                    }
                                    else
                                    {
                                        bw.Write(txIntValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaUint:
                                if (varRequest.Value is ushort)
                                {
                                    txUintValue = (ushort)varRequest.ValueUInt16;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianUInt16(bw, txUintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txUintValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaUdint:
                                if (varRequest.Value is uint)
                                {
                                    txUdintValue = (uint)varRequest.ValueUInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianUInt32(bw, txUdintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txUdintValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaLint:
                                if (varRequest.Value is long)
                                {
                                    txLintValue = (long)varRequest.ValueInt64;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianInt64(bw, txLintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txLintValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaUlint:
                                if (varRequest.Value is ulong)
                                {
                                    txUlintValue = (ulong)varRequest.ValueUInt64;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianUInt64(bw, txUlintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txUlintValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                            case IsaVariableIXLSimpleType.IsaDate:
                                if (varRequest.Value is uint)
                                {
                                    txDateValue = (uint)varRequest.ValueUInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        BinaryStreamExtension.WriteLittleEndianUInt32(bw, txDateValue);
                                    }
                                    else
                                    {
                                        bw.Write(txDateValue);
                                    }
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;

                            // String block: capacity byte, length byte, characters, and a zero
                            // byte. Example: Size 20 and "HELLO" give capacity 17, length 5, then
                            // 5 bytes and a 0, so 9+8 = 17 bytes for the whole block.
                            case IsaVariableIXLSimpleType.IsaString:
                                if (varRequest.Value is string)
                                {
                                    txStringValue = (string)varRequest.ValueString;

                                    //conversion string
                                    //1 en UTF8  2 En page de code 0  3 en ISO Latin 1  
                                    byte[] getOriginalBytes = System.Text.Encoding.Default.GetBytes(txStringValue);
                                    // The bytes from the default code page are converted to
                                    // ISO-8859-1 before writing.
                                    byte[] passIsoBytes = Encoding.Convert(Encoding.Default, Encoding.GetEncoding("iso-8859-1"), getOriginalBytes);
                                    byte xSize = (byte)(varRequest.Size - 3);
                                    // The length byte is clipped to the capacity, and only that
                                    // many converted bytes are written after it.
                                    byte xLength = (byte)Math.Min(txStringValue.Length, xSize);

                                    bw.Write((byte)xSize);
                                    bw.Write((byte)xLength);
                                    bw.Write(passIsoBytes, 0, xLength);
                                    bw.Write((byte)0x00);
                                }
                                else
                                {
                                    xREQ_S_OK = false;
                                }
                                break;
                        }
                        // Be carefull, types must be the same

                    }

                    // Any mismatch aborts the whole message before the checksum or the send. Every
                    // item, not only the mismatched one, is marked BAD_CONFIG_ERROR.
                    if (xREQ_S_OK == false)
                    {
                        foreach (ReadWriteRequest varRequest in valuesList)
                        {
                            Form1.OPCLog.Debug("WRITE error BAD DATA TYPE for item VA:" + varRequest.VA);
                            varRequest.Quality = EnumQuality.BAD_CONFIG_ERROR;
                        }

                        rsiStatus = RsiError.Rsi_Err_BadParameter;
                        return false;
                    }


                    // Must run after all blocks are written, because it is computed from the
                    // buffer built so far; the checksum is then appended as the last 4 bytes.
                    uint xTxBodyChecksum = RsiMessageProc.ComputeTxBodyChecksum((MemoryStream)bw.BaseStream);
                    if (BitConverter.IsLittleEndian)
                    {
                        BinaryStreamExtension.WriteLittleEndianUInt32(bw, xTxBodyChecksum);
                    }
                    else
                    {
                        bw.Write(xTxBodyChecksum);
                    }

                    // send data

                    theNetStream.Write(txMemStream.ToArray(), 0, (int)(txMemStream.Length));

                    // The dump is built only when debug logging is on, after the send, so it does
                    // not change what went out.
                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        byte[] txHeadByte = new byte[16];
                        txMemStream.Seek(0, SeekOrigin.Begin);
                        txMemStream.Read(txHeadByte, 0, 16);

                        // Message size read from header bytes 3 and 4, high byte first, with the
                        // 16 header bytes taken off for the body. Example: 0x00, 0x2E gives 46, a
                        // 30-byte body, and the log shows its first 16 bytes as clipped.
                        int txTCPIPSize = txHeadByte[3] * 256 + txHeadByte[4];
                        int txBodyByteSize = txTCPIPSize - 16;
                        byte[] txBodyByte = new byte[txBodyByteSize];
                        txMemStream.Seek(16, SeekOrigin.Begin);
                        txMemStream.Read(txBodyByte, 0, txBodyByteSize);
                        if (txBodyByteSize <= 16)
                        {
                            Form1.OPCLog.Debug("RsiWriteRequest.SendRequest: TX header: " + BitConverter.ToString(txHeadByte, 0) + " , TX body: " + BitConverter.ToString(txBodyByte, 0));
                        }
                        else
                        {
                            byte[] txBodyByteShort = new byte[16];
                            txBodyByteShort = txBodyByte.Take(16).ToArray();
                            Form1.OPCLog.Debug("RsiWriteRequest.SendRequest: TX header: " + BitConverter.ToString(txHeadByte, 0) + " , TX body (clipped): " + BitConverter.ToString(txBodyByteShort, 0));
                        }
                    }

                    // waiting for the server to reply
                    EnumQuality opcQuality = EnumQuality.GOOD;

                    // Retries until ReadHeaderFromNet reports a header. The loop has no count
                    // limit; an IOException thrown during a read goes to the timeout handler.
                    bool xRxHeaderReadFlag = false;
                    while (!xRxHeaderReadFlag)
                    {
                        xRxHeaderReadFlag = rxHeader.ReadHeaderFromNet(brNet);
                    }
                    // For logging, the received header is written back into bytes.
                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        MemoryStream rxHdrNetStream = new MemoryStream();
                        BinaryWriter rxHdrNetBinaryWriter = new BinaryWriter((Stream)rxHdrNetStream);
                        rxHeader.BuildHeaderForNet(rxHdrNetBinaryWriter);
                        Form1.OPCLog.Debug("RsiWriteRequest.SendRequest: RX header: " + BitConverter.ToString(rxHdrNetStream.ToArray(), 0));
                    }
                    // A bad header checksum sets the status but does not stop processing; the
                    // command code and body are still read, and a later failing check may replace
                    // the status.
                    if (!(rxHeader.IsRxHeaderChecksumOK))
                    {
                        rsiStatus = RsiError.Rsi_Err_BadHeaderChecksum;
                        Form1.OPCLog.Debug("RsiWriteRequest.SendRequest: RX header has a BAD CHECKSUM");
                        retFlag = false;
                    }


                    //  only if write failed, the master will sent back a Generic Answer
                    if (rxHeader.CommandCode == GENERIC_MSG_PROC_ANS)
                    {
                        // A generic answer means the write failed. Its body is read with a
                        // different body type, its error number and return check are kept, and
                        // every item gets BAD_DEVICE_FAILURE. The call returns before rxBody is
                        // read.
                        Form1.OPCLog.Error("WRITE returned an error");

                        EtcpGenericAnswerBody rxErrorBody = new EtcpGenericAnswerBody();
                        rxErrorBody.ReadBodyFromNet(brNet);

                        this.errNo = rxErrorBody.ErrNo;
                        this.retCheck = rxErrorBody.Rc_Trc;
                        rsiStatus = RsiError.Rsi_Err_RxGenericError;
                        if (Form1.OPCLog.IsDebugEnabled)
                        {
                            MemoryStream rxBodyNetStream = new MemoryStream();
                            BinaryWriter rxBodyNetBinaryWriter = new BinaryWriter((Stream)rxBodyNetStream);
                            rxErrorBody.BuildBodyForNet(rxBodyNetBinaryWriter);
                            Form1.OPCLog.Debug("RsiWriteRequest.SendRequest: RX generic error body : " + BitConverter.ToString(rxBodyNetStream.ToArray(), 0));
                        }
                        opcQuality = EnumQuality.BAD_DEVICE_FAILURE;
                        foreach (ReadWriteRequest varRequest in valuesList)
                        {
                            varRequest.Quality = opcQuality;
                        }

                        return false;
                    }

                    // Any other unexpected code still reads the body as a normal answer, so the
                    // stream stays aligned for the next message. Items get BAD_COMM_FAILURE unless
                    // the return-check test below changes that.
                    if (rxHeader.CommandCode != NORMAL_WRITE_ANS)
                    {
                        rsiStatus = RsiError.Rsi_Err_RxBadAnswerCode;
                        opcQuality = EnumQuality.BAD_COMM_FAILURE;
                        retFlag = false;
                    }

                    // The normal reply body is read even after earlier failures, so later checks
                    // can still run on it.
                    rxBody.ReadBodyFromNet(brNet);
                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        MemoryStream rxBodyNetStream = new MemoryStream();
                        BinaryWriter rxBodyNetBinaryWriter = new BinaryWriter((Stream)rxBodyNetStream);
                        rxBody.BuildBodyForNet(rxBodyNetBinaryWriter);
                        Form1.OPCLog.Debug("RsiWriteRequest.SendRequest: RX body : " +
                                            BitConverter.ToString(rxBodyNetStream.ToArray(), 0) + ", CRC=" + rxBody.RxBodyChecksum.ToString("X"));
                    }

                    // A bad body checksum replaces any earlier status but leaves the quality
                    // unchanged.
                    if (!rxBody.IsRxBodyChecksumOK)
                    {
                        rsiStatus = RsiError.Rsi_Err_BadBodyChecksum;

                        retFlag = false;
                    }

                    // A failing return check in the body comes last, so its status and
                    // BAD_DEVICE_FAILURE quality take priority. Example: a wrong answer code
                    // followed by a failing check ends as Rsi_Err_RxBadRetCheck with device
                    // failure.
                    if (rxBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
                    {
                        errNo = rxBody.ErrNo;
                        retCheck = rxBody.Rc_Trc;
                        rsiStatus = RsiError.Rsi_Err_RxBadRetCheck;
                        opcQuality = EnumQuality.BAD_DEVICE_FAILURE;

                        retFlag = false;
                    }


                    // Every item gets the same quality; the reply has no per-item result.
                    foreach (ReadWriteRequest varRequest in valuesList)
                    {
                        varRequest.Quality = opcQuality;
                    }

                    return retFlag;
                }
                catch (IOException ioexc)
                {
                    // IOException from a stream write or read is reported as a timeout, and every
                    // item gets BAD_COMM_FAILURE. errNo and retCheck keep the values reset before
                    // the build.
                    rsiStatus = RsiError.Rsi_Err_TimeOut;
                    Form1.OPCLog.Error("WriteRequest : Timeout ", ioexc);
                    foreach (ReadWriteRequest varRequest in valuesList)
                    {
                        varRequest.Quality = EnumQuality.BAD_COMM_FAILURE;
                    }

                    return false;
                }
                catch (Exception exc)
                {
                    // Any other exception, including one from a closed buffer after Dispose, is
                    // reported as a system exception with BAD_COMM_FAILURE on every item.
                    rsiStatus = RsiError.Rsi_Err_SystemException;
                    Form1.OPCLog.Error("WriteRequest : Exception ", exc);
                    foreach (ReadWriteRequest varRequest in valuesList)
                    {
                        varRequest.Quality = EnumQuality.BAD_COMM_FAILURE;
                    }

                    return false;
                }
            }
        }
    }
}

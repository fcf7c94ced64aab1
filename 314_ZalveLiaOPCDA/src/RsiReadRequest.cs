/*
 * Sends one read request for a set of variables over an RSI connection and decodes the reply into
 * the same request objects. SendRequest serialises a header, a variable count and one 13-byte
 * block per variable into a reusable memory stream, appends a checksum, writes it out, then blocks
 * reading the reply header and body through brNet. Each ReadWriteRequest gets its value and
 * quality from the reply block in the same position, both loops walking the hashtable's values in
 * one order. Results are left in ErrNo, RetCheck and RsiStatus; the boolean is false only for bad
 * parameters, a generic error answer or a bad header or body checksum, while other mismatches are
 * recorded in RsiStatus alone and transfer failures are rethrown after every request is marked
 * bad. Calls on one RsiNetworkStream are serialised through its SerialHandler.
 */
using System.Collections;
using System.Text;
using Softing.OPCToolbox;
using ZalveLia.Opc.Api;
using System;
using System.IO;
using System.Linq;

namespace ZalveLia.OPC.DA
{
    class RsiReadRequest
    {
        /// <summary>
        /// Command code placed in the outgoing header for a read.
        /// </summary>
        private const byte INL_ISXL_READ_QUE = 0x01;

        /// <summary>
        /// Reply command codes: SendRequest compares rxHeader.CommandCode against these same values
        /// written as literals; the normal answer is decoded and the generic one ends the read.
        /// </summary>
        private const byte NORMAL_READ_ANS = 0x81;
        private const byte GENERIC_MSG_PROC_ANS = 0xC1;
        /// <summary>
        /// Fixed part of the request body, the 2-byte variable count; with the header, 13 bytes per
        /// variable and the 4-byte checksum it gives the outgoing MessageLength, e.g. 2 +
        /// RSI_HEADER_SIZE + 39 + 4 for 3 variables.
        /// </summary>
        public const byte RSI_RD_OVERHEAD_SIZE = 2;         // + nVars * 13 + 4
        /// <summary>
        /// Bytes ahead of the value in each reply block: 4 for the address, 1 for the type and 4
        /// for the array size, matching the reads in the decode loop.
        /// </summary>
        public const byte RSI_RD_VAR_BLOCK_OVERHEAD_SIZE = 9; // + value size
        /// <summary>
        /// Size of each request block as written: 4-byte VA, 1-byte type, 4-byte count and 4-byte
        /// size.
        /// </summary>
        public const byte RSI_RD_VAR_BLOCK_SIZE = 13;

        /// <summary>
        /// Built anew for each request, while rxHeader and rxVarBlock are reused across calls and
        /// overwritten by each reply.
        /// </summary>
        RsiCommonHeader txHeader = null;
        RsiCommonHeader rxHeader;

        EtcpReadVariableBlock rxVarBlock;

        /// <summary>
        /// Outcome of the last SendRequest, reset after the parameter checks of each call and
        /// exposed through the properties below.
        /// </summary>
        private uint errNo;
        private IsaReturnedCheck retCheck;
        private RsiError rsiStatus;

        /// <summary>
        /// Number of variables in the last request; after a count mismatch it is replaced by the
        /// count in the reply.
        /// </summary>
        private UInt16 txNumberOfVariable;

        /// <summary>
        /// Scratch fields holding the last value decoded for each type; every reply overwrites them
        /// before the value is copied into its request.
        /// </summary>
        private bool rxBoolValue;
        private sbyte rxSintValue;
        private byte rxUsintValue;
        private Int16 rxIntValue;
        private UInt16 rxUintValue;
        private Int32 rxDintValue;
        private UInt32 rxUdintValue;
        private UInt32 rxTimeValue;
        private UInt32 rxDateValue;
        private float rxRealValue;
        private double rxDoubleValue;
        private Int64 rxLintValue;
        private UInt64 rxUlintValue;
        private byte rxStringSize;
        private byte rxStringMaxSize;

        /// <summary>
        /// Writer and stream reused by every SendRequest; Dispose closes and nulls both, after
        /// which SendRequest throws when it tries to empty the stream.
        /// </summary>
        private BinaryWriter bw;
        private MemoryStream txMemStream;

        /// <summary>
        /// Starts with success status, so the properties read as OK before any request is sent.
        /// </summary>
        public RsiReadRequest()
        {
            rxHeader = new RsiCommonHeader();
            rxVarBlock = new EtcpReadVariableBlock();
            errNo = 0;
            retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
            rsiStatus = RsiError.Rsi_Err_OK;
            txMemStream = new MemoryStream();
            bw = new BinaryWriter(txMemStream);
        }

        //Dispose through closing down BinaryWriter and MemoryStream
        public void Dispose()
        {
            // Each field is set to null after closing, so a second Dispose call does nothing.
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

        #region PROPERTIES
        public uint ErrNo { get { return errNo; } }
        public IsaReturnedCheck RetCheck { get { return retCheck; } }
        public RsiError RsiStatus { get { return rsiStatus; } }
        #endregion PROPERTIES

        /// <summary>
        /// theNetStream carries the request and decides the header form, brNet reads the reply from
        /// the same connection, and each ReadWriteRequest in theRequestList supplies VA, Type and
        /// Size and receives its value and Quality.
        /// </summary>
        public bool SendRequest(Stream theNetStream, BinaryReader brNet, Hashtable theRequestList,
            UInt16 remoteResNumber, UInt16 rsiChannel)
        {
            UInt32 rxME_Crc = 0;
            bool returnValue = true;
            int readCount = 0;
            UInt32 size;
            ICollection readVals;
            UInt32 bodySize;
            UInt32 bytesRead;
            UInt32 rxBodyChecksum;
            UInt16 rxNumberOfVariable;
            // Default lock target; a new object per call excludes no other caller, so only calls
            // on an RsiNetworkStream, which switch to its SerialHandler below, are serialised
            // against each other.
            object lockObject = new object();
            RsiNetworkStream theRsiNetStream = theNetStream as RsiNetworkStream;
            // A null stream or reader returns false before anything is sent; theRequestList itself
            // is not checked, so a null list throws at Count.
            if ((theNetStream == null) || (brNet == null))
            {
                errNo = 0;
                retCheck = IsaReturnedCheck.ISA_RC_BADPARAM;
                rsiStatus = RsiError.Rsi_Err_BadParameter;
                return false;
            }
            // An empty list is refused, so every message sent carries at least one block.
            if (theRequestList.Count == 0)
            {
                errNo = 0;
                retCheck = IsaReturnedCheck.ISA_RC_SRV_TOOMANYVAR;
                rsiStatus = RsiError.Rsi_Err_BadParameter;
                return false;
            }
            if (theNetStream is RsiNetworkStream)
            {
                lockObject = theRsiNetStream.SerialHandler;
            }

            // Send and receive both run under the lock, so another request on the same
            // SerialHandler cannot write or read between this request and its reply.
            lock (lockObject)
            {
                //Build TxHeader
                if ((theNetStream is RsiNetworkStream)) //TCP/Ethernet
                {
                    // The Ethernet form of the header also carries the stream's RemoteRsiAddress;
                    // the serial form has none.
                    txHeader = new RsiCommonHeader(INL_ISXL_READ_QUE, 0, remoteResNumber, rsiChannel,
                        theRsiNetStream.RemoteRsiAddress);
                }
                else // Serial
                {
                    txHeader = new RsiCommonHeader(INL_ISXL_READ_QUE, 0, remoteResNumber, rsiChannel);
                }
                //Build TxBody
                readVals = theRequestList.Values;
                // A list of more than 65535 entries wraps in this cast.
                txNumberOfVariable = (ushort)readVals.Count;

                Form1.OPCLog.Debug("Send Read Request, number of read:" + txNumberOfVariable);
                // MessageLength counts the whole message including header and checksum: for 2
                // variables, 2 + RSI_HEADER_SIZE + 26 + 4.
                bodySize = RSI_RD_OVERHEAD_SIZE //overhead
                            + RsiCommonHeader.RSI_HEADER_SIZE //header
                            + RSI_RD_VAR_BLOCK_SIZE * (uint)txNumberOfVariable //variable block overhead
                            + 4u; //ChckSum

                //Fill the packet
                txHeader.MessageLength = bodySize;

                //Initialize error
                errNo = 0;
                // Status is reset here, after the parameter checks, so a failure from an earlier
                // call does not carry into this one.
                retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
                rsiStatus = RsiError.Rsi_Err_OK;

                //Write outgoing packet
                try
                {
                    // Truncate and rewind the shared stream; without this the previous message's
                    // bytes would stay in the buffer and ToArray would send them again.
                    txMemStream.SetLength(0);
                    txMemStream.Position = 0;


                    txHeader.BuildHeaderForNet(bw);

                    // Each multi-byte field uses the little-endian extension on little-endian
                    // hosts and the plain BinaryWriter method otherwise; the same pattern repeats
                    // for every field below and in the decoder.
                    if (BitConverter.IsLittleEndian == true)
                    {
                        bw.WriteLittleEndianUInt16(txNumberOfVariable);
                    }
                    else
                    {
                        bw.Write((UInt16)txNumberOfVariable);
                    }

                    // One block per request in the hashtable's value order; reply blocks are
                    // matched to requests by this same order, not by VA.
                    foreach (ReadWriteRequest request in readVals)
                    {
                        if (BitConverter.IsLittleEndian == true)
                        {
                            bw.WriteLittleEndianUInt32(request.VA);
                        }
                        else
                        {
                            bw.Write((UInt32)request.VA);
                        }

                        bw.Write((byte)request.Type);

                        if (BitConverter.IsLittleEndian == true)
                        {
                            // Every block is sent with a fixed count of 1.
                            bw.WriteLittleEndianUInt32(1);
                        }
                        else
                        {
                            bw.Write((UInt32)1);
                        }

                        size = request.Size;
                        if (BitConverter.IsLittleEndian == true)
                        {
                            bw.WriteLittleEndianUInt32(size);
                        }
                        else
                        {
                            bw.Write(size);
                        }
                    }

                    // The checksum is computed from the stream holding the header and blocks and
                    // only then appended, so it is not part of its own input.
                    rxME_Crc = RsiMessageProc.ComputeTxBodyChecksum((MemoryStream)bw.BaseStream);
                    if (BitConverter.IsLittleEndian == true)
                    {
                        bw.WriteLittleEndianUInt32(rxME_Crc);
                    }
                    else
                    {
                        bw.Write(rxME_Crc);
                    }

                    Form1.OPCLog.Debug("Read Request: TX message, size = " + bodySize);


                    //Send Request
                    theNetStream.Write(txMemStream.ToArray(), 0, (int)txMemStream.Length);

                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        // Log dump: the first 16 bytes are taken as the header and bytes 3 and 4
                        // as a high-then-low length, so 0x00 and 0x3B give 59 - 16 = 43 body bytes
                        // to show.
                        byte[] txHeaderArray = new byte[16]; //Rsi Net header length
                        txMemStream.Seek(0, SeekOrigin.Begin);
                        txMemStream.Read(txHeaderArray, 0, 16);

                        int txBodyLen = txHeaderArray[3] * 256 + txHeaderArray[4] - 16;
                        byte[] txbody = new byte[txBodyLen];
                        txMemStream.Seek(16, SeekOrigin.Begin);
                        txMemStream.Read(txbody, 0, txBodyLen);

                        // Bodies longer than 16 bytes are clipped to their first 16 for the log.
                        if (txBodyLen <= 16)
                        {
                            Form1.OPCLog.Debug("RsiReadRequest.SendRequest: TX header: " +
                                  BitConverter.ToString(txHeaderArray, 0) + " , TX body: " + BitConverter.ToString(txbody, 0));
                        }
                        else
                        {
                            byte[] tmp = new byte[16];
                            tmp = txbody.Take(16).ToArray();

                            Form1.OPCLog.Debug("RsiReadRequest.SendRequest: TX header: " +
                                BitConverter.ToString(txHeaderArray, 0) + " , TX body (clipped): " + BitConverter.ToString(tmp, 0));
                        }
                    }

                    //Receive header
                    bool headerIsOk = false;
                    //Check rx Header
                    while (headerIsOk == false)
                    {
                        // Each false result from ReadHeaderFromNet causes another read from brNet;
                        // this loop has no retry limit.
                        headerIsOk = rxHeader.ReadHeaderFromNet(brNet);
                    }

                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        // The parsed header is rebuilt with BuildHeaderForNet only to log it.
                        MemoryStream stmRxHeader = new MemoryStream();
                        BinaryWriter bwRxHeader = new BinaryWriter(stmRxHeader);
                        rxHeader.BuildHeaderForNet(bwRxHeader);
                        Form1.OPCLog.Debug("RsiReadRequest.SendRequest: RX header: " +
                          BitConverter.ToString(stmRxHeader.ToArray(), 0));
                    }



                    // A bad header checksum makes the result false but does not stop the body from
                    // being read and decoded.
                    if (!rxHeader.IsRxHeaderChecksumOK)
                    {
                        rsiStatus = RsiError.Rsi_Err_BadHeaderChecksum;
                        Form1.OPCLog.Debug("RsiReadRequest.SendRequest: RX header has a BAD CHECKSUM");
                        returnValue = false;

                    }

                    //Receive body
                    bodySize = rxHeader.MessageLength;

                    // bytesRead starts at the header size and grows with each field decoded; at
                    // the end it is compared with the reply's MessageLength.
                    bytesRead = RsiCommonHeader.RSI_HEADER_SIZE;


                    // 0xC1 equals GENERIC_MSG_PROC_ANS: the reply carries an error body instead of
                    // values, so its ErrNo and Rc_Trc are copied out, every request is marked bad
                    // with device failure and false is returned without reading any variable
                    // block.
                    if (rxHeader.CommandCode == (byte)0xC1)
                    {
                        RsiGenericAnswerBody genAnswerBody = new RsiGenericAnswerBody();
                        genAnswerBody.ReadBodyFromNet(brNet);
                        errNo = genAnswerBody.ErrNo;
                        retCheck = genAnswerBody.Rc_Trc;
                        rsiStatus = RsiError.Rsi_Err_RxGenericError;

                        if (Form1.OPCLog.IsDebugEnabled)
                        {
                            MemoryStream stmGenRespBody = new MemoryStream();
                            BinaryWriter bwGenRespBody = new BinaryWriter(stmGenRespBody);
                            genAnswerBody.BuildBodyForNet(bwGenRespBody);
                            Form1.OPCLog.Debug("RsiReadRequest.SendRequest: RX generic error body : " +
                              BitConverter.ToString(stmGenRespBody.ToArray(), 0));
                        }

                        foreach (ReadWriteRequest request in readVals)
                        {
                            request.Quality = EnumQuality.OPC_QUALITY_BAD |
                                                   EnumQuality.OPC_QUALITY_DEVICE_FAILURE;
                        }
                        return false;
                    }
                    // Any code other than the normal answer 0x81 is logged and recorded, but
                    // decoding goes on as if it were a read answer.
                    if (rxHeader.CommandCode != (byte)0x81)
                    {
                        rsiStatus = RsiError.Rsi_Err_RxBadAnswerCode;
                        Form1.OPCLog.Error("ReadRequest : Bad READ answer code from the target");
                    }
                    //Read the full packet
                    bodySize = rxHeader.MessageLength;
                    // A reply shorter than header plus checksum cannot hold a body; the throw
                    // lands in the last catch below, which marks every request bad and rethrows.
                    if (bodySize < RsiCommonHeader.RSI_HEADER_SIZE + 4u)
                    {
                        rsiStatus = RsiError.Rsi_Err_RxBadAnswerSize;
                        Form1.OPCLog.Error("ReadRequest : Message length too small, RX=" + bodySize);
                        throw new InvalidDataException("ReadRequest : Message length too small");
                    }
                    // Payload length without header and checksum; for MessageLength =
                    // RSI_HEADER_SIZE + 19 this is 15: a 2-byte count and one 9-byte block with a
                    // 4-byte value.
                    UInt32 rawData = bodySize - RsiCommonHeader.RSI_HEADER_SIZE - 4; //Without checksum
                    MemoryStream stmBody = new System.IO.MemoryStream();
                    BinaryWriter bwBody = new BinaryWriter(stmBody);
                    UInt32 remainingData = rawData;
                    // Collects the payload in chunks of at most 4096 bytes, so 10000 bytes arrive
                    // as 4096, 4096 and 1808; an empty chunk means the reader hit end of stream
                    // and the loop stops with a short body.
                    while (remainingData > 0)
                    {
                        byte[] chunk = brNet.ReadBytes((int)Math.Min(remainingData, 4096u));
                        bwBody.Write(chunk);
                        if (chunk.Length == 0)
                        {
                            break;
                        }
                        remainingData -= (uint)chunk.Length;
                    }
                    byte[] packetBody = stmBody.ToArray();

                    // The expected checksum is computed from the collected payload before it is
                    // rewound for decoding, and compared with the received one after the blocks
                    // are decoded.
                    rxME_Crc = RsiMessageProc.ComputeRxBodyChecksum(stmBody);

                    //We have the full body, let's work with it
                    stmBody.Position = 0;
                    BinaryReader brBody = new System.IO.BinaryReader(stmBody);

                    if (BitConverter.IsLittleEndian == true)
                    {
                        rxNumberOfVariable = brBody.ReadLittleEndianUInt16();
                    }
                    else
                    {
                        rxNumberOfVariable = brBody.ReadUInt16();
                    }
                    bytesRead += 2;

                    // A count mismatch is recorded and txNumberOfVariable takes the reply's count,
                    // but the loop below still walks readVals, one block per request.
                    if (txNumberOfVariable != rxNumberOfVariable)
                    {
                        Form1.OPCLog.Error("ReadRequest : Bad READ answer var count from the target");
                        rsiStatus = RsiError.Rsi_Err_RxBadVarCount;
                        txNumberOfVariable = rxNumberOfVariable; //the new one we read
                    }

                    // Set once a block has an unknown type; its value length is then unknown, so
                    // no later block can be located and each remaining request is marked bad
                    // without reading.
                    bool blocksMisaligned = false;
                    //loop reading each variable
                    foreach (ReadWriteRequest request in readVals)
                    {
                        if (blocksMisaligned)
                        {
                            request.Quality = EnumQuality.OPC_QUALITY_BAD | EnumQuality.OPC_QUALITY_COMM_FAILURE;
                            continue;
                        }
                        // If the payload is shorter than the blocks, these reads throw
                        // EndOfStreamException, an IOException handled by the second catch below.
                        if (BitConverter.IsLittleEndian == true)
                        {
                            rxVarBlock.VariableVA = brBody.ReadLittleEndianUInt32();
                        }
                        else
                        {
                            rxVarBlock.VariableVA = brBody.ReadUInt32();
                        }
                        bytesRead += 4;

                        rxVarBlock.VariableType = (IsaVariableIXLSimpleType)brBody.ReadByte();
                        bytesRead += 1;

                        if (BitConverter.IsLittleEndian == true)
                        {
                            rxVarBlock.ArraySize = brBody.ReadLittleEndianUInt32();
                        }
                        else
                        {
                            rxVarBlock.ArraySize = brBody.ReadUInt32();
                        }
                        bytesRead += 4;

                        // A type mismatch is only logged; the value is decoded and stored by the
                        // type in the reply, not the one requested.
                        if (request.Type != rxVarBlock.VariableType)
                        {
                            Form1.OPCLog.Error("READ answer contains bad variable type, TX=" +
                                request.Type + ", RX=" + rxVarBlock.VariableType);
                        }

                        // Quality is set to good before the value is decoded. An unknown type
                        // reports bad quality and stops decoding of the blocks after it.
                        request.Quality = EnumQuality.OPC_QUALITY_GOOD |
                                               EnumQuality.OPC_QUALITY_NON_SPECIFIC;

                        // Each case reads the value size of its type and adds it to bytesRead;
                        // Time and Date are read as 32-bit unsigned and stored through ValueUInt32
                        // like Udint.
                        switch (rxVarBlock.VariableType)
                        {
                            case IsaVariableIXLSimpleType.IsaBool:
                                //The value to be read
                                rxBoolValue = brBody.ReadBoolean();
                                bytesRead += 1;
                                request.ValueBool = rxBoolValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaSint:
                                rxSintValue = brBody.ReadSByte();
                                bytesRead += 1;
                                request.ValueSbyte = rxSintValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaDint:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxDintValue = brBody.ReadLittleEndianInt32();
                                }
                                else
                                {
                                    rxDintValue = brBody.ReadInt32();
                                }
                                bytesRead += 4;
                                request.ValueInt32 = rxDintValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaTime: //UDINT
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxTimeValue = brBody.ReadLittleEndianUInt32();
                                }
                                else
                                {
                                    rxTimeValue = brBody.ReadUInt32();
                                }
                                bytesRead += 4;
                                request.ValueUInt32 = rxTimeValue;
                                break;

                            case IsaVariableIXLSimpleType.IsaReal:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxRealValue = brBody.ReadLittleEndianFloat();
                                }
                                else
                                {
                                    rxRealValue = brBody.ReadSingle();
                                }
                                bytesRead += 4;
                                request.ValueFloat = rxRealValue;
                                break;

                            case IsaVariableIXLSimpleType.IsaLreal:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxDoubleValue = brBody.ReadLittleEndianDouble();
                                }
                                else
                                {
                                    rxDoubleValue = brBody.ReadDouble();
                                }
                                bytesRead += 8;
                                request.ValueDouble = rxDoubleValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaUsint:
                                rxUsintValue = brBody.ReadByte();
                                bytesRead += 1;
                                request.ValueByte = rxUsintValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaInt:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxIntValue = brBody.ReadLittleEndianInt16();
                                }
                                else
                                {
                                    rxIntValue = brBody.ReadInt16();
                                }
                                bytesRead += 2;
                                request.ValueInt16 = rxIntValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaUint:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxUintValue = brBody.ReadLittleEndianUInt16();
                                }
                                else
                                {
                                    rxUintValue = brBody.ReadUInt16();
                                }
                                bytesRead += 2;
                                request.ValueUInt16 = (UInt16)rxUintValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaUdint:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxUdintValue = brBody.ReadLittleEndianUInt32();
                                }
                                else
                                {
                                    rxUdintValue = brBody.ReadUInt32();
                                }
                                bytesRead += 4;
                                request.ValueUInt32 = rxUdintValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaDate: //UDINT
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxDateValue = brBody.ReadLittleEndianUInt32();
                                }
                                else
                                {
                                    rxDateValue = brBody.ReadUInt32();
                                }
                                bytesRead += 4;
                                request.ValueUInt32 = rxDateValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaLint:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxLintValue = brBody.ReadLittleEndianInt64();
                                }
                                else
                                {
                                    rxLintValue = brBody.ReadInt64();
                                }
                                bytesRead += 8;
                                request.ValueInt64 = rxLintValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaUlint:
                                if (BitConverter.IsLittleEndian == true)
                                {
                                    rxUlintValue = brBody.ReadLittleEndianUInt64();
                                }
                                else
                                {
                                    rxUlintValue = brBody.ReadUInt64();
                                }
                                bytesRead += 8;
                                request.ValueUInt64 = rxUlintValue;
                                break;
                            case IsaVariableIXLSimpleType.IsaString:
                                // Strings carry a max-size byte and an actual-size byte, then the
                                // characters and a terminating byte; only the actual size is used,
                                // so 3 characters consume 2 + 3 + 1 = 6 bytes.
                                rxStringMaxSize = brBody.ReadByte();
                                rxStringSize = brBody.ReadByte();
                                bytesRead += 2;

                                Byte[] rxStrngBytes = brBody.ReadBytes(rxStringSize);
                                brBody.ReadByte(); //we don't want the terminating 0
                                bytesRead += (uint)rxStringSize + 1;

                                // The bytes are taken as ISO-8859-1, converted to the system
                                // default encoding and then decoded with that same default
                                // encoding.
                                Byte[] convertedString = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("iso-8859-1"),
                                    System.Text.Encoding.Default, rxStrngBytes);
                                Encoding ascii = Encoding.Default;
                                String convertedToStr = ascii.GetString(convertedString);
                                request.ValueString = convertedToStr;
                                break;
                            default:
                                // Unknown type: no value is read and blocksMisaligned stops
                                // decoding for every following request.
                                request.Quality = EnumQuality.OPC_QUALITY_BAD | EnumQuality.OPC_QUALITY_COMM_FAILURE;
                                blocksMisaligned = true;
                                break;
                        }
                        readCount++;
                    } //end of var loop

                    // The checksum follows the payload on the network reader; rawData left it out,
                    // so it is read from brNet rather than brBody.
                    if (BitConverter.IsLittleEndian == true)
                    {
                        rxBodyChecksum = brNet.ReadLittleEndianUInt32();
                    }
                    else
                    {
                        rxBodyChecksum = brNet.ReadUInt32();
                    }

                    if (Form1.OPCLog.IsDebugEnabled)
                    {
                        if (packetBody.Length <= 16)
                        {
                            Form1.OPCLog.Debug("RsiReadRequest.SendRequest: RX body: " +
                                BitConverter.ToString(packetBody, 0) + ", CRC=" + rxBodyChecksum.ToString("X"));
                        }
                        else
                        {
                            byte[] tmp = new byte[16];
                            tmp = packetBody.Take(16).ToArray();

                            Form1.OPCLog.Debug("RsiReadRequest.SendRequest: RX body (clipped): " +
                                  BitConverter.ToString(tmp, 0) + ", CRC=" + rxBodyChecksum.ToString("X"));
                        }
                    }

                    //Check body checksum
                    if (rxME_Crc != rxBodyChecksum)
                    {
                        // A checksum mismatch makes the result false, but the values already
                        // stored in the requests and their good quality are kept.
                        rsiStatus = RsiError.Rsi_Err_BadBodyChecksum;
                        returnValue = false;
                    }

                    if (stmBody != null)
                    {
                        stmBody.Close();
                        stmBody = null;
                    }

                    if (bwBody != null)
                    {
                        bwBody.Close();
                        bwBody = null;
                    }

                    if (brBody != null)
                    {
                        brBody.Close();
                        brBody = null;
                    }

                    //We have read the checksum
                    bytesRead += 4;

                    Form1.OPCLog.Debug("Read Request: RX OVER, unlocked cache, size = " + bytesRead);

                    // Cross-check of the decoded length with the reply's MessageLength, e.g.
                    // RSI_HEADER_SIZE + 2 + 9 + 4 + 4 for one Dint; a mismatch only sets the
                    // status.
                    if (bytesRead != bodySize)
                    {
                        rsiStatus = RsiError.Rsi_Err_RxBadAnswerSize;
                        Form1.OPCLog.Error("ReadRequest : Message length mismatch, TX=" + bodySize + ", RX=" + bytesRead);
                    }
                } //end of try

                catch (System.TimeoutException mTEx)
                {
                    // Timeouts mark every request bad with a communication failure, set the
                    // timeout status and rethrow to the caller.
                    rsiStatus = RsiError.Rsi_Err_TimeOut;
                    int x = mTEx.GetHashCode();
                    foreach (ReadWriteRequest request in readVals)
                    {
                        request.Quality = EnumQuality.OPC_QUALITY_BAD | EnumQuality.OPC_QUALITY_COMM_FAILURE;
                    }

                    throw; //rethrow, to be catched at upper level
                }

                catch (System.IO.IOException mIEx)
                {
                    // IOException, including EndOfStreamException from a short payload, maps to
                    // the system-exception status rather than the timeout one.
                    rsiStatus = RsiError.Rsi_Err_SystemException;
                    int x = mIEx.GetHashCode();
                    foreach (ReadWriteRequest request in readVals)
                    {
                        request.Quality = EnumQuality.OPC_QUALITY_BAD | EnumQuality.OPC_QUALITY_COMM_FAILURE;
                    }

                    throw; //rethrow, to be catched at upper level
                }

                catch (Exception mEx)
                {
                    // Remaining exceptions, including the InvalidDataException for a short
                    // MessageLength, get the same handling; this clause has to stay last so the
                    // more specific catches above still match.
                    rsiStatus = RsiError.Rsi_Err_SystemException;
                    int x = mEx.GetHashCode();
                    foreach (ReadWriteRequest request in readVals)
                    {
                        request.Quality = EnumQuality.OPC_QUALITY_BAD | EnumQuality.OPC_QUALITY_COMM_FAILURE;
                    }
                    throw; //rethrow, to be catched at upper level
                }

                // True unless a parameter check, a generic answer or a checksum failed; statuses
                // set without clearing returnValue have to be read from RsiStatus.
                return returnValue;
            }
        }

    }
}

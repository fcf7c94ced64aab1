/*
 * Builds a write PDU for the variables in a request table, sends it through
 * IDeviceConnect.SendIXLMessage, and reads the answer to set the quality of the request items and
 * the error fields. SendRequest first works out the message length from each item's type and
 * stores it in the outgoing header. It then clears the shared memory stream and writes the header,
 * the variable count, each item's VA, type, value count and value, and finally the integrity flag.
 * If any item's boxed value does not match its declared type, nothing is sent and every item is
 * marked BAD_DATA_TYPE. After a call, ErrNo, RetCheck and EtcpStatus describe the outcome, and
 * Dispose closes the stream and the writer.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{

    /// <summary>
    /// Filling and sending a WriteRequest to target station
    /// </summary>
    class CipWriteRequest
    {
        /// <summary>
        /// Command code given to the outgoing header in the constructor; it stays the same for
        /// every request this instance sends.
        /// </summary>
        private const byte INL_ISXL_WRITE_QUE = 0x02;
        /// <summary>
        /// Answer code for a normal write. Any answer code other than this one or
        /// GENERIC_MSG_PROC_ANS sets Etcp_Err_RxBadAnswerCode and DEVICE_FAILURE quality, but the
        /// body is still read afterwards.
        /// </summary>
        private const byte NORMAL_WRITE_ANS = 0x82;
        /// <summary>
        /// Answer code for a generic error. The body is then read into a fresh
        /// CipGenericAnswerBody, every item gets COMM_FAILURE, and SendRequest returns false
        /// without touching rxBody.
        /// </summary>
        private const byte GENERIC_MSG_PROC_ANS = 0xc2;

        /// <summary>
        /// ETCP PDU defines common to all Request and answer
        /// </summary>
        private CipCommonHeader txHeader;
        /// <summary>
        /// The answer header and body are reused by every SendRequest call; the header's
        /// CommandCode, read from each answer, decides which of the three answer paths runs.
        /// </summary>
        private readonly CipCommonHeader rxHeader;
        private readonly CipGenericAnswerBody rxBody;

        /// <summary>
        /// Set just before sending and written as the very last byte of the request.
        /// </summary>
        private byte integrityFlag; // This flag is recopied in the answer
        /// <summary>
        /// Taken from the request table's count and cast to ushort, so a count above 65535 keeps
        /// only its low 16 bits.
        /// </summary>
        private ushort numberOfVariable;

        //----------------------------------------------------------------
        // --> WARNING : DO NOT make local. It will slow dramatically	 <--
        // --> the req :: array and output :: byte[size] allocation	     <--
        //----------------------------------------------------------------
        // IXL simple type
        bool txBoolValue;
        /// <summary>
        /// Each of these fields is set only when the item's boxed Value has the matching CLR type,
        /// and it then holds the last value written for that type.
        /// </summary>
        sbyte txSintValue;
        byte txUsintValue;
        short txIntValue;
        ushort txUintValue;
        int txDintValue;
        uint txUdintValue;
        /// <summary>
        /// Time and Date are both carried as uint and written with the same 4-byte path as Udint.
        /// </summary>
        uint txTimeValue;
        uint txDateValue;
        float txRealValue;
        double txDoubleValue;
        long txLintValue;
        ulong txUlintValue;
        string txStringValue;

        /// <summary>
        /// The BinaryStream that will be used to send data    
        /// </summary>
        BinaryWriter bw;
        /// <summary>
        /// Shared buffer for the outgoing PDU. SendRequest truncates it at the start of every call
        /// so one instance can send many requests, and its whole contents are handed to
        /// SendIXLMessage.
        /// </summary>
        MemoryStream txMemStream;

        /// <summary>
        /// These three fields are reset at the start of each SendRequest and set by whichever
        /// failure path runs; they are read through the properties below.
        /// </summary>
        private uint errNo;
        private IsaReturnedCheck retCheck;
        private EtcpError etcpStatus;

        /// <summary>
        /// Resource id passed to both headers and given to SendIXLMessage, which places it in front
        /// of the PDU as two bytes.
        /// </summary>
        private readonly ushort m_notificationID;

        /// <summary>
        /// Constructor that initialize the header for Write request.
        /// </summary>
        public CipWriteRequest(ushort notificationID)
        {

            // The outgoing header is built once; only its MessageLength is changed, once per
            // SendRequest call.
            txHeader = new CipCommonHeader(INL_ISXL_WRITE_QUE, 0, notificationID);
            // Its CommandCode is checked only after ReadHeaderFromNet has read an answer into it.
            rxHeader = new CipCommonHeader(0, 0, notificationID);
            rxBody = new CipGenericAnswerBody();

            errNo = 0;
            retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
            etcpStatus = EtcpError.Etcp_Err_OK;

            // Keep it for each variable to write
            txMemStream = new MemoryStream();
            // Chars of string values are encoded with Encoding.Default when this writer writes
            // them.
            bw = new BinaryWriter(txMemStream, System.Text.Encoding.Default);
            m_notificationID = notificationID;
        }

        /// <summary>
        /// Closes the stream and then the writer and nulls both fields; SendRequest must not be
        /// called afterwards, since it uses both.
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
        /// return the value of Error number
        /// </summary>
        public uint ErrNo { get { return errNo; } }

        /// <summary>
        /// retCheck returned by the answer
        /// </summary>
        public IsaReturnedCheck RetCheck { get { return retCheck; } }


        /// <summary>
        /// Etcp status of request 
        /// (see enum eEtcpError_t for meaning).
        /// </summary>
        public EtcpError EtcpStatus { get { return etcpStatus; } }

        /// <summary>
        /// Send request to targer station
        /// For one request we send several writes values
        /// </summary>
        public bool SendRequest(NetworkStream theNetStream, BinaryReader br, Hashtable theRequestList, bool targetLockable)
        {
            // Stays true unless the answer code or the returned check shows a failure; the early
            // failure paths return false directly.
            bool bRetValue = true;
            // Set by any item whose value type does not match its declared type. It is checked
            // only after all items have been serialized, and then the whole request is dropped.
            bool bVarFlag = false; // Type flag
            uint valueOffset;
            uint header;

            // Quality written to every item on the normal answer path; the failure branches below
            // replace it before it is applied.
            Softing.OPCToolbox.EnumQuality quality = Softing.OPCToolbox.EnumQuality.GOOD;

            ICollection valueCollection = theRequestList.Values;

            // The same collection is walked three times (length, payload, quality), so it must not
            // change while this call runs.
            numberOfVariable = (ushort)valueCollection.Count;

            // Calculate the PDU message length
            valueOffset = 8; // ETCP header
            valueOffset += 2; // # of variable

            valueOffset++; // Integrity flag

            // Every item counts 9 fixed bytes: 4 for the VA, 1 for the type and 4 for the value
            // count. The switch then adds the size of the value itself.
            foreach (ReadWriteRequest variable in valueCollection)
            {
                valueOffset += 4;// VA

                valueOffset++;// Type

                valueOffset += 4; // value

                // Calculate the message length. Depend on type
                IsaVariableIXLSimpleType varType = variable.Type;
                // A type missing from this switch adds no value bytes to the length.
                switch (varType)
                {
                    case IsaVariableIXLSimpleType.IsaBool:
                    case IsaVariableIXLSimpleType.IsaSint:
                    case IsaVariableIXLSimpleType.IsaUsint: valueOffset += 1;
                        break;

                    case IsaVariableIXLSimpleType.IsaInt:
                    case IsaVariableIXLSimpleType.IsaUint: valueOffset += 2;
                        break;

                    case IsaVariableIXLSimpleType.IsaDint:
                    case IsaVariableIXLSimpleType.IsaTime:
                    case IsaVariableIXLSimpleType.IsaReal:
                    case IsaVariableIXLSimpleType.IsaUdint:
                    case IsaVariableIXLSimpleType.IsaDate: valueOffset += 4;
                        break;

                    case IsaVariableIXLSimpleType.IsaLint:
                    case IsaVariableIXLSimpleType.IsaUlint:
                    case IsaVariableIXLSimpleType.IsaLreal: valueOffset += 8;
                        break;

                    // String data is max-size byte, length byte, chars and a trailing zero, so
                    // "ABC" counts 3 + 3 = 6. The length here uses the string truncated to
                    // Size - 3, as the payload below does.
                    case IsaVariableIXLSimpleType.IsaString: txStringValue = variable.ValueString;
                        // Size minus 3 is cast to byte, so a Size below 3 wraps; for example, Size
                        // 2 gives 255 as the cap. With Size 10 and "ABC", the cap is 7, and this
                        // adds 3 + 3 = 6.
                        valueOffset += (uint)(Math.Min(txStringValue.Length, (byte)(variable.Size - 3)) + 3);
                        break;
                }
            }
            // The length includes the 8-byte header itself. For example, one IsaInt item gives 8 +
            // 2 + 1 + 9 + 2 = 22, and one IsaString "ABC" with Size 10 gives 11 + 9 + 6 = 26.
            txHeader.MessageLength = valueOffset;

            // Init the return code
            errNo = 0;
            // The status fields are cleared before the try block, so each call reports only its
            // own outcome.
            retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
            etcpStatus = EtcpError.Etcp_Err_OK;

            try
            {
                // Keep for each read
                // Before that need to clear the stream
                txMemStream.SetLength(0);
                // SetLength(0) drops the previous request's bytes, and Position is reset so
                // writing starts again at offset 0.
                txMemStream.Position = 0;

                // Build ETCP header, convert to network order
                txHeader.BuildHeaderForNet(bw);

                // Number of variables
                if (BitConverter.IsLittleEndian)
                {
                    // The branch picks the writer by host byte order, as every multi-byte field
                    // below does.
                    bw.WriteLittleEndianUInt16(numberOfVariable);
                }
                else
                {
                    bw.Write(numberOfVariable);
                }

                // Variable for each variable

                foreach (ReadWriteRequest variable in valueCollection)
                {
                    // VA : in network order
                    header = variable.VA;
                    // OR sets bit 31 and leaves the other VA bits as they are; for example, VA
                    // 0x00001234 goes out as 0x80001234 when targetLockable is true.
                    if (targetLockable)
                    {
                        // Bit 31 indicate if blocked by upload.
                        header |= 0x80000000;
                    }
                    if (BitConverter.IsLittleEndian)
                    {
                        bw.WriteLittleEndianUInt32(header);
                    }
                    else
                    {
                        bw.Write(header);
                    }

                    // Here is the data. Write type, number of value, datas.
                    bw.Write((byte)variable.Type);
                    // The value count is always 1. It fills the 4 value bytes counted in the
                    // length pass.
                    if (BitConverter.IsLittleEndian)
                    {
                        bw.WriteLittleEndianUInt32(1);         // Number of value
                    }
                    else
                    {
                        bw.Write(1);         // Number of value
                    }
                    // Cast data to write
                    switch (variable.Type)
                    {
                        // Each case writes the value only when the boxed Value has exactly the
                        // expected type. Otherwise, for example with an int boxed for IsaSint, it
                        // writes nothing for that item, sets bVarFlag and goes on to the next
                        // item.
                        case IsaVariableIXLSimpleType.IsaBool:
                            {
                                if (variable.Value is bool)
                                {
                                    txBoolValue = variable.ValueBool;
                                    // One byte is written through BinaryWriter.Write(bool).
                                    bw.Write(txBoolValue);
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaSint:
                            {
                                if (variable.Value is sbyte)
                                {
                                    txSintValue = variable.ValueSbyte;
                                    bw.Write(txSintValue);
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // A Dint needs a boxed int; a boxed uint or short does not count as a
                        // match.
                        case IsaVariableIXLSimpleType.IsaDint:
                            {
                                if (variable.Value is int)
                                {
                                    txDintValue = variable.ValueInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianInt32(txDintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txDintValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // A Time needs a boxed uint and is written like Udint.
                        case IsaVariableIXLSimpleType.IsaTime:
                            {
                                if (variable.Value is uint)
                                {
                                    txTimeValue = variable.ValueUInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianUInt32(txTimeValue);
                                    }
                                    else
                                    {
                                        bw.Write(txTimeValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // A Real needs a boxed float; a double value for an IsaReal item sets
                        // bVarFlag.
                        case IsaVariableIXLSimpleType.IsaReal:
                            {
                                if (variable.Value is float)
                                {
                                    txRealValue = variable.ValueFloat;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianFloat(txRealValue);
                                    }
                                    else
                                    {
                                        bw.Write(txRealValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // An Lreal needs a boxed double and writes 8 bytes, matching the 8 bytes
                        // counted for IsaLreal above.
                        case IsaVariableIXLSimpleType.IsaLreal:
                            {
                                if (variable.Value is double)
                                {
                                    txDoubleValue = variable.ValueDouble;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianDouble(txDoubleValue);
                                    }
                                    else
                                    {
                                        bw.Write(txDoubleValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // A Usint needs a boxed byte and writes a single byte.
                        case IsaVariableIXLSimpleType.IsaUsint:
                            {
                                if (variable.Value is byte)
                                {
                                    txUsintValue = variable.ValueByte;
                                    bw.Write(txUsintValue);
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // An Int needs a boxed short and writes 2 bytes.
                        case IsaVariableIXLSimpleType.IsaInt:
                            {
                                if (variable.Value is short)
                                {
                                    txIntValue = variable.ValueInt16;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianInt16(txIntValue);
                                    }
                                    else
                                    {
                                        bw.Write(txIntValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }
                        // A Uint needs a boxed ushort and writes 2 bytes.
                        case IsaVariableIXLSimpleType.IsaUint:
                            {
                                if (variable.Value is ushort)
                                {
                                    txUintValue = variable.ValueUInt16;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianUInt16(txUintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txUintValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaUdint:
                            {
                                if (variable.Value is uint)
                                {
                                    txUdintValue = variable.ValueUInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianUInt32(txUdintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txUdintValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // A Lint needs a boxed long and writes 8 bytes.
                        case IsaVariableIXLSimpleType.IsaLint:
                            {
                                if (variable.Value is long)
                                {
                                    txLintValue = variable.ValueInt64;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianInt64(txLintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txLintValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // A Ulint needs a boxed ulong and writes 8 bytes.
                        case IsaVariableIXLSimpleType.IsaUlint:
                            {
                                if (variable.Value is ulong)
                                {
                                    txUlintValue = variable.ValueUInt64;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianUInt64(txUlintValue);
                                    }
                                    else
                                    {
                                        bw.Write(txUlintValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // A Date needs a boxed uint and is written like Time.
                        case IsaVariableIXLSimpleType.IsaDate:
                            {
                                if (variable.Value is uint)
                                {
                                    txDateValue = variable.ValueUInt32;
                                    if (BitConverter.IsLittleEndian)
                                    {
                                        bw.WriteLittleEndianUInt32(txDateValue);
                                    }
                                    else
                                    {
                                        bw.Write(txDateValue);
                                    }
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }

                        // For "ABC" with Size 10, the bytes written are 07, 03, 'A', 'B', 'C', 00,
                        // the same 6 bytes counted in the length pass.
                        case IsaVariableIXLSimpleType.IsaString:
                            {
                                if (variable.Value is string)
                                {
                                    txStringValue = variable.ValueString;
                                    char[] tmpStringValue = txStringValue.ToCharArray();
                                    byte dataMaxSize;
                                    byte sizeOfString;

                                    // This cap uses the same byte cast as the length pass, so both
                                    // passes agree on how many chars are written.
                                    dataMaxSize = (byte)(variable.Size - 3);
                                    // A string longer than the cap is cut; for example,
                                    // "ABCDEFGHIJ" with Size 10 sends only "ABCDEFG" with a length
                                    // byte of 7.
                                    sizeOfString = (byte)(Math.Min(txStringValue.Length, dataMaxSize));

                                    // Length of string attribute
                                    bw.Write(dataMaxSize);
                                    // Actual length of string
                                    bw.Write(sizeOfString);
                                    // Writes only sizeOfString characters, so the string is cut
                                    // to the declared length.
                                    bw.Write(tmpStringValue, 0, sizeOfString);
                                    // The trailing zero is written even when the string was cut.
                                    bw.Write((byte)0x00);// Filled  with 0
                                }
                                else
                                {
                                    bVarFlag = true;
                                }
                                break;
                            }
                    }
                }

                // The request is dropped before any byte is sent; the partly written stream is
                // cleared by the next call.
                if (bVarFlag == true)
                {   // Variable is not correct type
                    // Mark bad quality for all value from this connection for all device
                    foreach (ReadWriteRequest variable in valueCollection)
                    {
                        // Every item of the request is logged and marked, not only the item whose
                        // type did not match.
                        Form1.OPCLog.Debug("WRITE error BAD DATA TYPE for item VA:" + variable.VA);

                        variable.Quality = Softing.OPCToolbox.EnumQuality.BAD_DATA_TYPE;
                    }
                    // This path sets neither errNo nor retCheck, so both keep the values reset at
                    // the start of this call.
                    etcpStatus = EtcpError.Etcp_Err_BadParameter;
                    return false;
                }

                // Write integrity flag
                integrityFlag = 0xaa;
                // The flag goes out after all variable data, as the last byte of the PDU.
                bw.Write(integrityFlag);

                // Send request, receive BinaryStream with request answer
                var sendMesgStatus = IDeviceConnect.SendIXLMessage(m_notificationID, txMemStream, out br, 15000);

                // SendIXLMessage replaces br with a reader over the answer, or with null when the
                // send fails without throwing. It may also throw an IOException, which is handled
                // by the catch below.
                if (sendMesgStatus == true)
                {
                    // Init 
                    quality = Softing.OPCToolbox.EnumQuality.GOOD;

                    // Header is collected, and the BinaryStream is setup for reading anwser
                    rxHeader.ReadHeaderFromNet(br);

                    // See PDU 
                    // Analyse code
                    if (rxHeader.CommandCode == GENERIC_MSG_PROC_ANS)
                    {
                        // The request header is read before this check, so br is already
                        // positioned at the answer body.
                        Form1.OPCLog.Error("WRITE returned an error");
                        // Get message and retCheck
                        CipGenericAnswerBody errBody = new CipGenericAnswerBody();
                        // A separate body object holds the error, so the shared rxBody is not read
                        // on this path.
                        errBody.ReadBodyFromNet(br);
                        errNo = errBody.ErrNo;
                        retCheck = errBody.Rc_Trc;
                        // A generic error answer gives every item COMM_FAILURE, not the
                        // DEVICE_FAILURE used for an unknown answer code.
                        etcpStatus = EtcpError.Etcp_Err_RxGenericError;
                        quality = Softing.OPCToolbox.EnumQuality.COMM_FAILURE;
                        foreach (ReadWriteRequest variable in valueCollection)
                        {
                            variable.Quality = quality;
                        }
                        // This return skips the shared quality loop below, because every item has
                        // already been marked.
                        return false;
                    }

                    else if (rxHeader.CommandCode != NORMAL_WRITE_ANS)
                    {              // Unknown error
                        // The method does not return here: the body is still read, and a failed
                        // returned check below replaces DEVICE_FAILURE with COMM_FAILURE.
                        etcpStatus = EtcpError.Etcp_Err_RxBadAnswerCode;
                        quality = Softing.OPCToolbox.EnumQuality.DEVICE_FAILURE;
                        bRetValue = false;
                    }
                    // Read read request answer body  
                    rxBody.ReadBodyFromNet(br);
                    // The returned check from the body decides the result even when the answer
                    // code was NORMAL_WRITE_ANS.
                    if (rxBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
                    {
                        errNo = rxBody.ErrNo;
                        retCheck = rxBody.Rc_Trc;
                        etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
                        quality = Softing.OPCToolbox.EnumQuality.COMM_FAILURE;
                        bRetValue = false;
                    }

                    // Mark quality for each value
                    foreach (ReadWriteRequest variable in valueCollection)
                    {
                        // One quality is applied to every item; the answer carries no per-item
                        // status here.
                        variable.Quality = quality;
                    }
                    return bRetValue;
                }
                else //SendIXLMessage == false
                {
                    // A failed send is reported as a timeout status, with COMM_FAILURE on every
                    // item.
                    Form1.OPCLog.ErrorFormat("Unable to send message to device");
                    etcpStatus = EtcpError.Etcp_Err_TimeOut;
                    quality = Softing.OPCToolbox.EnumQuality.COMM_FAILURE;
                    foreach (ReadWriteRequest variable in valueCollection)
                    {
                        variable.Quality = quality;
                    }
                    return false;
                }

            }
            catch (IOException e)
            {
                // This also catches the IOException that SendIXLMessage throws after too many
                // consecutive failures. Items get DEVICE_FAILURE and the exception is rethrown to
                // the caller.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("WriteRequest : Timeout IOException", e);
                foreach (ReadWriteRequest variable in valueCollection)
                {
                    variable.Quality = Softing.OPCToolbox.EnumQuality.DEVICE_FAILURE;
                }
                throw;
            }
            catch (Exception e)
            {
                // Any other exception during building, sending or reading gets SystemException
                // status and DEVICE_FAILURE on every item, and is then rethrown.
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("WriteRequest : Exception ", e);
                foreach (ReadWriteRequest variable in valueCollection)
                {
                    variable.Quality = Softing.OPCToolbox.EnumQuality.DEVICE_FAILURE;
                }
                throw;
            }
            finally
            {
                // On every exit, whichever reader br holds is closed. That is the caller's reader
                // if no send happened, or the one set by SendIXLMessage, which is null after a
                // failed send.
                if (br != null)
                {
                    br.Close();
                    br = null;
                }
            }
        }
    }// Of Class CipWriteRequest

}

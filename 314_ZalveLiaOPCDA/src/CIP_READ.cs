/*
 * Builds one batched read request for a set of device variables, sends it through
 * IDeviceConnect.SendIXLMessage and decodes the answer into each ReadWriteRequest. SendRequest
 * writes a header, a variable count, one 13-byte block per variable and a trailing flag into a
 * reused memory stream. It then reads back an answer header, a count and one typed value block per
 * variable. Both loops enumerate theRequestList.Values, so answer blocks are matched to requests
 * by position, not by address. Each decoded value and its Quality go back into the request
 * objects, while ErrNo, RetCheck and EtcpStatus keep the outcome of the last call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Net.Sockets;
using System.IO;
using Softing.OPCToolbox.Server;
using Softing.OPCToolbox;

using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Keeps the header objects, writer and status fields between calls, so one instance can serve
    /// repeated reads for the same notification ID until Dispose is called.
    /// </summary>
    class CipReadRequest
    {
        //----------------------------------------------------
        // Variables for CIP Read Request Message

        private const byte INL_ISXL_READ_QUE = 0x01;

        // Transmission variables
        private readonly CipCommonHeader txHeader;

        // Reception variables
        private readonly CipCommonHeader rxHeader;

        /// <summary>
        /// Reused as scratch for every answer block; it only holds the block most recently decoded.
        /// </summary>
        private readonly CipReadVariableBlock rxVarBlock;

        /// <summary>
        /// Set to 0xAA and written as the last request byte. After a successful exchange it holds
        /// the flag byte read from the answer instead.
        /// </summary>
        private byte integrityFlag;

        /// <summary>
        /// Answer command code expected for a normal read. GENERIC_MSG_PROC_ANS instead carries an
        /// error body.
        /// </summary>
        private const byte NORMAL_READ_ANS = 0x81;
        private const byte GENERIC_MSG_PROC_ANS = 0xC1;

        /// <summary>
        /// These three status fields are reset at the start of each SendRequest call, so they
        /// describe only the latest call.
        /// </summary>
        private uint errNo;
        private IsaReturnedCheck retCheck;
        private EtcpError etcpStatus;
        /// <summary>
        /// Starts as the number of requested variables. If the answer reports a different count, it
        /// is overwritten with that count.
        /// </summary>
        private ushort txNumberOfVariable;
        /// <summary>
        /// The rx fields hold the last decoded value of each type and are overwritten on every
        /// read. Callers get values from the request objects, not from these fields.
        /// </summary>
        private bool rxBoolValue;
        private sbyte rxSintValue;
        private byte rxUsintValue;
        private short rxIntValue;
        private ushort rxUintValue;
        private int rxDintValue;
        private uint rxUdintValue;
        private uint rxTimeValue;
        private uint rxDateValue;
        private float rxRealValue;
        private double rxDoubleValue;
        private long rxLintValue;
        private ulong rxUlintValue;
        private byte rxStringSize;
        private byte rxStringMaxSize;

        /// <summary>
        /// The writer wraps txMemStream. Both are created once and rewound for each request, and
        /// Dispose closes both and sets them to null.
        /// </summary>
        private BinaryWriter bw;
        private MemoryStream txMemStream;

        private readonly ushort m_notification_Id;

        /// <summary>
        /// The same notification ID goes into both header objects and is also passed to
        /// SendIXLMessage to route the exchange.
        /// </summary>
        public CipReadRequest(ushort notificationID)
        {
            // Request
            txHeader = new CipCommonHeader(INL_ISXL_READ_QUE, 0, notificationID);

            // Answers
            rxHeader = new CipCommonHeader(0, 0, notificationID);
            rxVarBlock = new CipReadVariableBlock();

            errNo = 0;
            retCheck = 0;
            etcpStatus = EtcpError.Etcp_Err_OK;

            txMemStream = new MemoryStream();
            bw = new BinaryWriter(txMemStream);
            m_notification_Id = notificationID;
        }

        /// <summary>
        /// After this runs, bw and txMemStream are null, so SendRequest must not be called on this
        /// instance again.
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

        public uint ErrNo
        {
            get
            {
                return errNo;
            }
        }

        public IsaReturnedCheck RetCheck
        {
            get
            {
                return retCheck;
            }
        }

        public EtcpError EtcpStatus
        {
            get
            {
                return etcpStatus;
            }
        }

        /// <summary>
        /// Returns true only when a normal answer was fully read, even if EtcpStatus then records a
        /// count, code or size mismatch. A generic error answer or a failed send returns false, and
        /// exceptions set every Quality to BAD_COMM_FAILURE before being rethrown. The br argument
        /// is replaced by the reader that SendIXLMessage returns, and that reader is closed in
        /// finally.
        /// </summary>
        public bool SendRequest(NetworkStream theNetStream, BinaryReader br, Hashtable theRequestList)
        {
            // Send the read request
            uint msgLength, lengthCount;
            bool success = false;
            uint theVariableVirtualAddress;
            IsaVariableIXLSimpleType theVariableType;
            uint theArraySize;

            // The same Values collection is enumerated three times: to write blocks, to decode
            // answers and in the catch handlers. The table must therefore not change during the
            // call.
            ICollection requestValues = theRequestList.Values;
            txNumberOfVariable = (ushort)requestValues.Count;

            Form1.OPCLog.Debug("Send Read Request, number of read:" + txNumberOfVariable);

            // Each variable block is 4 bytes of address, 1 byte of type, 4 bytes of a constant 1
            // and 4 bytes of array size, for 13 bytes. For 3 variables the length is 8 + 2 + 1 +
            // 39 = 50.
            msgLength = 8;                          // Size of header
            msgLength += sizeof(ushort);				// Size of number of variable
            msgLength += sizeof(byte);				// Size of Integrity flag	
            msgLength += txNumberOfVariable * 13u;  // Size of variable blocks

            txHeader.MessageLength = msgLength;

            // Cleared before the try so that a status from an earlier call can't leak into this
            // one.
            errNo = 0;
            retCheck = 0;
            etcpStatus = EtcpError.Etcp_Err_OK;

            try
            {
                // Construct message
                txMemStream.SetLength(0);
                // The stream is truncated and rewound before the header is written, so bytes from
                // a longer earlier request can't remain after the new message.
                txMemStream.Position = 0;
                txHeader.BuildHeaderForNet(bw);

                // Each multi-byte field picks a helper by host byte order. The same pattern
                // repeats for every field written or read below.
                if (BitConverter.IsLittleEndian)
                {
                    bw.WriteLittleEndianUInt16(txNumberOfVariable);
                }
                else
                {
                    bw.Write(txNumberOfVariable);
                }

                // The blocks are written in the order Values is enumerated. The answer loop below
                // depends on the device returning blocks in that same order.
                foreach (ReadWriteRequest varToRead in requestValues)
                {
                    theVariableVirtualAddress = varToRead.VA;
                    theVariableType = varToRead.Type;
                    theArraySize = varToRead.Size;

                    if (BitConverter.IsLittleEndian)
                    {
                        bw.WriteLittleEndianUInt32(theVariableVirtualAddress);
                    }
                    else
                    {
                        bw.Write(theVariableVirtualAddress);
                    }

                    bw.Write((byte)theVariableType);

                    // A constant 1 is written between the type byte and the array size in every
                    // block.
                    if (BitConverter.IsLittleEndian)
                    {
                        bw.WriteLittleEndianUInt32(1);
                    }
                    else
                    {
                        bw.Write(1);
                    }

                    if (BitConverter.IsLittleEndian)
                    {
                        bw.WriteLittleEndianUInt32(theArraySize);
                    }
                    else
                    {
                        bw.Write(theArraySize);
                    }
                }

                // Trailer byte counted as the final 1 in msgLength.
                integrityFlag = 0xAA;

                bw.Write(integrityFlag);

                Form1.OPCLog.Debug("Read Request: TX message, size = " + msgLength);

                // Send message
                if (IDeviceConnect.SendIXLMessage(m_notification_Id, txMemStream, out br, 15000u))
                {
                    //Receive answer header
                    rxHeader.ReadHeaderFromNet(br);

                    // This is the device's declared answer length. lengthCount totals the bytes
                    // actually consumed and is compared with it at the end.
                    msgLength = rxHeader.MessageLength;
                    // Starts at 8 to count the answer header already consumed by
                    // ReadHeaderFromNet.
                    lengthCount = 8;	// Size of header

                    // A generic answer replaces the read body. Its error number and return check
                    // are kept, every variable is marked BAD_DEVICE_FAILURE, and the call returns
                    // false. The finally block still closes the reader.
                    if (rxHeader.CommandCode == GENERIC_MSG_PROC_ANS)
                    {
                        CipGenericAnswerBody rxGenericAnsBody = new CipGenericAnswerBody();

                        rxGenericAnsBody.ReadBodyFromNet(br);
                        errNo = rxGenericAnsBody.ErrNo;
                        retCheck = rxGenericAnsBody.Rc_Trc;
                        etcpStatus = EtcpError.Etcp_Err_RxGenericError;

                        foreach (ReadWriteRequest varToWrite in requestValues)
                        {
                            varToWrite.Quality = EnumQuality.BAD_DEVICE_FAILURE;
                        }
                        return false;
                    }

                    // A bad code is only recorded and logged. Decoding continues as if it were a
                    // read answer.
                    if (rxHeader.CommandCode != NORMAL_READ_ANS)
                    {
                        etcpStatus = EtcpError.Etcp_Err_RxBadAnswerCode;
                        Form1.OPCLog.Error("ReadRequest : Bad READ answer code from the target");
                    }


                    //Receive var count
                    ushort rxNumberOfVariable;

                    // The answer's variable count is read the same way the request count was
                    // written.
                    if (BitConverter.IsLittleEndian)
                    {
                        rxNumberOfVariable = br.ReadLittleEndianUInt16();
                    }
                    else
                    {
                        rxNumberOfVariable = br.ReadUInt16();
                    }

                    lengthCount += sizeof(ushort);	// Size of number of variable

                    // A count mismatch is logged and recorded in the status, but the decode loop
                    // below still runs once per request, not once per received count.
                    if (txNumberOfVariable != rxNumberOfVariable)
                    {
                        Form1.OPCLog.Error("ReadRequest : Bad READ answer var count from the target");
                        etcpStatus = EtcpError.Etcp_Err_RxBadVarCount;
                        txNumberOfVariable = rxNumberOfVariable;
                    }

                    //Receive variable blocks
                    bool blocksMisaligned = false;
                    // Each iteration reads one answer block: a 4-byte address, a 1-byte type, a
                    // 4-byte array size and then a value whose size depends on the type. The
                    // constant 1 written in the request is not read here.
                    foreach (ReadWriteRequest varToRead in requestValues)
                    {
                        // Once an unknown type has been met, the stream position no longer lines
                        // up with any block. The remaining requests are marked bad without
                        // reading.
                        if (blocksMisaligned)
                        {
                            varToRead.Quality = EnumQuality.BAD_DEVICE_FAILURE;
                            continue;
                        }
                        if (BitConverter.IsLittleEndian)
                        {
                            rxVarBlock.VariableVA = br.ReadLittleEndianUInt32();
                        }
                        else
                        {
                            rxVarBlock.VariableVA = br.ReadUInt32();
                        }

                        lengthCount += sizeof(uint);	// UIV_VAR_VA

                        // The value is decoded by the type the device sends back, not the type
                        // requested. A mismatch is only logged, and the value is still stored
                        // according to the received type.
                        rxVarBlock.VariableType = (IsaVariableIXLSimpleType)br.ReadByte();
                        lengthCount += sizeof(byte);	// byte	UIV_VAR_TYP

                        if (BitConverter.IsLittleEndian)
                        {
                            rxVarBlock.ArraySize = br.ReadLittleEndianUInt32();
                        }
                        else
                        {
                            rxVarBlock.ArraySize = br.ReadUInt32();
                        }

                        lengthCount += sizeof(uint);	// UIV_SIZE

                        if (varToRead.Type != rxVarBlock.VariableType)
                        {
                            Form1.OPCLog.Error("READ answer contains bad variable type, TX=" + varToRead.Type + ", RX=" + rxVarBlock.VariableType);
                        }
                        
                        // Quality is set to GOOD before the value is decoded; an unlisted type
                        // marks it bad and skips the rest of the variable blocks.
                        varToRead.Quality = EnumQuality.GOOD;

                        switch (rxVarBlock.VariableType)
                        {
                            case IsaVariableIXLSimpleType.IsaBool:

                                // One byte is consumed. lengthCount adds sizeof(bool), which is 1
                                // in C#.
                                rxBoolValue = br.ReadBoolean();
								
                                lengthCount += sizeof(bool);	//BOOL UIV_VAR_VAL

                                varToRead.ValueBool =  rxBoolValue;

                                break;

                            case IsaVariableIXLSimpleType.IsaSint:

                                rxSintValue = br.ReadSByte();
								
                                lengthCount += sizeof(sbyte);	//USINT UIV_VAR_VAL

                                varToRead.ValueSbyte = rxSintValue;
                                
                                break;

                            // Multi-byte cases all follow one pattern: read the value with the
                            // host-order helper, add its size to lengthCount, and store it in the
                            // matching typed property.
                            case IsaVariableIXLSimpleType.IsaDint:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxDintValue = br.ReadLittleEndianInt32();
                                }
                                else
                                {
                                    rxDintValue = br.ReadInt32();
                                }

                                lengthCount += sizeof(int);			//int	UIV_VAR_VAL

                                varToRead.ValueInt32 = rxDintValue;

                                break;

                            // TIME and DATE answers are both stored as raw 32-bit values in
                            // ValueUInt32, the same property used for UDINT.
                            case IsaVariableIXLSimpleType.IsaTime:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxTimeValue = br.ReadLittleEndianUInt32();
                                }
                                else
                                {
                                    rxTimeValue = br.ReadUInt32();
                                }


                                lengthCount += sizeof(uint);			//UDINT UIV_VAR_VAL

                                varToRead.ValueUInt32 = rxTimeValue;

                                break;

                            case IsaVariableIXLSimpleType.IsaReal:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxRealValue = br.ReadLittleEndianFloat();
                                }
                                else
                                {
                                    rxRealValue = br.ReadSingle();
                                }

                               

                                lengthCount += sizeof(float);			//float UIV_VAR_VAL

                                varToRead.ValueFloat = rxRealValue;

                                break;

                            case IsaVariableIXLSimpleType.IsaLreal:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxDoubleValue = br.ReadLittleEndianDouble();
                                }
                                else
                                {
                                    rxDoubleValue = br.ReadDouble();
                                }

                                lengthCount += sizeof(double);				//double	UIV_VAR_VAL

                                varToRead.ValueDouble = rxDoubleValue;

                                break;

                            case IsaVariableIXLSimpleType.IsaUsint:

                                rxUsintValue = br.ReadByte();
								
                                lengthCount += sizeof(byte);				//USINT UIV_VAR_VAL

                                varToRead.ValueByte = rxUsintValue;

                                break;

                            case IsaVariableIXLSimpleType.IsaInt:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxIntValue = br.ReadLittleEndianInt16();
                                }
                                else
                                {
                                    rxIntValue = br.ReadInt16();
                                }

                                lengthCount += sizeof(short);						// int	UIV_VAR_VAL
                                varToRead.ValueInt16 = rxIntValue;
                                break;

                            case IsaVariableIXLSimpleType.IsaUint:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxUintValue = br.ReadLittleEndianUInt16();
                                }
                                else
                                {
                                    rxUintValue = br.ReadUInt16();
                                }

                                lengthCount += sizeof(ushort);			//UINT UIV_VAR_VAL

                                varToRead.ValueUInt16 = rxUintValue;
                                break;

                            case IsaVariableIXLSimpleType.IsaUdint:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxUdintValue = br.ReadLittleEndianUInt32();
                                }
                                else
                                {
                                    rxUdintValue = br.ReadUInt32();
                                }

                                lengthCount += sizeof(uint);				//UDINT UIV_VAR_VAL

                                varToRead.ValueUInt32 = rxUdintValue;

                                break;

                            case IsaVariableIXLSimpleType.IsaDate:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxDateValue = br.ReadLittleEndianUInt32();
                                }
                                else
                                {
                                    rxDateValue = br.ReadUInt32();
                                }

                                lengthCount += sizeof(uint);					//UDINT UIV_VAR_VAL

                                varToRead.ValueUInt32 = rxDateValue;
                                break;

                            case IsaVariableIXLSimpleType.IsaLint:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxLintValue = br.ReadLittleEndianInt64();
                                }
                                else
                                {
                                    rxLintValue = br.ReadInt64();
                                }

                                lengthCount += sizeof(long);				//long	UIV_VAR_VAL

                                varToRead.ValueInt64 = rxLintValue;

                                break;

                            case IsaVariableIXLSimpleType.IsaUlint:

                                if (BitConverter.IsLittleEndian)
                                {
                                    rxUlintValue = br.ReadLittleEndianUInt64();
                                }
                                else
                                {
                                    rxUlintValue = br.ReadUInt64();
                                }

                                lengthCount += sizeof(ulong);				//ulong	UIV_VAR_VAL

                                varToRead.ValueUInt64 = rxUlintValue;

                                break;


                            // The string block is a max-size byte, a length byte, that many
                            // characters and a terminating byte. lengthCount adds the characters
                            // read plus one for the terminator. With a length of 5 that is 2 + 5 +
                            // 1 = 8 bytes counted.
                            case IsaVariableIXLSimpleType.IsaString:

                                rxStringMaxSize = br.ReadByte();
                                rxStringSize = br.ReadByte();

                                lengthCount += sizeof(byte) + sizeof(byte);

                                // Read the character array
                                char[] chStrArrCh = new char[rxStringSize];
                                // ReadChars replaces the array allocated above with the one it
                                // returns, sized by what the reader actually decoded.
                                chStrArrCh = br.ReadChars(rxStringSize);
                                br.ReadByte(); //Read the last '\0'

                                lengthCount += (uint)(chStrArrCh.Length + 1);

                                String theStrArrCh = new string(chStrArrCh);

                                varToRead.ValueString = theStrArrCh;
                                break;

                            // An unlisted type has no known value size, so the blocks after
                            // it cannot be decoded.
                            default:
                                // Skips everything up to the final integrity byte. With msgLength
                                // 50 and lengthCount 29, 20 bytes are skipped and lengthCount
                                // becomes 49. Reading the flag then brings it to 50, so the length
                                // check below passes.
                                varToRead.Quality = EnumQuality.BAD_DEVICE_FAILURE;
                                if (msgLength > lengthCount + 1)
                                {
                                    br.ReadBytes((int)(msgLength - lengthCount - 1));
                                    lengthCount = msgLength - 1;
                                }
                                blocksMisaligned = true;
                                break;

                        } //switch
                    }//foreach
                    //Receive integrity flag

                    integrityFlag = br.ReadByte	();
                    // With the flag counted, lengthCount should equal msgLength for a well-formed
                    // answer.
                    lengthCount += sizeof(byte);	// UIV_INTEGRITYFLAG

                    Form1.OPCLog.Debug("Read Request: RX OVER, unlocked cache, size = " + lengthCount);

                    //Check message length
                    if (lengthCount != msgLength)
                    {
                        // A size mismatch is only recorded and logged. The call still reports
                        // success.
                        etcpStatus = EtcpError.Etcp_Err_RxBadAnswerSize;
                        Form1.OPCLog.Error("ReadRequest : Message length mismatch, TX=" + msgLength + ", RX=" + lengthCount);
                    }

                    success = true;

                }
                else
                {
                    // A false return from SendIXLMessage is recorded as a timeout status, and the
                    // method then returns false.
                    etcpStatus = EtcpError.Etcp_Err_TimeOut;
                    Form1.OPCLog.Error("Unable to send Message to Device");
                }
            }

            catch (IOException e)
            {
                // On any I/O failure every requested variable gets BAD_COMM_FAILURE. The count and
                // the first and last addresses are logged before the exception is rethrown to the
                // caller.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                int count = 0;
                uint firstVa = 0, lastVa = 0;
                foreach (ReadWriteRequest varToRead in requestValues)
                {
                    varToRead.Quality = EnumQuality.BAD_COMM_FAILURE;

                    if (count == 0)
                    {
                        firstVa = varToRead.VA;
                    }

                    lastVa = varToRead.VA;

                    count++;

                }

                Form1.OPCLog.Error("ReadRequest : IOException:" + e.GetHashCode() + ", Var count:" + count + ", First VA:" + firstVa + ", Last VA:" + lastVa);
                throw;
            }
            catch (Exception e)
            {
                // Other exceptions are handled the same way as I/O failures except for the status
                // value, and are also rethrown.
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                int count = 0;
                uint firstVa = 0, lastVa = 0;
                foreach (ReadWriteRequest varToRead in requestValues)
                {
                    varToRead.Quality = EnumQuality.BAD_COMM_FAILURE;

                    if (count == 0)
                    {
                        firstVa = varToRead.VA;
                    }

                    lastVa = varToRead.VA;

                    count++;
                }

                Form1.OPCLog.Error("ReadRequest : Exception:" + e.GetHashCode() + ", Var count:" + count + ", First VA:" + firstVa + ", Last VA:" + lastVa);
                throw;
            }
            finally
            {
                // Close the answer reader

                if (br != null)
                {
                    // Runs on every path, including the early return for a generic answer and
                    // rethrown exceptions.
                    br.Close();
                    br = null;
                }
            }

            Form1.OPCLog.Debug("Read Request End");

            // False here means the send itself failed. The generic-answer path has already
            // returned false.
            return success;                         // Return success

        }//function

    }//class CipReadRequest


    /// <summary>
    /// Holds one variable block: address, type, array size and a 32-bit value. It can serialize
    /// itself as 13 bytes and be read back from the network, while SendRequest uses only its
    /// settable properties.
    /// </summary>
    class CipReadVariableBlock : ICipBodySerialization
    {
        // Variable virtual address
        private uint variableVirtualAddress;

        // Variable type		
        private IsaVariableIXLSimpleType variableType;

        // Array size
        private uint arraySize;

        /// <summary>
        /// Filled only by ReadBodyFromNet and exposed read-only through VariableValue. A block
        /// built with the three-argument constructor writes 0 here.
        /// </summary>
        private uint theValue;

        public uint VariableVA
        {
            get
            {
                return variableVirtualAddress;
            }

            set
            {
                variableVirtualAddress = value;
            }
        }

        public IsaVariableIXLSimpleType VariableType
        {
            get
            {
                return variableType;
            }
            set
            {
                variableType = value;
            }
        }

        public uint ArraySize
        {
            get
            {
                return arraySize;
            }

            set
            {
                arraySize = value;
            }
        }

        public uint VariableValue
        {
            get
            {
                return theValue;
            }
        }

        public CipReadVariableBlock()
        {

        }

        public CipReadVariableBlock(uint varVA, IsaVariableIXLSimpleType varType, uint arraySz)
        {
            variableVirtualAddress = varVA;
            variableType = varType;
            arraySize = arraySz;
        }

        /// <summary>
        /// Writes 4 + 1 + 4 + 4 = 13 bytes in the order address, type, array size, value.
        /// </summary>
        public void BuildBodyForNet(BinaryWriter bw)
        {
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(variableVirtualAddress);
            }
            else
            {
                bw.Write(variableVirtualAddress);
            }

            bw.Write((byte)variableType);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(arraySize);
            }
            else
            {
                bw.Write(arraySize);
            }

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(theValue);
            }
            else
            {
                bw.Write(theValue);
            }

        }//function


        /// <summary>
        /// Reads an address, a type byte, an array size and a value field into the block's fields,
        /// overwriting all four.
        /// </summary>
        public void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                variableVirtualAddress = br.ReadLittleEndianUInt32();
            }
            else
            {
                variableVirtualAddress = br.ReadUInt32();
            }

            variableType = (IsaVariableIXLSimpleType)br.ReadByte();

            if (BitConverter.IsLittleEndian)
            {
                arraySize = br.ReadLittleEndianUInt32();
            }
            else
            {
                arraySize = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                theValue = br.ReadLittleEndianUInt32();
            }
            else
            {
                theValue = br.ReadUInt16();
            }
        }//function

    }//class CipReadVariableBlock

}//Namespace

/*
 * Reads a batch of variables in one request and stores each value and its quality in the caller's
 * ReadWriteRequest objects. SendRequest builds the whole message in a reusable memory stream and
 * writes it in one call. It then parses the answer header, the variable count and one block per
 * variable, pairing answer blocks with requests by their position in the enumeration of the same
 * value collection. It counts the bytes it consumes and compares that count with the header's
 * length. Problems are reported through ErrNo, RetCheck and EtcpStatus, not only through the
 * return value.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Collections;

namespace ZalveLia.OPC.DA
{
	internal class EtcpReadRequest
	{
		/// <summary>
		/// Fixed bytes besides the header: the 2-byte variable count. SendRequest adds the header's
		/// 8 bytes and the trailing 1-byte flag separately.
		/// </summary>
		public  const byte ETCP_RD_OVERHEAD_SIZE		= 2;
		public  const byte ETCP_RD_VAR_BLOCK_OVERHEAD_SIZE = 9;
		/// <summary>
		/// Bytes per variable in the request: 4 for the address, 1 for the type, 4 for the constant
		/// 1 and 4 for the size, as written in the request loop.
		/// </summary>
		public  const byte ETCP_RD_VAR_BLOCK_SIZE		= 13;

		/// <summary>
		/// Command code placed in the outgoing header.
		/// </summary>
		private const byte INL_ISXL_READ_QUE			= 1;

		/// <summary>
		/// Expected answer code for a normal read; any other code except the generic answer only
		/// sets a status, and parsing goes on.
		/// </summary>
		private const byte NORMAL_READ_ANS				= 129;
		/// <summary>
		/// Answer code for a generic error reply, whose body supplies ErrNo and RetCheck.
		/// </summary>
		private const byte GENERIC_MSG_PROC_ANS			= 193;
			
		private EtcpCommonHeader txHeader;
		/// <summary>
		/// Filled by ReadHeaderFromNet; its MessageLength is the size that the parser checks its
		/// own byte count against.
		/// </summary>
		private EtcpCommonHeader rxHeader;
		private EtcpReadVariableBlock rxVarBlock;
		/// <summary>
		/// Sent as 0xAA after the variable blocks, then overwritten by the last byte of the answer,
		/// which is read but not checked.
		/// </summary>
		private byte integrityFlag;
		private uint errNo;
		private ZalveLia.Opc.Api.IsaReturnedCheck retCheck;
		private EtcpError etcpStatus;
		/// <summary>
		/// Starts as the number of requests and is set to the answer's count when the two differ.
		/// </summary>
		private ushort txNumberOfVariable;

		/// <summary>
		/// Scratch fields, one per wire type; each is overwritten by the latest variable of that
		/// type before being copied to the request.
		/// </summary>
		private bool rxBoolValue;
		private sbyte rxSintValue;
		private byte rxUsintValue;
		private short rxIntValue;
		private ushort rxUintValue;
		private int  rxDintValue;
		private uint rxUdintValue;
		private uint rxTimeValue;
		private uint rxDateValue;
		private float rxRealValue;
		private double rxDoubleValue;
		private long rxLintValue;
		private ulong rxUlintValue;
		private byte rxStringSize;
		private byte rxStringMaxSize;
        private BinaryWriter bw;
		/// <summary>
		/// Created once per instance and truncated at the start of every SendRequest, so the same
		/// instance can send repeatedly until Dispose.
		/// </summary>
		private MemoryStream txMemStream;
        private ushort resourceNumber;

        /// <summary>
        /// The notification ID goes into both headers; the resource number is only passed on to
        /// ReadHeaderFromNet.
        /// </summary>
        public EtcpReadRequest(ushort notificationID, ushort theResNumber) : base()
		{
			txHeader = new EtcpCommonHeader(INL_ISXL_READ_QUE, 0, notificationID);
			rxHeader = new EtcpCommonHeader(0, 0, notificationID);
			rxVarBlock = new EtcpReadVariableBlock();
			this.errNo = 0;
			this.retCheck = default(ZalveLia.Opc.Api.IsaReturnedCheck);
			this.etcpStatus = EtcpError.Etcp_Err_OK;

			txMemStream = new MemoryStream();
			bw = new BinaryWriter(txMemStream);
            resourceNumber = theResNumber;
		}

		/// <summary>
		/// Closes the memory stream and writer and drops them. SendRequest does not call this, and
		/// after it runs SendRequest can no longer build a message.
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
				return this.errNo;
			}
		}

		public ZalveLia.Opc.Api.IsaReturnedCheck RetCheck
		{
			get
			{
				return this.retCheck;
			}
		}

		public EtcpError EtcpStatus
		{
			get
			{
				return this.etcpStatus;
			}
		}

		/// <summary>
		/// Returns true when an answer was parsed to its end, even if EtcpStatus then records a bad
		/// answer code, count or size. Returns false only for bad arguments or a generic error
		/// answer. I/O and other exceptions are rethrown after every request is marked bad.
		/// </summary>
		public bool SendRequest(NetworkStream theNetStream, BinaryReader br, Hashtable theRequestList)
		{
			// A null stream or reader sets bad-parameter codes without touching any request's
			// quality.
			if (theNetStream == null || br == null)
			{
				this.errNo = 0;
				this.retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BADPARAM;
				this.etcpStatus = EtcpError.Etcp_Err_BadParameter;
				return false;
			}

			// An empty list is rejected the same way, since the message would carry no variables.
			if (theRequestList.Count == 0)
			{
				this.errNo = 0;
				this.retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BADPARAM;
				this.etcpStatus = EtcpError.Etcp_Err_BadParameter;
				return false;
			}

			bool success = false;
			int rxVarCount = 0;
			ICollection valueColl = theRequestList.Values;

			txNumberOfVariable = (ushort) valueColl.Count;
			Form1.OPCLog.Debug("Send Read Request, number of read:" + txNumberOfVariable);
			
			// Example: three variables give 2 + 8 + 1 + 3 * 13 = 50 bytes, made up of the header,
			// the count, the blocks and the flag.
			uint theMeasuredMessageSize = ETCP_RD_OVERHEAD_SIZE;
			theMeasuredMessageSize += 8; // common header
			theMeasuredMessageSize++; // reserved (integrity) 1 byte
			theMeasuredMessageSize += (uint)txNumberOfVariable * ETCP_RD_VAR_BLOCK_SIZE;
			txHeader.MessageLength = theMeasuredMessageSize;

			// Results from an earlier call are cleared before anything is sent.
			this.errNo = 0;
			this.retCheck = default(ZalveLia.Opc.Api.IsaReturnedCheck);
			this.etcpStatus = EtcpError.Etcp_Err_OK;

			try
			{
				// Truncating and rewinding removes any bytes left from a previous call.
				txMemStream.SetLength(0);
				txMemStream.Position = 0;
				// Build common header in memory
				txHeader.BuildHeaderForNet(bw);
				
				if (BitConverter.IsLittleEndian)
					bw.WriteLittleEndianUInt16(txNumberOfVariable);
				else
					bw.Write(txNumberOfVariable);
				
				foreach (ReadWriteRequest value in valueColl)
				{

					if (BitConverter.IsLittleEndian)
						bw.WriteLittleEndianUInt32(value.VA);
					else
						bw.Write(value.VA);

					bw.Write((byte)value.Type);

					// A constant 1 fills the 4 bytes between the type and the size in every block.
					if (BitConverter.IsLittleEndian)
						bw.WriteLittleEndianUInt32(1);
					else
						bw.Write(1);

					uint varArraySize = value.Size;
					if (BitConverter.IsLittleEndian)
						bw.WriteLittleEndianUInt32(varArraySize);
					else
						bw.Write(varArraySize);
				}
	
				// Trailing flag byte: the last byte of the request, counted by the +1 above.
				integrityFlag = 0xAA;
				bw.Write(integrityFlag);

				Form1.OPCLog.Debug("Read Request: TX message, size = " + theMeasuredMessageSize);

                // The whole message leaves in one Write, only after every block has been built.
                theNetStream.Write(txMemStream.ToArray(), 0, (int)txMemStream.Length);

				((IIsaNetworkStream)theNetStream).ReadHeaderFromNet(br, rxHeader, resourceNumber);
				
				// Declared size of the answer. The running count starts at 8 for the header and
				// grows with each byte read.
				uint rxMessageSize = rxHeader.MessageLength;
				uint theMeasuredRxMessageSize = 8; // common header

				// A generic answer ends the call early: its body is read, all requests are marked
				// as a device failure, and false is returned without reading a count.
				if (rxHeader.CommandCode == GENERIC_MSG_PROC_ANS)
				{
					EtcpGenericAnswerBody genericAnswer = new EtcpGenericAnswerBody();
					genericAnswer.ReadBodyFromNet(br);
					this.errNo = genericAnswer.ErrNo;
					this.retCheck = genericAnswer.Rc_Trc;
					this.etcpStatus = EtcpError.Etcp_Err_RxGenericError;
					foreach (ReadWriteRequest value in valueColl)
					{
						value.Quality = Softing.OPCToolbox.EnumQuality.BAD_DEVICE_FAILURE;
					}
					return false;
				}

				// A code that is neither generic nor normal is recorded and logged, but the body
				// is still parsed as a normal read answer.
				if (rxHeader.CommandCode != NORMAL_READ_ANS)
				{
					this.etcpStatus = EtcpError.Etcp_Err_RxBadAnswerCode;
					Form1.OPCLog.Error("ReadRequest : Bad READ answer code from the target");
				}

				ushort rxNumberOfVariable;
			
				if (BitConverter.IsLittleEndian)
					rxNumberOfVariable = br.ReadLittleEndianUInt16();
				else
					rxNumberOfVariable = br.ReadUInt16();
				theMeasuredRxMessageSize += 2;

				// A count mismatch is recorded; requested variables beyond the received count are
				// marked bad without reading further.
				if (txNumberOfVariable != rxNumberOfVariable)
				{
					Form1.OPCLog.Error("ReadRequest : Bad READ answer var count from the target");
					this.etcpStatus = EtcpError.Etcp_Err_RxBadVarCount;
					txNumberOfVariable = rxNumberOfVariable;
				}
				
				foreach (ReadWriteRequest value in valueColl)
				{
					// Once the answer's count is used up, the remaining requests are marked bad
					// and nothing more is read for them; the default case below also lowers the
					// count to stop reading.
					if (rxVarCount >= rxNumberOfVariable)
					{
						value.Quality = Softing.OPCToolbox.EnumQuality.BAD_DEVICE_FAILURE;
						continue;
					}
					if (BitConverter.IsLittleEndian)
						rxVarBlock.VariableVA = br.ReadLittleEndianUInt32();
					else
						rxVarBlock.VariableVA = br.ReadUInt32();
					theMeasuredRxMessageSize += 4;

					// Each answer block has a 4-byte address, a 1-byte type and a 4-byte array
					// size, followed by a value whose length depends on the type.
					rxVarBlock.VariableType = (IsaVariableIXLSimpleType)(br.ReadByte());
					theMeasuredRxMessageSize++;

					if (BitConverter.IsLittleEndian)
						rxVarBlock.ArraySize = br.ReadLittleEndianUInt32();
					else
						rxVarBlock.ArraySize = br.ReadUInt32();
					theMeasuredRxMessageSize += 4;
					
					// A type mismatch is only logged; the value is decoded by the received type
					// and stored in the matching typed property.
					if (value.Type != rxVarBlock.VariableType)
					{
						Form1.OPCLog.Error("READ answer contains bad variable type, TX="  
							+ value.Type + ", RX=" + rxVarBlock.VariableType);					
					}

					// Quality is set to GOOD before the type is checked; an unknown type marks
					// the value bad and skips the rest of the variable data.
					value.Quality = Softing.OPCToolbox.EnumQuality.GOOD;
					switch(rxVarBlock.VariableType)
					{
						case IsaVariableIXLSimpleType.IsaBool:	
							rxBoolValue = br.ReadBoolean();
							theMeasuredRxMessageSize++;
							value.ValueBool = rxBoolValue;
							break;
                        case IsaVariableIXLSimpleType.IsaSint:
							rxSintValue = br.ReadSByte();
							theMeasuredRxMessageSize++;
							value.ValueSbyte = rxSintValue;
							break;
                        case IsaVariableIXLSimpleType.IsaDint:
							if (BitConverter.IsLittleEndian)
								rxDintValue = br.ReadLittleEndianInt32();
							else
								rxDintValue = br.ReadInt32();
							theMeasuredRxMessageSize += 4;
							value.ValueInt32 = rxDintValue;
							break;
                        case IsaVariableIXLSimpleType.IsaTime:
							if (BitConverter.IsLittleEndian)
								rxTimeValue = br.ReadLittleEndianUInt32();
							else
								rxTimeValue = br.ReadUInt32();
							theMeasuredRxMessageSize += 4;
							value.ValueUInt32 = rxTimeValue;
							break;
                        case IsaVariableIXLSimpleType.IsaReal:
							if (BitConverter.IsLittleEndian)
								rxRealValue = br.ReadLittleEndianFloat();
							else
								rxRealValue = br.ReadSingle();
							theMeasuredRxMessageSize += 4;
							value.ValueFloat = rxRealValue;
							break;
                        case IsaVariableIXLSimpleType.IsaLreal:
							if (BitConverter.IsLittleEndian)
								rxDoubleValue = br.ReadLittleEndianDouble();
							else
								rxDoubleValue = br.ReadDouble();
							theMeasuredRxMessageSize += 8;
							value.ValueDouble = rxDoubleValue;	
							break;
                        case IsaVariableIXLSimpleType.IsaUsint:
							rxUsintValue = br.ReadByte();
							theMeasuredRxMessageSize++;
							value.ValueByte = rxUsintValue;
							break;
                        case IsaVariableIXLSimpleType.IsaInt:
							if (BitConverter.IsLittleEndian)
								rxIntValue = br.ReadLittleEndianInt16();
							else
								rxIntValue = br.ReadInt16();
							theMeasuredRxMessageSize += 2;
							value.ValueInt16 = rxIntValue;
							break;
                        case IsaVariableIXLSimpleType.IsaUint:
							if (BitConverter.IsLittleEndian)
								rxUintValue = br.ReadLittleEndianUInt16();
							else
								rxUintValue = br.ReadUInt16();
							theMeasuredRxMessageSize += 2;
							value.ValueUInt16 = rxUintValue;	
							break;
                        case IsaVariableIXLSimpleType.IsaUdint:
							if (BitConverter.IsLittleEndian)
								rxUdintValue = br.ReadLittleEndianUInt32();
							else
								rxUdintValue = br.ReadUInt32();
							theMeasuredRxMessageSize += 4;
							value.ValueUInt32 = rxUdintValue;													
							break;
                        case IsaVariableIXLSimpleType.IsaDate:
							if (BitConverter.IsLittleEndian)
								rxDateValue = br.ReadLittleEndianUInt32();
							else
								rxDateValue = br.ReadUInt32();
							theMeasuredRxMessageSize += 4;
							value.ValueUInt32 = rxDateValue;
							break;
                        case IsaVariableIXLSimpleType.IsaLint:
							if (BitConverter.IsLittleEndian)
								rxLintValue = br.ReadLittleEndianInt64();
							else
								rxLintValue = br.ReadInt64();
							theMeasuredRxMessageSize += 8;
							value.ValueInt64 = rxLintValue;
							break;
                        case IsaVariableIXLSimpleType.IsaUlint:
							if (BitConverter.IsLittleEndian)
								rxUlintValue = br.ReadLittleEndianUInt64();
							else
								rxUlintValue = br.ReadUInt64();
							theMeasuredRxMessageSize += 8;
							value.ValueUInt64 = rxUlintValue;
							break;
                        case IsaVariableIXLSimpleType.IsaString:
								// String value: a maximum-size byte, an actual-size byte, that
								// many characters, then one more byte that is read and discarded.
								// Example: "AB" costs 2 + 2 + 1 = 5 bytes.
								rxStringMaxSize = br.ReadByte();
								rxStringSize = br.ReadByte();
								theMeasuredRxMessageSize += 2;
								byte[] temporaryArray = br.ReadBytes(rxStringSize);
								br.ReadByte();
								theMeasuredRxMessageSize += (uint)(rxStringSize + 1);
			
								// The bytes are decoded as ISO-8859-1, converted to the system
								// default code page, and then decoded with that same code page to
								// form the string.
								Encoding javaEncoding = Encoding.GetEncoding("iso-8859-1"); 
								byte[] theArray = Encoding.Convert(javaEncoding, Encoding.Default, temporaryArray);
								Encoding magicEncoding = Encoding.Default;
								string theString = magicEncoding.GetString(theArray);
								value.ValueString = theString;
							break;
						default:
							value.Quality = Softing.OPCToolbox.EnumQuality.BAD_DEVICE_FAILURE;
							// Skips everything up to the final byte so the flag read below still
							// lines up. Example: with 60 bytes declared and 29 counted, it skips
							// 30, leaving the count at 59.
							if (rxMessageSize > theMeasuredRxMessageSize + 1)
							{
								br.ReadBytes((int)(rxMessageSize - theMeasuredRxMessageSize - 1));
								theMeasuredRxMessageSize = rxMessageSize - 1;
							}
							// Lowering the count to the current position plus one sends every
							// later request into the device-failure branch above.
							rxNumberOfVariable = (ushort)(rxVarCount + 1);
							break;
					}
					rxVarCount++;
				}

				// The flag byte is consumed to complete the count; its value is not compared.
				integrityFlag = br.ReadByte();
				theMeasuredRxMessageSize++;

				// Any difference between the declared size and the bytes consumed sets a size
				// status and is logged, but success stays true.
				if (theMeasuredRxMessageSize != rxMessageSize)
				{
					this.etcpStatus = EtcpError.Etcp_Err_RxBadAnswerSize;
					Form1.OPCLog.Error("ReadRequest : Message length mismatch, TX=" 
						+ rxMessageSize + ", RX=" + theMeasuredRxMessageSize);
				}
				success = true;
			}
			catch(System.IO.IOException e)
			{
				e.GetHashCode();
				// An I/O failure is reported as a timeout, and every request is marked as a
				// communication failure before the rethrow, including requests already filled from
				// the answer.
				this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
				rxVarCount = 0;
				foreach (ReadWriteRequest value in valueColl)
				{
					value.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;
					rxVarCount++;
				}
				throw;
			}
			catch(Exception e)
			{
				// Any other exception gets the same marking and also logs the count and the first
				// and last addresses in enumeration order.
				this.etcpStatus = EtcpError.Etcp_Err_SystemException;
				rxVarCount = 0;
				uint firstVA = 0, lastVA = 0;
				foreach (ReadWriteRequest value in valueColl)
				{
					value.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;
					if (rxVarCount == 0)
					{
						firstVA = value.VA;
					}
					lastVA = value.VA;
					rxVarCount++;
				}
				Form1.OPCLog.Error("ReadRequest : Exception : Var count:" + rxVarCount + 
					", First VA:" + firstVA + ", Last VA:" + lastVA + ", " + e.ToString());
				throw;
			}
			// Reached only when parsing finished, so the value here is always true.
			return success;
		}
	}
}

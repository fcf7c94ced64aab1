/*
 * Builds and sends RSI requests that set and remove debug breakpoints, disconnect, and download
 * configuration, file, optional-module and POU data in packets. Every class but RsiDisconnect
 * derives from RsiMessageProc: the constructor fixes requestCode and usually requestSize, the Send
 * method stores its arguments in fields, calls the inherited SendMessage and then disposes the
 * instance, and the BuildBodyForNet and ReadBodyFromNet overrides write the request body and read
 * the reply body. Each fixed requestSize is 21 plus the body bytes, and the packet classes reach
 * the same total per call. RsiDisconnect writes a bare 16-byte header under a lock instead.
 */
namespace ZalveLia.OPC.DA
{
    using System;
    using System.IO;

    /*----------------[ RSI Debug Remove Sfc Breakpoint Class ]---------------*/
    internal class RsiDebugRemoveSfcBreakpoint : RsiMessageProc
    {
        /// <summary>
        /// Request code 44 is stored in the inherited requestCode; RsiDebugSetSfcBreakpoint uses 43
        /// for the matching set request.
        /// </summary>
        private const byte ISA_RQ_BKPSFC_DEL = 44;

        /// <summary>
        /// Written twice as padding ahead of the address; it stays 0 because nothing in this class
        /// changes it.
        /// </summary>
        private byte reservedByte;

        /// <summary>
        /// Address of the SFC step or transition whose breakpoint is removed; it holds 0 until
        /// SendDebugRemoveSfcBreakpoint copies the caller's value in.
        /// </summary>
        private uint stepOrTransitionVa;

        /// <summary>
        /// Fixes requestSize at 27, which is the 21 bytes used by the body-less requests plus the 6
        /// body bytes that BuildBodyForNet writes: two reserved bytes and one UInt32.
        /// </summary>
        public RsiDebugRemoveSfcBreakpoint()
        {
            requestCode = ISA_RQ_BKPSFC_DEL;
            requestSize = 27;
            reservedByte = 0;
            stepOrTransitionVa = 0;
        }

        /// <summary>
        /// Stores the address in the field that BuildBodyForNet writes, then calls SendMessage and
        /// returns its result. On failure rsiStatus is set and the exception is logged and
        /// rethrown, and the finally block disposes this instance whether the send returned or
        /// threw.
        /// </summary>
        public bool SendDebugRemoveSfcBreakpoint(Stream theNetStream, BinaryReader br, uint theBreakpointVA, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                stepOrTransitionVa = theBreakpointVA;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                // An IOException from the stream is recorded as Rsi_Err_TimeOut before logging;
                // the bare throw then rethrows it with its original stack trace.
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugRemoveSfcBreakpoint : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                // Every other exception type sets Rsi_Err_SystemException. The IOException clause
                // must stay above this one, since the compiler rejects a more specific catch
                // placed after a general one.
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDebugRemoveSfcBreakpoint : Exception ", ex);
                throw;
            }
            finally
            {
                // Runs after success and after the rethrow alike, so each call ends with this
                // instance disposed.
                this.Dispose();
            }
        }

        /// <summary>
        /// Body layout: two zero bytes, then the 4-byte address, 6 bytes in all.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            // Byte : reserved.
            bw.Write(this.reservedByte);
            bw.Write(this.reservedByte);

            // Host byte order picks the writer: the WriteLittleEndianUInt32 extension on
            // little-endian hosts, BinaryWriter.Write on others.
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.stepOrTransitionVa);
            }
            else
            {
                bw.Write(this.stepOrTransitionVa);
            }
        }

        /// <summary>
        /// No reply body fields are read, so the instance is left unchanged by the reply.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /*-------------------[ RSI Debug Set Breakpoint Class ]------------------*/
    internal class RsiDebugSetBreakpoint : RsiMessageProc
    {
        /// <summary>
        /// Request code 53; unlike the SFC requests, this one names a breakpoint by POU number and
        /// step ID rather than by an address.
        /// </summary>
        private const byte ISA_RQ_DBG_BKP_SET = 53;

        private byte reservedByte;

        /// <summary>
        /// Holds the POU number and step ID copied from the caller; only those two members are
        /// written to the body.
        /// </summary>
        private Str_breakpoint breakpointToSet;

        /// <summary>
        /// requestSize 28 is 21 plus the 7 body bytes: one reserved byte, a UInt16 POU number and a
        /// UInt32 step ID.
        /// </summary>
        public RsiDebugSetBreakpoint()
        {
            requestCode = ISA_RQ_DBG_BKP_SET;
            requestSize = 28;
            reservedByte = 0;
            this.breakpointToSet.pouNumber = 0;
            this.breakpointToSet.stepID = 0;
        }


        /// <summary>
        /// Copies the whole breakpoint into breakpointToSet before SendMessage, so BuildBodyForNet
        /// writes the caller's values; status, logging, rethrow and disposal follow the same
        /// pattern as the other Send methods.
        /// </summary>
        public bool SendDebugSetBreakpoint(Stream theNetStream, BinaryReader br,  Str_breakpoint theBreakpoint, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                this.breakpointToSet = theBreakpoint;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugSetBreakpoint : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDebugSetBreakpoint : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Only one reserved byte precedes the fields here, unlike the two in the SFC classes,
        /// giving 1 + 2 + 4 = 7 bytes.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            bw.Write(this.reservedByte);

            if (BitConverter.IsLittleEndian)
            {
                // The POU number goes out as 2 bytes and the step ID as 4, in that order.
                bw.WriteLittleEndianUInt16(this.breakpointToSet.pouNumber);
                bw.WriteLittleEndianUInt32(this.breakpointToSet.stepID);
            }
            else
            {
                bw.Write(this.breakpointToSet.pouNumber);
                bw.Write(this.breakpointToSet.stepID);
            }
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /*-------------------[ RSI Debug Set Sfc Breakpoint Class ]------------------*/
    internal class RsiDebugSetSfcBreakpoint : RsiMessageProc
    {
        /// <summary>
        /// Request code 43, the set counterpart of the remove request 44 above.
        /// </summary>
        private const byte ISA_RQ_BKPSFC_SET = 43;

        private byte reservedByte;

        private uint stepOrTransitionVa;

        /// <summary>
        /// Starts as IsaSfcBreakpointUnknown and is replaced by the caller's type on each send; it
        /// is cast to one byte in the body.
        /// </summary>
        private IsaSfcBreakpointType breakpointType;

        /// <summary>
        /// requestSize 28 is 21 plus 7 body bytes: two reserved bytes, the type byte and the UInt32
        /// address, one byte more than the remove request.
        /// </summary>
        public RsiDebugSetSfcBreakpoint()
        {
            requestCode = ISA_RQ_BKPSFC_SET;
            requestSize = 28;
            reservedByte = 0;
            stepOrTransitionVa = 0;
            breakpointType = IsaSfcBreakpointType.IsaSfcBreakpointUnknown;
        }

        /// <summary>
        /// Both the type and the address are stored before SendMessage; a caller passing
        /// IsaSfcBreakpointUnknown sends that value as it is, since nothing here checks it.
        /// </summary>
        public bool SendDebugSetSfcBreakpoint(Stream theNetStream, BinaryReader br, IsaSfcBreakpointType theBreakpointType, uint theBreakpointVA, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                this.stepOrTransitionVa = theBreakpointVA;
                this.breakpointType = theBreakpointType;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugSetSfcBreakpoint : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDebugSetSfcBreakpoint : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            // Byte : reserved.
            // Byte : ISA SFC Breakpoint Type
            bw.Write(this.reservedByte);
            bw.Write(this.reservedByte);
            // The enum is narrowed with a byte cast, so only its low 8 bits reach the wire.
            bw.Write((byte)breakpointType);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.stepOrTransitionVa);
            }
            else
            {
                bw.Write(this.stepOrTransitionVa);
            }
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /*----------------[ RSI Disconnect Class ]---------------*/
    internal class RsiDisconnect
    {
        /// <summary>
        /// Query code 4 goes into the header; no body follows, and the 16 passed beside it matches
        /// the 16-byte common header counted by the packet classes.
        /// </summary>
        private const byte INL_ISXL_DISCONNECT_QUE = 4;

        public RsiDisconnect()
        {
        }

        /// <summary>
        /// Sends only a common header and reads no reply. Unlike the RsiMessageProc classes it does
        /// not rethrow: IOException and every other exception are logged and swallowed, so the
        /// caller gets no sign that the disconnect failed.
        /// </summary>
        public void SendDisconnect(Stream theNetStream, BinaryReader br,
                                        ushort resNumber,
                                        ushort rsiChannel)
        {
            RsiCommonHeader header = null;
            BinaryWriter bw = null;
            MemoryStream ms = null;
            // Fallback lock object for streams that are not RsiNetworkStream; it is new for each
            // call, so no other caller can contend for it.
            Object serialHandler = new Object();
            // The as cast yields null for any other stream type, so rSNetStream is only
            // dereferenced inside the is checks below.
            RsiNetworkStream rSNetStream = theNetStream as RsiNetworkStream;

            // A null stream or reader ends the call without sending and without logging.
            if ((theNetStream == null) || (br == null))
            {
                return;
            }

            if (theNetStream is RsiNetworkStream)
            {
                // Locking the stream's SerialHandler serialises this write with any other code
                // that locks the same object on that stream.
                serialHandler = rSNetStream.SerialHandler;
            }

            lock (serialHandler)
            {
                try
                {
                    // The header is built in memory first and then written to the network stream
                    // in one Write call.
                    ms = new MemoryStream();
                    bw = new BinaryWriter(ms);
                    if (theNetStream is RsiNetworkStream)
                    {
                        // An RsiNetworkStream supplies its RemoteRsiAddress to the header; other
                        // streams use the four-argument constructor without an address.
                        header = new RsiCommonHeader(INL_ISXL_DISCONNECT_QUE,
                                                     16,
                                                     resNumber,
                                                     rsiChannel,
                                                     rSNetStream.RemoteRsiAddress);
                    }
                    else
                    {
                        header = new RsiCommonHeader(INL_ISXL_DISCONNECT_QUE,
                                                     16,
                                                     resNumber,
                                                     rsiChannel);
                    }
                    header.BuildHeaderForNet(bw);

                    // Writes every byte the header put into ms, from offset 0.
                    theNetStream.Write(ms.ToArray(), 0, (int)ms.Length);

                }
                catch (System.IO.IOException ex1)
                {
                    // Logged only; nothing is rethrown and no status is set, as this class has no
                    // rsiStatus.
                    Form1.OPCLog.Error("SendDisconnect : Timeout ", ex1);
                }
                catch (Exception ex)
                {
                    Form1.OPCLog.Error("SendDisconnect : Exception ", ex);
                }
                finally
                {
                    // Closes both the memory stream and the writer whether or not the write
                    // succeeded.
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
            }
        }
    }


    /*----------------[ RSI Download Abort Class ]---------------*/
    internal class RsiDownloadAbort : RsiMessageProc
    {
        /// <summary>
        /// Request code 22; the request carries only the header.
        /// </summary>
        private const byte ISA_RQ_DWN_ABORT = 22;

        /// <summary>
        /// requestSize 21 is the size used by every request with an empty body, and BuildBodyForNet
        /// writes nothing.
        /// </summary>
        public RsiDownloadAbort()
        {
            requestCode = ISA_RQ_DWN_ABORT;
            requestSize = 21;
        }

        /// <summary>
        /// Takes no arguments beyond routing: the resource number and channel go straight to
        /// SendMessage.
        /// </summary>
        public bool SendDownloadAbort(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadAbort : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadAbort : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /*----------------[ RSI Download Configuration Packet Class ]---------------*/
    internal class RsiDownloadConfigPacket : RsiMessageProc
    {
        /// <summary>
        /// Request code 17 for one packet of configuration data; requestSize is not fixed in the
        /// constructor and is set on each send.
        /// </summary>
        private const byte ISA_RQ_DWN_CONF_PKT = 17;

        /// Payload overhead size of RSI Configuration Packet.
        public const byte RSI_CFG_PKT_OVERHEAD_SIZE = 12;

        /// Reserved byte.
        private byte reservedByte;

        /// <summary>
        /// Byte offset of this packet inside the whole configuration, written as the second UInt32
        /// of the body.
        /// </summary>
        private uint configPacketOffset;

        /// <summary>
        /// Length of configPacketData, taken from the array on each send and written as the first
        /// UInt32.
        /// </summary>
        private uint configPacketSize;

        /// <summary>
        /// The caller's array is stored by reference and written as it is after the two UInt32
        /// fields.
        /// </summary>
        private byte[] configPacketData;

        /// <summary>
        /// requestSize stays unset here because it depends on the data length passed to
        /// SendDownloadConfigPacket.
        /// </summary>
        public RsiDownloadConfigPacket()
        {
            requestCode = ISA_RQ_DWN_CONF_PKT;
            reservedByte = 0;
            this.configPacketSize = 0;
            this.configPacketOffset = 0;
        }

        /// <summary>
        /// A null cfgPacketData throws NullReferenceException at the Length read, which the general
        /// catch records as Rsi_Err_SystemException, logs and rethrows.
        /// </summary>
        public bool SendDownloadConfigPacket(Stream theNetStream, BinaryReader br, uint cfgPacketOffset, byte[] cfgPacketData, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                this.configPacketData = cfgPacketData;
                this.configPacketSize = (uint)cfgPacketData.Length;
                this.configPacketOffset = cfgPacketOffset;

                // Request size.
                requestSize = RSI_CFG_PKT_OVERHEAD_SIZE;

                // + common RSI header size.
                requestSize += 16;

                // + 4 bytes.
                requestSize += 4;

                // + packet_size
                requestSize += configPacketSize;

                // requestSize is 12 + 16 + 4 + length; a 100-byte packet gives 132, which equals
                // 21 plus the 111-byte body of 3 reserved bytes, two UInt32s and 100 data bytes.
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadConfigPacket : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadConfigPacket : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Body layout: three zero bytes, packet size, packet offset, then the raw data; size comes
        /// before offset.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            // Byte : reserved.
            // Byte : reserved.
            bw.Write(this.reservedByte);
            bw.Write(this.reservedByte);
            bw.Write(this.reservedByte);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.configPacketSize);
            }
            else
            {
                bw.Write(this.configPacketSize);
            }

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.configPacketOffset);
            }
            else
            {
                bw.Write(this.configPacketOffset);
            }

            // Write(byte[]) adds no length prefix; an empty array adds nothing, giving an 11-byte
            // body and a requestSize of 32.
            bw.Write(configPacketData);
        }

        /// <summary>
        /// Reads two bytes and then the size and offset, overwriting the values sent; no data bytes
        /// are read.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Both reads land in reservedByte, so only the second byte is kept.
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();

            if (BitConverter.IsLittleEndian)
            {
                configPacketSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                configPacketSize = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                configPacketOffset = br.ReadLittleEndianUInt32();
            }
            else
            {
                configPacketOffset = br.ReadUInt32();
            }
        }
    }

    /*----------------[ RSI Download File Delete Class ]---------------*/
    internal class RsiDownloadFileDelete : RsiMessageProc
    {
        /// <summary>
        /// Request code 60 for deleting a file by name.
        /// </summary>
        private const byte ISA_RQ_DWN_FIL_DEL = 60;

        /// <summary>
        /// Longest name sent; the zero terminator follows it, so the name field takes 32 bytes when
        /// each char encodes to a single byte.
        /// </summary>
        private const byte MAX_FILE_NAME = 31;

        private byte reservedByte;

        /// <summary>
        /// Truncated and padded in place by BuildBodyForNet, so after a build FileName returns the
        /// 31-char padded form, not the caller's string.
        /// </summary>
        private string fileName;

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// requestSize 54 is 21 plus 33 body bytes: one reserved byte, 31 name chars and the zero
        /// terminator, at one byte per char.
        /// </summary>
        public RsiDownloadFileDelete(string theFileName)
        {
            requestCode = ISA_RQ_DWN_FIL_DEL;
            requestSize = 54;
            reservedByte = 0;
            fileName = theFileName;
        }

        /// <summary>
        /// Sends the name given to the constructor or set later through FileName; no name argument
        /// is taken here.
        /// </summary>
        public bool SendDownloadFileDelete(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadFileDelete : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadFileDelete : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }


        /// <summary>
        /// A null fileName throws NullReferenceException at the Length check.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);

            // We want maximum 31 chars
            if (fileName.Length > MAX_FILE_NAME)
            {
                // Remove(31) keeps chars 0 to 30; a 40-char name loses its last 9 chars.
                fileName = fileName.Remove(MAX_FILE_NAME);
            }


            // PadRight fills with spaces, whereas RsiDownloadFileInit and RsiDownloadFilePacket
            // fill with zero chars; a 7-char name such as plc.cfg gains 24 spaces.
            fileName = fileName.PadRight(MAX_FILE_NAME);

            char[] fileNamePieces = fileName.ToCharArray();
            // BinaryWriter.Write(char[]) writes the chars through the writer's encoding with no
            // length prefix, so the field width depends only on the padded length.
            bw.Write(fileNamePieces);

            // Filename mus be terminated.
            bw.Write((byte)0);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }

    }

    /*----------------[ RSI Download File Init Class ]---------------*/
    internal class RsiDownloadFileInit : RsiMessageProc
    {
        private const byte ISA_RQ_DWN_FIL_INIT = 58;

        private const byte MAX_FILE_NAME = 31;

        private byte reservedByte;

        private string fileName;

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// requestSize 54 matches the 33-byte body of one reserved byte, 31 name chars and a
        /// terminator. answerSize 22 is set only in this class among those here, while
        /// ReadBodyFromNet reads nothing.
        /// </summary>
        public RsiDownloadFileInit(string theFileName)
        {
            requestCode = ISA_RQ_DWN_FIL_INIT;
            requestSize = 54;
            answerSize = 22;
            reservedByte = 0;
            fileName = theFileName;
        }

        public bool SendDownloadFileInit(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadFileInit : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadFileInit : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);

            // trim the filename      
            if (fileName.Length > MAX_FILE_NAME)
            {
                fileName = fileName.Remove(MAX_FILE_NAME);
            }
            // Fill the name up to 31 chars with null chars
            char[] blank = new char[MAX_FILE_NAME - fileName.Length];
            // new char[n] holds n zero chars, so the padding is NUL chars; a 10-char name gets 21
            // of them, and a 31-char name gets an empty array.
            string strBlank = new string(blank);
            fileName = fileName + strBlank;

            // The name written is always 31 chars followed by the zero byte, whatever the input
            // length.
            char[] name = fileName.ToCharArray();
            bw.Write(name);
            // Filename mus be terminated.
            bw.Write((byte)0);

        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }

    }

    /*----------------[ RSI Download File Packet Class ]---------------*/
    internal class RsiDownloadFilePacket : RsiMessageProc
    {
        // RSI File Download query code.
        private const byte ISA_RQ_DWN_FIL_PKT = 59;

        private const byte MAX_FILE_NAME = 31;

        /// Payload overhead size of RSI File Packet.
        public const byte RSI_FILE_PKT_OVERHEAD_SIZE = 46;

        /// Reserved byte.
        private byte reservedByte;

        /// <summary>
        /// Size of the whole file, fixed at construction and written in every packet after the
        /// offset.
        /// </summary>
        private uint totalSize;

        private uint packetSize;

        private uint packetOffset;

        /// <summary>
        /// The caller's array for this packet, written last with no length prefix.
        /// </summary>
        private byte[] packetData;

        private string fileName;

        /// <summary>
        /// requestSize is not set here; it is computed per packet because the data length changes
        /// from call to call.
        /// </summary>
        public RsiDownloadFilePacket(string theFileName, uint theTotalSize)
        {
            requestCode = ISA_RQ_DWN_FIL_PKT;
            reservedByte = 0;
            this.totalSize = theTotalSize;
            this.fileName = theFileName;
        }

        /// <summary>
        /// Each call sends one slice of the file: the offset and data change per call, while the
        /// name and totalSize come from the constructor. A null array throws at the Length read and
        /// is handled by the general catch.
        /// </summary>
        public bool SendDownloadFilePacket(Stream theNetStream, BinaryReader br, uint filePacketOffset, byte[] filePacketData, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                this.packetData = filePacketData;
                this.packetSize = (uint)filePacketData.Length;
                this.packetOffset = filePacketOffset;

                // Request size.
                requestSize = RSI_FILE_PKT_OVERHEAD_SIZE;

                // + common RSI header size.
                requestSize += 16;

                // + 4 bytes.
                requestSize += 4;

                // + packet_size
                requestSize += this.packetSize;

                // requestSize is 46 + 16 + 4 + length; a 512-byte packet gives 578, which is 21
                // plus the 557-byte body of 1 + 31 + 1 + 3 × 4 + 512 bytes.
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadFilePacket : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadFilePacket : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Body layout: reserved byte, 31-char name padded with zero chars, zero terminator, then
        /// packet size, packet offset, total size and the data.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            bw.Write(reservedByte);

            // fileName is rewritten in place, so on a second build it is already 31 chars and the
            // padding array is empty.
            if (fileName.Length > MAX_FILE_NAME)
            {
                fileName = fileName.Remove(MAX_FILE_NAME);
            }

            char[] blank = new char[MAX_FILE_NAME - fileName.Length];
            string strBlank = new string(blank);
            fileName = fileName + strBlank;

            char[] name = fileName.ToCharArray();
            bw.Write(name);

            // Filename mus be terminated.
            bw.Write((byte)0);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.packetSize);
            }
            else
            {
                bw.Write(this.packetSize);
            }


            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.packetOffset);
            }
            else
            {
                bw.Write(this.packetOffset);
            }

            // totalSize comes last of the three UInt32s and is the only one that stays the same
            // between packets.
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.totalSize);
            }
            else
            {
                bw.Write(this.totalSize);
            }

            bw.Write(packetData);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }

    }

    /*----------------[ RSI Download Link Class ]---------------*/
    internal class RsiDownloadLink : RsiMessageProc
    {
        private const byte ISA_RQ_DWN_LINK = 23;

        /// <summary>
        /// Save-option flags: 1, 2 and 4 are single bits that can be ORed together;
        /// ISA_SPC_RESALLSAVE is 3, which is 1 | 2 and does not include the 4 bit.
        /// </summary>
        private const uint ISA_SPC_RESCODE_SAVE = 1;

        private const uint ISA_SPC_RESMDF_SAVE = 2;

        private const uint ISA_SPC_RESSYM_SAVE = 4;

        private const uint ISA_SPC_RESALLSAVE = 3;

        /// <summary>
        /// Flag word written as the single UInt32 of the body; the parameterless constructor starts
        /// it at ISA_SPC_RESCODE_SAVE.
        /// </summary>
        private uint saveOptions;

        public uint SaveOptions
        {
            get
            {
                return saveOptions;
            }
            set
            {
                saveOptions = value;
            }
        }

        /// <summary>
        /// requestSize 25 is 21 plus the 4-byte save option word.
        /// </summary>
        public RsiDownloadLink()
        {
            requestCode = ISA_RQ_DWN_LINK;
            requestSize = 25;
            saveOptions = ISA_SPC_RESCODE_SAVE;
        }

        /// <summary>
        /// Takes the option word as given; nothing limits it to the flag constants above, so 7
        /// sends all three bits.
        /// </summary>
        public RsiDownloadLink(uint saveOpt)
        {
            requestCode = ISA_RQ_DWN_LINK;
            requestSize = 25;
            saveOptions = saveOpt;
        }

        /// <summary>
        /// Sends whatever SaveOptions holds at call time, so a value set through the property after
        /// construction is the one used.
        /// </summary>
        public bool SendDownloadLink(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadLink : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadLink : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.saveOptions);
            }
            else
            {
                bw.Write(this.saveOptions);
            }
        }

        /// <summary>
        /// Overwrites SaveOptions with the UInt32 from the reply, so after a read the property
        /// shows the remote value rather than the one sent.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                SaveOptions = br.ReadLittleEndianUInt32();
            }
            else
            {
                SaveOptions = br.ReadUInt32();
            }
        }
    }

    /*----------------[ RSI Download Optional Module Init Class ]---------------*/
    internal class RsiDownloadOptionalModuleInit : RsiMessageProc
    {
        /// <summary>
        /// Request code 20; it carries the module type and total size, and its reply supplies the
        /// maximum packet size.
        /// </summary>
        private const byte ISA_RQ_DWN_OPMD_INIT = 20;

        /// Download optional data : Resident Symbol class file
        private const byte ISA_DSA_RESSYM = 1;
        /// Download optional data : Resident user class file "User.dll".
        private const byte ISA_DSA_RESUDAT = 2;

        /// Download optional data : Resident EZ I/O class file "EzioDrv.dll".
        private const byte ISA_DSA_RESEZS = 3;

        private byte reservedByte;

        /// <summary>
        /// Written as one byte after a cast; a reply read can overwrite it.
        /// </summary>
        private IsaOptionalModuleType moduleType;

        private uint moduleSize;

        /// <summary>
        /// Filled only by ReadBodyFromNet; the Send method resets it to 0 first, so a value left
        /// from an earlier reply is not mistaken for a new one.
        /// </summary>
        private uint maxPacketSize;

        public IsaOptionalModuleType ModuleType
        {
            get
            {
                return moduleType;
            }
            set
            {
                moduleType = value;
            }
        }

        /// <summary>
        /// Read-only: the value can only come from a reply read by ReadBodyFromNet.
        /// </summary>
        public uint MaxPacketSize
        {
            get
            {
                return maxPacketSize;
            }
        }

        /// <summary>
        /// requestSize 27 is 21 plus 6 body bytes: the reserved byte, the type byte and the UInt32
        /// module size.
        /// </summary>
        public RsiDownloadOptionalModuleInit(IsaOptionalModuleType theModuleType)
        {
            requestCode = ISA_RQ_DWN_OPMD_INIT;
            requestSize = 27;
            reservedByte = 0;
            this.moduleType = theModuleType;
            this.moduleSize = 0;
        }

        /// <summary>
        /// theModuleSizeToDownload is the full module length written to the body; maxPacketSize is
        /// cleared before sending.
        /// </summary>
        public bool SendDownloadOptionalModuleInit(Stream theNetStream, BinaryReader br, uint theModuleSizeToDownload, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                this.maxPacketSize = 0;
                this.moduleSize = theModuleSizeToDownload;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadOptionalModuleInit : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadOptionalModuleInit : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            // Byte : Optional module type.
            // UInt32 : Module size.
            bw.Write(reservedByte);
            bw.Write((byte)moduleType);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.moduleSize);
            }
            else
            {
                bw.Write(this.moduleSize);
            }
        }

        /// <summary>
        /// Reply layout: reserved byte, type byte, module size and then the maximum packet size,
        /// each UInt32 read with the call chosen by host byte order.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            reservedByte = br.ReadByte();
            moduleType = (IsaOptionalModuleType)br.ReadByte();

            if (BitConverter.IsLittleEndian)
            {
                moduleSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                moduleSize = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                maxPacketSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                maxPacketSize = br.ReadUInt32();
            }
        }
    }

    /*----------------[ RSI Download Optional Module Packet Class ]---------------*/
    internal class RsiDownloadOptionalModulePacket : RsiMessageProc
    {
        /// <summary>
        /// Request code 21 for one chunk of an optional module.
        /// </summary>
        private const byte ISA_RQ_DWN_OPMD_PKT = 21;

        /// Download optional data : Resident Symbol class file.
        private const byte ISA_DSA_RESSYM = 1;

        /// Download optional data : Resident user class file "User.dll".
        private const byte ISA_DSA_RESUDAT = 2;

        /// Download optional data : Resident EZ I/O class file "EzioDrv.dll".
        private const byte ISA_DSA_RESEZS = 3;

        /// Payload overhead size of optional module packet.
        public const byte RSI_OPT_MOD_PKT_OVERHEAD_SIZE = 12;

        /// Reserved byte.
        private byte reservedByte;

        private IsaOptionalModuleType moduleType;

        private uint packetOffset;

        private uint packetSize;

        private byte[] packetData;

        public IsaOptionalModuleType ModuleType
        {
            get
            {
                return moduleType;
            }
            set
            {
                moduleType = value;
            }
        }

        /// <summary>
        /// PacketSize and PacketOffset can be set from outside, but
        /// SendDownloadOptionalModulePacket overwrites both from its arguments before sending.
        /// </summary>
        public uint PacketSize
        {
            get
            {
                return packetSize;
            }
            set
            {
                packetSize = value;
            }
        }

        public uint PacketOffset
        {
            get
            {
                return packetOffset;
            }
            set
            {
                packetOffset = value;
            }
        }

        /// <summary>
        /// requestSize is left for the Send method, which computes it from the data length.
        /// </summary>
        public RsiDownloadOptionalModulePacket(IsaOptionalModuleType theModuleType)
        {
            this.requestCode = ISA_RQ_DWN_OPMD_PKT;
            this.reservedByte = 0;
            this.packetOffset = 0;
            this.packetSize = 0;
            this.moduleType = theModuleType;
        }

        /// <summary>
        /// The module type comes from the constructor or ModuleType; only the offset and data vary
        /// per call. A null array throws at the Length read.
        /// </summary>
        public bool SendDownloadOptionalModulePacket(Stream theNetStream, BinaryReader br, uint modPacketOffset, byte[] modPacketData, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                this.packetData = modPacketData;
                this.packetSize = (uint)modPacketData.Length;
                this.packetOffset = modPacketOffset;

                // Request size.
                requestSize = RSI_OPT_MOD_PKT_OVERHEAD_SIZE;

                // + common RSI header size.
                requestSize += 16;

                // + 4 bytes reserved.
                requestSize += 4;

                // + packet_size
                requestSize += this.packetSize;

                // requestSize is 12 + 16 + 4 + length; 256 data bytes give 288, which is 21 plus
                // the 267-byte body of 3 + 4 + 4 + 256 bytes.
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadOptionalModulePacket : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadOptionalModulePacket : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Same layout as the configuration packet except that the third leading byte carries the
        /// module type instead of a zero.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            // Byte : reserved.
            // Byte : Optional module type.
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write((byte)moduleType);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.packetSize);
            }
            else
            {
                bw.Write(this.packetSize);
            }

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.packetOffset);
            }
            else
            {
                bw.Write(this.packetOffset);
            }

            bw.Write(packetData);
        }

        /// <summary>
        /// Reads the reserved byte, type, size and offset from the reply, overwriting the fields
        /// and so the properties; no data bytes are read.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            reservedByte = br.ReadByte();
            moduleType = (IsaOptionalModuleType)br.ReadByte();

            if (BitConverter.IsLittleEndian)
            {
                packetSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                packetSize = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                packetOffset = br.ReadLittleEndianUInt32();
            }
            else
            {
                packetOffset = br.ReadUInt32();
            }
        }
    }

    /*----------------[ RSI Download PouAlloc Class ]---------------*/
    internal class RsiDownloadPouAlloc : RsiMessageProc
    {
        /// <summary>
        /// Request code 18; like the abort request it has an empty body.
        /// </summary>
        private const byte ISA_RQ_DWN_POU_ALLOC = 18;

        /// <summary>
        /// requestSize 21 matches the empty body that BuildBodyForNet writes.
        /// </summary>
        public RsiDownloadPouAlloc()
        {
            requestCode = ISA_RQ_DWN_POU_ALLOC;
            requestSize = 21;
        }

        public bool SendDownloadPouAlloc(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadPouAlloc : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadPouAlloc : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /*----------------[ RSI Download POU Packet Class ]---------------*/
    internal class RsiDownloadPouPacket : RsiMessageProc
    {
        /// The download PouPacket query code.
        private const byte ISA_RQ_DWN_POU_PKT = 19;

        /// Payload overhead size of POU packet.
        public const byte RSI_POU_PKT_OVERHEAD_SIZE = 12;

        /// Reserved byte.
        private byte reservedByte;

        /// <summary>
        /// Number of the POU the packet belongs to, written right after the reserved byte as a
        /// UInt16.
        /// </summary>
        private ushort pouNumber;

        private uint pouPacketSize;

        private uint pouPacketOffset;

        private byte[] pouPacketData;

        /// <summary>
        /// PouNumber, PouPacketSize and PouPacketOffset are public, but SendDownloadPouPacket
        /// overwrites all three from its arguments.
        /// </summary>
        public ushort PouNumber
        {
            get
            {
                return pouNumber;
            }
            set
            {
                pouNumber = value;
            }
        }

        public uint PouPacketSize
        {
            get
            {
                return pouPacketSize;
            }
            set
            {
                pouPacketSize = value;
            }
        }

        public uint PouPacketOffset
        {
            get
            {
                return pouPacketOffset;
            }
            set
            {
                pouPacketOffset = value;
            }
        }

        public RsiDownloadPouPacket()
        {
            requestCode = ISA_RQ_DWN_POU_PKT;
            reservedByte = 0;
            this.pouPacketSize = 0;
            this.pouPacketOffset = 0;
        }

        /// <summary>
        /// Stores the POU number, size, offset and data before SendMessage; a null data array
        /// throws at the Length read and is handled by the general catch.
        /// </summary>
        public bool SendDownloadPouPacket(Stream theNetStream, BinaryReader br, ushort thePouNumber, uint thePouPacketOffset, byte[] thePouPacketData, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool result = true;
                this.pouNumber = thePouNumber;
                this.pouPacketSize = (uint)thePouPacketData.Length;
                this.pouPacketOffset = thePouPacketOffset;
                this.pouPacketData = thePouPacketData;

                // Request size.
                requestSize = RSI_POU_PKT_OVERHEAD_SIZE;

                // + common RSI header size.
                requestSize += 16;

                // + 4 bytes reserved.
                requestSize += 4;

                // + packet_size
                requestSize += this.pouPacketSize;

                // requestSize is 12 + 16 + 4 + length; 200 bytes give 232, which is 21 plus the
                // 211-byte body of 1 + 2 + 4 + 4 + 200 bytes.
                result = SendMessage(theNetStream, br, destResNumber, rsiChannel);
                return result;
            }
            catch (System.IO.IOException ex1)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadPouPacket : Timeout ", ex1);
                throw;
            }
            catch (Exception ex)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadPouPacket : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Writes the POU number through the property rather than the field; both hold the same
        /// value.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Byte : reserved.
            // UInt16 : POU Number.
            bw.Write(this.reservedByte);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.PouNumber);
            }
            else
            {
                bw.Write(this.PouNumber);
            }

            // UInt32 : Packet size.
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.pouPacketSize);
            }
            else
            {
                bw.Write(this.pouPacketSize);
            }

            // UInt32 : Packet offset.
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.pouPacketOffset);
            }
            else
            {
                bw.Write(this.pouPacketOffset);
            }

            // The data follows the offset with no length prefix; its length is the pouPacketSize
            // written above.
            bw.Write(pouPacketData);
        }

        /// <summary>
        /// Unlike the other packet replies, reading starts at the POU number with no reserved byte,
        /// then size and offset, each overwriting the stored value.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                PouNumber = br.ReadLittleEndianUInt16();
            }
            else
            {
                PouNumber = br.ReadUInt16();
            }

            if (BitConverter.IsLittleEndian)
            {
                pouPacketSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                pouPacketSize = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                pouPacketOffset = br.ReadLittleEndianUInt32();
            }
            else
            {
                pouPacketOffset = br.ReadUInt32();
            }
        }
    }
}

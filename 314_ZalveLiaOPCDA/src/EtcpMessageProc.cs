/*
 * Builds, sends and parses ETCP message-processing requests, each carrying one ISA request code.
 * SendMessage writes the 8-byte common header, the request code, the body from BuildBodyForNet and
 * an integrity byte. ReadMessage then reads the answer header, and ReadBody checks the echoed code
 * and the return check before handing the rest to ReadBodyFromNet. Each subclass sets requestCode
 * and requestSize in its constructor; its public Send method stores the arguments in fields, calls
 * Execute and disposes the transmit buffers in a finally block. Results are read afterwards from
 * RetCheck, EtcpStatus and the subclass properties.
 */
using System;
using System.IO;
using System.Net.Sockets;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Each exchange overwrites retCheck, etcpStatus, answerSize and both headers, so RetCheck and
    /// EtcpStatus describe only the most recent Execute.
    /// </summary>
    internal abstract class EtcpMessageProc : IBodySerialization, IDisposable
    {
        /// <summary>
        /// Command code placed in every request header; the ISA request code travels separately as
        /// the first body byte.
        /// </summary>
        internal const byte INL_ISXS_MSG_PROC_QUE = 0x06;
        internal const byte NORMAL_MSG_PROC_ANS = 0x86;
        internal const byte ERROR_MSG_PROC_ANS = 0xc6;
        protected const uint ETCP_HEADER_SIZE = EtcpCommonHeader.ETCP_HEADER_SIZE;

        protected byte requestCode;
        protected byte answerCode;
        /// <summary>
        /// Written as the last byte of each request and replaced by the last byte of each answer,
        /// so a second send on the same instance writes the received value.
        /// </summary>
        protected byte integrityFlag;
        /// <summary>
        /// Total request length, counting the 8-byte header, the request code and the integrity
        /// byte. SendMessage puts it in the header, so it must equal the bytes BuildBodyForNet
        /// writes plus 10; for example, 21 body bytes give 31.
        /// </summary>
        protected uint requestSize;
        /// <summary>
        /// Total answer length taken from the received header, header included; ReadBody reads
        /// answerSize - 8 body bytes.
        /// </summary>
        protected uint answerSize;
        protected IsaReturnedCheck retCheck;
        protected EtcpError etcpStatus;
        protected EtcpCommonHeader txHeader = null;
        protected EtcpCommonHeader rxHeader = null;
        protected BinaryWriter bw = null;
        protected MemoryStream txMemStream = null;

        public IsaReturnedCheck RetCheck
        {
            get { return retCheck; }
        }

        public EtcpError EtcpStatus
        {
            get { return etcpStatus; }
        }

        /// <summary>Constructor
        /// </summary>
        public EtcpMessageProc()
        {
            integrityFlag = 0xAA;
            txHeader = null;
            rxHeader = null;
            bw = null;
            txMemStream = null;
            requestCode = 0x00;
            requestSize = 0x00;
        }

        /// <summary>
        /// Deallocate resources
        /// </summary>
        public void Dispose()
        {
            // Repeat calls do nothing because each field is nulled after closing, and the next
            // SendMessage allocates fresh ones.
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

        #region Abstract methods
        public abstract void BuildBodyForNet(BinaryWriter bw);
        public abstract void ReadBodyFromNet(BinaryReader br);
        #endregion

        /// <summary>
        /// Serializes the message and sends it to the Ixl target
        /// </summary>
        /// <returns>false is any error occurs. True is serialization
        /// succeeds</returns>
        /// <param name="theNetStream">Ixl network stream</param>
        /// <param name="br"></param>
        /// <param name="notificationID"></param>
        protected bool Execute(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            // The answer is read only if the send succeeded, so retBool is true only when both
            // steps succeed. A restricted-access-denied return check then triggers one extra owner
            // query on the same stream, and that query does not change retBool.
            bool retBool = false;

            // Send Rx message
            if (SendMessage(theNetStream, notificationID))
            {
                // Wait and Read the answer
                retBool = ReadMessage(theNetStream, br, notificationID);
            }

            if (retCheck == IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
            {
                Form1.OPCLog.Info("**********************RESTRICTED ACCESS DENIED***********************************");
                string ownerId;
                IxlRestrictedAccessGetInfo getRestAccessInfo = new IxlRestrictedAccessGetInfo();
                getRestAccessInfo.SendGetIxlRestAccessInfo(theNetStream, br, notificationID, out ownerId);
            }

            return retBool;
        }

        /// <summary>
        /// Serializes the message to be sent to the Ixl target
        /// </summary>
        /// <returns>false is any error occurs. True is serialization
        /// succeeds</returns>
        /// <param name="theNetStream">Ixl network stream</param>
        /// <param name="notificationID"></param>
        protected bool SendMessage(NetworkStream theNetStream, ushort notificationID)
        {
            // A null stream fails before any buffer is allocated, with the BADPARAM return check
            // and the bad-parameter status.
            if (theNetStream == null)
            {
                retCheck = IsaReturnedCheck.ISA_RC_BADPARAM;
                etcpStatus = EtcpError.Etcp_Err_BadParameter;
                return false;
            }

            // Allocate TX buffer
            txMemStream = new MemoryStream();
            bw = new BinaryWriter(txMemStream);

            // Create a ETCP TX frame with the content of the message
            txHeader = new EtcpCommonHeader(INL_ISXS_MSG_PROC_QUE, requestSize, notificationID);
            // Status is reset to success before the frame is built, so a failure from a previous
            // exchange does not linger.
            retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
            etcpStatus = EtcpError.Etcp_Err_OK;

            // Build header data
            txHeader.BuildHeaderForNet(bw);

            // Build body data
            bw.Write(requestCode);

            BuildBodyForNet(bw);

            bw.Write(integrityFlag);

            // The whole frame (header, request code, body, integrity byte) is assembled in memory
            // and leaves in one Write call.
            theNetStream.Write(txMemStream.ToArray(), 0, (int)txMemStream.Length);
            return true;
        }

        protected bool ReadMessage(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            // Both header and body are read through br; theNetStream is used only for its
            // IIsaNetworkStream header parser.
            if (br == null)
            {
                retCheck = IsaReturnedCheck.ISA_RC_BADPARAM;
                etcpStatus = EtcpError.Etcp_Err_BadParameter;
                return false;
            }

            rxHeader = new EtcpCommonHeader(0, 0, notificationID);

            // Read message header from net
            IsaReturnedCheck check = ((IIsaNetworkStream)theNetStream).ReadHeaderFromNet(br, rxHeader, 0);
            if (check != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
            {
                etcpStatus = EtcpError.Etcp_Err_RxGenericError;
                retCheck = check;
                return false;
            }

            // Includes the 8 header bytes, which ReadBody subtracts.
            answerSize = rxHeader.MessageLength;

            // Read message body from net
            if (ReadBody(br) != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
                return false;

            return true;
        }

        /// <summary>
        /// The body holds the answer code, the return check, the payload and the integrity byte.
        /// All answerSize - 8 bytes are pulled from the network at once into memory, so every exit
        /// path leaves br at the start of the next frame. For example, answerSize 20 gives a
        /// 12-byte body: 2 status bytes, 9 payload bytes and 1 integrity byte.
        /// </summary>
        protected IsaReturnedCheck ReadBody(BinaryReader br)
        {
            // Allocate rx buffer
            uint size = answerSize - 8;
            byte[] body = new byte[size];
            body = br.ReadBytes((int)size);
            MemoryStream rxMemStream = new MemoryStream(body);
            BinaryReader rxReader = new BinaryReader(rxMemStream);

            // Check first the message return code
            uint trailingBytes;
            answerCode = rxReader.ReadByte();
            // When the first body byte does not echo requestCode, the remaining answerSize - 9
            // bytes are skipped in memory (11 for answerSize 20) and RC_BAD_RET is returned.
            // etcpStatus keeps the OK value set by SendMessage.
            if (answerCode != requestCode)
            {
                Form1.OPCLog.Warn("EtcpMessageProc.ReadBody : Bad read answer code (0x" +
                        ((byte)answerCode).ToString("X").PadLeft(2, '0') + ") from the target");
                // Read and throw away trailing bytes
                trailingBytes = answerSize - 8 - 1;
                rxReader.ReadBytes((int)trailingBytes);
                retCheck = IsaReturnedCheck.ISA_RC_RC_BAD_RET;
                return retCheck;
            }

            // Log RX message
            byte[] body2Bytes = new byte[2];
            // The two status bytes are collected only when debug logging is on, and are logged
            // together once the return check is known.
            if (Form1.OPCLog.IsDebugEnabled)
            {
                body2Bytes[0] = answerCode;
            }

            // Check second the message error code
            retCheck = (IsaReturnedCheck)rxReader.ReadByte();

            // Log RX message
            if (Form1.OPCLog.IsDebugEnabled)
            {
                body2Bytes[1] = (byte)retCheck;
                Form1.OPCLog.Debug("ETCP RX EtcpMessageProc.ReadBody, body   : " + BitConverter.ToString(body2Bytes, 0));
            }

            // Check third the message integrity code
            if (retCheck != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
            {
                string retStatus = TargetReturnedCodeManager.GetTargetReturnedCodeText(retCheck);
                Form1.OPCLog.Info("Command Code: " + requestCode.ToString("X").PadLeft(2, '0') +
                        ", Result: " + retStatus);
                // Read and throw away trailing byte
                integrityFlag = rxReader.ReadByte();
                etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
                return retCheck;
            }

            // Decode answer message
            ReadBodyFromNet(rxReader);

            // Check fourth the message integrity code
            integrityFlag = rxReader.ReadByte();

            return IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        }
      
        /// <summary>
        /// Turns a password of at most 8 characters into 8 bytes; one longer than 8 returns 8 zero
        /// bytes. Each character keeps only its low 8 bits, and shorter passwords are padded with
        /// zero bytes. The 8 bytes are split into two 32-bit halves in host byte order. The halves
        /// go through 32 rounds that add delta to sum and mix each half into the other with shifts,
        /// additions and XOR. Each half is then written most significant byte first.
        /// </summary>
        protected internal byte[] EncryptPassword8(char[] passwordToEncode)
        {
            byte[] passwordEncryptedByte = new byte[8];

            int[] key = new int[4];
            key[0] = 0;
            key[1] = 0;
            key[2] = 0;
            key[3] = 0;

            int[] vect = new int[2];

            if (passwordToEncode.Length > 8)
            {
                passwordEncryptedByte.Initialize();
                return passwordEncryptedByte;
            }

            // Reserve space for the password 
            uint v0, v1;

            uint sum = 0;
            uint delta = 0x9E3779B9;
            uint n = 32;

            byte[] passwordUnencryptedByte = new byte[8];
            passwordUnencryptedByte.Initialize();
            int i;
            for (i = 0; i < passwordToEncode.Length; i++)
            {
                passwordUnencryptedByte[i] = (byte)passwordToEncode[i];
            }

            vect[0] = BitConverter.ToInt32(passwordUnencryptedByte, 0);
            vect[1] = BitConverter.ToInt32(passwordUnencryptedByte, 4);

            // As uint values, the additions in the rounds wrap modulo 2^32 in the default
            // unchecked context.
            v0 = (uint)vect[0];
            v1 = (uint)vect[1];

            while (n-- > 0)
            {

                sum += delta;
                v0 += ((v1 << 4) + (uint)key[0]) ^ (v1 + sum) ^ ((v1 >> 5) + (uint)key[1]);
                v1 += ((v0 << 4) + (uint)key[2]) ^ (v0 + sum) ^ ((v0 >> 5) + (uint)key[3]);
            }


            vect[0] = (int)v0;
            vect[1] = (int)v1;

            byte[] v0B = BitConverter.GetBytes(vect[0]);
            byte[] v1B = BitConverter.GetBytes(vect[1]);
            // On a little-endian host, v0 = 0x01020304 becomes the bytes 01 02 03 04.
            passwordEncryptedByte[0] = v0B[3];
            passwordEncryptedByte[1] = v0B[2];
            passwordEncryptedByte[2] = v0B[1];
            passwordEncryptedByte[3] = v0B[0];
            passwordEncryptedByte[4] = v1B[3];
            passwordEncryptedByte[5] = v1B[2];
            passwordEncryptedByte[6] = v1B[1];
            passwordEncryptedByte[7] = v1B[0];

            return passwordEncryptedByte;
        }
    }

    /// <summary>
    /// Sends an ISA server command with a 32-bit command code and four 32-bit parameters, and reads
    /// back a server state, a return code and a text. The request is 8 + 1 + 1 + 4 + 16 + 1 = 31
    /// bytes.
    /// </summary>
    internal class EtcpCustomCommand : EtcpMessageProc
    {
        const byte ISA_RQ_SRV_CMD = 0x3D;
        public const uint ISA_SRV_CMD_RQ_START_FOV = 0x16; // 22 decimal
        public const uint ISA_SRV_CMD_RQ_STOP_FOV = 0x17; // 23 decimal
        public const uint ISA_SRV_CMD_RQ_MIRROR_STATE = 0x18; // 24 decimal
        public const uint ISA_SRV_CMD_RQ_IEC61850_START = 0x19; // 25 decimal
        public const uint ISA_SRV_CMD_RQ_IEC61850_STOP = 0x1A; // 26 decimal

        byte reservedByte;
        uint commandCode;
        uint param1;
        uint param2;
        uint param3;
        uint param4;
        
        uint serverState;
        uint returnCode;
        /// <summary>
        /// Holds "nil" until an answer with a successful return check is decoded.
        /// </summary>
        string rcSring;

        public uint ServerState
        {
            get { return serverState; }
        }

        public uint ReturnCode
        {
            get { return returnCode; }
        }

        public string ReturnCodeString
        {
            get { return rcSring; }
        }

        /// <summary>Constructor
        /// </summary>
        public EtcpCustomCommand()
        {
            requestCode =  ISA_RQ_SRV_CMD;
            requestSize = 8                        // 8 bytes - header
                        + (uint)sizeof(byte)       // 1 byte - request code
                        + (uint)sizeof(byte)       // 1 byte - reserved byte
                        + (uint)sizeof(uint)       // 4 bytes - command code
                        + 4 * (uint)sizeof(uint)   // 16 bytes - param1 to param4
                        + (uint)sizeof(byte);      // 1 Integrity Key
            reservedByte = 0x00;
            commandCode = 0;
            param1 = 0;
            param2 = 0;
            param3 = 0;
            param4 = 0;
            serverState = 0;
            returnCode = 0;
            rcSring = "nil";
        }

        /// <summary>This function sends a custom command
        /// </summary>
        public bool SendCustomCommand(NetworkStream theNetStream, BinaryReader br, uint theCommand, uint[] theParameters, ushort notificationID)
        {
            // Returns false without sending unless exactly four parameters are given; a null array
            // throws, and the exception is logged and rethrown. The answer fields are reset first,
            // so after a failed exchange they read 0, 0 and "nil". The finally block disposes the
            // transmit buffers on every path, the early return included.
            try
            {
                bool execCheck = true;

                if (theParameters.Length != 4)
                {
                    return false;
                }

                commandCode = theCommand;
                param1 = theParameters[0];
                param2 = theParameters[1];
                param3 = theParameters[2];
                param4 = theParameters[3];
                serverState = 0;
                returnCode = 0;
                rcSring = "nil";

                execCheck = Execute(theNetStream, br, notificationID);

                return execCheck;
            }
            catch (IOException ioEx)
            {
                // A stream IOException is recorded as a timeout before rethrowing, so a caller
                // that catches it can still read EtcpStatus.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendCustomCommand : Timeout ", ioEx);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendCustomCommand : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Writes 21 bytes after the request code: the reserved byte, the command code and param1
        /// to param4. Each integer's writer is chosen by host byte order.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Write reserved byte
            bw.Write(reservedByte);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(commandCode);
            }
            else
            {
                bw.Write(commandCode);
            }

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(param1);
            }
            else
            {
                bw.Write(param1);
            }

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(param2);
            }
            else
            {
                bw.Write(param2);
            }

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(param3);
            }
            else
            {
                bw.Write(param3);
            }

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(param4);
            }
            else
            {
                bw.Write(param4);
            }
        }

        /// <summary>
        /// Reads two 32-bit values, then a zero-terminated string of at most 255 characters in br's
        /// encoding. The placeholder 'A' counts toward the 256-character limit, and Remove(0, 1)
        /// drops it afterwards. The bytes 'o', 'k', 0 yield "OK", since the text is upper-cased
        /// with the invariant culture.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                serverState = br.ReadLittleEndianUInt32();
            }
            else
            {
                serverState = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                returnCode = br.ReadLittleEndianUInt32();
            }
            else
            {
                returnCode = br.ReadUInt32();
            }

            char whatchar = 'A';
            string rcSringAux = new string(whatchar, 1);
            do
            {
                whatchar = (char)br.ReadChar();
                if (whatchar != 0)
                {
                    rcSringAux = rcSringAux + whatchar;
                }
            } while ((whatchar != 0) && (rcSringAux.Length < 256));

            rcSring = rcSringAux.Remove(0, 1);
            rcSring = rcSring.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Sends a step command to a debugged task. The request is 8 + 1 + 1 + 1 + 1 = 12 bytes, and
    /// the answer has no payload.
    /// </summary>
    internal class EtcpDebugExecuteStep : EtcpMessageProc
    {
        const byte ISA_RQ_DBG_EXECUTE = 0x38;

        byte reservedByte;
        IsaStepCommand stepCommand;


        /// <summary>Constructor
        /// </summary>
        public EtcpDebugExecuteStep()
        {
            requestCode = ISA_RQ_DBG_EXECUTE;
            requestSize = 8                        // 8 bytes - header
                        + (uint)sizeof(byte)       // 1 byte - request code
                        + (uint)sizeof(byte)       // 1 byte - reserved byte
                        + (uint)sizeof(byte)       // 1 byte - step command
                        + (uint)sizeof(byte);      // 1 Integrity Key
            reservedByte = 0x00;
            stepCommand = IsaStepCommand.IsaStepCmdUnknown;
        }

        /// <summary>This function sends a step command to a debugged task.
        /// </summary>
        public bool SendDebugExecuteStepCommand(NetworkStream theNetStream, BinaryReader br, IsaStepCommand theStepCommand, ushort notificationID)
        {
            // Stores the argument and runs Execute; on an exception it records a timeout or system
            // status and rethrows, and it always disposes the buffers.
            try
            {
                bool execCheck = true;

                stepCommand = theStepCommand;

                execCheck = Execute(theNetStream, br, notificationID);

                return execCheck;
            }
            catch (IOException ioEx)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugExecuteStepCommand : Timeout ", ioEx);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugExecuteStepCommand : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Write reserved byte
            bw.Write(reservedByte);
            // Only the low byte of the enum value is sent.
            bw.Write((byte)stepCommand);
        }

        /// <summary>
        /// Nothing to decode, so ReadBody goes straight from the status bytes to the integrity
        /// byte.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }

    }

    /// <summary>
    /// Asks the target to force the SFC transition at transitionVa. The request is 8 + 1 + 2 + 4 +
    /// 1 = 16 bytes, and the answer has no payload.
    /// </summary>
    internal class EtcpDebugForceSfcTransition : EtcpMessageProc
    {
        const byte ISA_RQ_BKPSFC_FORCETRACLRNG = 0x2d;

        byte reservedByte;
        uint transitionVa;
       
        /// <summary>Constructor
        /// </summary>
        public EtcpDebugForceSfcTransition()
        {
            requestCode = ISA_RQ_BKPSFC_FORCETRACLRNG;
            requestSize = 8                        // 8 bytes - header
                        + (uint)sizeof(byte)       // 1 byte - request code
                        + 2 * (uint)sizeof(byte)   // 2 reserved bytes
                        + (uint)sizeof(uint)       // 4 bytes - TransitionId
                        + (uint)sizeof(byte);      // 1 Integrity Key
            reservedByte = 0x00;
            transitionVa = 0;
        }

        /// <summary>This function asks the target to force the SFC transition
        /// with the given VA.
        /// </summary>
        public bool SendDebugForceSfcTransition(NetworkStream theNetStream, BinaryReader br, uint theBreakpointVA, ushort notificationID)
        {
            try
            {
                bool execCheck = true;

                transitionVa = theBreakpointVA;

                execCheck = Execute(theNetStream, br, notificationID);

                return execCheck;
            }
            catch (IOException ioEx)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugForceSfcTransition : Timeout ", ioEx);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugForceSfcTransition : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The single reservedByte field supplies both reserved bytes counted as 2 in
            // requestSize.
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(transitionVa);
            }
            else
            {
                bw.Write(transitionVa);
            }

        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }

    }
}

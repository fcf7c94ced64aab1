/*
 * Abstract base for request/answer exchanges with the device. A subclass sets requestCode and
 * requestSize in its constructor and implements BuildBodyForNet and ReadBodyFromNet. Its Send
 * method stores its arguments in fields and calls SendMessage, which builds the frame in a memory
 * stream and hands it to IDeviceConnect.SendIXLMessage. SendMessage then parses the answer into
 * errNo, retCheck, etcpStatus and the subclass's own fields. The writer and stream exist only for
 * one SendMessage call and are released by Dispose, so an instance can send again.
 * EncryptPassword8 separately turns a password of up to 8 characters into 8 encoded bytes.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using System.IO;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA {
    /*!
         * \brief
         * \version 1.0
         * \note Development started 02.09.2005.
         */
    /// <summary>
    /// General prototypes for the used messages.
    /// </summary>
    internal abstract class CipMessageProc : ICipBodySerialization, IDisposable {
        /// <summary>
        /// Parameter for some messages (specific messages).
        /// </summary>
        protected const byte INL_ISXS_MSG_PROC_QUE = 0x06;

        /// <summary>
        /// Size of a request without body: the common header (8), the request code and the
        /// integrity flag.
        /// </summary>
        internal const uint ISA_HEADER_LENGTH = CipCommonHeader.ETCP_HEADER_SIZE + 2;

        /// <summary>
        /// Specific parameter for some messages (specific messages).
        /// </summary>
        protected const byte NORMAL_MSG_PROC_ANS = 0x86;
        /// <summary>
        /// Specific parameter for some messages (specific messages).
        /// </summary>
        protected const byte ERROR_MSG_PROC_ANS = 0xC6;

        /// <summary>
        /// Command code.
        /// </summary>
        protected byte requestCode = 0;
        /// <summary>
        /// Answer code.
        /// </summary>
        protected byte answerCode = 0;
        /// <summary>
        /// Integrity (dummy).
        /// </summary>
        protected byte integrityFlag = 0xAA;

        /// <summary>
        /// Warning: Must equal to the extended header length.
        /// </summary>
        protected uint requestSize = 0;
        /// <summary>
        /// Answer size.
        /// </summary>
        protected uint answerSize = 0;

        /// <summary>
        /// Error status.
        /// </summary>
        protected uint errNo = 0;
        /// <summary>
        /// ISA:Return and Trace Check.
        /// </summary>
        protected IsaReturnedCheck retCheck = 0;

        /// <summary>
        /// ETCP transfer status (to show Timeout/Numbering problems).
        /// </summary>
        protected EtcpError etcpStatus = 0;

        /// <summary>
        /// Header used for sending message (Only the size has to be filled before sending, The correct size and command are calculated when constructing the messager).
        /// </summary>
        protected CipCommonHeader txHeader = null;
        /// <summary>
        /// Header used when receive message.
        /// </summary>
        protected CipCommonHeader rxHeader = null;

        //*** Network Byte order
        protected BinaryWriter bw = null;
        /// <summary>
        /// Created fresh at the start of each SendMessage call and set back to null by Dispose.
        /// </summary>
        protected MemoryStream txMemStream = null;

        #region Public Methods

        /// <summary>
        ///     Extract the body class in the network format.
        /// </summary>
        /// <param name="bw">Binary writer that receives the body fields of the message.</param>
        public abstract void BuildBodyForNet(BinaryWriter bw);

        /// <summary>
        ///     Big endian.
        /// </summary>
        /// <param name="br">Binary reader that provides the body fields of the message.</param>
        public abstract void ReadBodyFromNet(BinaryReader br);
        #endregion

        #region Properties

        /// <summary>
        /// Gets ErrNo.
        /// </summary>
        public uint ErrNo {
            get {
                return errNo;
            }
        }
        /// <summary>
        /// Gets RetCheck.
        /// </summary>
        public IsaReturnedCheck RetCheck {
            get {
                return retCheck;
            }
        }
        /// <summary>
        /// Gets EtcpStatus.
        /// </summary>
        public EtcpError EtcpStatus {
            get {
                return etcpStatus;
            }
        }

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CipMessageProc"/> class.
        /// </summary>
        protected CipMessageProc() {
            integrityFlag = 0xAA;
            txHeader = null;
            rxHeader = null;
            bw = null;
            txMemStream = null;
        }

        #endregion

        /// <summary>
        /// Each field is closed and then nulled, so a second call does nothing; both SendMessage
        /// and the subclasses' Send methods call it from their finally blocks.
        /// </summary>
        public void Dispose() {
            if (txMemStream != null) {
                txMemStream.Close();
                txMemStream = null;
            }
            if (bw != null) {
                bw.Close();
                bw = null;
            }
        }

        /// <summary>
        /// Returns true only when the answer is not the generic error code and its return check is
        /// successful; otherwise it returns false, and errNo, retCheck and etcpStatus say why. A
        /// failed send throws IOException, and every exception is logged and rethrown. The answer
        /// is read from the reader that SendIXLMessage returns through out, which overwrites the br
        /// argument. sndMsgtimeout is passed on unchanged.
        /// </summary>
        protected bool SendMessage(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID, uint sndMsgtimeout = 15000) {
            bool qTrue = false;
            try {
                //Initialize Header and Message stream used to send message
                txMemStream = new MemoryStream();
                bw = new BinaryWriter(txMemStream);
                // requestSize goes into the length field and must equal everything written below:
                // 8 header bytes, the request code, the body and the integrity flag. For example,
                // CipCustomCommand gives 8 + 1 + 21 + 1 = 31.
                txHeader = new CipCommonHeader(INL_ISXS_MSG_PROC_QUE, requestSize, notificationID);
                rxHeader = new CipCommonHeader(0x00, (uint)0, notificationID);

                // Results of an earlier request are cleared so that a failing call does not report
                // stale values.
                errNo = 0;
                retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
                etcpStatus = EtcpError.Etcp_Err_OK;

                // Fill header
                txHeader.BuildHeaderForNet(bw);
                // Fill message
                bw.Write(requestCode);
                // fill body
                this.BuildBodyForNet(bw);
                // Integrity Flag
                bw.Write(integrityFlag);
                // The frame sent is the complete stream built above: header, request code, body,
                // integrity flag. A request with no body is therefore ISA_HEADER_LENGTH, which is
                // 10 bytes.
                if (IDeviceConnect.SendIXLMessage(notificationID, txMemStream, out br, sndMsgtimeout)) {
                    rxHeader.ReadHeaderFromNet(br);
                    answerSize = rxHeader.MessageLength;
                    // An answer with command code 0xC6 carries a generic error body instead of the
                    // request's own answer. Its error number and return check are copied, and
                    // false is returned without calling ReadBodyFromNet.
                    if(rxHeader.CommandCode == ERROR_MSG_PROC_ANS) {
                        CipGenericAnswerBody bdyAnswer = new CipGenericAnswerBody();
                        bdyAnswer.ReadBodyFromNet(br);
                        errNo = bdyAnswer.ErrNo;
                        retCheck = bdyAnswer.Rc_Trc;
                        etcpStatus = EtcpError.Etcp_Err_RxGenericError;
                        Form1.OPCLog.Debug(string.Concat("!SendMessage, ", rxHeader.CommandCode.ToString("X"), " Generic Error Cmd: ", requestCode.ToString("X"), " errNo: ", errNo.ToString("X")));
                    }
                    else {
                        // A regular answer continues with an answer code byte and a return check
                        // byte. If the check fails, only the integrity byte is read and the
                        // subclass fields keep the values their Send method reset them to.
                        answerCode = br.ReadByte();
                        retCheck = (IsaReturnedCheck)br.ReadByte();
                        // If bad return
                        if(retCheck != IsaReturnedCheck.ISA_RC_SUCCESSFUL) {
                            integrityFlag = br.ReadByte();
                            etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
                            Form1.OPCLog.Debug(string.Concat("SendMessage, NAK Cmd: ", requestCode.ToString("X"), " RC: ", ((int)retCheck).ToString("X")));
                        }
                        else {
                            // Only a successful answer reaches the subclass parser, which must
                            // consume exactly its own fields so that the next byte is the
                            // integrity flag.
                            this.ReadBodyFromNet(br);
                            integrityFlag = br.ReadByte();
                            qTrue = true;
                            Form1.OPCLog.Debug(string.Concat("SendMessage, ACK Cmd: ", requestCode.ToString("X") , " RC: " , ((int)retCheck).ToString("X") , " errNo: " , errNo.ToString("X")) );
                        }
                    }
                }
                else {
                    // A failed send is recorded as a timeout and thrown rather than returned, so
                    // callers never get false for this case.
                    this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                    throw new System.IO.IOException("SendMessage Failed to Send Message to Device notificationID: " + notificationID);
                }
            }
            catch (Exception exc) {
                Form1.OPCLog.Error("SendMessage: Failed: ", exc);
                throw;
            }
            finally {
                // Runs on success and failure alike: it releases the writer and stream, then
                // closes the answer reader.
                this.Dispose();

                if (br != null) {
                    br.Close();
                    br = null;
                }

            }
            return qTrue;
        }


        /// <summary>
        /// Encodes a password of at most 8 characters into 8 bytes. The characters become
        /// zero-padded bytes, and these bytes form two 32-bit words in host order. Thirty-two
        /// rounds of Tiny Encryption Algorithm mixing run on the words, and each result word is
        /// stored most significant byte first.
        /// </summary>
        protected byte[] EncryptPassword8(Char[] passwordToEncode) {
            byte[] theEncodedPassword = new byte[8];
            int[] mySimulKey = new int[4];
            int[] myTea = new int[2];

            // key placeholder
            mySimulKey[0] = 0x00000000;
            mySimulKey[1] = 0x00000000;
            mySimulKey[2] = 0x00000000;
            mySimulKey[3] = 0x00000000;

            // A password longer than 8 characters is not truncated: the result is eight zero bytes
            // and no rounds run. Exactly 8 characters is accepted, and a null array throws
            // NullReferenceException here.
            if (passwordToEncode.Length > 8) {
                theEncodedPassword.Initialize(); // Reset all values to 0
                return theEncodedPassword;
            }

            uint y, z;
            UInt32 sum = 0;
            UInt32 delta = 0x9E3779B9;
            // n-- > 0 runs the loop body exactly 32 times. The uint additions and shifts below
            // depend on wrapping modulo 2^32, which is the C# default outside a checked context.
            uint n = 32;

            byte[] encodingPasswordInBytes = new byte[8];
            encodingPasswordInBytes.Initialize(); // Reset all values to 0
            for (int i = 0; i < passwordToEncode.Length; i++) {
                // The (byte) cast keeps only the low 8 bits of each char; a 3-character password
                // fills bytes 0 to 2 and leaves bytes 3 to 7 at zero.
                encodingPasswordInBytes[i] = (byte)passwordToEncode[i];
            }

            myTea[0] = BitConverter.ToInt32(encodingPasswordInBytes, 0);
            myTea[1] = BitConverter.ToInt32(encodingPasswordInBytes, 4);

            y = (uint)myTea[0];
            z = (uint)myTea[1];

            while (n-- > 0) {
                sum += delta;
                // y is updated from z first, then z from the new y; swapping these two lines
                // changes the result.
                y += ((z << 4) + (uint)mySimulKey[0]) ^ (z + sum) ^ ((z >> 5) + (uint)mySimulKey[1]);
                z += ((y << 4) + (uint)mySimulKey[2]) ^ (y + sum) ^ ((y >> 5) + (uint)mySimulKey[3]);
            }

            myTea[0] = (int)y;
            myTea[1] = (int)z;

            byte[] byByte = BitConverter.GetBytes(myTea[0]);
            byte[] byByte2 = BitConverter.GetBytes(myTea[1]);

            // GetBytes returns host-order bytes, so taking them from index 3 down to 0 stores each
            // word most significant byte first on a little-endian host. Bytes 0 to 3 come from y
            // and bytes 4 to 7 from z.
            theEncodedPassword[0] = byByte[3];
            theEncodedPassword[1] = byByte[2];
            theEncodedPassword[2] = byByte[1];
            theEncodedPassword[3] = byByte[0];
            theEncodedPassword[4] = byByte2[3];
            theEncodedPassword[5] = byByte2[2];
            theEncodedPassword[6] = byByte2[1];
            theEncodedPassword[7] = byByte2[0];

            return theEncodedPassword;
        }

    }
}

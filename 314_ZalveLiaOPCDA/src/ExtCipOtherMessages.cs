/*
 * Defines concrete device requests built on CipMessageProc: a server custom command, a debug step,
 * forcing an SFC transition, reading the breakpoint list and the call stack, and removing a
 * breakpoint by POU and step or by SFC address. Each class sets its request code and total request
 * size in its constructor. Its Send method stores the caller's arguments in fields, and
 * SendMessage serializes them through BuildBodyForNet; on a successful answer it parses the reply
 * through ReadBodyFromNet. The two list readers fill a fixed 32-entry array from the answer and
 * hand entries out through a cursor property that stops at the last entry. Every Send method
 * records a status before rethrowing an exception and disposes the per-call writer in finally.
 */
using System;
using System.Net.Sockets;
using System.Globalization;
using System.IO;

namespace ZalveLia.OPC.DA {
    /*!
     * \brief
     * \note Development started 05.09.2005.
     */
    /// <summary>
    /// This message sends a custom command to the server.
    /// </summary>
    /// <remarks>
    /// IMPORTANT :
    ///		all uint32 variable asked to be formated in 32 bit little endian
    ///		Regarding the ISA_SRV_CMD_RQ_* :
    ///		   This function sends a server command to perform about actions.
    ///		   Command         = ISA_SRV_CMD_RQ_START_FOV   : Start fov.
    ///                           ISA_SRV_CMD_RQ_STOP_FOV    : Stop fov.
    ///                           ISA_SRV_CMD_RQ_MIRROR_STATE: Get if already mirroring
    ///                           Other                      : NAK, ERROR_UNKNOWN_COMMAND
    ///		   
    ///		   The 4 following attributes depend on the command.
    ///				IT SHOULD ALWAYS BE SENT 0 for now !!! 
    ///		   
    ///		Regarding the ISA_MIRROR_* :
    ///		   This function returns a the ServerState and a cstring according to the command.
    ///		   The null terminated string is of max size of 256 (taking into account the null itself). 
    ///		   ServerState     = Server State.
    ///		   ReturnCode      = Depend on the command. HOW WE INTERPRET IT ?
    ///		   ReturnCodeString= Depend on the command. Go to $DBWB/bin/hc_isx_server/isaserver.h for return code.
    ///								    ISA_MIRROR_CPY_COD      : InfoMsg: Code copy.
    ///								    ISA_MIRROR_CPY_VAR      : InfoMsg: Var copy.
    ///								    ISA_MIRROR_FC_ALL       : InfoMsg: FCs copy.
    ///								    ISA_MIRROR_FC           : InfoMsg: FC copy.
    ///								    ISA_MIRROR_CONV         : InfoMsg: Convert to TIC format.
    ///								    ISA_MIRROR_BND          : InfoMsg: Bound check.
    ///								    ISA_MIRROR_BND_CST      : InfoMsg: Bound check const ind.
    ///								    ISA_MIRROR_GEN_CSF      : InfoMsg: Generate CSF file.
    ///                          ISA_MIRROR_READY        : InfoMsg: Mirroring completed.
    ///                          ISA_MIRROR_TIC_SYNTAX   : Error: TIC syntax error.
    ///								    ISA_MIRROR_GEN_CSF_ERR  : Error: Generating CSF.
    ///								    ISA_MIRROR_CPY_TIC_ERR  : Error: Copy TIC from Server.
    ///								    ISA_MIRROR_SHELL_READ   : Error: Shell command process: <string>.
    ///								    ISA_MIRROR_SHELL_RC     : Error: Return code <string>.
    ///								    ISA_MIRROR_CLIENT_PROC  : Error: Client process.
    ///								    ISA_MIRROR_NO_EXEC      : Error: can not exec <string>.
    ///								    ISA_MIRROR_PARENT       : Error: parent: command line invalid.
    ///								    ISA_MIRROR_NEED_ANSWER  : Error: answer mandatory.
    ///								    ISA_MIRROR_CLI_TIMEOUT  : Error: no answer before timeout.
    ///								    ISA_MIRROR_COMMAND      : Error: internal command to client error.
    ///								    ISA_MIRROR_CREATE_CMD   : Error: server can not create <string>.
    /// </remarks>
    internal class CipCustomCommand : CipMessageProc {
        #region Constants

        /// <summary>
        /// Used to send custom command to the server
        /// </summary>
        private const byte ISA_RQ_SRV_CMD = 0x3D;  //61

        // Command for the server.
        public const uint ISA_SRV_CMD_RQ_START_FOV = 22; //!< Start fov
        /// <summary>
        /// These are values for commandCode; SendCustomCommand sends whatever code it is given, so
        /// unlisted values reach the device unchanged.
        /// </summary>
        public const uint ISA_SRV_CMD_RQ_STOP_FOV = 23;  //!< Stop fov.
        public const uint ISA_SRV_CMD_RQ_MIRROR_STATE = 24; //!< Get if already mirroring.
        public const uint ISA_SRV_CMD_RQ_IEC61850_START = 25; //!< ISA_SRV_CMD_RQ_IEC61850_START
        public const uint ISA_SRV_CMD_RQ_IEC61850_STOP = 32; //!< ISA_SRV_CMD_RQ_IEC61850_STOP

        #endregion Constants

        /// <summary>
        /// any value
        /// </summary>
        private readonly byte reservedByte = 0x00;

        /// <summary>
        /// Specifies a command for the server
        /// </summary>
        private UInt32 commandCode = 0;
        /// <summary>
        /// Specifies a parameter for the server
        /// </summary>
        private UInt32 param1 = 0;
        /// <summary>
        /// Specifies a parameter for the server
        /// </summary>
        private UInt32 param2 = 0;
        /// <summary>
        /// Specifies a parameter for the server
        /// </summary>
        private UInt32 param3 = 0;
        /// <summary>
        /// Specifies a parameter for the server
        /// </summary>
        private UInt32 param4 = 0;

        /// <summary>
        /// The current server state
        /// </summary>
        private UInt32 serverState = 0;
        /// <summary>
        /// The returncode according to the commandCode sent
        /// </summary>
        private UInt32 returnCode = 0;
        /// <summary>
        /// The returncode string according to the commandCode sent (optional data returned)
        /// </summary>
        private string rcString;

        #region Properties

        /// <summary>
        /// Get the serverstate value returned by the device
        /// </summary>
        public uint ServerState {
            get {
                return serverState;
            }
        }
        /// <summary>
        /// Get the return code value returned by the device
        /// </summary>
        public uint ReturnCode {
            get {
                return returnCode;
            }
        }
        /// <summary>
        /// return a string
        /// </summary>
        public string ReturnCodeString {
            // Holds "nil" from construction, and again from the start of each SendCustomCommand,
            // until a successful answer replaces it with the upper-cased string read from the
            // device.
            get {
                return rcString;
            }
        }

        #endregion

        #region Constructore and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CipCustomCommand"/> class. 
        /// Pre-initialize the different values
        /// </summary>
        /// <param name="resNum"></param>
        /// <remarks>
        /// </remarks> 
        public CipCustomCommand(UInt16 resNum) {
            // Allocated the right structure sizes
            this.requestCode = CipCustomCommand.ISA_RQ_SRV_CMD;
            // 17 + 14
            this.requestSize = (39 - CipCommonHeader.ETCP_HEADER_SIZE); 
            // The requestSize above is 39 - 8 = 31, exactly what SendMessage writes for this
            // class. That is 8 header bytes, 1 request code byte, 21 body bytes (1 reserved byte
            // and five 4-byte values) and 1 integrity flag.
            this.reservedByte = 0x00;
            this.commandCode = 0x00;
            this.param1 = 0x00;
            this.param2 = 0x00;
            this.param3 = 0x00;
            this.param4 = 0x00;
            this.serverState = 0x00;
            this.returnCode = 0x00;
            this.rcString = "nil";
        }
        #endregion Constructore and Destructors

        #region Public Methods       
        /*!
         * \brief
         * \param theNetStream : theNetStream : 
         * \param br : 
         * \param theCommand : 
         * \param theParameters : 
         * \param notificationID : 
         * \return 
         */
        public bool SendCustomCommand(NetworkStream theNetStream, BinaryReader br, UInt32 theCommand, UInt32 [] theParameters, UInt16 notificationID) {
            // Stores the command and parameters, clears the previous answer and returns
            // SendMessage's result. ServerState, ReturnCode and ReturnCodeString hold the device's
            // answer only when that result is true.
            try {
                bool qTrue = true;

                // Any count other than four returns false before anything is sent or cleared, so
                // the properties still show the previous answer. A null array throws here and ends
                // in the generic catch below.
                if (theParameters.Length != 4) {
                    return false;
                }

                this.commandCode = theCommand;
                this.param1 = theParameters[0];
                this.param2 = theParameters[1];
                this.param3 = theParameters[2];
                this.param4 = theParameters[3];                
                // Cleared before sending because ReadBodyFromNet runs only on a successful answer.
                // After an error answer or a failed return check these stay 0 and "nil".
                this.serverState = 0;
                this.returnCode = 0;
                this.rcString = "nil";

                // No timeout is passed, so SendMessage's default of 15000 applies.
                qTrue = SendMessage(theNetStream, br, notificationID);
                return qTrue;
            }
            catch (System.IO.IOException exc) {
                // Catches the IOException thrown on a failed send, and also IOException subclasses
                // such as the EndOfStreamException BinaryReader throws on a truncated answer. All
                // of them are recorded as a timeout before being rethrown.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendCustomCommand : Timeout ", exc);
                throw;
            }
            catch (Exception exc) {
                // Every other exception, including InvalidDataException (which is not an
                // IOException), is recorded as a system exception and rethrown with its stack
                // trace kept by throw;.
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendCustomCommand : Exception ", exc);
                throw;
            }
            finally {
                // SendMessage's own finally has already released the writer and stream, so this
                // call finds both fields null and has no effect.
                this.Dispose();
            }
        }
        #endregion        

        #region ICipBodySerialization

        /*!
         * \brief Extract the class in the network format.
         * \param bw : BinaryWriter bw: Binary writer that receives all the 
fields of the frame. 
         */
        public override void BuildBodyForNet(BinaryWriter bw) {
            // Writes the 21-byte body: one reserved byte, then the command and the four parameters
            // as 32-bit values in that order.
            bw.Write(this.reservedByte);

            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt32(this.commandCode);
            }
            else {
                bw.Write(this.commandCode);
            }
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt32(this.param1);
            }
            else {
                bw.Write(this.param1);
            }
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt32(this.param2);
            }
            else {
                bw.Write(this.param2);
            }
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt32(this.param3);
            }
            else {
                bw.Write(this.param3);
            }
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt32(this.param4);
            }
            else {
                bw.Write(this.param4);
            }
        }
        /// <summary>
        /// Big endian.
        /// </summary>
        /// <param name="br">BinaryReader br: Binary reader that provides the fields of the frame.</param>
        public override void ReadBodyFromNet(BinaryReader br) {
            // Process the bytes received
            if (BitConverter.IsLittleEndian) {
                // A successful answer body is the 32-bit server state, the 32-bit return code and
                // a NUL-terminated character string, read in that order.
                serverState = br.ReadLittleEndianUInt32();
            }
            else {
                serverState = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian) {
                returnCode = br.ReadLittleEndianUInt32();
            }
            else {
                returnCode = br.ReadUInt32();
            }

            // The string is seeded with one 'A' so that it starts non-empty. The loop stops at a
            // NUL or once the string, seed included, reaches 256 characters, so at most 255
            // received characters are kept.
            char val = 'A';
            string str = new string(val, 1);
            do {
                // ReadChar decodes one character with the reader's encoding, so one character may
                // take more than one byte.
                val = br.ReadChar();
                // The terminating NUL is consumed but not appended. For example, the characters
                // 'o', 'k', NUL build "Aok", which becomes "OK" once the seed is removed and the
                // text upper-cased.
                if (val != 0) {
                    str += val;
                }
            } while (val != 0 && str.Length < 256);

            this.rcString = str.Remove(0, 1);
            // Upper-cased with the invariant culture, so the result does not depend on the current
            // culture and callers compare against upper-case text.
            this.rcString = this.rcString.ToUpper(CultureInfo.InvariantCulture);
        } 

        #endregion
    }

    /*!
     * \brief
     * \note Development started 03.10.2005.
     */
    /// <summary>
    /// Class used to Execute Step of Debug Running
    /// </summary>
    internal class CipDebugExecuteStep : CipMessageProc {
        #region Public Methods       

        #region Constants

        /// <summary>
        /// Used to send custom command to the server
        /// </summary>
        private const byte ISA_RQ_DBG_EXECUTE = 0x38;

        #endregion Constants
       

        /// <summary>
        /// any value
        /// </summary>
        private readonly byte reservedByte = 0x00;

        /// <summary>
        /// Specifies the next step command to be executed
        /// </summary>
        private IsaStepCommand stepCommand = IsaStepCommand.IsaStepCmdUnknown;

        #region Contructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CipDebugExecuteStep"/> class. 
        /// Pre-initialize the different values
        /// </summary>
        /// <remarks>
        /// </remarks> 
        public CipDebugExecuteStep()
        {
            // Allocated the right structure sizes
            this.requestCode = CipDebugExecuteStep.ISA_RQ_DBG_EXECUTE;
            // 20 - 8 = 12 bytes in total: 8 header bytes, 1 request code byte, 2 body bytes
            // (reserved byte and step command) and 1 integrity flag.
            this.requestSize = (20 - CipCommonHeader.ETCP_HEADER_SIZE); 
            this.reservedByte = 0x00;

            // Holds IsaStepCmdUnknown until SendDebugExecuteStepCommand stores the caller's
            // command.
            this.stepCommand = IsaStepCommand.IsaStepCmdUnknown;
        }

        #endregion Contructor and Destructor

        /*!
         * \brief
         * \param theNetStream : 
         * \param br : 
         * \param theStepCommand : 
         * \param notificationID : 
         * \return 
         */
        public bool SendDebugExecuteStepCommand(NetworkStream theNetStream, BinaryReader br, IsaStepCommand theStepCommand, UInt16 notificationID) {
            try {
                bool qTrue = true;
                // The step command is stored without any check and reaches the device only through
                // BuildBodyForNet during SendMessage. The answer has no body, so the return value
                // and RetCheck are the whole result.
                this.stepCommand = theStepCommand;

                qTrue = SendMessage(theNetStream, br, notificationID);
                return qTrue;
            }
            catch (System.IO.IOException exc) {
                // An IOException from a failed send or a truncated answer is recorded as a timeout
                // and anything else as a system exception; both are rethrown, so EtcpStatus stays
                // readable after the caller catches them.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugExecuteStepCommand : Timeout ", exc);
                throw;
            }
            catch (Exception exc) {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugExecuteStepCommand : Exception ", exc);
                throw;
            }
            finally {
                this.Dispose();
            }
        }
        #endregion Public Methods       

        #region ICipBodySerialization

        /*!
         * \brief Extract the class in the network format.
         * \param bw : BinaryWriter bw: Binary writer that receives all the 
fields of the frame. 
         */
        public override void BuildBodyForNet(BinaryWriter bw) {
            bw.Write(this.reservedByte);
            // The enum is narrowed to one byte, so only its low 8 bits are sent.
            bw.Write((byte)this.stepCommand);
        }

        /// <summary>
        /// Big endian.
        /// </summary>
        /// <param name="br">BinaryReader br: Binary reader that provides the fields of the frame.</param>
        public override void ReadBodyFromNet(BinaryReader br) {
            // No implementation for this class!
        } 

        #endregion

    }

    /// <summary>
    /// Class used to Force a SFC transition
    /// </summary>
    /// <remarks>
    /// </remarks>
    /// \ingroup opcda_internals_ccw_api
    internal class CipDebugForceSfcTransition : CipMessageProc {
        #region Public Methods       

        #region Constants
        /// <summary>
        /// Used to force a SFC transition
        /// </summary>
        private const byte ISA_RQ_BKPSFC_FORCETRACLRNG = 0x2D;
        #endregion Constants

        /// <summary>
        /// any value
        /// </summary>
        private readonly byte reservedByte = 0x00;

        /// <summary>
        /// Specifies a transition to be forced
        /// </summary>
        private UInt32 transitionVa = 0;

        #region Contructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CipDebugForceSfcTransition"/> class. 
        /// Pre-initialize the different values
        /// </summary>
        /// <remarks>
        /// </remarks>
        public CipDebugForceSfcTransition()
        {
            // Allocated the right structure sizes
            this.requestCode = CipDebugForceSfcTransition.ISA_RQ_BKPSFC_FORCETRACLRNG;
            // 24 - 8 = 16 bytes in total: 8 header bytes, 1 request code byte, 6 body bytes (two
            // reserved bytes and the 32-bit transition address) and 1 integrity flag.
            this.requestSize = (24 - CipCommonHeader.ETCP_HEADER_SIZE); 
            this.reservedByte = 0x00;
            this.transitionVa = 0;
        }

        #endregion Contructor and Destructor


        /*!
         * \brief
         * \param theNetStream : 
         * \param br : 
         * \param theBreakpointVA : 
         * \param notificationID : 
         * \return 
         */
        public bool SendDebugForceSfcTransition(NetworkStream theNetStream, BinaryReader br, UInt32 theBreakpointVA, UInt16 notificationID) {
            try {
                bool qTrue = true;
                // theBreakpointVA is stored as transitionVa and written unchanged by
                // BuildBodyForNet; the answer carries no body to parse.
                this.transitionVa = theBreakpointVA;

                qTrue = SendMessage(theNetStream, br, notificationID);
                return qTrue;
            }
            catch (System.IO.IOException exc) {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugForceSfcTransition : Timeout ", exc);
                throw;
            }
            catch (Exception exc) {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugForceSfcTransition : Exception ", exc);
                throw;
            }
            finally {
                this.Dispose();
            }
        }

        #endregion Public Methods       

        #region ICipBodySerialization

        /*!
         * \brief Extract the class in the network format.
         * \param bw : BinaryWriter bw: Binary writer that receives all the 
fields of the frame. 
         */
        public override void BuildBodyForNet(BinaryWriter bw) {
            // Two reserved bytes come before the address here, where CipDebugExecuteStep writes
            // one; both are counted in the 16-byte requestSize.
            bw.Write(this.reservedByte);
            bw.Write(this.reservedByte);
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt32(this.transitionVa);
            }
            else {
                bw.Write(this.transitionVa);
            }
        }
        /// <summary>
        /// Big endian.
        /// </summary>
        /// <param name="br">BinaryReader br: Binary reader that provides the fields of the frame.</param>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // No implementation for this class!
        }

        #endregion Public Methods       

    }

    /*!
     * \brief
     * \note Development started 23.09.2005.
     */
    /// <summary>
    /// Class used to Get Breakpoint List from Summit Monitor
    /// </summary>
    /// <remarks>
    /// </remarks>
    internal class CipDebugGetBreakList : CipMessageProc {
        #region Public Methods       

        #region Constants
        /// <summary>
        /// Used to get Breakpoint List from Summit Monitor
        /// </summary>
        private const byte ISA_RQ_DBG_BKP_LIST_GET = 0x37;
        /// <summary>
        /// Total maximum of 32 packets (4 bytes of information with 5 packets of headers for TCP/IP as a frame is 1024 bytes)
        /// We therefore have 1014 bytes to be send (10 bytes used for frame init and ETCP header
        /// </summary>
        private const UInt16 MAX_BREAKPOINT_IN_LIST = 32;
        #endregion Constants

        /// <summary>
        /// any value
        /// </summary>
        private readonly byte reservedByte = 0x00;

        /// <summary>
        /// The index of the first breakpoint
        /// </summary>
        private UInt16 breakpointStartRank = 0;
        /// <summary>
        /// Breakpoint POU number
        /// -1 for all local POUs
        /// </summary>
        private UInt16 pouNumber = 0;
        /// <summary>
        /// The total number of breakpoints
        /// </summary>
        private UInt16 breakpointTotalCount = 0;
        /// <summary>
        /// The number of breakpoints returned in the list
        /// </summary>
        private UInt16 breakpointCountInList = 0;
        /// <summary>
        /// The breakpoint list 
        /// </summary>
        private readonly Str_breakpoint[] breakpointList = new Str_breakpoint[CipDebugGetBreakList.MAX_BREAKPOINT_IN_LIST];
        /// <summary>
        /// The current index for retrieving breakpoints in the list
        /// </summary>
        private int index = 0;

        #region Properties

        /// <summary>
        /// Get BreakpointCountInList
        /// </summary>
        public UInt16 BreakpointCountInList {
            get {
                return breakpointCountInList;
            }
        }
        /// <summary>
        /// Get BreakpointTotalCountInList
        /// </summary>
        public UInt16 BreakpointTotalCount {
            // The device's total, read from the answer. It can exceed BreakpointCountInList
            // because one answer carries at most 32 entries, and the start rank argument chooses
            // where a request begins.
            get {
                return breakpointTotalCount;
            }
        }
        /// <summary>
        /// Get BreakpointMaxCountInList
        /// </summary>
        public UInt16 BreakpointMaxCountInList {
            // Always the constant 32, which is the count every request asks for and the capacity
            // of the entry array.
            get {
                return MAX_BREAKPOINT_IN_LIST;
            }
        }

        /// <summary>
        /// Get NextBreakpoint
        /// </summary>
        public Str_breakpoint NextBreakpoint {
            // Works as a cursor over the entries of the last answer: each read returns the entry
            // at index, then advances, but never past the last entry. With 3 entries, successive
            // reads return entries 0, 1, 2, 2, 2; with none, a breakpoint with POU number and step
            // ID both 0 is returned. Entries that an earlier, longer answer left in the array are
            // never reached, because index stays below the current count.
            get {
                Str_breakpoint theBp;
                if (breakpointCountInList != 0) {
                    theBp = breakpointList[index];
                    // index stops at count - 1; ResetListIndex or a new request sets it back to 0.
                    if (index < (breakpointCountInList - 1)) {
                        ++index;
                    }
                    return theBp;
                }

                theBp.pouNumber = 0;
                theBp.stepID = 0;
                return theBp;
            }
        }

        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CipDebugGetBreakList"/> class. 
        /// In this constructor are done in the base class: timeout reset and referecne to the ip network stream, the parameter to
        /// disconnect in case of failure during the body and error handling.
        /// Constructor initializes the predefined values in the class.
        /// </summary>
        public CipDebugGetBreakList() {
            // Allocated the right structure sizes
            this.requestCode = CipDebugGetBreakList.ISA_RQ_DBG_BKP_LIST_GET;
            // 25 - 8 = 17 bytes in total: 8 header bytes, 1 request code byte, 7 body bytes
            // (reserved byte, then 16-bit start rank, maximum count and POU number) and 1
            // integrity flag.
            this.requestSize = (25 - CipCommonHeader.ETCP_HEADER_SIZE);
            this.reservedByte = 0x00;
            this.breakpointStartRank = 0;
            this.pouNumber = 0;
            this.breakpointCountInList = 0;
            this.breakpointTotalCount = 0;
            // this.breakpointList is allocated in constructor once for all
            index = 0;
        }

        #endregion Contructor and Destructor

        /// <summary>
        /// Reset List Index
        /// </summary>
        public void ResetListIndex() {
            // Lets the caller walk the same answer again from its first entry without sending
            // another request.
            index = 0;
        }

        /*!
         * \brief
         * \param theNetStream : Network Stream
         * \param br : Binary Writer
         * \param theStartRank : The index of the first breakpoint
         * \param thePouNumber : The POU Number. If (-1) then get all local POUs
         * \param notificationID : Notification ID
         * \return True if success
         */
        public bool SendDebugGetBreakList(NetworkStream theNetStream, BinaryReader br, UInt16 theStartRank, UInt16 thePouNumber, UInt16 notificationID) {
            try {
                bool qTrue = true;
                // Cleared before sending because error answers and failed return checks skip
                // ReadBodyFromNet. In those cases the counts read 0 and NextBreakpoint returns the
                // empty entry.
                breakpointTotalCount = 0;
                breakpointCountInList = 0;
                index = 0;

                breakpointStartRank = theStartRank;
                // As a UInt16 this cannot be negative; the 16 bits of -1 are 0xFFFF (65535), and
                // the value is sent unchanged.
                pouNumber = thePouNumber;

                // breakpointStartRank and pouNumber are read by BuildBodyForNet inside
                // SendMessage, so they must be set before this call.
                qTrue = SendMessage(theNetStream, br, notificationID);
                return qTrue;
            }
            catch (System.IO.IOException exc) {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugGetBreakList : Timeout ", exc);
                throw;
            }
            catch (Exception exc) {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugGetBreakList : Exception ", exc);
                throw;
            }
            finally {
                this.Dispose();
            }
        }
        #endregion Public Methods       

        #region ISerialization

        /*!
         * \brief Extract the class in the network format.
         * \param bw : BinaryWriter that receives all the fields of the frame.
         */
        public override void BuildBodyForNet(BinaryWriter bw) {
            // Writes the 7-byte body: reserved byte, start rank, the fixed maximum of 32 entries,
            // then the POU number. The maximum is never taken from the caller.
            bw.Write(this.reservedByte);

            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt16(this.breakpointStartRank);
            }
            else {
                bw.Write(this.breakpointStartRank);
            }
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt16(MAX_BREAKPOINT_IN_LIST);
            }
            else {
                bw.Write(MAX_BREAKPOINT_IN_LIST);
            }
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt16(this.pouNumber);
            }
            else {
                bw.Write(this.pouNumber);
            }
        }

        /// <summary>
        /// Big endian.
        /// </summary>
        /// <param name="br">Binary Reader that provides the fields of the frame.</param>
        public override void ReadBodyFromNet(BinaryReader br) 
        {
            if (BitConverter.IsLittleEndian) {
                // The answer begins with a start rank, which overwrites the requested one, then
                // the total breakpoint count, then the number of entries this answer carries.
                breakpointStartRank = br.ReadLittleEndianUInt16();
            }
            else {
                breakpointStartRank = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian) {
                breakpointTotalCount = br.ReadLittleEndianUInt16();
            }
            else {
                breakpointTotalCount = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian) {
                breakpointCountInList = br.ReadLittleEndianUInt16();
            }
            else {
                breakpointCountInList = br.ReadUInt16();
            }
            // A count above 32 would run past the entry array. Instead the count is set back to 0,
            // so NextBreakpoint returns the empty entry, and InvalidDataException is thrown (for
            // example, for 33). The start rank and total count already read keep their new values,
            // and the Send method records the exception as a system exception.
            if (breakpointCountInList > MAX_BREAKPOINT_IN_LIST) {
                UInt16 receivedCount = breakpointCountInList;
                breakpointCountInList = 0;
                throw new InvalidDataException("Breakpoint count in list exceeds maximum: " + receivedCount);
            }
            // Each entry is a 16-bit POU number and a 32-bit step ID, 6 bytes in all, so a full
            // list of 32 entries is 192 bytes.
            for (UInt16 th = 0; th < breakpointCountInList; th++) {
                if (BitConverter.IsLittleEndian) {
                    // Entries are written into the array elements in place; positions at or beyond
                    // the count keep whatever an earlier answer left there.
                    breakpointList[th].pouNumber = br.ReadLittleEndianUInt16();
                    breakpointList[th].stepID = br.ReadLittleEndianUInt32();
                }
                else {
                    breakpointList[th].pouNumber = br.ReadUInt16();
                    breakpointList[th].stepID = br.ReadUInt32();
                }
            }
        }
        #endregion ISerialization
    }

    /*!
    /// <summary>
    /// Class used to Get Call Stack from Summit Monitor
    /// </summary>
    /// <remarks>
    /// </remarks>
     * \brief
     * \note Development started 23.09.2005.
     */
    internal class CipDebugGetCallStack : CipMessageProc {
        #region Public Methods       

        #region Constants
        /// <summary>
        /// Used to get Call Stack from Summit Monitor
        /// </summary>
        private const byte ISA_RQ_DBG_CALLSTACK_GET = 0x39;
        /// <summary>
        /// Total maximum of 32 packets (13 bytes of information with 5 packets of headers for TCP/IP as a frame is 1024 bytes)
        /// We therefore have 1014 bytes to be send (10 bytes used for frame init and ETCP header
        /// </summary>
        private const UInt16 MAX_CALL_STACK_ENTRY_IN_LIST = 32;
        #endregion Constants
        #region Constant and Readonly Declarations        
        /// <summary>
        /// \name Code Types of the call stack line
        /// \{
        /// </summary>
        public const byte ISA_RESCODETYPE_TIC = 1;
        /// <summary>
        /// codeType is read as a 32-bit value, so comparing it with these byte constants widens
        /// them to 32 bits.
        /// </summary>
        public const byte ISA_RESCODETYPE_SCC = 2;
        /// <summary>
        /// \}
        /// </summary>
        #endregion
        /// <summary>
        /// any value
        /// </summary>
        private readonly byte reservedByte = 0x00;
        /// <summary>
        /// The index of the first route
        /// </summary>
        private UInt16 callStackEntryStartRank = 0;
        /// <summary>
        /// The total number of route
        /// </summary>
        private UInt16 callStackEntryTotalCount = 0;
        /// <summary>
        /// The number of routes returned in the list
        /// </summary>
        private UInt16 callStackEntryCountInList = 0;
        /// <summary>
        /// StackOverflow
        /// </summary>
        private bool stackOverflow = false;
        /// <summary>
        /// The call stack list (route)
        /// </summary>
        private readonly Str_call_stack[] callStackList = new Str_call_stack[CipDebugGetCallStack.MAX_CALL_STACK_ENTRY_IN_LIST];

        /// <summary>
        /// The current index for retrieving breakpoints in the list
        /// </summary>
        private int index = 0;

        public UInt16 CallStackEntryTotalCount {
            get {
                return callStackEntryTotalCount;
            }
        }
        public UInt16 CallStackEntryCountInList {
            get {
                return callStackEntryCountInList;
            }
        }
        /// <summary>
        /// The constant 32, which every request asks for and which sizes callStackList.
        /// </summary>
        public UInt16 CallStackEntryMaxCountInLIst {
            get {
                return MAX_CALL_STACK_ENTRY_IN_LIST;
            }
        }
        /// <summary>
        /// The overflow flag from the last successful answer; false after a new request starts or
        /// when the answer fails.
        /// </summary>
        public bool StackOverflow {
            get {
                return stackOverflow;
            }
        }
        /// <summary>
        /// Same cursor rule as CipDebugGetBreakList.NextBreakpoint: it stops on the last entry and
        /// keeps returning it, and with no entries it returns an entry whose four fields are all 0.
        /// </summary>
        public Str_call_stack NextCallStackEntry {
            get {
                Str_call_stack theBp;
                if (callStackEntryCountInList != 0) {
                    theBp = callStackList[index];
                    if (index < (callStackEntryCountInList - 1)) {
                        ++index;
                    }
                    return theBp;
                }

                theBp.pouNumber = 0;
                theBp.sfcVA = 0;
                theBp.codeType = 0;
                theBp.instanceVA = 0;
                return theBp;
            }
        }

        #region Contructor and Destructor
        /*!
         * \brief Constructor.
         */
        public CipDebugGetCallStack() {
            // Allocated the right structure sizes
            this.requestCode = CipDebugGetCallStack.ISA_RQ_DBG_CALLSTACK_GET;
            // 23 - 8 = 15 bytes in total: 8 header bytes, 1 request code byte, 5 body bytes
            // (reserved byte, 16-bit start rank, 16-bit maximum count) and 1 integrity flag.
            this.requestSize = (23 - CipCommonHeader.ETCP_HEADER_SIZE);
            this.reservedByte = 0x00;
            this.callStackEntryStartRank = 0;
            this.callStackEntryCountInList = 0;
            this.callStackEntryTotalCount = 0;
            this.stackOverflow = false;
            //this.callStackList is allocated in constructor once for all
            index = 0;
        }
        #endregion Contructor and Destructor
        /// <summary>
        /// Reset List Index
        /// </summary>
        public void ResetListIndex() {
            // Restarts the NextCallStackEntry cursor on the current answer without another
            // request.
            index = 0;
        }
        /*!
         * \brief
         * \param theNetStream : Network Stream
         * \param br : Binary Writer
         * \param theStartRank : The index of the first breakpoint
         * \param notificationID : Notification ID
         * \return True if success
         */
        public bool SendDebugGetCallStack(NetworkStream theNetStream, BinaryReader br, UInt16 theStartRank, UInt16 notificationID) {
            try {
                bool qTrue = true;

                // Cleared before sending because an error answer or a failed return check never
                // calls ReadBodyFromNet, which would otherwise leave the previous answer visible.
                callStackEntryTotalCount = 0;
                callStackEntryCountInList = 0;
                stackOverflow = false;
                index = 0;

                // BuildBodyForNet reads this inside SendMessage, so it is set before the call; a
                // successful answer then overwrites it with the echoed rank.
                callStackEntryStartRank = theStartRank;

                qTrue = SendMessage(theNetStream, br, notificationID);
                return qTrue;
            }
            catch (System.IO.IOException exc) {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugGetCallStack : Timeout ", exc);
                throw;
            }
            catch (Exception exc) {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugGetCallStack : Exception ", exc);
                throw;
            }
            finally {
                this.Dispose();
            }
        }
        #endregion Public Methods       
        #region ISerialization

        /*!
         * \brief Extract the class in the network format.
         * \param bw : BinaryWriter that receives all the fields of the frame.
         */
        public override void BuildBodyForNet(BinaryWriter bw) {
            // Unlike the breakpoint list request there is no POU number: only the reserved byte,
            // the start rank and the fixed maximum of 32 are written.
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt16(callStackEntryStartRank);
            }
            else {
                bw.Write(callStackEntryStartRank);
            }
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt16(MAX_CALL_STACK_ENTRY_IN_LIST);
            }
            else {
                bw.Write(MAX_CALL_STACK_ENTRY_IN_LIST);
            }
        }
        /*!
         * \brief Big endian.
         * \param br : Binary Reader that provides the fields of the frame.
         */
        public override void ReadBodyFromNet(BinaryReader br) {
            if (BitConverter.IsLittleEndian) {
                // The answer starts with the start rank, the total count and the count in this
                // answer, then a one-byte overflow flag, then the entries.
                callStackEntryStartRank = br.ReadLittleEndianUInt16();
            }
            else {
                callStackEntryStartRank = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian) {
                callStackEntryTotalCount = br.ReadLittleEndianUInt16();
            }
            else {
                callStackEntryTotalCount = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian) {
                callStackEntryCountInList = br.ReadLittleEndianUInt16();
            }
            else {
                callStackEntryCountInList = br.ReadUInt16();
            }
            // Same bound as the breakpoint list: more than 32 entries would overrun callStackList.
            // The count is zeroed and InvalidDataException is thrown before the overflow flag is
            // read, so stackOverflow stays false.
            if (callStackEntryCountInList > MAX_CALL_STACK_ENTRY_IN_LIST) {
                UInt16 receivedCount = callStackEntryCountInList;
                callStackEntryCountInList = 0;
                throw new InvalidDataException("Call stack entry count in list exceeds maximum: " + receivedCount);
            }
            // ReadBoolean consumes one byte and treats any nonzero value as true; it sits between
            // the counts and the entries, so this position must not change.
            this.stackOverflow = br.ReadBoolean();
            // Each entry is 2 + 4 + 4 + 4 = 14 bytes (POU number, SFC address, code type, instance
            // address), so 32 entries take 448 bytes.
            for (UInt16 th = 0; th < callStackEntryCountInList; th++) {
                if (BitConverter.IsLittleEndian) {
                    callStackList[th].pouNumber = br.ReadLittleEndianUInt16();
                    callStackList[th].sfcVA = br.ReadLittleEndianUInt32();
                    callStackList[th].codeType = br.ReadLittleEndianUInt32();
                    callStackList[th].instanceVA = br.ReadLittleEndianUInt32();
                }
                else {
                    callStackList[th].pouNumber = br.ReadUInt16();
                    callStackList[th].sfcVA = br.ReadUInt32();
                    callStackList[th].codeType = br.ReadUInt32();
                    callStackList[th].instanceVA = br.ReadUInt32();
                }
            }
        }
        #endregion ISerialization
    }

    /*!
    /// <summary>
    /// Class used to Remove a Breakpoint in SCC
    /// </summary>
    /// <remarks>
    /// </remarks>
     * \brief
     * \note Development started 23.09.2005.
     */
    internal class CipDebugRemoveBreakpoint : CipMessageProc {
        #region Public Methods       

        #region Constants
        /// <summary>
        /// Used to remove a Breakpoint in SCC
        /// </summary>
        private const byte ISA_RQ_DBG_BKP_REM = 0x36;
        #endregion Constants
        /// <summary>
        /// any value
        /// </summary>
        private readonly byte reservedByte = 0x00;
        /// <summary>
        /// Breakpoint to remove - Send the breakpoint position
        /// </summary>
        private Str_breakpoint breakpointToRemove;

        #region Contructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CipDebugRemoveBreakpoint"/> class. 
        /// Pre-initialize the different values
        /// </summary>
        /// <remarks>
        /// </remarks>
        public CipDebugRemoveBreakpoint()
        {
            // Allocated the right structure sizes
            this.requestCode = CipDebugRemoveBreakpoint.ISA_RQ_DBG_BKP_REM;
            // 1+16 = 17
            this.requestSize = (25 - CipCommonHeader.ETCP_HEADER_SIZE); 
            // The requestSize above is 25 - 8 = 17 bytes in total: 8 header bytes, 1 request code
            // byte, 7 body bytes (reserved byte, 16-bit POU number, 32-bit step ID) and 1
            // integrity flag.
            this.reservedByte = 0x00;
            this.breakpointToRemove.pouNumber = 0x00;
            this.breakpointToRemove.stepID = 0x00000000;
        }

        #endregion Contructor and Destructor


        /*!
         * \brief
         * \param theNetStream : Network Stream
         * \param br : Binary Writer
         * \param theBreakpoint : The Breakpoint (POU number, SFC Step ID) to remove
         * \param notificationID : Notification ID
         * \return True if success
         */
        public bool SendDebugRemoveBreakpoint(NetworkStream theNetStream, BinaryReader br, Str_breakpoint theBreakpoint, UInt16 notificationID) {
            try {
                bool qTrue = true;
                // BuildBodyForNet sends both fields of the stored breakpoint, so an entry taken
                // from NextBreakpoint can be passed here directly.
                breakpointToRemove = theBreakpoint;

                qTrue = SendMessage(theNetStream, br, notificationID);
                return qTrue;
            }
            catch (System.IO.IOException exc) {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugRemoveBreakpoint : Timeout ", exc);
                throw;
            }
            catch (Exception exc) {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugRemoveBreakpoint : Exception ", exc);
                throw;
            }
            finally {
                this.Dispose();
            }
        }

        #endregion Public Methods       

        #region ISerialization

        /*!
         * \brief Extract the class in the network format.
         * \param bw : Binary writer that receives all the fields of the frame.
         */
        public override void BuildBodyForNet(BinaryWriter bw) {
            // Writes the POU number and then the step ID, the same order and widths in which
            // CipDebugGetBreakList reads its entries.
            bw.Write(this.reservedByte);
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt16(breakpointToRemove.pouNumber);
                bw.WriteLittleEndianUInt32(breakpointToRemove.stepID);
            }
            else {
                bw.Write(breakpointToRemove.pouNumber);
                bw.Write(breakpointToRemove.stepID);
            }
        }
        /*!
         * \brief Big endian.
         * \param br : Binary Reader that provides the fields of the frame.
         */
        public override void ReadBodyFromNet(BinaryReader br) {
            // No implementation for this class!
        }

        #endregion ISerialization

    }

    /*!
     * \brief
     * \note Development started 03.10.2005.
     */
    /// <summary>
    /// Class used to Remove a Breakpoint in SCC
    /// </summary>
    /// <remarks>
    /// </remarks>
    internal class CipDebugRemoveSfcBreakpoint : CipMessageProc {
        #region Public Methods       

        #region Constants
        /// <summary>
        /// Used to remove a Breakpoint in SCC
        /// </summary>
        private const byte ISA_RQ_BKPSFC_DEL = 0x2C;
        #endregion Constants

        /// <summary>
        /// any value
        /// </summary>
        private readonly byte reservedByte = 0x00;

        /// <summary>
        /// Step or Transition VA
        /// </summary>
        private UInt32 stepOrTransitionVa = 0;


        #region Contructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CipDebugRemoveSfcBreakpoint"/> class. 
        /// Pre-initialize the different values
        /// </summary>
        public CipDebugRemoveSfcBreakpoint()
        {
            // Allocated the right structure sizes
            this.requestCode = CipDebugRemoveSfcBreakpoint.ISA_RQ_BKPSFC_DEL;
            // 24 - 8 = 16 bytes: the same frame layout as CipDebugForceSfcTransition (two reserved
            // bytes and a 32-bit address) with a different request code.
            this.requestSize = (24 - CipCommonHeader.ETCP_HEADER_SIZE);
            this.reservedByte = 0x00;
            this.stepOrTransitionVa = 0x00;
        }

        #endregion Contructor and Destructor


        /*!
         * \brief
         * \param theNetStream : Network Stream
         * \param br : Binary Writer
         * \param theBreakpointVA : The breakpoint to be removed
         * \param notificationID : Notification ID
         * \return True if success
         */
        public bool SendDebugRemoveSfcBreakpoint(NetworkStream theNetStream, BinaryReader br, UInt32 theBreakpointVA, UInt16 notificationID) {
            try {
                bool is_ok = true;
                // The address is the only input. The answer carries no body, so success is
                // reported only through the return value and RetCheck.
                stepOrTransitionVa = theBreakpointVA;

                is_ok = SendMessage(theNetStream, br, notificationID);
                return is_ok;
            }
            catch (System.IO.IOException exc) {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugRemoveSfcBreakpoint : Timeout ", exc);
                throw;
            }
            catch (Exception exc) {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugRemoveSfcBreakpoint : Exception ", exc);
                throw;
            }
            finally {
                this.Dispose();
            }
        }

        #endregion Public Methods       

        #region ISerialization

        /*!
         * \brief Extract the class in the network format.
         * \param bw : BinaryWriter that receives all the fields of the frame.
         */
        public override void BuildBodyForNet(BinaryWriter bw) {
            // Two reserved bytes come before the 32-bit step or transition address.
            bw.Write(this.reservedByte);
            bw.Write(this.reservedByte);
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt32(this.stepOrTransitionVa);
            }
            else {
                bw.Write(this.stepOrTransitionVa);
            }
        }
        /*!
         * \brief Big endian.
         * \param br : Binary Reader that provides the fields of the frame.
         */
        public override void ReadBodyFromNet(BinaryReader br) {
            // No implementation for this class!
        }

        #endregion ISerialization

    }

}

using System;
using System.IO;
using System.Text;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    // The RSI forms of the message-processing requests that the serial thread sends and whose ETCP
    // and CIP forms stand beside them (same request codes and bodies): requestSize counts the RSI
    // header, the request code, the body and the checksum (RSI_REQ_MIN_SIZE + body).

    internal class RsiPasswordCheck : RsiMessageProc
    {
        private const byte ISA_RQ_CONFPASSWD_CHECK = 121;
        private byte[] passwordEncrypted;

        public RsiPasswordCheck()
        {
            requestCode = ISA_RQ_CONFPASSWD_CHECK;
            requestSize = RSI_REQ_MIN_SIZE + 8;
        }

        /// <summary>Only the first 8 characters of the password count.</summary>
        public bool SendPasswordCheck(Stream theNetStream, BinaryReader br, string thePwd, ushort destResNumber, ushort rsiChannel)
        {
            passwordEncrypted = EncryptPassword8(Truncate(thePwd).ToCharArray());
            return Send("SendPasswordCheck", theNetStream, br, destResNumber, rsiChannel);
        }

        internal static string Truncate(string thePwd)
        {
            thePwd = thePwd ?? string.Empty;
            return thePwd.Length > 8 ? thePwd.Remove(8) : thePwd;
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(passwordEncrypted);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiPasswordChange : RsiMessageProc
    {
        private const byte ISA_RQ_CONFPASSWD_CHANGE = 122;
        private byte[] newPasswordEncrypted;
        private byte[] oldPasswordEncrypted;

        public RsiPasswordChange()
        {
            requestCode = ISA_RQ_CONFPASSWD_CHANGE;
            requestSize = RSI_REQ_MIN_SIZE + 16;
        }

        public bool SendPasswordChange(Stream theNetStream, BinaryReader br, string theNewPwd, string theOldPwd, ushort destResNumber, ushort rsiChannel)
        {
            newPasswordEncrypted = EncryptPassword8(RsiPasswordCheck.Truncate(theNewPwd).ToCharArray());
            oldPasswordEncrypted = EncryptPassword8(RsiPasswordCheck.Truncate(theOldPwd).ToCharArray());
            return Send("SendPasswordChange", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(oldPasswordEncrypted);
            bw.Write(newPasswordEncrypted);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiOnLineChangeClean : RsiMessageProc
    {
        private const byte ISA_RQ_DWNMDF_CLEAN = 33;

        public RsiOnLineChangeClean()
        {
            requestCode = ISA_RQ_DWNMDF_CLEAN;
            requestSize = RSI_REQ_MIN_SIZE + 1;
        }

        public bool SendOnLineChangeClean(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            return Send("SendOnLineChangeClean", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiOnLineChangeCrcAdd : RsiMessageProc
    {
        private const byte ISA_RQ_DWNMDF_RDBCRCADD = 46;
        private uint deltaCRC;

        public RsiOnLineChangeCrcAdd()
        {
            requestCode = ISA_RQ_DWNMDF_RDBCRCADD;
            requestSize = RSI_REQ_MIN_SIZE + 6;
        }

        public bool SendOnLineChangeCrcAdd(Stream theNetStream, BinaryReader br, uint theDeltaCRC, ushort destResNumber, ushort rsiChannel)
        {
            deltaCRC = theDeltaCRC;
            return Send("SendOnLineChangeCrcAdd", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            bw.Write((byte)1);
            WriteUInt32(bw, deltaCRC);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiOnLineChangeNew : RsiMessageProc
    {
        private const byte ISA_RQ_DWNMDF_DLT_NEW = 31;
        private byte deltaType;
        private uint deltaSize;

        public RsiOnLineChangeNew()
        {
            requestCode = ISA_RQ_DWNMDF_DLT_NEW;
            requestSize = RSI_REQ_MIN_SIZE + 6;
        }

        public ushort DeltaID { get; private set; }

        public uint MaxPacketSize { get; private set; }

        public bool SendOnLineChangeNew(Stream theNetStream, BinaryReader br, byte theDeltaTypeToDownload, uint theDeltaSizeToDownload, ushort destResNumber, ushort rsiChannel)
        {
            MaxPacketSize = 0;
            deltaType = theDeltaTypeToDownload;
            deltaSize = theDeltaSizeToDownload;
            return Send("SendOnLineChangeNew", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            bw.Write(deltaType);
            WriteUInt32(bw, deltaSize);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            br.ReadByte();
            deltaType = br.ReadByte();
            deltaSize = ReadUInt32(br);
            MaxPacketSize = ReadUInt32(br);
            DeltaID = ReadUInt16(br);
        }
    }

    internal class RsiOnLineChangePacket : RsiMessageProc
    {
        private const byte ISA_RQ_DWNMDF_DLT_PKT = 32;
        private ushort deltaID;
        private uint deltaPacketOffset;
        private byte[] deltaPacketData;

        public RsiOnLineChangePacket()
        {
            requestCode = ISA_RQ_DWNMDF_DLT_PKT;
        }

        public bool SendOnLineChangePacket(Stream theNetStream, BinaryReader br, ushort theDeltaID, uint theDeltaPacketOffset, byte[] theDeltaPacketData, ushort destResNumber, ushort rsiChannel)
        {
            deltaID = theDeltaID;
            deltaPacketOffset = theDeltaPacketOffset;
            deltaPacketData = theDeltaPacketData;
            requestSize = RSI_REQ_MIN_SIZE + 11 + (uint)theDeltaPacketData.Length;
            return Send("SendOnLineChangePacket", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt16(bw, deltaID);
            WriteUInt32(bw, (uint)deltaPacketData.Length);
            WriteUInt32(bw, deltaPacketOffset);
            bw.Write(deltaPacketData);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiOnLineChangeAccept : RsiMessageProc
    {
        private const byte ISA_RQ_DWNMDF_DLT_ACCEPT = 34;
        private const uint ISA_SPC_RESMDF_SAVE = 2;

        public RsiOnLineChangeAccept()
        {
            requestCode = ISA_RQ_DWNMDF_DLT_ACCEPT;
            requestSize = RSI_REQ_MIN_SIZE + 4;
            SaveOptions = ISA_SPC_RESMDF_SAVE;
        }

        public uint SaveOptions { get; set; }

        public bool SendOnLineChangeAccept(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            return Send("SendOnLineChangeAccept", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            WriteUInt32(bw, SaveOptions);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            SaveOptions = ReadUInt32(br);
        }
    }

    /// <summary>Locks the block of variables between VA and VA + size.</summary>
    internal class RsiLock : RsiMessageProc
    {
        private const byte ISA_RQ_IO_LOCK_ENH = 62;
        private uint varVA;
        private uint varSize;

        public RsiLock()
        {
            requestCode = ISA_RQ_IO_LOCK_ENH;
            requestSize = RSI_REQ_MIN_SIZE + 9;
        }

        public bool SendIoLockEnh(Stream theNetStream, BinaryReader br, uint theVA, uint theSize, ushort destResNumber, ushort rsiChannel)
        {
            varVA = theVA;
            varSize = theSize;
            return Send("SendIoLockEnh", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt32(bw, varVA);
            WriteUInt32(bw, varSize);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>Locks one I/O variable.</summary>
    internal class RsiIoLock : RsiMessageProc
    {
        private const byte ISA_RQ_IO_LOCK = 35;
        private uint ioVA;

        public RsiIoLock()
        {
            requestCode = ISA_RQ_IO_LOCK;
            requestSize = RSI_REQ_MIN_SIZE + 5;
        }

        public bool SendIoLock(Stream theNetStream, BinaryReader br, uint theVA, ushort destResNumber, ushort rsiChannel)
        {
            ioVA = theVA;
            return Send("SendIoLock", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt32(bw, ioVA);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>Unlocks one I/O variable.</summary>
    internal class RsiIoUnlock : RsiMessageProc
    {
        private const byte ISA_RQ_IO_UNLOCK = 36;
        private uint ioVA;

        public RsiIoUnlock()
        {
            requestCode = ISA_RQ_IO_UNLOCK;
            requestSize = RSI_REQ_MIN_SIZE + 5;
        }

        public bool SendIoUnlock(Stream theNetStream, BinaryReader br, uint theVA, ushort destResNumber, ushort rsiChannel)
        {
            ioVA = theVA;
            return Send("SendIoUnlock", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt32(bw, ioVA);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>Asks the configuration to launch a resource with a command line.</summary>
    internal class RsiLaunchResource : RsiMessageProc
    {
        private const byte ISA_RQ_CMG_KER_LAUNCH = 80;
        private ushort resourceNumber;
        private string commandLine;

        public RsiLaunchResource()
        {
            requestCode = ISA_RQ_CMG_KER_LAUNCH;
        }

        public bool SendLaunchResource(Stream theNetStream, BinaryReader br, ushort resNumber, string cmdLine, ushort destResNumber, ushort rsiChannel)
        {
            resourceNumber = resNumber;
            commandLine = cmdLine ?? string.Empty;
            requestSize = RSI_REQ_MIN_SIZE + 5 + (uint)commandLine.Length;
            return Send("SendLaunchResource", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt16(bw, resourceNumber);
            bw.Write((byte)commandLine.Length);
            bw.Write(Encoding.ASCII.GetBytes(commandLine));
            bw.Write((byte)0);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>Saves the resource's hot-restart data under a name.</summary>
    internal class RsiHotRestartSave : RsiMessageProc
    {
        private const byte ISA_RQ_HOT_SAVE = 50;
        private string dsaName;

        public RsiHotRestartSave()
        {
            requestCode = ISA_RQ_HOT_SAVE;
        }

        /// <summary>A name longer than 255 characters is refused without sending.</summary>
        public bool SendHotRestartSave(Stream theNetStream, BinaryReader br, string theDsaName, ushort destResNumber, ushort rsiChannel)
        {
            dsaName = theDsaName ?? string.Empty;
            if (dsaName.Length > 255)
            {
                return false;
            }
            requestSize = RSI_REQ_MIN_SIZE + 3 + (uint)dsaName.Length;
            return Send("SendHotRestartSave", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            bw.Write((byte)dsaName.Length);
            bw.Write(Encoding.ASCII.GetBytes(dsaName));
            bw.Write((byte)0);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiDebugRemoveBreakpoint : RsiMessageProc
    {
        private const byte ISA_RQ_DBG_BKP_REM = 0x36;
        private Str_breakpoint breakpointToRemove;

        public RsiDebugRemoveBreakpoint()
        {
            requestCode = ISA_RQ_DBG_BKP_REM;
            requestSize = RSI_REQ_MIN_SIZE + 7;
        }

        public bool SendDebugRemoveBreakpoint(Stream theNetStream, BinaryReader br, Str_breakpoint theBreakpoint, ushort destResNumber, ushort rsiChannel)
        {
            breakpointToRemove = theBreakpoint;
            return Send("SendDebugRemoveBreakpoint", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt16(bw, breakpointToRemove.pouNumber);
            WriteUInt32(bw, breakpointToRemove.stepID);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiDebugForceSfcTransition : RsiMessageProc
    {
        private const byte ISA_RQ_BKPSFC_FORCETRACLRNG = 0x2D;
        private uint transitionVa;

        public RsiDebugForceSfcTransition()
        {
            requestCode = ISA_RQ_BKPSFC_FORCETRACLRNG;
            requestSize = RSI_REQ_MIN_SIZE + 6;
        }

        public bool SendDebugForceSfcTransition(Stream theNetStream, BinaryReader br, uint theTransitionVA, ushort destResNumber, ushort rsiChannel)
        {
            transitionVa = theTransitionVA;
            return Send("SendDebugForceSfcTransition", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            bw.Write((byte)0);
            WriteUInt32(bw, transitionVa);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    internal class RsiDebugExecuteStep : RsiMessageProc
    {
        private const byte ISA_RQ_DBG_EXECUTE = 0x38;
        private IsaStepCommand stepCommand = IsaStepCommand.IsaStepCmdUnknown;

        public RsiDebugExecuteStep()
        {
            requestCode = ISA_RQ_DBG_EXECUTE;
            requestSize = RSI_REQ_MIN_SIZE + 2;
        }

        public bool SendDebugExecuteStepCommand(Stream theNetStream, BinaryReader br, IsaStepCommand theStepCommand, ushort destResNumber, ushort rsiChannel)
        {
            stepCommand = theStepCommand;
            return Send("SendDebugExecuteStepCommand", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            bw.Write((byte)stepCommand);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// One page of the resource's call stack: as many entries as fit in an answer of the given
    /// size (9 bytes of list header, 14 per entry), from a start rank.
    /// </summary>
    internal class RsiDebugGetCallStack : RsiMessageProc
    {
        private const byte ISA_RQ_DBG_CALLSTACK_GET = 0x39;
        private const ushort CALLSTACK_GETLIST_OVERHEAD_SIZE = 9;
        private const ushort CALLSTACK_SIZE = 14;
        private readonly Str_call_stack[] callStackList;
        private ushort startRank;
        private int index;

        public RsiDebugGetCallStack(uint theAnswerMaxSize)
        {
            requestCode = ISA_RQ_DBG_CALLSTACK_GET;
            requestSize = RSI_REQ_MIN_SIZE + 5;
            CallStackEntryMaxCountInLIst = (ushort)(theAnswerMaxSize > CALLSTACK_GETLIST_OVERHEAD_SIZE ? (theAnswerMaxSize - CALLSTACK_GETLIST_OVERHEAD_SIZE) / CALLSTACK_SIZE : 0);
            callStackList = new Str_call_stack[CallStackEntryMaxCountInLIst];
        }

        public ushort CallStackEntryTotalCount { get; private set; }

        public ushort CallStackEntryCountInList { get; private set; }

        public ushort CallStackEntryMaxCountInLIst { get; private set; }

        public bool StackOverflow { get; private set; }

        /// <summary>The entries of the page one after the other; the last one repeats, an empty page gives zeros.</summary>
        public Str_call_stack NextCallStackEntry
        {
            get
            {
                if (CallStackEntryCountInList == 0)
                {
                    return new Str_call_stack();
                }
                Str_call_stack entry = callStackList[index];
                if (index < CallStackEntryCountInList - 1)
                {
                    index++;
                }
                return entry;
            }
        }

        public bool SendDebugGetCallStack(Stream theNetStream, BinaryReader br, ushort theStartRank, ushort destResNumber, ushort rsiChannel)
        {
            if (CallStackEntryMaxCountInLIst == 0)
            {
                retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                return false;
            }
            CallStackEntryTotalCount = 0;
            CallStackEntryCountInList = 0;
            StackOverflow = false;
            index = 0;
            startRank = theStartRank;
            return Send("SendDebugGetCallStack", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt16(bw, startRank);
            WriteUInt16(bw, CallStackEntryMaxCountInLIst);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            startRank = ReadUInt16(br);
            CallStackEntryTotalCount = ReadUInt16(br);
            ushort count = ReadUInt16(br);
            StackOverflow = br.ReadBoolean();
            for (int i = 0; i < count; i++)
            {
                Str_call_stack entry;
                entry.pouNumber = ReadUInt16(br);
                entry.sfcVA = ReadUInt32(br);
                entry.codeType = ReadUInt32(br);
                entry.instanceVA = ReadUInt32(br);
                if (i < callStackList.Length)
                {
                    callStackList[i] = entry;
                }
            }
            CallStackEntryCountInList = (ushort)Math.Min(count, callStackList.Length);
        }
    }

    /// <summary>
    /// One page of the breakpoints of a POU: as many as fit in an answer of the given size (8
    /// bytes of list header, 6 per breakpoint), from a start rank.
    /// </summary>
    internal class RsiDebugGetBreakList : RsiMessageProc
    {
        private const byte ISA_RQ_DBG_BKP_LIST_GET = 0x37;
        private const ushort BREAKPOINT_GETLIST_OVERHEAD_SIZE = 8;
        private const ushort BREAKPOINT_SIZE = 6;
        private readonly Str_breakpoint[] breakpointList;
        private ushort startRank;
        private ushort pouNumber;
        private int index;

        public RsiDebugGetBreakList(uint theAnswerMaxSize)
        {
            requestCode = ISA_RQ_DBG_BKP_LIST_GET;
            requestSize = RSI_REQ_MIN_SIZE + 7;
            BreakpointMaxCountInList = (ushort)(theAnswerMaxSize > BREAKPOINT_GETLIST_OVERHEAD_SIZE ? (theAnswerMaxSize - BREAKPOINT_GETLIST_OVERHEAD_SIZE) / BREAKPOINT_SIZE : 0);
            breakpointList = new Str_breakpoint[BreakpointMaxCountInList];
        }

        public ushort BreakpointCountInList { get; private set; }

        public ushort BreakpointTotalCount { get; private set; }

        public ushort BreakpointMaxCountInList { get; private set; }

        /// <summary>The breakpoints of the page one after the other; the last one repeats, an empty page gives zeros.</summary>
        public Str_breakpoint NextBreakpoint
        {
            get
            {
                if (BreakpointCountInList == 0)
                {
                    return new Str_breakpoint();
                }
                Str_breakpoint entry = breakpointList[index];
                if (index < BreakpointCountInList - 1)
                {
                    index++;
                }
                return entry;
            }
        }

        public bool SendDebugGetBreakList(Stream theNetStream, BinaryReader br, ushort theStartRank, ushort thePouNumber, ushort destResNumber, ushort rsiChannel)
        {
            if (BreakpointMaxCountInList == 0)
            {
                retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                return false;
            }
            BreakpointTotalCount = 0;
            BreakpointCountInList = 0;
            index = 0;
            startRank = theStartRank;
            pouNumber = thePouNumber;
            return Send("SendDebugGetBreakList", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt16(bw, startRank);
            WriteUInt16(bw, BreakpointMaxCountInList);
            WriteUInt16(bw, pouNumber);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            startRank = ReadUInt16(br);
            BreakpointTotalCount = ReadUInt16(br);
            ushort count = ReadUInt16(br);
            for (int i = 0; i < count; i++)
            {
                Str_breakpoint entry;
                entry.pouNumber = ReadUInt16(br);
                entry.stepID = ReadUInt32(br);
                if (i < breakpointList.Length)
                {
                    breakpointList[i] = entry;
                }
            }
            BreakpointCountInList = (ushort)Math.Min(count, breakpointList.Length);
        }
    }

    /// <summary>
    /// One page of the VAs locked in the resource: as many as fit in an answer of the given size
    /// (8 bytes of list header, 4 per VA), from a start rank.
    /// </summary>
    internal class RsiLockGetList : RsiMessageProc
    {
        private const byte ISA_RQ_IO_LOCKEDLISTGET = 42;
        private const ushort LOCK_GETLIST_OVERHEAD_SIZE = 8;
        private readonly uint[] lockList;
        private ushort startRank;
        private int index;

        public RsiLockGetList(uint theAnswerMaxSize)
        {
            requestCode = ISA_RQ_IO_LOCKEDLISTGET;
            requestSize = RSI_REQ_MIN_SIZE + 5;
            LockMaxCountInList = (ushort)(theAnswerMaxSize > LOCK_GETLIST_OVERHEAD_SIZE ? (theAnswerMaxSize - LOCK_GETLIST_OVERHEAD_SIZE) / 4 : 0);
            lockList = new uint[LockMaxCountInList];
        }

        public ushort LockCountInList { get; private set; }

        public ushort LockTotalCount { get; private set; }

        public ushort LockMaxCountInList { get; private set; }

        /// <summary>The VAs of the page one after the other; the last one repeats, an empty page gives 0.</summary>
        public uint NextLock
        {
            get
            {
                if (LockCountInList == 0)
                {
                    return 0;
                }
                uint va = lockList[index];
                if (index < LockCountInList - 1)
                {
                    index++;
                }
                return va;
            }
        }

        public bool SendLockGetList(Stream theNetStream, BinaryReader br, ushort theStartRank, ushort destResNumber, ushort rsiChannel)
        {
            if (LockMaxCountInList == 0)
            {
                retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                return false;
            }
            LockTotalCount = 0;
            LockCountInList = 0;
            index = 0;
            startRank = theStartRank;
            return Send("SendLockGetList", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt16(bw, startRank);
            WriteUInt16(bw, LockMaxCountInList);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            startRank = ReadUInt16(br);
            LockTotalCount = ReadUInt16(br);
            ushort count = ReadUInt16(br);
            for (int i = 0; i < count; i++)
            {
                uint va = ReadUInt32(br);
                if (i < lockList.Length)
                {
                    lockList[i] = va;
                }
            }
            LockCountInList = (ushort)Math.Min(count, lockList.Length);
        }
    }

    /// <summary>
    /// A custom command of the resource's server (a command number and four parameters); the
    /// answer gives the server state, a return code and its text (upper case).
    /// </summary>
    internal class RsiCustomCommand : RsiMessageProc
    {
        private const byte ISA_RQ_SRV_CMD = 0x3D;
        private uint commandCode;
        private uint[] parameters = new uint[4];

        public RsiCustomCommand()
        {
            requestCode = ISA_RQ_SRV_CMD;
            requestSize = RSI_REQ_MIN_SIZE + 21;
            ReturnCodeString = "nil";
        }

        public uint ServerState { get; private set; }

        public uint ReturnCode { get; private set; }

        public string ReturnCodeString { get; private set; }

        /// <summary>Exactly four parameters; any other count is refused without sending.</summary>
        public bool SendCustomCommand(Stream theNetStream, BinaryReader br, uint theCommand, uint[] theParameters, ushort destResNumber, ushort rsiChannel)
        {
            if (theParameters == null || theParameters.Length != 4)
            {
                return false;
            }
            commandCode = theCommand;
            parameters = theParameters;
            ServerState = 0;
            ReturnCode = 0;
            ReturnCodeString = "nil";
            return Send("SendCustomCommand", theNetStream, br, destResNumber, rsiChannel);
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)0);
            WriteUInt32(bw, commandCode);
            foreach (uint parameter in parameters)
            {
                WriteUInt32(bw, parameter);
            }
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            ServerState = ReadUInt32(br);
            ReturnCode = ReadUInt32(br);
            var text = new StringBuilder();
            for (byte c = br.ReadByte(); c != 0 && text.Length < 255; c = br.ReadByte())
            {
                text.Append((char)c);
            }
            ReturnCodeString = text.ToString().ToUpperInvariant();
        }
    }
}

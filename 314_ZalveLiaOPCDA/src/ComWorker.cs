/*
 * Builds the request messages sent over a TCP connection to a remote runtime and reads their
 * replies: hot-restart backup, check, save, load, restore and delete, I/O lock and unlock,
 * locked-list retrieval, resource launch and kill, and on-line change accept and clean. Each
 * message class sets requestCode and requestSize, either in its constructor or in its send method,
 * stores the call's arguments in fields and returns the result of the inherited Execute.
 * BuildBodyForNet writes those fields and ReadBodyFromNet parses any reply fields. Each send
 * method maps an IOException to a timeout status and any other exception to a system-exception
 * status, logs it, rethrows it and calls Dispose on every exit. EtcpClient wraps TcpClient and
 * hands out EtcpIsaNetworkStream instances, which cap asynchronous reads at eight bytes, log
 * outgoing frames and read past ping and unsolicited headers until an answer header arrives.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Requests a hot-restart backup. The request has no body fields and the reply is not parsed,
    /// so only Execute's result and etcpStatus report the outcome.
    /// </summary>
    class EtcpHotRestartBackup : EtcpMessageProc
    {
        private const byte ISA_RQ_HOT_BACKUP = 47;
        /// <summary>
        /// Sets the request code and a fixed size of 8 + 2; nothing in this class changes either
        /// value later.
        /// </summary>
        public EtcpHotRestartBackup()
        {
            requestCode = ISA_RQ_HOT_BACKUP;
            requestSize = 8 + 2;
        }

        /// <summary>
        /// No argument is validated here, so a false return can only come from Execute itself.
        /// </summary>
        public bool SendHotRestartBackup(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                // etcpStatus is set before logging and rethrowing, so it already reads as a
                // timeout when the caller catches the exception.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartBackup : Timeout ", ioe);
                // A bare throw keeps the original stack trace; on this path the caller gets the
                // exception, not a false return.
                throw;
            }
            catch (Exception e)
            {
                // Every other exception type lands here. The IOException clause must stay above
                // this one to keep the timeout mapping.
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartBackup : Exception ", e);
                throw;
            }
            finally
            {
                // Runs on every exit: normal returns, early false returns and rethrows alike.
                Dispose();
            }
        }
        /// <summary>
        /// Empty override: this request adds no body fields.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
        }

        /// <summary>
        /// Empty override: no reply fields are read for this request.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Sends a hot-restart check at one of three levels (low 0, mid 1, high 2) and keeps the 32-bit
    /// error information from the reply in ErrorInfo.
    /// </summary>
    class EtcpHotRestartCheck : EtcpMessageProc
    {
        /* ------ CLASS PROTECTED ------ */
        private const byte ISA_RQ_HOT_CHECK = 48;
        /// <summary>
        /// Sent as the single body byte; valid values are 0 to 2, as given by the ISA_HOTCHK_COMP_*
        /// constants.
        /// </summary>
        private byte checkLevel;
        /// <summary>
        /// Filled only by ReadBodyFromNet, and reset to 0 by a send that passes the level check.
        /// </summary>
        private UInt32 errorInfo;

        /* ------ CLASS PUBLIC  ------ */
        public const byte ISA_HOTCHK_COMP_LOW = 0;
        public const byte ISA_HOTCHK_COMP_MID = 1;
        public const byte ISA_HOTCHK_COMP_HIGH = 2;

        /* ------ PROPERTIES ------ */
        public byte CheckLevel
        {
            get { return checkLevel; }
            set { checkLevel = value; }
        }

        /// <summary>
        /// Read-only. It holds whatever the last ReadBodyFromNet stored, or 0 once a send has reset
        /// it.
        /// </summary>
        public UInt32 ErrorInfo
        {
            get { return errorInfo; }
        }

        /* ------ CLASS CONSTRUCTORS ------ */
        public EtcpHotRestartCheck()
        {
            requestCode = ISA_RQ_HOT_CHECK;
            requestSize = 8 + 3;

            // The level defaults to low (0) until a send or the CheckLevel setter changes it.
            checkLevel = ISA_HOTCHK_COMP_LOW;
        }
        /* ------ CLASS METHODS ------ */

        public bool SendHotRestartCheck(NetworkStream theNetStream, BinaryReader br, byte theCheckLevel, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                // The level is stored before validation, so a rejected value such as 3 is still
                // visible through CheckLevel after the method returns false.
                checkLevel = theCheckLevel;
                // A level above 2 ends the call with false and sends nothing. errorInfo keeps its
                // earlier value in that case, and Dispose in finally still runs.
                if (checkLevel > ISA_HOTCHK_COMP_HIGH)
                    return false; // Sollte nicht sein

                // Cleared so that a failed exchange cannot leave an earlier reply's error
                // information behind.
                errorInfo = 0;
                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartCheck : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartCheck : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The whole body is the one level byte.
            bw.Write(checkLevel);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Reads the 32-bit error word, choosing the reader call by the host's byte order.
            if (BitConverter.IsLittleEndian)
                errorInfo = br.ReadLittleEndianUInt32();
            else
                errorInfo = br.ReadUInt32();
        }
    }

    /// <summary>
    /// Asks the remote side to delete a named entry. The body is a reserved byte, a one-byte name
    /// length, the name characters and a zero terminator; the reply is not parsed.
    /// </summary>
    class EtcpHotRestartDelete : EtcpMessageProc
    {
        private const byte ISA_RQ_HOT_DELETE = 52;
        /// <summary>
        /// Written as the first body byte and always 0.
        /// </summary>
        private byte reservedByte;
        /// <summary>
        /// Held in one byte, which is why names longer than 255 characters are refused before
        /// sending.
        /// </summary>
        private byte dsaNameSize;
        private string dsaName;

        /// <summary>
        /// requestSize is not set here because it depends on the name; it is computed on each send.
        /// </summary>
        public EtcpHotRestartDelete()
        {
            requestCode = ISA_RQ_HOT_DELETE;
            reservedByte = 0;
            dsaNameSize = 0;
        }

        public bool SendHotRestartDelete(NetworkStream theNetStream, BinaryReader br, String theDsaName, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                // A 255-character name is accepted and a 256-character one returns false without
                // sending. A null name throws NullReferenceException, which the generic catch
                // records as a system exception and rethrows.
                if (theDsaName.Length > 255)
                    return false; // Sollte nicht sein

                // The cast cannot truncate, because the length was checked above.
                dsaNameSize = (byte)theDsaName.Length;
                dsaName = theDsaName;
                // The steps below add up to 13 + name length; for example, a three-character name
                // gives 8 + 3 + 3 + 2 = 16.
                requestSize = 8;
                requestSize++;
                requestSize++;
                requestSize++; // byte dsaNameSize;
                requestSize += (UInt32)dsaName.Length; // char dsaName[256];
                requestSize++; // Null terminated
                requestSize++; // byte endOfPrgVersion;

                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartDelete : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartDelete : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Writes in order: the reserved byte, the length byte, the characters through the writer's
        /// encoding, and then a zero byte.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            bw.Write(dsaNameSize);
            char[] strStr1 = dsaName.ToCharArray();
            bw.Write(strStr1);
            bw.Write((byte)0x00);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Uses the same body layout and size rule as the delete request, with the load request code.
    /// </summary>
    class EtcpHotRestartLoad : EtcpMessageProc
    {
        private const byte ISA_RQ_HOT_LOAD = 51;
        private byte reservedByte;
        private byte dsaNameSize;
        private string dsaName;

        public EtcpHotRestartLoad()
        {
            requestCode = ISA_RQ_HOT_LOAD;
            reservedByte = 0;
            dsaNameSize = 0;
        }

        public bool SendHotRestartLoad(NetworkStream theNetStream, BinaryReader br, String theDsaName, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                // An over-long name returns false before any field changes, so the previously
                // stored name is kept.
                if (theDsaName.Length > 255)
                    return false; // Should not be the case.

                dsaNameSize = (byte)theDsaName.Length;
                dsaName = theDsaName;

                // The total is 13 + name length; for example, a ten-character name gives 8 + 3 +
                // 10 + 2 = 23.
                requestSize = 8;
                requestSize++;
                requestSize++;
                requestSize++; // byte dsaNameSize;
                requestSize += (UInt32)dsaName.Length; // char dsaName[256];
                requestSize++; // Null terminated
                requestSize++; // byte endOfPrgVersion;

                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartLoad : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartLoad : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Writes in order: the reserved byte, the name length byte, the name characters and a zero
        /// terminator.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            bw.Write(dsaNameSize);
            char[] strStr1 = dsaName.ToCharArray();
            bw.Write(strStr1);
            bw.Write((byte)0x00);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Sends the request with the restore code and a one-byte safe flag, and keeps the 32-bit error
    /// information from the reply in ErrorInfo.
    /// </summary>
    class EtcpHotRestartRestore : EtcpMessageProc
    {
        /* ------ CLASS PROTECTED ------ */
        private const byte ISA_RQ_HOT_REALIZE = 49;
        /// <summary>
        /// Defaults to true. Each send overwrites it with its argument before Execute, so the
        /// SafeRestore setter has no effect on what SendHotRestartRestore sends.
        /// </summary>
        private bool safeRestore;
        private UInt32 errorInfo;

        /* ------ PROPERTIES ------ */
        public bool SafeRestore
        {
            get { return safeRestore; }
            set { safeRestore = value; }
        }

        public UInt32 ErrorInfo
        {
            get { return errorInfo; }
        }

        /* ------ CLASS CONSTRUCTORS ------ */
        public EtcpHotRestartRestore()
        {
            requestCode = ISA_RQ_HOT_REALIZE;
            // The size is fixed at 8 + 3 for every send.
            requestSize = 8 + 3;

            safeRestore = true;
        }
        /* ------ CLASS METHODS ------ */

        public bool SendHotRestartRestore(NetworkStream theNetStream, BinaryReader br, bool theSafeFlag, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                safeRestore = theSafeFlag;
                // Cleared before the exchange so that an earlier reply's value does not survive
                // this call.
                errorInfo = 0;
                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartRestore : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartRestore : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // BinaryWriter writes a bool as one byte: 1 for true, 0 for false.
            bw.Write(safeRestore);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Reads the reply's 32-bit error word, with the reader call chosen by host byte order
            // as in the check request.
            if (BitConverter.IsLittleEndian)
                errorInfo = br.ReadLittleEndianUInt32();
            else
                errorInfo = br.ReadUInt32();
        }
    }

    /// <summary>
    /// Uses the same body layout and size rule as the delete and load requests, with the save
    /// request code.
    /// </summary>
    class EtcpHotRestartSave : EtcpMessageProc
    {
        private const byte ISA_RQ_HOT_SAVE = 50;
        private byte reservedByte;
        private byte dsaNameSize;
        private string dsaName;

        public EtcpHotRestartSave()
        {
            requestCode = ISA_RQ_HOT_SAVE;
            reservedByte = 0;
            dsaNameSize = 0;
        }

        public bool SendHotRestartSave(NetworkStream theNetStream, BinaryReader br, String theDsaName, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                // Unlike in the delete and load requests, the name is stored before the length
                // check, so a rejected name stays in dsaName. A null name throws on Length and is
                // handled by the generic catch.
                dsaName = theDsaName;
                if (dsaName.Length > 255)
                    return false; // Sollte nicht sein
                // Only lengths up to 255 reach this cast.
                dsaNameSize = (byte)dsaName.Length;

                // The total is 13 + name length; for example, an empty name gives exactly 13.
                requestSize = 8;
                requestSize++;
                requestSize++;
                requestSize++; // byte dsaNameSize;
                requestSize += (UInt32)dsaName.Length; // char dsaName[256];
                requestSize++; // Null terminated
                requestSize++; // byte endOfPrgVersion;

                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartSave : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartSave : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// An empty name still produces the reserved byte, a zero length byte and the zero
        /// terminator.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            bw.Write(dsaNameSize);
            char[] strStr1 = dsaName.ToCharArray();
            bw.Write(strStr1);
            bw.Write((byte)0x00);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Sends a lock request for a single 32-bit address. The body is a reserved byte followed by
    /// the address, and the reply is not parsed.
    /// </summary>
    class EtcpIoLock : EtcpMessageProc
    {
        /* ------ CLASS PROTECTED ------ */
        private const byte ISA_RQ_IO_LOCK = 35;
        private byte reservedByte;
        /// <summary>
        /// Set by each send; before the first send it holds the field default, 0.
        /// </summary>
        private UInt32 ioVA;

        public EtcpIoLock()
        {
            requestCode = ISA_RQ_IO_LOCK;
            // The size is fixed at 8 + 7 for every send.
            requestSize = 8 + 7;
            reservedByte = 0;
        }
        /* ------ CLASS METHODS ------ */

        public bool SendIoLock(NetworkStream theNetStream, BinaryReader br, UInt32 theVA, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                // The address is the only per-call value; the code and size come from the
                // constructor.
                ioVA = theVA;
                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendIoLock : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendIoLock : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Writes the reserved zero byte and then the address, picking the writer call by host byte
        /// order.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(ioVA);
            else
                bw.Write(ioVA);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Counterpart of the lock request, using the unlock code with the same body layout and the
    /// same fixed size of 8 + 7.
    /// </summary>
    class EtcpIoUnlock : EtcpMessageProc
    {
        private const byte ISA_RQ_IO_UNLOCK = 36;
        private const byte QUESTION_SIZE = 8 + 7; 
        private const byte ANSWER_SIZE = 8 + 3; 
        private byte reservedByte;
        private UInt32 ioVA;

        public EtcpIoUnlock()
        {
            requestCode = ISA_RQ_IO_UNLOCK;
            requestSize = 8 + 7;
            reservedByte = 0;
        }
        public bool SendIoUnlock(NetworkStream theNetStream, BinaryReader br,  UInt32 theVA, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                // Stores the address that BuildBodyForNet writes after the reserved byte.
                ioVA = theVA;
                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendIoUnlock : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendIoUnlock : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Body order: the reserved zero byte, then the 32-bit address with the byte-order
            // branch.
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(ioVA);
            else
                bw.Write(ioVA);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Sends a kill request for a resource number. The body is a zero byte followed by the 16-bit
    /// number.
    /// </summary>
    class EtcpKillResource : EtcpMessageProc
    {
        private const byte ISA_RQ_CMG_KER_KILL = 82;
        /// <summary>
        /// Written as the first body byte; this class never changes it from 0.
        /// </summary>
        private byte retCode;
        private UInt16 resourceNumber;

        public EtcpKillResource()
        {
            requestCode = ISA_RQ_CMG_KER_KILL;
            // The size is fixed at 8 + 5 for every send.
            requestSize = 8 + 5;
            retCode = 0;
        }

        public bool SendKillResource(NetworkStream theNetStream, BinaryReader br, UInt16 resNumber, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                resourceNumber = resNumber;
                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendKillResource : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendKillResource : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Body order: the zero byte, then the 16-bit resource number, with the writer call chosen
        /// by host byte order.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(retCode);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(resourceNumber);
            else
                bw.Write(resourceNumber);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Sends a launch request for a resource number with a command line. The body is a reserved
    /// byte, the 16-bit number, a one-byte length, the characters and a zero terminator.
    /// </summary>
    class EtcpLaunchResource : EtcpMessageProc
    {
        private const byte ISA_RQ_CMG_KER_LAUNCH = 80;
        private byte reservedByte;
        private UInt16 resourceNumber;
        private string commandLine;

        /// <summary>
        /// requestSize is not set here because it depends on the command line; it is computed on
        /// each send.
        /// </summary>
        public EtcpLaunchResource()
        {
            requestCode = ISA_RQ_CMG_KER_LAUNCH;
            reservedByte = 0;
        }

        public bool SendLaunchResource(NetworkStream theNetStream, BinaryReader br, UInt16 resNumber, String cmdLine, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                resourceNumber = resNumber;
                // No length limit is applied here, unlike the hot-restart requests that carry a
                // name.
                commandLine = cmdLine;
                // The total is 15 + command line length; for example, a three-character command
                // line gives 18. A null command line throws at the Length access and is handled by
                // the generic catch.
                requestSize = 8;
                requestSize++;
                requestSize++; // byte byteSize;
                requestSize += 2; // unsigned short wordSize; + byte reservedByte;
                requestSize++; // byte commandLineSize;
                requestSize += (UInt32)cmdLine.Length; // char dsaName[256];
                requestSize++; // Null terminated
                requestSize++; // byte endOfPrgVersion;

                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceLaunch : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceLaunch : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Writes the reserved byte, the resource number, a one-byte length taken from the command
        /// line, the characters and a zero terminator, in that order.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(resourceNumber);
            else
                bw.Write(resourceNumber);
            byte cmdLineSize = (byte)commandLine.Length;
            bw.Write(cmdLineSize);
            char[] strStr1 = commandLine.ToCharArray();
            bw.Write(strStr1);
            bw.Write((byte)0x00);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Sends an extended lock request for an address range, given as a 32-bit address and a 32-bit
    /// size.
    /// </summary>
    class EtcpLock : EtcpMessageProc
    {
        /* ------ CLASS PROTECTED ------ */
        private const byte ISA_RQ_IO_LOCK_ENH = 62;
        private byte reservedByte;
        private UInt32 varVA;
        private UInt32 varSize;

        /* ------ CLASS CONSTRUCTORS ------ */
        public EtcpLock()
        {
            requestCode = ISA_RQ_IO_LOCK_ENH;
            // The size is fixed at 8 + 11 for every send.
            requestSize = 8 + 11;
            // Every body field starts at 0; the address and size are replaced on each send.
            reservedByte = 0;
            varVA = 0;
            varSize = 0;
        }
        /* ------ CLASS METHODS ------ */

        public bool SendIoLockEnh(NetworkStream theNetStream, BinaryReader br, UInt32 theVA, UInt32 theSize, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                varVA = theVA;
                varSize = theSize;
                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendIoLockEnh : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendIoLockEnh : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Body order: the reserved byte, the address, then the size, with each 32-bit value
        /// written through the byte-order branch.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(varVA);
            else
                bw.Write(varVA);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(varSize);
            else
                bw.Write(varSize);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Fetches the list of locked entries one page at a time. The request carries a start rank and
    /// how many entries fit, and the reply fills a fixed-size array that NextLock walks.
    /// </summary>
    class EtcpLockGetList : EtcpMessageProc
    {
        /* ------ CLASS PROTECTED ------ */
        private const byte ISA_RQ_IO_LOCKEDLISTGET = 42;
        /// <summary>
        /// Subtracted from the answer size before dividing by four to get the entry capacity.
        /// </summary>
        private const byte ETCP_LOCK_GETLIST_OVERHEAD_SIZE = 8;
        private byte reservedByte;
        private UInt16 lockStartRank;
        private UInt16 lockCountMax;
        /// <summary>
        /// The total reported by the remote side, which can be larger than the number of entries in
        /// one reply.
        /// </summary>
        private UInt16 lockTotalCount;
        /// <summary>
        /// The number of entries stored from the last reply; ReadBodyFromNet clamps it to
        /// lockList.Length.
        /// </summary>
        private UInt16 lockCountInList;
        private UInt32[] lockList;
        /// <summary>
        /// Cursor for NextLock, reset by ResetListIndex and by each send.
        /// </summary>
        private int index;

        /* ------ PROPERTIES ------ */
        public UInt16 LockCountInList
        {
            get { return lockCountInList; }
        }

        public UInt16 LockTotalCount
        {
            get { return lockTotalCount; }
        }

        public UInt16 LockMaxCountInList
        {
            get { return lockCountMax; }
        }

        /// <summary>
        /// Returns the entry at the cursor and then advances, but stops on the last entry. With
        /// three entries, successive reads give entries 0, 1, 2, 2, 2. With an empty list it
        /// returns 0.
        /// </summary>
        public UInt32 NextLock
        {
            get
            {
                if (lockCountInList != 0)
                {
                    UInt32 tempLock = lockList[index];
                    if (index < lockCountInList - 1)
                        ++index;
                    return tempLock;
                }
                else
                    return 0;
            }
        }
        
        /* ------ CLASS CONSTRUCTORS ------ */
        public EtcpLockGetList(UInt32 theAnswerMaxSize)
        {
            requestCode = ISA_RQ_IO_LOCKEDLISTGET;
            requestSize = 8 + 7;
            reservedByte = 0;
            lockStartRank = 0;

            // The capacity is (answer size − 8) / 4 entries; for example, 1024 gives 1016 / 4 =
            // 254. Sizes from 8 to 11 give 0, which the send method refuses.
            UInt32 tmpSize = theAnswerMaxSize;
            tmpSize -= ETCP_LOCK_GETLIST_OVERHEAD_SIZE;
            lockCountMax = (UInt16)(tmpSize / 4);
            lockCountInList = 0;
            lockTotalCount = 0;

            // Allocated once here; later replies never resize it.
            lockList = new UInt32[lockCountMax];

            index = 0;
        }

        /* ------ CLASS METHODS ------ */
        public void ResetListIndex()
        {
            // Lets a caller walk the same reply again from the first entry.
            index = 0;
        }

        public bool SendLockGetList(NetworkStream theNetStream, BinaryReader br, UInt16 theStartRank, UInt16 notificationID)
        {
            try
            {
                // With zero capacity nothing is sent; the method reports ISA_RC_BUFFER_OVERFLOW
                // through retCheck and returns false.
                if (lockCountMax == 0)
                {
                    retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                    return false;
                }

                bool Result = true;

                // The counts and cursor are cleared before the exchange, so a failed call leaves
                // an empty list rather than the previous page.
                lockTotalCount = 0;
                lockCountInList = 0;
                index = 0;
                lockStartRank = theStartRank;

                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendLockGetList : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendLockGetList : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Body: the reserved byte, the start rank, then the capacity, so the request states how
        /// many entries fit.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(lockStartRank);
            else
                bw.Write(lockStartRank);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(lockCountMax);
            else
                bw.Write(lockCountMax);
        }

        /// <summary>
        /// Reply order: start rank, total count, count in this reply, then that many 32-bit
        /// entries.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
                lockStartRank = br.ReadLittleEndianUInt16();
            else
                lockStartRank = br.ReadUInt16();
            if (BitConverter.IsLittleEndian)
                lockTotalCount = br.ReadLittleEndianUInt16();
            else
                lockTotalCount = br.ReadUInt16();
            if (BitConverter.IsLittleEndian)
                lockCountInList = br.ReadLittleEndianUInt16();
            else
                lockCountInList = br.ReadUInt16();

            // The received count is kept so that every entry is consumed from the stream even when
            // only some fit. For example, capacity 254 with 300 received stores 254 entries and
            // reads and drops 46.
            UInt16 countReceived = lockCountInList;
            if (lockCountInList > lockList.Length)
                lockCountInList = (UInt16)lockList.Length;

            for (UInt16 i = 0; i < countReceived; i++)
            {
                UInt32 lockValue;
                if (BitConverter.IsLittleEndian)
                    lockValue = br.ReadLittleEndianUInt32();
                else
                    lockValue = br.ReadUInt32();
                if (i < lockCountInList)
                    lockList[i] = lockValue;
            }
        }
    }

    /// <summary>
    /// Adapts TcpClient to IClient. The string connect call records the parsed address so that
    /// streams created later carry it.
    /// </summary>
    class EtcpClient : TcpClient, IClient
    {
        private IPAddress ipAddress;
        public EtcpClient() : base()
        {
        }

        /// <summary>
        /// IPAddress.Parse runs first, so a host name or malformed string throws before any connect
        /// starts. This method hides TcpClient's overload, so the address is recorded only when the
        /// call goes through an EtcpClient reference.
        /// </summary>
        public IAsyncResult BeginConnect(string address, int port, AsyncCallback requestCallback, object state)
        {
            ipAddress = IPAddress.Parse(address);
            return base.BeginConnect(address, port, requestCallback, state);
        }

        /// <summary>
        /// This IClient overload does not record the address, so a stream created after connecting
        /// this way gets whatever ipAddress already held.
        /// </summary>
        IAsyncResult IClient.BeginConnect(System.Net.IPAddress address, int port, System.AsyncCallback requestCallback, object state)
        {
            return base.BeginConnect(address, port, requestCallback, state);
        }

        void IClient.Close()
        {
            // this.Close() binds to TcpClient.Close, not to this explicit implementation, so the
            // call does not recurse.
            this.Close();
        }

        /// <summary>
        /// Creates a new stream over the connected socket on each call. The constructor used passes
        /// no ownsSocket flag, so NetworkStream's default applies and disposing the stream does not
        /// close the socket.
        /// </summary>
        public IIsaNetworkStream GetIsaNetworkStream()
        {
            EtcpIsaNetworkStream Result = new EtcpIsaNetworkStream(this.Client, ipAddress);
            return Result;
        }
        /// <summary>
        /// Returns TcpClient's plain stream, which has none of this file's read cap or write
        /// logging.
        /// </summary>
        public System.Net.Sockets.NetworkStream GetNetworkStream()
        {
            return base.GetStream();
        }
    }

    /// <summary>
    /// A NetworkStream that limits asynchronous reads to a header's worth of bytes, logs outgoing
    /// frames at debug level, and reads answer headers past any ping or unsolicited messages.
    /// </summary>
    class EtcpIsaNetworkStream : NetworkStream, IIsaNetworkStream
    {
        /* ------ CLASS PRIVATE ------ */
        private IPAddress _ipAddress;
        internal const Byte INL_ISXS_MSG_PROC_QUE = 6;  /* for Message Processing       */
        internal const Byte NORMAL_MSG_PROC_ANS = 0x86; /* for Normal Message Processing  */
        /// <summary>
        /// Of these codes, only ERROR_MSG_PROC_ANS is tested in this class; a header carrying it
        /// makes the reader consume a generic answer body.
        /// </summary>
        internal const Byte ERROR_MSG_PROC_ANS = 0xC6; /* for Error Message Processing  */

        /* ------ CLASS CONSTUCTORS ------*/
        public EtcpIsaNetworkStream(Socket socket)
            : base(socket)
        {
        }

        public EtcpIsaNetworkStream(Socket socket, IPAddress address)
            : base(socket)
        {
            _ipAddress = address;
        }

        public EtcpIsaNetworkStream(Socket socket, bool ownsSocket)
            : base(socket, ownsSocket)
        {
        }

        public EtcpIsaNetworkStream(Socket socket, FileAccess access)
            : base(socket, access)
        {
        }

        public EtcpIsaNetworkStream(Socket socket, FileAccess access, bool ownsSocket)
            : base(socket, access, ownsSocket)
        {
        }

        /// <summary>
        /// Ignores the requested size and reads at most 8 bytes per call, or fewer when the buffer
        /// array is shorter.
        /// </summary>
        public override IAsyncResult BeginRead(byte[] buffer, int offset, int size, AsyncCallback callback, object state)
        {
            int sizeToRead = 8;
            if (sizeToRead > buffer.Length)
                sizeToRead = buffer.Length;

            return base.BeginRead(buffer, offset, sizeToRead, callback, state);
        }

        /// <summary>
        /// Copies the buffer array into a MemoryStream before sending.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int size)
        {
            MemoryStream memStr = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(memStr);
            bw.Write(buffer);

            // The debug dump reads header bytes 3 and 4 as a big-endian total length. For example,
            // 0x00 and 0x0E give 14, so the 6 bytes after the 8-byte header are logged as the
            // body.
            if (Form1.OPCLog.IsDebugEnabled)
            {
                byte[] header = new byte[8];
                memStr.Seek(0, SeekOrigin.Begin);
                memStr.Read(header, 0, 8);
                int bodyLength = (int)(header[3] * 256 + header[4]);
                byte[] body = new byte[bodyLength - 8];
                memStr.Seek(8, SeekOrigin.Begin);
                memStr.Read(body, 0, bodyLength - 8);
                Form1.OPCLog.Debug("ETCP TX EtcpIsaNetworkStream.Write, bodyLength = " + bodyLength + " , header: " + BitConverter.ToString(header, 0) + " , body: " + BitConverter.ToString(body, 0));
            }

            // Sends the full copied contents in one write, whether or not debug logging ran.
            base.Write(memStr.ToArray(), 0, (int)memStr.Length);
        }

        /* ------ CLASS METHODS ------ */
        public IsaReturnedCheck ReadHeaderFromNet(BinaryReader br, IHeaderSerialization rxHeader, UInt16 theResNumber)
        {
            // The cast requires an EtcpCommonHeader; any other IHeaderSerialization throws
            // InvalidCastException.
            EtcpCommonHeader hdr = (EtcpCommonHeader)rxHeader;
            bool UnSolicitedMsg = false;
            // Keeps reading headers while the header reader returns false, logging each such
            // header. The method moves on only after a header for which the reader returns true.
            while (!UnSolicitedMsg)
            {
                // Deserializing the ITcp message header
                UnSolicitedMsg = hdr.ReadHeaderFromNet(br);
                if (!UnSolicitedMsg)
                {
                    // The resource number only chooses the log prefix: 4095 and 4094 get fixed
                    // thread names, other nonzero values include the number, and 0 gets no prefix.
                    if (theResNumber == 4095) // "Comunication management" thread
                    {
                        // A header with command code 10 and length 8 (a header with no body) is
                        // logged as a ping at debug level. Anything else is logged as unsolicited,
                        // with its body size computed as length minus 8.
                        if (hdr.CommandCode == 10 && hdr.MessageLength == 8)
                        {
                            Form1.OPCLog.Debug("IsaComCmgThread: PING message received");
                        }
                        else
                        {
                            Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: UNSOLICITED message received : code=" + hdr.CommandCode.ToString("X") + ", body size=" + (hdr.MessageLength - 8));
                        }
                    }
                    else if (theResNumber == 4094) // "IO exchange"
                    {
                        if (hdr.CommandCode == 10 && hdr.MessageLength == 8)
                        {
                            Form1.OPCLog.Debug("IsaComIxdThread: PING message received");
                        }
                        else
                        {
                            Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: UNSOLICITED message received : code=" + hdr.CommandCode.ToString("X") + ", body size=" + (hdr.MessageLength - 8));
                        }
                    }
                    else if (theResNumber != 0)
                    {
                        if (hdr.CommandCode == 10 && hdr.MessageLength == 8)
                        {
                            Form1.OPCLog.Debug("IsaComResThread: R:" + theResNumber + ", PING message received");
                        }
                        else
                        {
                            Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + theResNumber + ", UNSOLICITED message received : code=" + hdr.CommandCode.ToString("X") + ", body size=" + (hdr.MessageLength - 8));
                        }
                    }
                    else if (hdr.CommandCode == 10 && hdr.MessageLength == 8)
                    {
                        Form1.OPCLog.Debug("PING message received");
                    }
                    else
                    {
                        Log.InfoFine(Form1.OPCLog, "UNSOLICITED message received : code=" + hdr.CommandCode.ToString("X") + ", body size=" + (hdr.MessageLength - 8));
                    }
                }
            }
            // For an error answer (0xC6), the body is read here and its return check is returned.
            // Any other command code yields ISA_RC_SUCCESSFUL and leaves the body for the caller
            // to read.
            if (hdr.CommandCode == ERROR_MSG_PROC_ANS)
            {
                EtcpGenericAnswerBody tempBody = new EtcpGenericAnswerBody();

                tempBody.ReadBodyFromNet(br);

                return tempBody.Rc_Trc;
            }
            else
                return IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        }

        /// <summary>
        /// Reads a single header with no skip loop. It returns false for an error answer after
        /// consuming its body; otherwise it returns the header reader's own result.
        /// </summary>
        public bool ReadHeaderFromMem(BinaryReader br, IHeaderSerialization rxHeader)
        {
            EtcpCommonHeader hdr = (EtcpCommonHeader)rxHeader;
            bool UnSolicitedMsg = false;

            // Deserializing the ITcp message header
            UnSolicitedMsg = hdr.ReadHeaderFromNet(br);

            if (hdr.CommandCode == ERROR_MSG_PROC_ANS)
            {
                EtcpGenericAnswerBody tempBody = new EtcpGenericAnswerBody();

                // The error body is read only to move past it; its return check is discarded.
                tempBody.ReadBodyFromNet(br);

                return false;
            }
            else
                return UnSolicitedMsg;
        }
    }

    /// <summary>
    /// Sends the accept request with a 32-bit save-options word and reads an options word back into
    /// SaveOptions.
    /// </summary>
    class EtcpOnLineChangeAccept : EtcpMessageProc
    {
        /* ------ CLASS PROTECTED ------ */
        private const byte ISA_RQ_DWNMDF_DLT_ACCEPT = 34;
        private const UInt32 ISA_SPC_RESCODE_SAVE = 1;
        private const UInt32 ISA_SPC_RESMDF_SAVE = 2;
        private const UInt32 ISA_SPC_RESSYM_SAVE = 4;
        /// <summary>
        /// The flags are 1, 2 and 4; this combined value, 3, covers only the first two.
        /// </summary>
        private const UInt32 ISA_SPC_RESALLSAVE = 3;
        private UInt32 saveOptions;

        /* ------ PROPERTIES ------ */
        public UInt32 SaveOptions
        {
            get { return saveOptions; }
            set { saveOptions = value; }
        }

        /* ------ CLASS CONSTRUCTORS ------ */
        public EtcpOnLineChangeAccept()
        {
            requestCode = ISA_RQ_DWNMDF_DLT_ACCEPT;
            requestSize = 8 + 6;
            // The default constructor selects option 2 alone.
            saveOptions = ISA_SPC_RESMDF_SAVE;
        }

        /// <summary>
        /// Takes the options word as given, with no check against the flag constants.
        /// </summary>
        public EtcpOnLineChangeAccept(UInt32 saveOpt)
        {
            requestCode = ISA_RQ_DWNMDF_DLT_ACCEPT;
            requestSize = 8 + 6;
            saveOptions = saveOpt;
        }
        /* ------ CLASS METHODS ------ */

        public bool SendOnLineChangeAccept(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                // Sends the current SaveOptions. ReadBodyFromNet overwrites that same field, so a
                // value stored from a reply is what the next call sends unless the setter is used
                // first.
                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendOnLineChangeAccept : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendOnLineChangeAccept : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Writes the options word, with the writer call chosen by host byte order.
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(saveOptions);
            else
                bw.Write(saveOptions);
        }

        /// <summary>
        /// Stores the reply through the public setter, replacing the options that were sent.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
                SaveOptions = br.ReadLittleEndianUInt32();
            else
                SaveOptions = br.ReadUInt32();
        }
    }

    /// <summary>
    /// Sends the clean request with a fixed size of 8 + 2. It has no body fields and the reply is
    /// not parsed, so the outcome is Execute's result and etcpStatus.
    /// </summary>
    class EtcpOnLineChangeClean : EtcpMessageProc
    {
        /* ------ CLASS PROTECTED ------ */
        private const byte ISA_RQ_DWNMDF_CLEAN = 33;

        /* ------ CLASS CONSTRUCTORS ------ */
        public EtcpOnLineChangeClean()
        {
            requestCode = ISA_RQ_DWNMDF_CLEAN;
            requestSize = 8 + 2;
        }
        /* ------ CLASS METHODS ------ */

        public bool SendOnLineChangeClean(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool Result = true;

                Result = Execute(theNetStream, br, notificationID);
                return Result;
            }
            catch (IOException ioe)
            {
                // As in the other send methods, an IOException is recorded as a timeout, logged
                // and rethrown, and Dispose still runs in finally.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendOnLineChangeClean : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendOnLineChangeClean : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}

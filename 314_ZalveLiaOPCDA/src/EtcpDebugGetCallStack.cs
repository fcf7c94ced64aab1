/*
 * Requests a page of a task's call stack from the controller and keeps the reply for iteration.
 * The constructor sizes a fixed entry array from the caller's answer limit. SendDebugGetCallStack
 * refuses to run when that capacity is zero; otherwise it clears the last reply, records the start
 * rank and hands off to the base Execute. BuildBodyForNet sends the start rank and the capacity.
 * ReadBodyFromNet stores the totals, the overflow flag and the entries, clamping the kept count to
 * the array. Callers then walk the entries with NextCallStackEntry and use ResetListIndex to go
 * back to the first.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// ISA_RQ_DBG_CALLSTACK_GET
    /// </summary>
    internal class EtcpDebugGetCallStack : EtcpMessageProc
    {
        private const byte ISA_RQ_DBG_CALLSTACK_GET = 0x39;

        public const byte ISA_RESCODETYPE_TIC = 0x01;
        public const byte ISA_RESCODETYPE_SCC = 0x02;
        /// <summary>
        /// Answer bytes set aside for non-entry fields when the constructor works out how many
        /// entries fit.
        /// </summary>
        private const UInt16 ETCP_CALLSTACK_GETLIST_OVERHEAD_SIZE = 9; //without header
        /// <summary>
        /// Bytes per entry on the wire: a 16-bit pouNumber followed by three 32-bit values, as
        /// ReadBodyFromNet reads them.
        /// </summary>
        private const UInt16 CALLSTACK_SIZE = 14;
        private byte reservedByte;
        private UInt16 callStackEntryStartRank;
        /// <summary>
        /// Array capacity set in the constructor and sent to the controller as the most entries
        /// wanted.
        /// </summary>
        private UInt16 callStackEntryMaxCount;//initialized to max count
        private UInt16 callStackEntryTotalCount;
        /// <summary>
        /// Number of entries kept after a reply, never above callStackList.Length.
        /// </summary>
        private UInt16 callStackEntryCountInList;
        /// <summary>
        /// Cleared before each send, then taken from the reply.
        /// </summary>
        private bool stackOverflow;
        private Str_call_stack[] callStackList;
        /// <summary>
        /// Read cursor for NextCallStackEntry; it is reset by ResetListIndex and at each send.
        /// </summary>
        private int index;

        
        /// <summary>
        /// read only property, gives the real number of stack entries if debugging the task
        /// </summary>
        public UInt16 CallStackEntryTotalCount
        {
            get { return callStackEntryTotalCount; }
        }
        
        /// <summary>
        ///read only property, gives the number of the current entries returned. 
        /// only valid after recieving the answer.
        /// </summary>
        public UInt16 CallStackEntryCountInList
        {
            get { return callStackEntryCountInList; }
        }

        /// <summary>
        /// read only property, gives the number of current profiling entries possible
        /// </summary>
        public UInt16 CallStackEntryMaxCountInLIst
        {
            get { return callStackEntryMaxCount; }
        }

        /// <summary>
        /// read only property, gives the stack overflow information
        /// </summary>
        public bool StackOverflow
        {
            get { return stackOverflow; }
        }

        /// <summary>
        /// read only property -  gets each call stack entry valid when answer is recieved
        /// </summary>
        public Str_call_stack NextCallStackEntry
        {
            get
            {
                Str_call_stack retVal;

                // An empty reply yields an all-zero entry, and the cursor stays put.
                if (callStackEntryCountInList != 0) //something to return
                {
                    retVal = callStackList[index];
                    // The cursor parks on the last entry, so extra reads repeat it; call
                    // ResetListIndex to restart from the first.
                    if (index < callStackEntryCountInList - 1)
                        index++;
                    return retVal;
                }
                else
                {
                    Str_call_stack nrcs;
                    nrcs.pouNumber = 0;
                    nrcs.sfcVA = 0;
                    nrcs.codeType = 0;
                    nrcs.instanceVA = 0;
                    return nrcs;
                }
            }

        }




        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="theAnswerMaxSize"></param>
        public EtcpDebugGetCallStack(UInt32 theAnswerMaxSize)
            : base()
        {
            this.requestCode = ISA_RQ_DBG_CALLSTACK_GET;
            this.requestSize = ETCP_HEADER_SIZE + 6 + 1;
            this.reservedByte = 0x00;
            this.callStackEntryStartRank = 0;
            this.callStackEntryCountInList = 0;
            this.callStackEntryTotalCount = 0;
            UInt32 maxSizeUsableForEntries = theAnswerMaxSize;
            maxSizeUsableForEntries -= ETCP_CALLSTACK_GETLIST_OVERHEAD_SIZE;
            // Example: an answer limit of 1024 gives (1024 - 9) / 14 = 72 entries, with the
            // remainder dropped by integer division.
            this.callStackEntryMaxCount = (UInt16)(maxSizeUsableForEntries / CALLSTACK_SIZE);
            this.callStackList = new Str_call_stack[this.callStackEntryMaxCount];
            this.stackOverflow = false;
            this.index = 0;

        }

        /// <summary>
        /// To prepare them to get entries one by one.
        /// </summary>
        public void ResetListIndex()
        {
            index = 0;
        }


        /// <summary>
        /// Function to call to run the connexion with the PLC
        /// </summary>
        /// <param name="theNetStream"></param>
        /// <param name="br"></param>
        /// <param name="theStartRank"></param>
        /// <param name="notificationID"></param>
        /// <returns></returns>
        public bool SendDebugGetCallStack(NetworkStream theNetStream, BinaryReader br, UInt16 theStartRank,  UInt16 notificationID)
        {
            try
            {
                // A zero capacity means the answer limit cannot hold one entry. The call returns
                // false with a buffer-overflow check and sends nothing, though the finally block
                // still runs.
                if (this.callStackEntryMaxCount == 0)
                {
                    this.retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                    return false;
                }
                
                bool retVal = true;
                // Wipe the previous reply so the counts, overflow flag and cursor describe only
                // this exchange.
                this.callStackEntryTotalCount = 0;
                this.callStackEntryCountInList = 0;
                this.stackOverflow = false;
                this.index = 0;
                this.callStackEntryStartRank = theStartRank;

                retVal = Execute(theNetStream, br, notificationID);


                return retVal;
            }
            catch (System.IO.IOException e)
            {
                // I/O errors are logged as timeouts and rethrown to the caller; any other
                // exception is logged as a system exception and rethrown.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugGetCallStack : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugGetCallStack : Exception ", e);
                throw;
            }
            finally
            {
                // Runs after success, failure and the early capacity return alike.
                this.Dispose();
            }

        }



        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            bw.Write(reservedByte);
            // Host byte order selects WriteLittleEndianUInt16 or plain BinaryWriter.Write for each
            // 16-bit field.
            if(BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.callStackEntryStartRank);
            }
            else
            {
                bw.Write(this.callStackEntryStartRank);
            }
            if (BitConverter.IsLittleEndian)
            {
                // The capacity goes out as the upper bound on entries the controller may return.
                bw.WriteLittleEndianUInt16(this.callStackEntryMaxCount);
            }
            else
            {
                bw.Write(this.callStackEntryMaxCount);
            }

        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                this.callStackEntryStartRank = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.callStackEntryStartRank = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.callStackEntryTotalCount = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.callStackEntryTotalCount = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.callStackEntryCountInList = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.callStackEntryCountInList = br.ReadUInt16();
            }
            // A single byte; ReadBoolean gives true for any nonzero value.
            this.stackOverflow = br.ReadBoolean();
            // All announced entries are read so the body is consumed in full, but only those that
            // fit in the array are stored.
            for (UInt16 i = 0; i < this.callStackEntryCountInList; i++)
            {
                Str_call_stack entry;
                if (BitConverter.IsLittleEndian)
                {
                    entry.pouNumber = br.ReadLittleEndianUInt16();
                    entry.sfcVA = br.ReadLittleEndianUInt32();
                    entry.codeType = br.ReadLittleEndianUInt32();
                    entry.instanceVA = br.ReadLittleEndianUInt32();
                }
                else
                {
                    entry.pouNumber = br.ReadUInt16();
                    entry.sfcVA = br.ReadUInt32();
                    entry.codeType = br.ReadUInt32();
                    entry.instanceVA = br.ReadUInt32();
                }
                if (i < this.callStackList.Length)
                {
                    this.callStackList[i] = entry;
                }
            }
            // Clamp so NextCallStackEntry stays inside the array. For example, 90 announced
            // entries with a capacity of 72 leave a count of 72.
            if (this.callStackEntryCountInList > this.callStackList.Length)
            {
                this.callStackEntryCountInList = (UInt16)this.callStackList.Length;
            }

        }


    }
}

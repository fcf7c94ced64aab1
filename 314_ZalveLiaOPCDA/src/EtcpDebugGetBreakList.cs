/*
 * Requests a page of the breakpoint list from the controller and keeps the reply so callers can
 * step through it. The constructor sizes a fixed array from the largest answer the caller allows.
 * SendDebugGetBreakList first checks that this capacity is not zero, then clears the last reply,
 * records the start rank and pouNumber, and hands off to the base Execute. BuildBodyForNet writes
 * the start rank, the capacity and the pouNumber. ReadBodyFromNet fills the array and clamps the
 * kept count to its size. Callers then read entries through NextBreakpoint and call ResetListIndex
 * to start over.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// ISA_RQ_DBG_BKP_LIST_GET
    /// </summary>
    internal class EtcpDebugGetBreakList : EtcpMessageProc
    {
        private const byte ISA_RQ_DBG_BKP_LIST_GET = 0x37;
        /// <summary>
        /// Answer bytes set aside for fields other than breakpoints; the constructor subtracts them
        /// from the answer limit before dividing by BREAKPOINT_SIZE.
        /// </summary>
        private const UInt16 ETCP_BREAKPOINT_GETLIST_OVERHEAD_SIZE = 8; //without header
        /// <summary>
        /// Bytes per breakpoint on the wire: a 16-bit pouNumber plus a 32-bit stepID, matching what
        /// ReadBodyFromNet reads for each entry.
        /// </summary>
        private const UInt16 BREAKPOINT_SIZE = 6;

        private byte reservedByte;
        private UInt16 breakpointStartRank;
        private UInt16 pouNumber;
        /// <summary>
        /// Capacity of breakpointList, fixed in the constructor; it is also sent to the controller
        /// as the most entries wanted.
        /// </summary>
        private UInt16 breakpointCountMax;//initialized to max count
        private UInt16 breakpointTotalCount;
        /// <summary>
        /// Entries actually kept after a reply; ReadBodyFromNet never leaves it above
        /// breakpointList.Length.
        /// </summary>
        private UInt16 breakpointCountInList;
        private Str_breakpoint[] breakpointList;
        /// <summary>
        /// Read cursor for NextBreakpoint; it is reset by ResetListIndex and at each send.
        /// </summary>
        private int index;

        /// <summary>
        /// read only property - how many breaks in this answer
        /// </summary>
        public UInt16 BreakpointCountInList
        {
            get { return breakpointCountInList; }
        }

        /// <summary>
        /// read only property - how many current breaks are really defined
        /// </summary>
        public UInt16 BreakpointTotalCount
        {
            get { return breakpointTotalCount; }
        }

        /// <summary>
        /// read only property - how many breaks are acceptable in the answer
        /// </summary>
        public UInt16 BreakpointMaxCountInList
        {
            get { return breakpointCountMax; }
        }

        /// <summary>
        /// read only property - loop to fetch breaks from all the list (after reception)
        /// </summary>
        public Str_breakpoint NextBreakpoint
        {
            get
            {
                Str_breakpoint retVal;

                // With no entries, a zeroed breakpoint is returned and the cursor does not move.
                if (breakpointCountInList != 0) //something to return
                {
                    retVal = breakpointList[index];
                    // The cursor stops on the last entry, so reads past the end keep returning
                    // that entry instead of leaving the array; call ResetListIndex to begin again.
                    if (index < breakpointCountInList - 1)
                        index++;
                    return retVal;
                }
                else
                {
                    Str_breakpoint nrb;
                    nrb.pouNumber = 0;
                    nrb.stepID = 0;
                    return nrb;
                }
            }

        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theAnswerMaxSize">maximum size for an answer</param>
        public EtcpDebugGetBreakList(UInt32 theAnswerMaxSize)
            : base()
        {
            this.requestCode = ISA_RQ_DBG_BKP_LIST_GET;
            this.requestSize = ETCP_HEADER_SIZE + ETCP_BREAKPOINT_GETLIST_OVERHEAD_SIZE + 1;
            this.reservedByte = 0x00;
            this.breakpointStartRank = 0;
            this.pouNumber = 0;
            this.breakpointCountInList = 0;
            this.breakpointTotalCount = 0;
            UInt32 maxSizeUsableForBreaks = theAnswerMaxSize;
            maxSizeUsableForBreaks -= ETCP_BREAKPOINT_GETLIST_OVERHEAD_SIZE;
            // Example: an answer limit of 1024 gives (1024 - 8) / 6 = 169 breakpoints, since
            // integer division drops the remainder.
            this.breakpointCountMax = (UInt16)(maxSizeUsableForBreaks / BREAKPOINT_SIZE);
            this.breakpointList = new Str_breakpoint[this.breakpointCountMax];
            this.index = 0;

        }

        public void ResetListIndex()
        {
            index = 0;
        }

        public bool SendDebugGetBreakList(NetworkStream theNetStream, BinaryReader br, UInt16 theStartRank, UInt16 thePouNumber, UInt16 notificationID)
        {
            try
            {
                // A zero capacity means the answer limit cannot hold one entry. The call returns
                // false with a buffer-overflow check and sends nothing, though the finally block
                // still runs.
                if (this.breakpointCountMax == 0)
                {
                    this.retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                    return false;
                }

                bool retVal = true;
                // Clear the previous reply so the counts and cursor describe only this exchange.
                this.breakpointTotalCount = 0;
                this.breakpointCountInList = 0;
                this.index = 0;
                this.breakpointStartRank = theStartRank;
                this.pouNumber = thePouNumber;

                retVal = Execute(theNetStream, br, notificationID);


                return retVal;
            }
            catch (System.IO.IOException e)
            {
                // I/O failures are recorded as a timeout, logged and rethrown; any other exception
                // is recorded as a system exception.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDebugGetBreakList : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDebugGetBreakList : Exception ", e);
                throw;
            }
            finally
            {
                // Runs on every exit, including success and the early capacity return.
                this.Dispose();
            }

        }



        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            bw.Write(reservedByte);
            // Host byte order decides whether each 16-bit field goes through
            // WriteLittleEndianUInt16 or plain BinaryWriter.Write.
            if(BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.breakpointStartRank);
            }
            else
            {
                bw.Write(this.breakpointStartRank);
            }
            if (BitConverter.IsLittleEndian)
            {
                // The capacity, not the known total, tells the controller how many entries this
                // reply may carry.
                bw.WriteLittleEndianUInt16(this.breakpointCountMax);
            }
            else
            {
                bw.Write(this.breakpointCountMax);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.pouNumber);
            }
            else
            {
                bw.Write(this.pouNumber);
            }

        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                this.breakpointStartRank = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.breakpointStartRank = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.breakpointTotalCount = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.breakpointTotalCount = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.breakpointCountInList = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.breakpointCountInList = br.ReadUInt16();
            }
            // Every announced entry is read, even past capacity, so the whole body is consumed;
            // entries that do not fit are dropped.
            for (UInt16 i = 0; i < this.breakpointCountInList; i++)
            {
                Str_breakpoint entry;
                if (BitConverter.IsLittleEndian)
                {
                    entry.pouNumber = br.ReadLittleEndianUInt16();
                    entry.stepID = br.ReadLittleEndianUInt32();
                }
                else
                {
                    entry.pouNumber = br.ReadUInt16();
                    entry.stepID = br.ReadUInt32();
                }
                if (i < this.breakpointList.Length)
                {
                    this.breakpointList[i] = entry;
                }
                
            }
            // Clamp so NextBreakpoint never indexes past the array. For example, a reply
            // announcing 200 entries with a capacity of 169 keeps the first 169 and reports 169.
            if (this.breakpointCountInList > this.breakpointList.Length)
            {
                this.breakpointCountInList = (UInt16)this.breakpointList.Length;
            }

        }



    }
}

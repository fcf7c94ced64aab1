/*
 * Asks the peer for one page of the locked list with request code 42, and keeps the answer in a
 * fixed array sized at construction from the largest answer allowed. The request carries a start
 * rank and the array capacity. The reply gives back a start rank, a total count, the count in this
 * page and that many 32-bit entries. After a send, callers read the counts and walk the entries
 * with NextLock, using ResetListIndex to start over.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    class CipLockGetList : CipMessageProc
    {
        private const byte ISA_RQ_IO_LOCKEDLISTGET = 42;
        /// <summary>
        /// These bytes of the answer are not available for entries; the rest is divided into 4-byte
        /// entries.
        /// </summary>
        private const byte ETCP_LOCK_GETLIST_OVERHEAD_SIZE = 8;  
        private readonly byte reservedByte = 0;
        private ushort lockStartRank = 0;
        private readonly ushort lockCountMax = 0;
        private ushort lockTotalCount = 0;
        private ushort lockCountInList = 0;
        private readonly uint[] lockList;
        private int index = 0;

        public ushort LockCountInList
        {
            get { return lockCountInList; }
        }
        public ushort LockTotalCount
        {
            get { return lockTotalCount; }
        }
        public ushort LockMaxCountInList
        {
            get { return lockCountMax; }
        }
        /// <summary>
        /// Yields entries in order and then keeps returning the last one: with 3 entries,
        /// successive reads give entries 0, 1, 2, 2, 2. With an empty page it returns 0, which
        /// cannot be told apart from an entry whose value is 0.
        /// </summary>
        public uint NextLock
        {
            get
            {
                if(lockCountInList != 0)
                {
                    uint res = lockList[index];
                    if( index < lockCountInList-1)
                        index++;
                    return res;
                }
                return 0;
            }
        }

        /// <summary>
        /// theAnswerMaxSize is the maximum length in byte received in the answer
        /// </summary>
        public CipLockGetList(uint theAnswerMaxSize)
        {
            requestCode = ISA_RQ_IO_LOCKEDLISTGET;
            requestSize = 15;
            // Example: theAnswerMaxSize 408 gives 400 / 4 = 100 entries. Any value from 8 to 11
            // gives 0 entries, which SendLockGetList rejects.
            uint tmpSize = theAnswerMaxSize - ETCP_LOCK_GETLIST_OVERHEAD_SIZE;
            lockCountMax = (ushort)(tmpSize / 4);
            lockList = new uint[lockCountMax];
        }

        public void ResetListIndex()
        {
            index = 0;
        }

        public bool SendLockGetList(NetworkStream theNetStream, BinaryReader br, ushort theStartRank, ushort notificationID)
        {
            try
            {
                // A capacity of 0 is reported as a buffer overflow without touching the network.
                if(lockCountMax == 0)
                {
                    retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                    return false;
                }
                bool res = true;
                // Cleared first, so a failed exchange leaves no counts or index from an earlier
                // page.
                lockTotalCount = 0;
                lockCountInList = 0;
                index = 0;
                lockStartRank = theStartRank;

                res = SendMessage(theNetStream, br, notificationID, 15000);
                return res;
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

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(lockStartRank);
            else
                bw.Write(lockStartRank);

            // The capacity sent tells the peer how many entries fit into lockList.
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(lockCountMax);
            else
                bw.Write(lockCountMax);
        }
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The start rank in the reply overwrites the one that was sent.
            if (BitConverter.IsLittleEndian)
                lockStartRank = br.ReadLittleEndianUInt16();
            else
                lockStartRank = br.ReadUInt16();

            if (BitConverter.IsLittleEndian)
                lockTotalCount = br.ReadLittleEndianUInt16();
            else
                lockTotalCount = br.ReadUInt16();

            ushort countInList;
            if (BitConverter.IsLittleEndian)
                countInList = br.ReadLittleEndianUInt16();
            else
                countInList = br.ReadUInt16();

            // Guards the array: a page larger than the capacity zeroes the count, so NextLock
            // returns 0, and then throws InvalidDataException.
            if (countInList > lockList.Length)
            {
                lockCountInList = 0;
                throw new InvalidDataException("Locked list count " + countInList + " exceeds maximum " + lockList.Length);
            }
            lockCountInList = countInList;

            for (ushort i = 0; i < lockCountInList; i++)
            {
                if (BitConverter.IsLittleEndian)
                    lockList[i] = br.ReadLittleEndianUInt32();
                else
                    lockList[i] = br.ReadUInt32();
            }
        }
    }
}

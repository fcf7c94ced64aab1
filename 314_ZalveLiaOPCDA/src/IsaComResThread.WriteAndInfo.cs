/*
 * Handles the write, lock and resource-information requests that this resource thread takes from
 * its request queue. ExecuteWriteRequest starts at the head of opcRequestVarList and gathers the
 * writes that follow it into one batch, up to the client-to-server size limit. It sends the batch
 * once, then completes and removes each OPC request it consumed, and copies the written values
 * into ReadAnswerCache. ExecuteChangeLockRequest sends a lock or unlock command and mirrors the
 * new lock flag into the same cache. The info getters share currentResInfo, which is refetched
 * from the target only when it has expired, so they read one common snapshot.
 */
using SELDALOR.PipeClient;
using SELDALOR.PipeServer;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    internal abstract partial class IsaComResThread: IsaComThread
    {
        #region PRIVATE / INTERNAL METHODS
        /// <summary>
        /// Reads index 0 without checking the list's count, so the queue must hold at least one
        /// request. When the resource is running and the version matches, it sends a batch.
        /// Otherwise it fails every write at the head of the queue without contacting the target.
        /// </summary>
        private void ExecuteWriteRequest()
        {
            // The first entry is taken as a write without checking its transaction type; later
            // entries are checked one by one.
            IsaRequest writeRequest = opcRequestVarList[0];
            // Both conditions are needed to send; if either fails, control goes to the else
            // branch, which answers the queued writes as out of service.
            if (currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING && targetHasMatchedVersion)
            {
                // memRangeToWrite is keyed by VA, so two requests for the same address send only
                // one block; the later request's ReadWriteRequest replaces the earlier one.
                ReadWriteRequest readRequestVar = null;
                bool bTooManyElemsToAdd = false;
                Hashtable memRangeToWrite = new Hashtable();
                // Bit-field elements build the request from ElementOriginalType; every other
                // element uses its simple type.
                if (((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).isBitField)
                {
                    readRequestVar = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).ElementOriginalType);
                }
                else
                {
                    readRequestVar = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarIXLSimpleType);
                }

                // The VA is copied as stored, including any top-bit flag, which is cleared only
                // later when the read cache is updated.
                readRequestVar.VA = ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarVa;
                readRequestVar.MemType = ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarMemory;
                readRequestVar.Size = ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarSize;
                // A true result marks the batch as too large to add. That suppresses the send, and
                // every consumed OPC request is then answered E_BADCONFIGURATION.
                bTooManyElemsToAdd = EnterValueToWriteInRequest(writeRequest, readRequestVar, memRangeToWrite);
                // The helper also receives memRangeToWrite, so this check keeps Hashtable.Add from
                // throwing ArgumentException on a key that is already present.
                if (!memRangeToWrite.Contains(readRequestVar.VA))
                {
                    memRangeToWrite.Add(readRequestVar.VA, readRequestVar);
                }

                // Counts the OPC requests consumed from the head of the queue, not the distinct
                // VAs. The answering loop removes exactly this many entries.
                ushort numberOfVars = 1;
                // first write variable is OPC requests #0 array list

                writeRequestCounter++;
                //Size of write request:
                //EtcpRequestCode.IsaWrite (2 bytes) + nb of variables write request (2 bytes) + data blocks + network header + network footer (+ SSL overhead / worst case)
                uint offsetBuffer = 2;
                // offsetBuffer is a running estimate of the outgoing packet: 2 bytes for the code,
                // plus header, footer and the first block. For example, a header of 10, a footer
                // of 4 and a block of 8 give 24 bytes.
                offsetBuffer = offsetBuffer + GetNetworkHeaderSize();
                offsetBuffer = offsetBuffer + GetNetworkFooterSize();
                offsetBuffer = offsetBuffer + GetVariableBlockSize(writeRequest);
                uint writeInBuffSize;
                // now I will write all thread requests that are adjacent
                while (opcRequestVarList.Count > numberOfVars)
                {
                    // Batching continues only over consecutive writes; the first non-write entry
                    // ends the batch, so it stays at the head for its own handler.
                    writeRequest = opcRequestVarList[numberOfVars];
                    if (writeRequest.IsaTransactionType == EtcpRequestCode.IsaWrite)
                    {
                        writeInBuffSize = GetVariableBlockSize(writeRequest);
                        uint finalWriteBuffSize = offsetBuffer + writeInBuffSize;
                        // Stops before the packet would exceed clientToServerMaxSize, or before
                        // the count outgrows its 2-byte field. For example, with offset 1000,
                        // block 30 and limit 1024, the total of 1030 breaks the loop and that
                        // request waits for the next call.
                        if (finalWriteBuffSize > clientToServerMaxSize || numberOfVars >= ushort.MaxValue - 1)
                            break;// exit while statement
                        // The request is counted only after it has passed the size test, so a
                        // request that breaks the loop is neither answered nor removed here.
                        numberOfVars++;

                        writeRequestCounter++;
                        if (((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).isBitField)
                        {
                            readRequestVar = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).ElementOriginalType);
                        }
                        else
                        {
                            readRequestVar = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarIXLSimpleType);
                        }
                        readRequestVar.VA = ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarVa;
                        readRequestVar.MemType = ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarMemory;
                        readRequestVar.Size = ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarSize;
                        // The or-assignment keeps the batch marked too large once any single
                        // request reports it.
                        bTooManyElemsToAdd |= EnterValueToWriteInRequest(writeRequest, readRequestVar, memRangeToWrite);
                        // A new VA adds a block and grows the size estimate. A repeated VA only
                        // replaces the stored request, and the size stays the same because one
                        // block is sent per address.
                        if (!memRangeToWrite.Contains(readRequestVar.VA))
                        {
                            memRangeToWrite.Add(readRequestVar.VA, readRequestVar);
                            offsetBuffer += writeInBuffSize;
                        }
                        else
                        {
                            // The earlier request for this VA is still answered later, but it
                            // takes its quality from this replacing entry.
                            memRangeToWrite[readRequestVar.VA] = readRequestVar;
                        }
                        continue;
                    }

                    break;
                }

                // Set only when SendRequest fails. It turns every answer in the batch into
                // E_BADCONFIGURATION and skips the cache update.
                bool atLeastOneVarWriteException = false;
                bool bTargetChanged = false;
                if (!bTooManyElemsToAdd)
                {
                    bTargetChanged = false;
                    // The value-4 bit of resCapabilities decides the flag passed to SendRequest.
                    if ((resCapabilities & 4) != 0)
                    {
                        bTargetChanged = true;
                    }
                    // Logs the number of distinct VAs sent, which can be lower than numberOfVars
                    // when addresses repeat.
                    Form1.OPCLog.Debug("IsaComResThread: ### WRITE count : " + memRangeToWrite.Count);
                    // Skipped entirely when the batch is too large, so nothing reaches the target
                    // in that case.
                    if (!myWriteRequest.SendRequest(MyNetStream, netRd, memRangeToWrite, bTargetChanged))
                    {
                        Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", ExecuteWriteRequest : WRITE ERROR (no exception) with the target: " + myWriteRequest.RetCheck);
                        atLeastOneVarWriteException = true;
                        // A not-running reply moves the resource state to loading. Any other
                        // failure sets commError instead.
                        if (myWriteRequest.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_NORESRUNNING)
                        {
                            currentResState = IsaResourceState.IsaResStateLoading;
                        }
                        else
                        {
                            commError = true;
                        }
                    }
                }

                // Answer OPC requests and remove from writeThread list
                lock (opcRequestVarList.AcquireLock())
                {
                    // The list lock is held while answering so that no other thread changes the
                    // head of the queue between Complete and RemoveAt.
                    try
                    {
                        // Removing index 0 numberOfVars times consumes exactly the batched
                        // requests, because they were taken from the head in order.
                        for (var i = 0; i < numberOfVars; i++)
                        {
                            writeRequest = opcRequestVarList[0];
                            writeRequest.Result = EnumResultCode.S_OK;
                            //Update value and quality;
                            var va = ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).IsaVarVa;
                            // Requests that share a VA get the same ReadWriteRequest here, the
                            // last one stored for that address.
                            readRequestVar = (ReadWriteRequest)memRangeToWrite[va];
                            if (bTooManyElemsToAdd)
                            {
                                Form1.OPCLog.Error("IsaComResThread, IP:" + hostName + " R:" + resourceNumber + ", WRITE BAD_CONFIG_ERROR");
                                writeRequest.Result = EnumResultCode.E_BADCONFIGURATION;
                            }

                            // The answer keeps the data the client asked to write but takes its
                            // quality from the request object and its timestamp from the current
                            // UTC time.
                            writeRequest.Value = new ValueQT(((ValueData)writeRequest.Value).Data, readRequestVar.Quality, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComResThread: WRITE updated for item:" + ((ZalveLiaDaAddressSpaceElement)writeRequest.AddressSpaceElement).ItemId + " value=" + ((ValueData)writeRequest.Value).Data);

                            // A send failure overrides the S_OK set above, even for requests that
                            // the too-large check did not touch.
                            if (atLeastOneVarWriteException)
                            {
                                writeRequest.Result = EnumResultCode.E_BADCONFIGURATION;
                            }

                            // Each request is completed before it leaves the queue, and
                            // writeAnswerCounter counts the completions.
                            writeRequest.Complete();
                            opcRequestVarList.RemoveAt(0);
                            writeAnswerCounter++;
                        }
                    }
                    catch (Exception exc)
                    {
                        // An exception ends the loop early, so requests not yet completed stay at
                        // the head of the queue. A minidump is also written.
                        Form1.OPCLog.Error("IsaComResThread: Exception while answering OPC", exc);
                        // generate a crash dump for debugging
                        OpcCrashDump.CreateMiniDump(ToString() + "1");
                    }
                }

                // IXL_HashTable_Entry
                if (!bTooManyElemsToAdd && !atLeastOneVarWriteException)
                {
                    // Runs only after a successful send. The cache lock keeps the read thread from
                    // changing entries while written values are copied in.
                    lock (ReadAnswerCache.AcquireLock())
                    {
                        try
                        {
                            var rangeRequests = memRangeToWrite.Values;// IXL_HashTable_Entry
                            foreach (ReadWriteRequest elem in rangeRequests)
                            {
                                // The top bit of a VA acts as a flag. With the little-endian byte
                                // order of BitConverter, the last BitArray index is bit 31 of the
                                // uint.
                                uint elemVa = elem.VA;
                                BitArray ba = new BitArray(BitConverter.GetBytes(elemVa));
                                // For example, VA 0x80001000 has the flag set and maps to cache
                                // key 0x00001000; VA 0x00001000 has no flag and is used as given.
                                bool bWriteValidPartOfVA = ba.Get(ba.Length - 1);
                                bool bCachedValIsLocked = false;
                                byte[] tempVarVa;
                                // A flagged address reads the lock state of the cached base entry.
                                // If there is none, it inserts this request under the cleared VA.
                                if (bWriteValidPartOfVA)
                                {
                                    ba.Set(ba.Length - 1, false);
                                    tempVarVa = new byte[ba.Length];
                                    ba.CopyTo(tempVarVa, 0);
                                    var tmpVarVal = BitConverter.ToUInt32(tempVarVa, 0);
                                    // elemVa now holds the cleared VA, which the lookup after
                                    // these branches uses.
                                    elemVa = tmpVarVal;
                                    if (ReadAnswerCache.IsInCacheVA(tmpVarVal))
                                    {
                                        ReadWriteRequest tempElem = ReadAnswerCache[tmpVarVal];
                                        bCachedValIsLocked = tempElem.IsLocked;
                                    }
                                    else
                                    {
                                        Form1.OPCLog.Debug("ExecuteWriteRequest: Adding in Read Cache: Write item at VA=" + elem.VA);
                                        // Only on this insert path does the request's own VA get
                                        // rewritten to the cleared value.
                                        elem.VA = tmpVarVal;
                                        elem.Quality = EnumQuality.GOOD;
                                        elem.Timestamp = DateTime.UtcNow;
                                        // Cache entries are given a size of at least 4 bytes.
                                        if (elem.Size < 4)
                                            elem.Size = 4;
                                        ReadAnswerCache.InsertVA(elem);
                                    }
                                }
                                else if (ReadAnswerCache.IsInCacheVA(elemVa))
                                {
                                    // An existing unflagged entry supplies only its lock state
                                    // here; its value is updated by the test below.
                                    ReadWriteRequest tempElem = ReadAnswerCache[elemVa];
                                    bCachedValIsLocked = tempElem.IsLocked;
                                }
                                else
                                {
                                    Form1.OPCLog.Debug("ExecuteWriteRequest: Adding in Read Cache: Write item at VA=" + elem.VA);
                                    elem.Quality = EnumQuality.GOOD;
                                    elem.Timestamp = DateTime.UtcNow;
                                    if (elem.Size < 4)
                                        elem.Size = 4;
                                    ReadAnswerCache.InsertVA(elem);
                                }

                                // For top-bit addresses elemVa holds the cleared VA here, so this
                                // test finds the cached base entry.
                                if (ReadAnswerCache.IsInCacheVA(elemVa))
                                {
                                    ReadWriteRequest tempElem = ReadAnswerCache[elemVa];
                                    // The && tests bind tighter than ||. A value is copied when
                                    // the cached entry is unlocked, when a flagged address is
                                    // OUTPUT memory, or when an unflagged address is INPUT or
                                    // INTERNAL memory. A locked entry in any other case keeps its
                                    // value.
                                    if (!bCachedValIsLocked || (bWriteValidPartOfVA && elem.MemType == EnumIsaVarMemory.OUTPUT
                                        || (!bWriteValidPartOfVA && elem.MemType == EnumIsaVarMemory.INPUT)
                                        || (!bWriteValidPartOfVA && elem.MemType == EnumIsaVarMemory.INTERNAL)))
                                    {
                                        // The entry is updated in place with a fresh timestamp,
                                        // the written value and the ValueManuallyUpdated flag,
                                        // then stored back under the same key.
                                        tempElem.Timestamp = DateTime.UtcNow;
                                        tempElem.Value = elem.Value;
                                        tempElem.ValueManuallyUpdated = true;
                                        ReadAnswerCache[elemVa] = tempElem;
                                    }
                                }
                                else
                                {
                                    // Reached when the key is still missing after the branches
                                    // above; the request is then inserted with
                                    // ValueManuallyUpdated already set.
                                    Form1.OPCLog.Debug("ExecuteWriteRequest: Adding in Read Cache: Write item at VA=" + elem.VA);
                                    elem.Quality = EnumQuality.GOOD;
                                    elem.Timestamp = DateTime.UtcNow;
                                    if (elem.Size < 4)
                                        elem.Size = 4;
                                    elem.ValueManuallyUpdated = true;
                                    ReadAnswerCache.InsertVA(elem);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // An exception leaves the remaining entries uncached. The OPC answers
                            // were already sent, so they are unaffected.
                            Form1.OPCLog.Error("IsaComResThread: Exception while updating cache", exc);
                        }
                    }
                }
                // writeRequestCount rises once per batch, while writeVariableCount adds one per
                // OPC request consumed.
                writeRequestCount++;
                writeVariableCount += numberOfVars;
            }
            else
            {
                // Clears only the leading run of writes. Each is answered with BAD_OUT_OF_SERVICE
                // quality and E_BADCONFIGURATION, and a non-write entry stops the loop.
                while (opcRequestVarList.Count > 0)
                {
                    writeRequest = opcRequestVarList[0];
                    if (writeRequest.IsaTransactionType == EtcpRequestCode.IsaWrite)
                    {
                        // write request
                        // modify value to show that has not updated parameter
                        writeRequest.Value = new ValueQT(((ValueData)writeRequest.Value).Data, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
                        writeRequest.Result = EnumResultCode.E_BADCONFIGURATION;
                        writeRequest.Complete();
                        opcRequestVarList.RemoveAt(0);
                        writeRequestCounter++;
                        writeAnswerCounter++;
                        continue;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Returns S_OK when the target accepts the command and E_BADCONFIGURATION otherwise. On a
        /// version mismatch the request's value is left unchanged.
        /// </summary>
        private EnumResultCode ExecuteChangeLockRequest(IsaRequest theRequest)
        {
            if (targetHasMatchedVersion)
            {
                var enumResCode = EnumResultCode.S_OK;
                // get MemAdd
                uint memAdd = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVa;
                uint memSize = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarSize;
                uint lockMemAdd = memAdd;
                uint lockMemSize = memSize;
                // For a block lock, the command covers the whole block's VA and size, while memAdd
                // stays the variable's own VA, which is used for the cache.
                bool lockByBlock = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).isLockedByBlock;
                if (lockByBlock)
                {
                    lockMemAdd = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaBlockVa;
                    lockMemSize = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaBlockSize;
                }

                // When VA is a pointer to external memory, clear leftmost bit of VA, which records the memory type
                BitArray ba = new BitArray(BitConverter.GetBytes(memAdd));
                // Clears the top bit so the cache key matches the one ExecuteWriteRequest uses;
                // for example, 0x80002000 becomes 0x00002000.
                if (ba.Get(ba.Length - 1))
                {
                    ba.Set(ba.Length - 1, false);
                    var tempVA = new byte[ba.Length];
                    ba.CopyTo(tempVA, 0);
                    memAdd = BitConverter.ToUInt32(tempVA, 0);
                }

                // The lock address is cleared separately, so a block VA with the flag set is also
                // sent without it.
                ba = new BitArray(BitConverter.GetBytes(lockMemAdd));
                if (ba.Get(ba.Length - 1))
                {
                    ba.Set(ba.Length - 1, false);
                    var tempLock = new byte[ba.Length];
                    ba.CopyTo(tempLock, 0);
                    lockMemAdd = BitConverter.ToUInt32(tempLock, 0);
                }

                bool success = false;
                // The written value must be a bool: true requests a lock and false an unlock. Any
                // other type makes the cast throw.
                bool val = (bool)((ValueData)theRequest.Value).Data;
                if (val) // SetLock
                {
                    // INTERNAL memory uses the enhanced command, which carries the size; other
                    // memory types send only the address.
                    if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarMemory == EnumIsaVarMemory.INTERNAL)
                    {
                        var myEtcpLock = new EtcpLock();
                        if (!myEtcpLock.SendIoLockEnh(MyNetStream, netRd, lockMemAdd, lockMemSize, notificationID))
                        {
                            // A refused command gives BAD quality and E_BADCONFIGURATION, and
                            // success stays false, so the cache below is not touched.
                            theRequest.Value = new ValueQT(val, EnumQuality.BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", LOCK ERROR: " + myEtcpLock.RetCheck);
                            enumResCode = EnumResultCode.E_BADCONFIGURATION;
                        }
                        else
                        {
                            theRequest.Value = new ValueQT(val, EnumQuality.GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Lock successfully, VA = " + lockMemAdd + ", size = " + lockMemSize);
                            success = true;
                        }
                    }
                    else
                    {
                        var myEtcpIoLock = new EtcpIoLock();
                        if (!myEtcpIoLock.SendIoLock(MyNetStream, netRd, lockMemAdd, notificationID))
                        {
                            theRequest.Value = new ValueQT(val, EnumQuality.BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", LOCK ERROR: " + myEtcpIoLock.RetCheck);
                            enumResCode = EnumResultCode.E_BADCONFIGURATION;
                        }
                        else
                        {
                            theRequest.Value = new ValueQT(val, EnumQuality.GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Lock successfully, VA = " + lockMemAdd + ", size = " + lockMemSize);
                            success = true;
                        }
                    }
                }
                else // Unlock
                {
                    // Unlock mirrors the lock branch, with the same choice between the enhanced
                    // and address-only commands by memory type.
                    if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarMemory == EnumIsaVarMemory.INTERNAL)
                    {
                        var myEtcpUnlock = new EtcpUnlock();
                        if (!myEtcpUnlock.SendIoUnlockEnh(MyNetStream, netRd, lockMemAdd, lockMemSize, notificationID))
                        {
                            theRequest.Value = new ValueQT(val, EnumQuality.BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", UNLOCK ERROR:" + myEtcpUnlock.RetCheck);
                            enumResCode = EnumResultCode.E_BADCONFIGURATION;
                        }
                        else
                        {
                            theRequest.Value = new ValueQT(val, EnumQuality.GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Unlock successfully, VA = " + lockMemAdd + ", size = " + lockMemSize);
                            success = true;
                        }
                    }
                    else
                    {
                        var myEtcpIoUnlock = new EtcpIoUnlock();
                        if (!myEtcpIoUnlock.SendIoUnlock(MyNetStream, netRd, lockMemAdd, notificationID))
                        {
                            theRequest.Value = new ValueQT(val, EnumQuality.BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", UNLOCK ERROR: " + myEtcpIoUnlock.RetCheck);
                            enumResCode = EnumResultCode.E_BADCONFIGURATION;
                        }
                        else
                        {
                            theRequest.Value = new ValueQT(val, EnumQuality.GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Unlock successfully, VA = " + lockMemAdd + ", size = " + lockMemSize);
                            success = true;
                        }
                    }
                }

                // update read cache
                if (success)
                {
                    // Collects the other variables of the same block, leaving out memAdd itself
                    // and any repeats, so that their cached lock flags follow the block lock.
                    var elemsToUpdate = new List<uint>();
                    if (lockByBlock)
                    {
                        List<uint> relatedIsaVarsVAs = GetListOfLockBlockVA(memAdd);
                        if (relatedIsaVarsVAs != null)
                        {
                            foreach (var currentVarVA in relatedIsaVarsVAs)
                                if ((memAdd != currentVarVA) && (!elemsToUpdate.Contains(currentVarVA)))
                                    elemsToUpdate.Add(currentVarVA);
                        }
                    }

                    // Use lock so read cache is not modified by read thread while it is being modified
                    lock (ReadAnswerCache.AcquireLock())
                    {
                        // The cache lock keeps this flag update apart from the read thread's
                        // changes to the same entries.
                        if (ReadAnswerCache.IsInCacheVA(memAdd))
                        {
                            var elemToChange = ReadAnswerCache[memAdd];
                            elemToChange.IsLocked = val;
                            elemToChange.LockManuallyUpdated = true;
                        }
                        else
                        {
                            // A missing entry is created under the cleared VA with the new lock
                            // state. Here LockManuallyUpdated keeps whatever value the new object
                            // has by default.
                            var newElem = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ElementOriginalType);

                            Form1.OPCLog.Debug("ExecuteChangeLockRequest: Adding in Read Cache: Lock item at VA=" + memAdd);
                            newElem.VA = memAdd;
                            newElem.Quality = EnumQuality.GOOD;
                            newElem.Timestamp = DateTime.UtcNow;
                            if (newElem.Size < 4)
                                newElem.Size = 4;
                            newElem.IsLocked = val;
                            ReadAnswerCache.InsertVA(newElem);
                        }

                        // Related variables are updated only if they are already cached; none are
                        // inserted here.
                        foreach (var currentVarVa in elemsToUpdate)
                        {
                            if (ReadAnswerCache.IsInCacheVA(currentVarVa))
                            {
                                var elemToChange = ReadAnswerCache[currentVarVa];
                                elemToChange.IsLocked = val;
                                elemToChange.LockManuallyUpdated = true;
                            }
                        }
                    }
                }

                return enumResCode;
            }

            return EnumResultCode.E_BADCONFIGURATION;
        }

        /// <summary>
        /// Queries the target on every call, with no caching. A failed query still reports the
        /// returned state with BAD quality and leaves currentResState as it was.
        /// </summary>
        private void ExecuteGetResourceRunningState(IsaRequest theRequest)
        {
            var myEtcpResourceGetState = new EtcpResourceGetState();
            if (!myEtcpResourceGetState.SendResourceGetState(MyNetStream, netRd, notificationID))
            {
                theRequest.Value = new ValueQT((byte)myEtcpResourceGetState.ResourceState, EnumQuality.BAD, DateTime.UtcNow);
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get resource RUNNING STATE ERROR: " + myEtcpResourceGetState.RetCheck);
                return;
            }

            theRequest.Value = new ValueQT((byte)myEtcpResourceGetState.ResourceState, EnumQuality.GOOD, DateTime.UtcNow);
            Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get resource Running State successfully");
            // Only a successful query updates currentResState.
            currentResState = myEtcpResourceGetState.ResourceState;
        }

        /// <summary>
        /// Answers from the stored resourceCrcMismatch flag without contacting the target.
        /// </summary>
        private void ExecuteIsResourceCrcMismatch(IsaRequest theRequest)
        {
            theRequest.Value = new ValueQT(resourceCrcMismatch, EnumQuality.GOOD, DateTime.UtcNow);
        }

        /// <summary>
        /// Reports the stored resCapabilities bits and then sets the queue's command status to
        /// IDLE.
        /// </summary>
        private void ExecuteGetResourceCapabilities(IsaRequest theRequest)
        {
            theRequest.Value = new ValueQT(resCapabilities, EnumQuality.GOOD, DateTime.UtcNow);
            Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get Resource Capabilities successfully");
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
        }

        /// <summary>
        /// Builds one descriptive text from currentResInfo. If the refresh fails, the value is
        /// "Error" with BAD quality and nothing is formatted.
        /// </summary>
        private void ExecuteGetResourceInfo(IsaRequest theRequest)
        {
            var getError = false;
            string dataStr = "Error";
            // Contacts the target only when the cached info has expired; otherwise the stored
            // values are reused.
            if (currentResInfo.IsExpired())
            {
                var myResourceGetInfo = new EtcpResourceGetInfo();
                if (!myResourceGetInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID))
                {
                    theRequest.Value = new ValueQT(dataStr, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + myResourceGetInfo.RetCheck);
                    getError = true;
                }
                else
                    currentResInfo.UpdateContent(myResourceGetInfo);
            }

            if (!getError)
            {
                // Get all information from cache. If information is expired, it was updated from target before.
                DateTime compileDate = TIME_T_REF.AddSeconds(currentResInfo.CompileDate);
                // Substring(lastIndex) keeps the backslash. For example, "Plant\Res1" becomes
                // "\Res1", and a name without one is used whole after a debug log.
                var shortName = currentResInfo.ResourceName;
                int lastIndex = shortName.LastIndexOf("\\");
                if (lastIndex != -1)
                {
                    shortName = shortName.Substring(lastIndex);
                }
                else
                {
                    Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Invalid Resource Name");
                }

                // The result reads like "R1:\Res1, CRC=…, RDCC=…, module CRC=…", with fields
                // joined by ", " in this fixed order.
                dataStr = "R" + currentResInfo.ResourceNumber;
                dataStr += ":";
                dataStr += shortName;
                dataStr += ", ";
                dataStr += "CRC";
                dataStr += "=";
                dataStr += currentResInfo.ResourceCrc;
                dataStr += ", ";
                dataStr += "RDCC";
                dataStr += "=";
                dataStr += currentResInfo.ResourceRdcc;
                dataStr += ", ";
                dataStr += "module CRC";
                dataStr += "=";
                dataStr += currentResInfo.ModuleCrc;
                dataStr += ", ";
                dataStr += "module size";
                dataStr += "=";
                dataStr += currentResInfo.ModuleSize;
                dataStr += ", ";
                dataStr += "run date";
                dataStr += "=";
                dataStr += compileDate;
                dataStr += ", ";
                dataStr += "run version";
                dataStr += "=";
                dataStr += currentResInfo.CompileVersion;
                dataStr += ", ";
                dataStr += "user version";
                dataStr += "=";
                dataStr += currentResInfo.UserVersion;
                dataStr += ", ";
                dataStr += "code type";
                dataStr += "=";
                // A code type of 1 is reported as TIC and any other value as C, each marked
                // modified or unmodified.
                if (currentResInfo.CodeType == 1)
                {
                    if (currentResInfo.IsModified)
                        dataStr += "TIC modified";
                    else
                        dataStr += "TIC unmodified";
                }
                else
                {
                    if (currentResInfo.IsModified)
                        dataStr += "C modified";
                    else
                        dataStr += "C unmodified";
                }

                dataStr += ", ";
                // MODE QUANTITIES
                dataStr += "mode";
                dataStr += "=";
                var resMode = currentResInfo.ResourceMode;
                // Values not listed below, including a mode added later to the enum, print as
                // "Unknown Mode"; the real-time mode is labelled "Continuous".
                switch (resMode)
                {
                    case IsaResourceMode.IsaResModeNoResource:
                        dataStr += "No resource";
                        break;
                    case IsaResourceMode.IsaResModeStored:
                        dataStr += "Stored";
                        break;
                    case IsaResourceMode.IsaResModeReady:
                        dataStr += "Ready";
                        break;
                    case IsaResourceMode.IsaResModeRealTime:
                        dataStr += "Continuous";
                        break;
                    case IsaResourceMode.IsaResModeSingleCycle:
                        dataStr += "Single Cycle";
                        break;
                    case IsaResourceMode.IsaResModeBreak:
                        dataStr += "Breakpoint";
                        break;
                    case IsaResourceMode.IsaResModeSingleStep:
                        dataStr += "Single Step";
                        break;
                    case IsaResourceMode.IsaResModeFatalError:
                        dataStr += "Fatal Error";
                        break;
                    case IsaResourceMode.IsaResModeStepError:
                        dataStr += "Single Step and encountered an exception";
                        break;
                    case IsaResourceMode.IsaResModeStepDivZero:
                        dataStr += "Single Step and encountered a divide by zero";
                        break;
                    case IsaResourceMode.IsaResModeStepBound:
                        dataStr += "Single Step and encountered a bound check";
                        break;
                    default:
                        dataStr += "Unknown Mode";
                        break;
                }


                //Start Time
                var reTransferTo0000 = (resCapabilities & 64) != 0;
                // The start time is added only when resCapabilities has the value-64 bit and
                // ExtendedFlags has bit 1.
                if (reTransferTo0000)
                {
                    if ((currentResInfo.ExtendedFlags & 1) != 0)
                    {
                        // see description of "UTC" in http://msdn.microsoft.com/en-us/library/system.datetimekind.aspx
                        var timeOrigin = new DateTime(1900, 1, 1); // no offset
                        // TargetStartTime is in milliseconds from the code's time origin;
                        // multiplying by 10000 gives .NET ticks. For example, 1000 ms is
                        // 10,000,000 ticks, one second after the origin.
                        long tempLong = (long)currentResInfo.TargetStartTime;
                        tempLong *= 10000; // millisec to tick
                        tempLong = tempLong + timeOrigin.Ticks;
                        // The DateTime has an unspecified kind and is printed with the current
                        // culture's format.
                        var startTime = new DateTime(tempLong);

                        dataStr += ", Target UTC Start Time=";
                        dataStr += startTime;
                    }
                }


                theRequest.Value = new ValueQT(dataStr, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get Resource Info successfully");
            }
        }

        /// <summary>
        /// Same refresh-on-expiry pattern as the resource info. On failure the value is 0 with BAD
        /// quality.
        /// </summary>
        private void ExecuteGetRunningCrc(IsaRequest theRequest)
        {
            var getError = false;
            if (currentResInfo.IsExpired())
            {
                var myResourceGetInfo = new EtcpResourceGetInfo();
                if (!myResourceGetInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID))
                {
                    theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + myResourceGetInfo.RetCheck);
                    getError = true;
                }
                else
                    currentResInfo.UpdateContent(myResourceGetInfo);
            }

            if (!getError)
            {
                theRequest.Value = new ValueQT(currentResInfo.ResourceCrc, EnumQuality.GOOD, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// On failure the value is the current UTC time with BAD quality, so clients must check the
        /// quality.
        /// </summary>
        private void ExecuteGetRunningDate(IsaRequest theRequest)
        {
            var getError = false;
            // Get information of current running resource
            if (currentResInfo.IsExpired())
            {
                var myResourceGetInfo = new EtcpResourceGetInfo();
                if (!myResourceGetInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID))
                {
                    theRequest.Value = new ValueQT(DateTime.UtcNow, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + myResourceGetInfo.RetCheck);
                    getError = true;
                }
                else
                    currentResInfo.UpdateContent(myResourceGetInfo);
            }

            if (!getError)
            {
                // CompileDate is a count of seconds from TIME_T_REF; for example, 3600 gives one
                // hour after that reference.
                DateTime compileDate = TIME_T_REF.AddSeconds(currentResInfo.CompileDate);
                theRequest.Value = new ValueQT(compileDate, EnumQuality.GOOD, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// The project name is the text before the first backslash, unlike the resource info, which
        /// splits at the last one.
        /// </summary>
        private void ExecuteGetRunningProject(IsaRequest theRequest)
        {
            var getError = false;
            // Get information of current running resource
            if (currentResInfo.IsExpired())
            {
                var myResourceGetInfo = new EtcpResourceGetInfo();
                if (!myResourceGetInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID))
                {
                    theRequest.Value = new ValueQT(DateTime.UtcNow, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + myResourceGetInfo.RetCheck);
                    getError = true;
                }
                else
                    currentResInfo.UpdateContent(myResourceGetInfo);
            }

            if (!getError)
            {
                int pos = currentResInfo.ResourceName.IndexOf("\\");

                // For example, "Plant\Res1" gives "Plant". A name with no backslash gives BAD
                // quality carrying the current time.
                if (pos != -1)
                {
                    var projName = currentResInfo.ResourceName.Substring(0, pos);
                    theRequest.Value = new ValueQT(projName, EnumQuality.GOOD, DateTime.UtcNow);
                }
                else
                {
                    theRequest.Value = new ValueQT(DateTime.UtcNow, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Invalid resource name: " + currentResInfo.ResourceName);
                }
            }
        }

        /// <summary>
        /// Same refresh pattern. On failure the value is 0 with BAD quality; otherwise it is the
        /// compile version.
        /// </summary>
        private void ExecuteGetRunningVersion(IsaRequest theRequest)
        {
            var getError = false;
            // Get information of current running resource
            if (currentResInfo.IsExpired())
            {
                var myResourceGetInfo = new EtcpResourceGetInfo();
                if (!myResourceGetInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID))
                {
                    theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + myResourceGetInfo.RetCheck);
                    getError = true;
                }
                else
                    currentResInfo.UpdateContent(myResourceGetInfo);
            }

            if (!getError)
            {
                theRequest.Value = new ValueQT(currentResInfo.CompileVersion, EnumQuality.GOOD, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// On a version mismatch it returns E_BADCONFIGURATION without touching the value or the
        /// command status. Otherwise the quality follows DoGetPouInfo's result.
        /// </summary>
        private EnumResultCode ExecuteGetPouInfo(IsaRequest theRequest)
        {
            if (targetHasMatchedVersion)
            {
                string dataStr = "Unknown";
                var result = EnumResultCode.S_OK;
                try
                {
                    // The POU number comes from the address-space element, so each POU item
                    // queries its own entry.
                    uint pouNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaResPouNb;
                    result = DoGetPouInfo(pouNb, out dataStr);
                    if (result == EnumResultCode.S_OK)
                        theRequest.Value = new ValueQT(dataStr, EnumQuality.GOOD, DateTime.UtcNow);
                    else
                        theRequest.Value = new ValueQT(dataStr, EnumQuality.BAD, DateTime.UtcNow);
                }
                catch (Exception exc)
                {
                    // Any exception from the lookup becomes BAD text, E_BADCONFIGURATION and a
                    // minidump, and processing continues.
                    string errStr = "Exception Occured";
                    theRequest.Value = new ValueQT(errStr, EnumQuality.BAD, DateTime.UtcNow);
                    result = EnumResultCode.E_BADCONFIGURATION;
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Could not get POU info", exc);
                    // generate a crash dump for debugging
                    OpcCrashDump.CreateMiniDump(ToString() + "2");
                }

                // Reached after both success and exception, so the command status returns to IDLE
                // either way.
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                return result;
            }

            return EnumResultCode.E_BADCONFIGURATION;
        }
        #endregion
    }
}

/*
 * Carries out queued OPC requests against target resources over an RSI stream. It handles batched
 * writes, lock and unlock, password entry, and queries for running state, CRC mismatch flag,
 * capabilities, resource info, running CRC and compile date. Each method reads per-resource tables
 * indexed by resource number (communication state, RSI channel, version match, capability mask,
 * info cache). It sends a request object over myRsiStream and netRd and stores the answer in the
 * request as a ValueQT with GOOD or BAD quality. The write and lock paths then refresh
 * readAnswerCache under the cache's own lock, keyed through GetDualKey by resource number and VA.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Opc.Api;
using log4net;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;

namespace ZalveLia.OPC.DA
{
    partial class IsaComRsiThread : IsaComThread
    {
        #region EXECUTE WRITE REQUEST
        /// <summary>
        /// Writes a run of consecutive write requests for one resource in a single RSI message. The
        /// head of opcRequestVarList is expected to be a write request. The batch is that head plus
        /// the following write requests to the same resource that still fit in
        /// clientToServerMaxSize. Every request in the batch is completed and removed from the list
        /// whatever the outcome. The read cache is updated only when the whole batch was built and
        /// sent without error.
        /// </summary>
        private void ExecuteWriteRequest()
        {
            IsaRequest request = opcRequestVarList[0];
            ZalveLiaDaAddressSpaceElement addressSpaceElement = request.AddressSpaceElement;
            // The resource number of the head request fixes which resource the whole batch
            // targets; resNb and theResNumber hold the same value and are both used below.
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)addressSpaceElement).IsaTargetResNb;
            ushort resNb = theResNumber;
            ReadWriteRequest writeRequestInElement = null;
            ReadWriteRequest cacheValue;
            uint varAddress;
            uint blockSizeOfVar;
            uint neededSize;
            int i;
            bool isPartOfRequestWithError = false;
            // Maps each distinct VA to the ReadWriteRequest that will be sent, so a VA written
            // twice in one batch is sent once, carrying the entry of the last request.
            Hashtable varRequestTable = new Hashtable();
            bool isModifOnThisResource =  (bool)resourcesHasMatchedVersion[resNb];

            IsaCommunicationState theCommState = (IsaCommunicationState) resourcesCommState[resNb];
            ushort theRsiChannel = (ushort) resourcesRsiChannel[resNb];

            // When the resource is not running or its version flag is false, nothing is sent. Each
            // leading write request for this resource is failed with BAD_OUT_OF_SERVICE quality
            // and result, then removed. The loop stops at the first request of another type or
            // another resource, which stays in the list for a later call.
            if((theCommState != IsaCommunicationState.IsaComState_RES_RUNNING) || (!isModifOnThisResource))
            {
                // Put all requests to this resource with an error if they exist
                bool lockTaken = false;
                object requestListLock = null;
                try
                {
                    // The list lock is held while completing and removing, so the head is read and
                    // removed as one step; lockTaken makes the finally block release only a lock
                    // that was actually acquired.
                    System.Threading.Monitor.Enter(requestListLock = opcRequestVarList.AcquireLock(), ref lockTaken);

                    while (opcRequestVarList.Count > 0)
                    {
                        request = opcRequestVarList[0];

                        if ((request.IsaTransactionType != EtcpRequestCode.IsaWrite) ||
                            (resNb != ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaTargetResNb))
                        {
                            break;
                        }

                        request.Value = new ValueQT(request.Value.Data, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
                        request.Result = EnumResultCode.BAD_OUT_OF_SERVICE;

                        request.Complete();

                        opcRequestVarList.RemoveAt(0);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(requestListLock);
                    }
                }

                return;
            }

            Form1.OPCLog.Debug("isaComRsiThread: WRITE variable,  R:" + resNb);
            // Bit-field items are built with their original element type rather than the simple
            // IXL type; both kinds then take the item's VA, memory type and size.
            if(((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).isBitField)
            {
                writeRequestInElement = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).ElementOriginalType, resNb);
            }
            else
            {
                writeRequestInElement = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarIXLSimpleType, resNb);
            }
            writeRequestInElement.VA = ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarVa;
            writeRequestInElement.MemType = ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarMemory;
            writeRequestInElement.Size = ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarSize;
            
            // A true return from EnterValueToWriteInRequest marks the whole batch as in error; the
            // entry is then added to the table only if its VA is not there yet.
            isPartOfRequestWithError = EnterValueToWriteInRequest(request, writeRequestInElement, varRequestTable);
            if(!varRequestTable.Contains(writeRequestInElement.VA))
            {
                varRequestTable.Add(writeRequestInElement.VA, writeRequestInElement);
            }

            // Get the index of last request to combine from queue
            ushort lastVarIndex = 1;
            // Count the number of requested byte (initial system communication header)
            neededSize = 2;
            // neededSize starts at 2 bytes plus the network header, the footer and the first
            // variable's block. Each further request is accepted only while the total stays within
            // clientToServerMaxSize. Example: with a header of 10, a footer of 2, blocks of 8 and
            // a maximum of 40, the start is 22. The next requests reach 30 and 38 and are
            // accepted, a fourth would reach 46 and is refused, so lastVarIndex ends at 3.
            neededSize += GetNetworkHeaderSize();
            neededSize += GetNetworkFooterSize();
            neededSize += GetVariableBlockSize(request);
            // lastVarIndex is both the index of the next candidate and the count of requests taken
            // so far.
            while (opcRequestVarList.Count > lastVarIndex)
            {
                // Candidates are only looked at by index here; nothing is removed from the list
                // until the answer loop below.
                request = opcRequestVarList[lastVarIndex];

                // Don't group request in multi-write if it is not a write request or not the same resource
                if ((request.IsaTransactionType != EtcpRequestCode.IsaWrite) ||
                    (theResNumber != ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaTargetResNb))
                {
                    break;
                }

                // Calculate if the next request to combine may not exceed the authorized size
                blockSizeOfVar = GetVariableBlockSize(request);
                var tempSize = neededSize + blockSizeOfVar;

                // The count cap keeps lastVarIndex, a ushort, from wrapping when it is
                // incremented.
                if ((tempSize > clientToServerMaxSize) || (lastVarIndex >= ushort.MaxValue - 1))
                {
                    break;
                }

                // Incremented only after both checks pass, so a refused request is neither counted
                // nor answered and stays at the head for the next call.
                lastVarIndex++;

                if(((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).isBitField)
                {
                    writeRequestInElement = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).ElementOriginalType, resNb);
                }
                else
                {
                    writeRequestInElement = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarIXLSimpleType, resNb);
                }
                writeRequestInElement.VA = ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarVa;
                writeRequestInElement.MemType = ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarMemory;
                writeRequestInElement.Size = ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).IsaVarSize;

                isPartOfRequestWithError |= EnterValueToWriteInRequest(request, writeRequestInElement, varRequestTable);
                // A new VA grows neededSize by its block. A repeated VA replaces the earlier entry
                // without growing it, though its block size was still counted in the fit test
                // above.
                if(!varRequestTable.Contains(writeRequestInElement.VA))
                {
                    varRequestTable.Add(writeRequestInElement.VA, writeRequestInElement);
                    neededSize += blockSizeOfVar;
                }
                else
                {
                    varRequestTable[writeRequestInElement.VA] = writeRequestInElement;
                }
            }

            bool connectionErrorFlag = false;
            // When any value could not be entered, no message is sent and every request in the
            // batch is answered with an error below.
            if (!isPartOfRequestWithError)
            {

                // Check if this is a RSI Lock requested by the user
                // If this is the case, put the lock request in the source of variables to lock
                bool isUserLockSetting = false;
                // When the capability mask of the resource has the bit of value 4 set, the write
                // is sent with isUserLockSetting true.
                uint resourceCapability = (uint)resourcesCapability[theResNumber]; 
                if((resourceCapability & 4) != 0)
                {
                    isUserLockSetting = true;
                }

                // A false return sets connectionErrorFlag, which turns every result in the batch
                // into BAD_OUT_OF_SERVICE and leaves the read cache untouched.
                if(!myWriteRequest.SendRequest(myRsiStream, netRd, varRequestTable, isUserLockSetting, theResNumber, theRsiChannel))
                {
                    Form1.OPCLog.Error("isaComRsiThread :  R:" + theResNumber + ", ExecuteWriteRequest : WRITE ERROR (no exception) with the target: " + myWriteRequest.RetCheck);

                    // Treat the crc controller mismatch request error
                    if(myWriteRequest.RetCheck == IsaReturnedCheck.ISA_RC_BADRDBCRC)
                    {
                        // A CRC mismatch answer puts the resource back into the loading state
                        // instead of flagging a communication error; any other failure sets
                        // resourcesCommError for the resource.
                        resourcesState[resNb] = IsaResourceState.IsaResStateLoading;
                    }
                    else
                    {
                        // Indicate the comm error to this resource
                        resourcesCommError[resNb] = true;
                    }
                    
                    connectionErrorFlag = true;
                }
            }

            // Answer all write requests and purge opcRequestVarList
            bool lockQueueTaken = false;
            object queueLock = null;
            try
            {
                // The answer loop removes exactly lastVarIndex requests from the head, the same
                // ones scanned into the batch. Each is looked up in varRequestTable by its VA, so
                // duplicate writes share the quality of the one entry that was sent.
                System.Threading.Monitor.Enter(queueLock = opcRequestVarList.AcquireLock(), ref lockQueueTaken);

                try
                {
                    for (i = 0; i < lastVarIndex; i++)
                    {
                        request = opcRequestVarList[0];
                        // The result starts as S_OK and is overridden to BAD_OUT_OF_SERVICE when
                        // the batch had a value error or the send failed.
                        request.Result = EnumResultCode.S_OK;

                        ZalveLiaDaAddressSpaceElement addrSpaceElement = request.AddressSpaceElement;
                        uint theIxlType = (uint)((ZalveLiaDaAddressSpaceElement)addrSpaceElement).IsaVarIXLSimpleType;
                        uint theVa = ((ZalveLiaDaAddressSpaceElement)addrSpaceElement).IsaVarVa;

                        writeRequestInElement = (ReadWriteRequest)varRequestTable[theVa];

                        // A value error gives every request in the batch BAD_CONFIG_ERROR quality,
                        // set on the shared table entry, and a BAD_OUT_OF_SERVICE result.
                        if (isPartOfRequestWithError)
                        {
                            writeRequestInElement.Quality = EnumQuality.BAD_CONFIG_ERROR;
                            Form1.OPCLog.Error("isaComRsiThread: WRITE BAD_CONFIG_ERROR");
                            request.Result = EnumResultCode.BAD_OUT_OF_SERVICE;
                        }

                        // The answered value keeps the data the client wrote; only its quality and
                        // timestamp come from the batch entry.
                        request.Value = new ValueQT(request.Value.Data, writeRequestInElement.Quality, DateTime.UtcNow);

                        Form1.OPCLog.Debug("isaComRsiThread: WRITE updated for item:" + ((ZalveLiaDaAddressSpaceElement)request.AddressSpaceElement).ItemId +
                                           " value=" + request.Value.Data + " quality=" + writeRequestInElement.Quality);

                        if (connectionErrorFlag)
                        {
                            request.Result = EnumResultCode.BAD_OUT_OF_SERVICE;
                        }

                        request.Complete();

                        opcRequestVarList.RemoveAt(0);
                    }
                }
                catch (Exception e)
                {
                    // An exception ends the answer loop after logging and writing a mini dump;
                    // requests not yet removed stay in opcRequestVarList.
                    Form1.OPCLog.Error("isaComRsiThread: Exception while answering OPC", e);
                    OpcCrashDump.CreateMiniDump(this.ToString() + "1");
                }
            }
            finally
            {
                if (lockQueueTaken)
                {
                    System.Threading.Monitor.Exit(queueLock);
                }
            }

            // Now we have to update the read cache
            if (!isPartOfRequestWithError && !connectionErrorFlag)
            {
                // Runs only after a value-free batch was sent successfully, so cached reads of
                // these VAs return the written values without a new read from the target.
                bool lockTaken = false;
                object cacheLock = null;
                try
                {
                    System.Threading.Monitor.Enter(cacheLock = readAnswerCache.AcquireLock(), ref lockTaken);

                    try
                    {
                        ICollection varNames = varRequestTable.Values;
                        // Each distinct VA of the batch is processed once, with the entry that was
                        // sent for it.
                        foreach (ReadWriteRequest varToUpdate in varNames)
                        {
                            varAddress = varToUpdate.VA;
                            // The top bit of the VA is read through a BitArray built from its
                            // bytes; on a little-endian machine index 31 is the most significant
                            // bit of the uint. Example: 0x80001234 has it set, and clearing it
                            // gives 0x00001234.
                            BitArray vaInBitValue = new BitArray(BitConverter.GetBytes(varAddress));
                            bool isAddressWithPrefix5 = vaInBitValue.Get(vaInBitValue.Length -1);
                            bool lockUpdated = false;
                            // Build a dual key with <resource number>-<VA>
                            String dualKey = GetDualKey(varToUpdate.ResourceNumber, varAddress);

                            // For a VA with the top bit set, the cache entry under the stripped VA
                            // supplies the lock state. If that entry is missing, the variable is
                            // inserted under the stripped VA instead.
                            if(isAddressWithPrefix5)
                            {
                                vaInBitValue.Set(vaInBitValue.Length -1, false);
                                byte[] vaToRead = new byte[vaInBitValue.Length];
                                vaInBitValue.CopyTo(vaToRead, 0);

                                // Converting back the array of bytes to an uint32
                                uint withoutPrefixVA = BitConverter.ToUInt32(vaToRead, 0);
                                String dualKeyWithPrefix = GetDualKey(varToUpdate.ResourceNumber, withoutPrefixVA);
                                if(readAnswerCache.IsInCacheRVA(dualKeyWithPrefix))
                                {
                                    cacheValue = readAnswerCache[dualKeyWithPrefix];
                                    lockUpdated = cacheValue.IsLocked;
                                }
                                else
                                {
                                    Form1.OPCLog.Debug("ExecuteWriteRequest: Adding in Read Cache: Write item at VA=" + varToUpdate.VA);
                                    // VA is switched to the stripped value only for the insert and
                                    // restored right after, because the full-key lookup and update
                                    // below use varToUpdate's own fields.
                                    varToUpdate.VA = withoutPrefixVA;
                                    varToUpdate.Quality = EnumQuality.GOOD;
                                    varToUpdate.Timestamp = DateTime.UtcNow;
                                    // Inserted entries get a size of at least 4 bytes.
                                    if (varToUpdate.Size < 4)
                                    {
                                        varToUpdate.Size = 4;
                                    }

                                    // Insert the lower case item in the cache
                                    readAnswerCache.InsertRVA(varToUpdate, varToUpdate.ResourceNumber);
                                    varToUpdate.VA = varAddress;
                                }
                            }
                            else if(readAnswerCache.IsInCacheRVA(dualKey))
                            {
                                // Without the top bit, an existing entry under the same key
                                // supplies the lock state.
                                cacheValue = readAnswerCache[dualKey];
                                lockUpdated = cacheValue.IsLocked;
                            }
                            else
                            {
                                Form1.OPCLog.Debug("ExecuteWriteRequest: Adding in Read Cache: Write item at VA=" + varToUpdate.VA);
                                // A missing entry is inserted here with GOOD quality and the
                                // current time. The lookup below then finds it with lockUpdated
                                // still false, so its value gets written.
                                varToUpdate.Quality = EnumQuality.GOOD;
                                varToUpdate.Timestamp = DateTime.UtcNow;
                                if (varToUpdate.Size < 4)
                                {
                                    varToUpdate.Size = 4;
                                }       

                                // Insert the lower case item in the cache
                                readAnswerCache.InsertRVA(varToUpdate, varToUpdate.ResourceNumber);
                            }


                            // The written value goes into the entry under the full VA key. A
                            // locked entry keeps its cached value unless one of two cases holds:
                            // the variable is an OUTPUT behind a top-bit VA, or it has INTERNAL or
                            // zero memory type with a plain VA.
                            if(readAnswerCache.IsInCacheRVA(dualKey))
                            {
                                cacheValue = readAnswerCache[dualKey];

                                // The local value in the isaxls client must not be overide by the write.
                                // ZalveLia can set an other value in its OPC Read/Write code.
                                // ZalveLia have its own opc client in the isaxls, so in subsystem and don't need the value in xls
                                if(!lockUpdated || ((isAddressWithPrefix5) && (varToUpdate.MemType == EnumIsaVarMemory.OUTPUT)) ||
                                    ((!isAddressWithPrefix5) && (varToUpdate.MemType == 0)) ||
                                    ((!isAddressWithPrefix5) && (varToUpdate.MemType == EnumIsaVarMemory.INTERNAL)))
                                {
                                    cacheValue.Timestamp = DateTime.UtcNow;

                                    cacheValue.Value = varToUpdate.Value;
                                    // Flags the cached value as set by this write.
                                    cacheValue.ValueManuallyUpdated = true;

                                    readAnswerCache[dualKey] = cacheValue;
                                }
                            }
                            else
                            {
                                // A missing full-VA entry is inserted here with the same GOOD
                                // quality and minimum size as above, already flagged as manually
                                // updated.
                                Form1.OPCLog.Debug("ExecuteWriteRequest: Adding in Read Cache: Write item at VA=" + varToUpdate.VA);
                                varToUpdate.Quality = EnumQuality.GOOD;
                                varToUpdate.Timestamp = DateTime.UtcNow;
                                if (varToUpdate.Size < 4)
                                {
                                    varToUpdate.Size = 4;
                                }

                                varToUpdate.ValueManuallyUpdated = true;
                                // Insert the upper case item in the cache
                                readAnswerCache.InsertRVA(varToUpdate, varToUpdate.ResourceNumber);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Form1.OPCLog.Error("isaComRsiThread: Exception while updating cache", e);
                        OpcCrashDump.CreateMiniDump(this.ToString() + "2");
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(cacheLock);
                    }
                }
            }

            // Statistics count one per batch and add lastVarIndex requests, which includes
            // duplicate VAs and requests that failed.
            writeRequestCount++;
            writeVariableCount += lastVarIndex;

            return;
        }
        #endregion

        #region PASSWORD PROTECTION
        /// <summary>
        /// Sends targetPassword to the resource on its RSI channel. It returns true on success, and
        /// also when the target answers ISA_RC_INVALIDREQUEST, which is logged as a target without
        /// password support. Any other failure returns false.
        /// </summary>
        private bool EnterPasswordToResource(ushort theResNumber)
        {
            // Enter the password to the resource   
            RsiPasswordCheck thePasswordCheck = new RsiPasswordCheck();
            ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
            if(thePasswordCheck.SendPasswordCheck(myRsiStream, netRd, targetPassword, theResNumber, theRsiChannel))
            {
                Form1.OPCLog.Info("IsaComRsiThread: Set password OK to R:" + theResNumber);
                return true;
            }

            if(thePasswordCheck.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
            {
                Form1.OPCLog.Warn("IsaComRsiThread: Target does not support Password");
                return true;
            }

            Form1.OPCLog.Error("IsaComRsiThread: Password set ERROR to R:" + theResNumber);
            return false;                            
        }
        #endregion

        #region EXECUTE LOCK/UNLOCK REQUEST
        /// <summary>
        /// Execute a lock or an unlock request
        /// </summary>
        private EnumResultCode ExecuteChangeLockRequest(IsaRequest theRequest)
        {
            // A true request value locks the item and false unlocks it. The returned code is S_OK
            // or BAD_OUT_OF_SERVICE. On success the read cache takes the new lock state, for the
            // item and, when enabled, for the blocks that contain it.
            EnumResultCode enumError = EnumResultCode.S_OK;
            uint varAddress;
            uint varSize;

            varAddress = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVa;
            varSize = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarSize;

            uint targetVarAddress = varAddress;
            uint targetVarSize = varSize;

            // An item locked by block is locked through its block: the block's VA and size are
            // sent to the target, while varAddress still keys the item's own cache entry.
            if(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).isLockedByBlock)
            {
                targetVarAddress = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaBlockVa;
                targetVarSize = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaBlockSize;
            }

            // Strip off signed bit for address
            BitArray vaInBitValue = new BitArray(BitConverter.GetBytes(varAddress));
            // Both addresses have their top bit cleared before use, so the target and the cache
            // keys see the stripped VA; for example 0x80000010 becomes 0x00000010.
            if(vaInBitValue.Get(vaInBitValue.Length -1))
            {
                vaInBitValue.Set(vaInBitValue.Length -1, false);
                byte[] vaToRead = new byte[vaInBitValue.Length];
                vaInBitValue.CopyTo(vaToRead, 0);

                // Converting back the array of bytes to an uint32
                varAddress = BitConverter.ToUInt32(vaToRead, 0);
            }

            // Strip off signed bit for target item's address in case of a block
            vaInBitValue = new BitArray(BitConverter.GetBytes(targetVarAddress));
            if(vaInBitValue.Get(vaInBitValue.Length -1))
            {
                vaInBitValue.Set(vaInBitValue.Length -1, false);
                byte[] vaToRead = new byte[vaInBitValue.Length];
                vaInBitValue.CopyTo(vaToRead, 0);

                // Converting back the array of bytes to an uint32
                targetVarAddress = BitConverter.ToUInt32(vaToRead, 0);
            }

            bool lockUpdated = false;
            bool theBoolValue = (bool)((ValueData) theRequest.Value).Data;
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            bool isModifOnThisResource = (bool)resourcesHasMatchedVersion[theResNumber];
            ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
            
            // First security, if it is not modify rsi server answer  Bad_output_of service
            if(!isModifOnThisResource)
            {
                // Without a matched version the request is refused before anything is sent, and
                // theRequest.Value is left as it was.
                return EnumResultCode.BAD_OUT_OF_SERVICE;
            }
              
            if(theBoolValue)
            {
                // INTERNAL variables use the enhanced lock, which also carries the size; other
                // memory types use the IO lock with the address alone.
                if(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarMemory == EnumIsaVarMemory.INTERNAL)
                {
                    RsiLock theIoLockRequest = new RsiLock();
                    // Set the RSI Lock
                    if(!theIoLockRequest.SendIoLockEnh(myRsiStream, netRd, targetVarAddress, targetVarSize, theResNumber, theRsiChannel))
                    {
                        // On failure the value stays the requested bool but with BAD quality, and
                        // lockUpdated stays false, so the cache is not touched.
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", LOCK ERROR: " + theIoLockRequest.RetCheck);
                        enumError = EnumResultCode.BAD_OUT_OF_SERVICE;
                    }
                    else
                    {
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Debug("isaComRsiThread: Lock successfully, VA=" + ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVa);
                        // Update the read cache
                        lockUpdated = true;
                    }

                }
                else 
                {
                    RsiIoLock theIoLockRequest = new RsiIoLock();
                    // Set the IO Lock
                    if(!theIoLockRequest.SendIoLock(myRsiStream, netRd, targetVarAddress, theResNumber, theRsiChannel))
                    {
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", LOCK ERROR: " + theIoLockRequest.RetCheck);
                        enumError = EnumResultCode.BAD_OUT_OF_SERVICE;
                    }
                    else
                    {
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Debug("isaComRsiThread: R:" + theResNumber + ", Lock successfully, VA=" + ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVa);
                        // Update the read cache
                        lockUpdated = true;
                    }
                }
            }
            else
            {
                if(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarMemory == EnumIsaVarMemory.INTERNAL)
                {
                    // Unlocking mirrors locking: the enhanced unlock with size for INTERNAL
                    // memory, the IO unlock with address alone otherwise.
                    RsiUnlock theIoUnlockRequest = new RsiUnlock();
                    // Set the IO UnLock
                    if(!theIoUnlockRequest.SendIoUnlockEnh(myRsiStream, netRd, targetVarAddress, targetVarSize, theResNumber, theRsiChannel))
                    {
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", UNLOCK ERROR:" + theIoUnlockRequest.RetCheck);
                        enumError = EnumResultCode.BAD_OUT_OF_SERVICE;
                    }
                    else
                    {
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Debug("isaComRsiThread: Unlock successfully, VA=" + ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVa);
                        // Update the read cache
                        lockUpdated = true;
                    }           
                }
                else
                {
                    RsiIoUnlock theIoUnlockRequest = new RsiIoUnlock();
                    // Set the IO UnLock
                    if(!theIoUnlockRequest.SendIoUnlock(myRsiStream, netRd, targetVarAddress, theResNumber, theRsiChannel))
                    {
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", UNLOCK ERROR: " + theIoUnlockRequest.RetCheck);
                        enumError = EnumResultCode.BAD_OUT_OF_SERVICE;
                    }
                    else
                    {                  
                        theRequest.Value = new ValueQT(theBoolValue, EnumQuality.GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Debug("isaComRsiThread: R:" + theResNumber + ", Unlock successfully, VA=" + ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVa);
                        // Update the read cache
                        lockUpdated = true;
                    }
                }
            }

            // Update the read cache
            if(lockUpdated)
            {       
                // Determine the Resource Descriptor
                ResourceDescriptor theDescriptor = GetResourceDescriptor((theResNumber));
                // Use a list to store the potential addresses of blocks impacted by the lock of the item in order not to modify the cache twice
                List<uint> impactedBlockAddressList = new List<uint>();
                // Unless LockingSingleMember is set, the lock state also goes to the blocks that
                // GetListOfLockBlockVA returns for this VA. A null list adds none, and the item's
                // own VA and repeated block VAs are skipped so no entry is changed twice.
                if(!theUserParams.LockingSingleMember)
                {
                    List<uint> impactedBlockAddressesForCurrentVa = GetListOfLockBlockVA(theDescriptor, varAddress);
                    if(impactedBlockAddressesForCurrentVa != null)
                    {
                        foreach(uint blockAddress in impactedBlockAddressesForCurrentVa)
                        {
                            if(varAddress != blockAddress)
                            {
                                if(!impactedBlockAddressList.Contains(blockAddress))
                                {
                                    impactedBlockAddressList.Add(blockAddress);
                                }
                            }
                        }
                    }
                }

                // Get the read cache for the current item being locked / unlocked
                String dualKey = GetDualKey(theResNumber, varAddress);

                bool lockTaken = false;
                object cacheLock = null;
                try
                {
                    System.Threading.Monitor.Enter(cacheLock = readAnswerCache.AcquireLock(), ref lockTaken);
                    // An existing item entry gets the new lock state and LockManuallyUpdated. A
                    // missing one is created from the element's original type with the stripped
                    // VA, GOOD quality, a size of at least 4 and the new lock state.
                    if(readAnswerCache.IsInCacheRVA(dualKey))
                    {
                        ReadWriteRequest cacheValue = readAnswerCache[dualKey];
                        cacheValue.IsLocked = theBoolValue;
                        cacheValue.LockManuallyUpdated = true;
                        readAnswerCache[dualKey] = cacheValue;
                    }
                    else
                    {
                        ReadWriteRequest readRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ElementOriginalType);
                        Form1.OPCLog.Debug("ExecuteChangeLockRequest: Adding in Read Cache: Lock item at VA=" + varAddress);
                        readRequest.VA = varAddress;
                        readRequest.Quality = EnumQuality.GOOD;
                        readRequest.Timestamp = DateTime.UtcNow;
                        if (readRequest.Size < 4)
                        {
                            readRequest.Size = 4;
                        }

                        readRequest.IsLocked = theBoolValue;

                        readAnswerCache.InsertRVA(readRequest, theResNumber);
                    }
                }
                finally
                {
                    if(lockTaken)
                    {
                        System.Threading.Monitor.Exit(cacheLock);
                    }
                }

                // Apply the lock change to the values in the read cache if needed
                foreach(uint blockAddress in impactedBlockAddressList)
                {
                    // Block entries are changed only when already in the cache; missing ones are
                    // not created.
                    dualKey = GetDualKey(theResNumber, blockAddress);
                    if(readAnswerCache.IsInCacheRVA(dualKey))
                    {
                        ReadWriteRequest cacheValue = readAnswerCache[dualKey];
                        cacheValue.IsLocked = theBoolValue;
                        cacheValue.LockManuallyUpdated = true;                        
                    }
                }
            }

            return enumError;
        }
        #endregion

        #region EXECUTE GET RESOURCE RUNNING STATE
        /// <summary>
        /// Resource number 0 is answered locally with IsaResStateUnknown and BAD quality. Any other
        /// number is queried on the target. On success the state is also stored in resourcesState;
        /// on failure the value carries whatever state the response object holds, with BAD quality.
        /// </summary>
        private void ExecuteGetResourceRunningState(IsaRequest theRequest)
        {
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            if(theResNumber > 0)
            {
                ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
                RsiResourceGetState getResourceStateResponse = new RsiResourceGetState();
                if(!getResourceStateResponse.SendResourceGetState(myRsiStream, netRd, theResNumber, theRsiChannel))
                {
                    theRequest.Value = new ValueQT((byte)getResourceStateResponse.ResourceState, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", Get resource RUNNING STATE ERROR: " + getResourceStateResponse.RetCheck);
                }
                else
                {
                    theRequest.Value = new ValueQT((byte)getResourceStateResponse.ResourceState, EnumQuality.GOOD, DateTime.UtcNow);
                    resourcesState[theResNumber] = getResourceStateResponse.ResourceState;
                }

                return;
            }

            theRequest.Value = new ValueQT((byte)IsaResourceState.IsaResStateUnknown, EnumQuality.BAD, DateTime.UtcNow);

            return;
        }
        #endregion

        #region EXECUTE IS RESOURCE CRC MISMATCH
        /// <summary>
        /// Answers from resourcesCrcMismatch without contacting the target, so the quality is
        /// always GOOD.
        /// </summary>
        private void ExecuteIsResourceCrcMismatch(IsaRequest theRequest)
        {
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            bool isMismatch = (bool)resourcesCrcMismatch[theResNumber];

            theRequest.Value = new ValueQT(isMismatch, EnumQuality.GOOD, DateTime.UtcNow);

            Form1.OPCLog.Debug("isaComRsiThread: R:" + theResNumber + ", Is resource CRC mismatch Request Answered");
        }
        #endregion

        #region EXECUTE GET RESOURCE CAPABILITIES
        /// <summary>
        /// Answers the stored capability mask with GOOD quality without contacting the target, and
        /// sets the list's CommandStatus to IDLE.
        /// </summary>
        private void ExecuteGetResourceCapabilities(IsaRequest theRequest)
        {
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            uint theCapability = (uint)resourcesCapability[theResNumber]; 
            theRequest.Value = new ValueQT(theCapability, EnumQuality.GOOD, DateTime.UtcNow);
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return;
        }
        #endregion

        #region EXECUTE GET RESOURCE INFO
        /// <summary>
        /// Builds a one-line text description of the resource from resourcesInfoCache, asking the
        /// target for fresh info only when the cached entry has expired. A failed refresh answers
        /// "Error" with BAD quality, and an unknown resource number answers 0 with BAD quality.
        /// </summary>
        private void ExecuteGetResourceInfo(IsaRequest theRequest)
        {
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            // Retreive useful info direcly in the resource info cache table
            ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
            // theCapability is read here for the target start time check further down.
            uint theCapability = (uint)resourcesCapability[theResNumber];

            String info = "Error";
            if(resourcesInfoCache.Contains(theResNumber))
            {
                ResourceInfoCache theResourceInfoCache = (ResourceInfoCache)resourcesInfoCache[theResNumber];
                bool requestError = false;

                // IsExpired decides when the target is asked again; a successful answer is copied
                // in through UpdateContent, so later calls reuse it until it expires.
                if(theResourceInfoCache.IsExpired())
                {
                    RsiResourceGetInfo theInfoRequest = new RsiResourceGetInfo();
                    if(!theInfoRequest.SendResourceGetInfo(myRsiStream, netRd, theResNumber, theResNumber, theRsiChannel))
                    {
                        theRequest.Value = new ValueQT(info, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", Get RESOURCE INFO ERROR: " + theInfoRequest.RetCheck);
                        requestError = true;
                    }
                    else
                    {
                        theResourceInfoCache.UpdateContent(theInfoRequest);
                    }
                }

                if(!requestError)
                {
                    // CompileDate is a count of seconds added to TIME_T_REF.
                    DateTime theDate = TIME_T_REF.AddSeconds(theResourceInfoCache.CompileDate);
                    String resName = theResourceInfoCache.ResourceName;
                    // Keeps the part of the name from the last backslash on, the backslash
                    // included. With no backslash, LastIndexOf gives -1 and Math.Max keeps the
                    // whole name; a name ending in \Res1 becomes \Res1.
                    resName = resName.Substring(Math.Max(0, resName.LastIndexOf("\\")));

                    // The text lists, in order: resource number and name, CRC, RDCC, module CRC
                    // and size, run date, run and user versions, code type and mode. It reads like
                    // "R2:\Res1, CRC=..., code type=C unmodified, mode=Ready".
                    info = "R" + theResourceInfoCache.ResourceNumber.ToString();
                    info += ":" + resName;
                    info += ", " + "CRC" + "=" + theResourceInfoCache.ResourceCrc.ToString();
                    info += ", " + "RDCC" + "=" + theResourceInfoCache.ResourceRdcc.ToString();
                    info += ", " + "module CRC" + "=" + theResourceInfoCache.ModuleCrc.ToString();
                    info += ", " + "module size" + "=" + theResourceInfoCache.ModuleSize.ToString();
                    info += ", " + "run date" + "=" + theDate.ToString();
                    info += ", " + "run version" + "=" + theResourceInfoCache.CompileVersion.ToString();
                    info += ", " + "user version" + "=" + theResourceInfoCache.UserVersion.ToString();
                    info += ", " + "code type" + "=";
                    // CodeType 1 is reported as TIC and any other value as C, each followed by its
                    // modified flag.
                    if(theResourceInfoCache.CodeType == 1)
                    {
                        if(theResourceInfoCache.IsModified)
                        {
                            info += "TIC modified";
                        }
                        else
                        {
                            info += "TIC unmodified";
                        }
                    }
                    else
                    {
                        if(theResourceInfoCache.IsModified)
                        {
                            info += "C modified";
                        }
                        else
                        {
                            info += "C unmodified";
                        }
                    }
                    info += ", " + "mode" + "=";
                    // Modes outside the listed cases read as Unknown Mode.
                    switch(theResourceInfoCache.ResourceMode)
                    {
                        case IsaResourceMode.IsaResModeNoResource: { info += "No resource"; break; }
                        case IsaResourceMode.IsaResModeStored: { info += "Stored"; break; }
                        case IsaResourceMode.IsaResModeReady: { info += "Ready"; break; }
                        case IsaResourceMode.IsaResModeRealTime: { info += "Continuous"; break; }
                        case IsaResourceMode.IsaResModeSingleCycle: { info += "Single Cycle"; break; }
                        case IsaResourceMode.IsaResModeBreak: { info += "Breakpoint"; break; }
                        case IsaResourceMode.IsaResModeSingleStep: { info += "Single Step"; break; }
                        case IsaResourceMode.IsaResModeFatalError: { info += "Fatal Error"; break; }
                        case IsaResourceMode.IsaResModeStepError: { info += "Single Step and encountered an exception"; break; }
                        case IsaResourceMode.IsaResModeStepDivZero: { info += "Single Step and encountered a divide by zero"; break; }
                        case IsaResourceMode.IsaResModeStepBound: { info += "Single Step and encountered a bound check"; break; }
                        default: { info += "Unknown Mode"; break; }
                    }

                    // Now check if the target start time is used
                    bool targetStartTimeUsed = ((theCapability & 64) == 0) ? false : true;
                    // The start time is appended only when the capability bit of value 64 and bit
                    // 1 of ExtendedFlags are both set.
                    if(targetStartTimeUsed)
                    {
                        if((theResourceInfoCache.ExtendedFlags & 1) != 0)
                        {
                            // Convert that target start time into a date
                            DateTime referenceInNetTime = new DateTime(1900, 1, 1);
                            // TargetStartTime is taken as milliseconds after the reference date
                            // built above: multiplying by 10000 gives .NET ticks, to which the
                            // reference ticks are added. Example: 90000 gives 900000000 ticks, 90
                            // seconds after the reference.
                            long tick = (long)theResourceInfoCache.TargetStartTime;
                            tick *= 10000;
                            tick += referenceInNetTime.Ticks;
                            DateTime targetStartTimeUtc = new DateTime(tick);

                            info += ", Target UTC Start Time=" + targetStartTimeUtc.ToString();
                        }
                    }

                    theRequest.Value = new ValueQT(info, EnumQuality.GOOD, DateTime.UtcNow);

                    return;
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", Unknown Resource Number: " + theResNumber);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }

            return;
        }
        #endregion

        #region EXECUTE GET RUNNING CRC
        /// <summary>
        /// Answers the resource's CRC from the info cache, refreshing it from the target only when
        /// the entry has expired. A failed refresh or an unknown resource number answers 0 with BAD
        /// quality.
        /// </summary>
        private void ExecuteGetRunningCrc(IsaRequest theRequest)
        {
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            // Retreive useful info direcly in the resource info cache table
            ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
            if(resourcesInfoCache.Contains(theResNumber))
            {
                ResourceInfoCache theResourceInfoCache = (ResourceInfoCache)resourcesInfoCache[theResNumber];
                bool requestError = false;

                if(theResourceInfoCache.IsExpired())
                {
                    RsiResourceGetInfo theInfoRequest = new RsiResourceGetInfo();
                    if(!theInfoRequest.SendResourceGetInfo(myRsiStream, netRd, theResNumber, theResNumber, theRsiChannel))
                    {
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", Get RESOURCE INFO ERROR: " + theInfoRequest.RetCheck);
                        requestError = true;
                    }
                    else
                    {
                        theResourceInfoCache.UpdateContent(theInfoRequest);
                    }
                }

                if(!requestError)
                {
                    theRequest.Value = new ValueQT(theResourceInfoCache.ResourceCrc, EnumQuality.GOOD, DateTime.UtcNow);
                    return;
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Unknown Resource Number : " + theResNumber);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }
        
            return;
        }
        #endregion

        #region EXECUTE GET RUNNING DATE
        /// <summary>
        /// Answers the compile date as TIME_T_REF plus CompileDate seconds, refreshing the info
        /// cache only on expiry. Failures answer 0 with BAD quality, as in ExecuteGetRunningCrc.
        /// </summary>
        private void ExecuteGetRunningDate(IsaRequest theRequest)
        {
            ushort theResNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            // Retreive useful info direcly in the resource info cache table
            ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
            if(resourcesInfoCache.Contains(theResNumber))
            {
                ResourceInfoCache theResourceInfoCache = (ResourceInfoCache)resourcesInfoCache[theResNumber];
                bool requestError = false;

                if(theResourceInfoCache.IsExpired())
                {
                    RsiResourceGetInfo theInfoRequest = new RsiResourceGetInfo();
                    if(!theInfoRequest.SendResourceGetInfo(myRsiStream, netRd, theResNumber, theResNumber, theRsiChannel))
                    {
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", Get RESOURCE INFO ERROR: " + theInfoRequest.RetCheck);
                        requestError = true;
                    }
                    else
                    {
                        theResourceInfoCache.UpdateContent(theInfoRequest);
                    }
                }

                if(!requestError)
                {
                    DateTime theDate = TIME_T_REF.AddSeconds(theResourceInfoCache.CompileDate);
                    theRequest.Value = new ValueQT(theDate, EnumQuality.GOOD, DateTime.UtcNow);
                    return;
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Unknown Resource Number : " + theResNumber);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }
        
            return;
        }
        #endregion
    }
}

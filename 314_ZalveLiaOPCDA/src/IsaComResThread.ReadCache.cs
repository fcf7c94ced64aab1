/*
 * Keeps the per-resource read answer cache and a few helpers for the ISA communication thread.
 * GetValueFromCache gives back the cache entry for a request's variable VA, or builds a new
 * placeholder entry when the VA is zero or has no entry yet. SetCacheToDisable and
 * SetCacheToEnable take the lock object from ReadAnswerCache, change the quality and enable flag
 * of every entry, and then set cacheEnabled to match. Other helpers look up lock-block VA lists
 * and variable names in myResInfo, send the online-change agreement, and sort the exceptions of a
 * faulted task into either a stop request or a communication error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ZalveLia.Opc.Api;
using Softing.OPCToolbox.Server;

namespace ZalveLia.OPC.DA
{
    internal abstract partial class IsaComResThread : IsaComThread
    {
        #region ReadAnswerCache related methods

        /// <summary>
        /// Get the value from the cache.
        /// </summary>
        /// <param name="nextRequest"></param>
        /// <returns></returns>
        private ReadWriteRequest GetValueFromCache(IsaRequest nextRequest)
        {
            ushort isaType = (ushort)nextRequest.AddressSpaceElement.IsaVarIXLSimpleType;
            byte bitFieldPos = nextRequest.AddressSpaceElement.BitFieldPosition;
            uint varVA = nextRequest.AddressSpaceElement.IsaVarVa;
            ReadWriteRequest valueInCache;

            // A zero VA is never looked up in the cache. The caller gets a new entry with no VA
            // and the quality BAD_CONFIG_ERROR.
            if (varVA == 0)
            {
                //variable va is zero
                if (nextRequest.AddressSpaceElement.isBitField)
                {
                    // Bit fields take their value type from ElementOriginalType. All other
                    // variables use IsaVarIXLSimpleType.
                    valueInCache = new ReadWriteRequest(nextRequest.AddressSpaceElement.ElementOriginalType);
                    valueInCache.Quality = Softing.OPCToolbox.EnumQuality.BAD_CONFIG_ERROR;
                }
                else
                {
                    valueInCache = new ReadWriteRequest(nextRequest.AddressSpaceElement.IsaVarIXLSimpleType);
                    valueInCache.Quality = Softing.OPCToolbox.EnumQuality.BAD_CONFIG_ERROR;
                }
                valueInCache.Timestamp = DateTime.UtcNow;
                valueInCache.Size = nextRequest.AddressSpaceElement.IsaVarSize;
                // The size has a floor of 4. For example, an IsaVarSize of 1 or 2 becomes 4, while
                // 8 stays 8.
                if (valueInCache.Size < 4)
                    valueInCache.Size = 4;
            }
            else
            {
                //va not zero

                if (ReadAnswerCache.IsInCacheVA(varVA))
                {
                    // are in cache
                    //  --> get the value from cache
                    valueInCache = ReadAnswerCache[varVA];
                }
                else
                {
                    // not in cache
                    //  --> need to create an entry for this variable

                    if (nextRequest.AddressSpaceElement.isBitField)
                    {
                        // The entry built here is returned but not stored in ReadAnswerCache. Only
                        // this method's caller gets it.
                        valueInCache = new ReadWriteRequest(nextRequest.AddressSpaceElement.ElementOriginalType);
                    }
                    else
                    {
                        valueInCache = new ReadWriteRequest(nextRequest.AddressSpaceElement.IsaVarIXLSimpleType);
                    }
                    valueInCache.VA = varVA;
                    // A VA with no cache entry yet starts as UNCERTAIN_LAST_USABLE, stamped with
                    // the current UTC time.
                    valueInCache.Quality = Softing.OPCToolbox.EnumQuality.UNCERTAIN_LAST_USABLE;
                    valueInCache.Timestamp = DateTime.UtcNow;
                    valueInCache.Size = nextRequest.AddressSpaceElement.IsaVarSize;
                    if (valueInCache.Size < 4)
                        valueInCache.Size = 4;
                }
            }

            return valueInCache;

        }

        /// <summary>
        /// This function help to handle the case where we loose communication with the targetInIsaDataArray
        /// We need to put each element in the cache with the quality doubtful/ CACHE_ENTRY_DISABLE
        /// We also need to report the changes.
        /// </summary>
        private void SetCacheToDisable()
        {
            // The values collection is only walked while holding the lock that AcquireLock
            // returns. Other users of the same lock therefore never see a cache that is partly
            // updated.
            System.Collections.ICollection valueCollection = ReadAnswerCache.ValuesCollection;

            Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", Setting cache to DISABLE");

            bool lockTaken = false;
            object myCacheLock = null;
            try
            {
                //BEGIN : avoid concurrent acess to the IxlDataArray
                System.Threading.Monitor.Enter(myCacheLock = ReadAnswerCache.AcquireLock(), ref lockTaken);

                foreach (ReadWriteRequest cacheEntry in valueCollection)
                {
                    // After a loss of communication every entry shows BAD_OUT_OF_SERVICE and is
                    // flagged as disabled, whatever its quality was before.
                    cacheEntry.Quality = Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE;
                    cacheEntry.IsCacheEntryEnable = false;
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(myCacheLock);
            }

            // cacheEnabled is set only after the lock is released and all entries have been
            // changed.
            this.cacheEnabled = false;
        }

        /// <summary>
        /// This function help to handle the case where we go back to a good comm with the targetInIsaDataArray
        /// </summary>
        private void SetCacheToEnable()
        {
            System.Collections.ICollection valueCollection = ReadAnswerCache.ValuesCollection;

            Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", Setting cache to ENABLE");

            bool lockTaken = false;
            object myCacheLock = null;
            try
            {
                //BEGIN : avoid concurrent acess to the IxlDataArray
                System.Threading.Monitor.Enter(myCacheLock = ReadAnswerCache.AcquireLock(), ref lockTaken);

                foreach (ReadWriteRequest cacheEntry in valueCollection)
                {
                    // Re-enabled entries get BAD_WAITING_FOR_INITIAL_DATA rather than a good
                    // quality. The values they held while disabled are therefore still not
                    // reported as good.
                    cacheEntry.Quality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
                    cacheEntry.IsCacheEntryEnable = true;
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(myCacheLock);
            }

            // The flag is flipped last, in the same way as in SetCacheToDisable.
            this.cacheEnabled = true;
        }
        #endregion

        /// <summary>
        /// Ask the server to download modifications
        /// </summary>
        private IsaReturnedCheck GetOnlineChangeAgreement(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            OnLineChangeAgreement myAnswer = new OnLineChangeAgreement();

            // A failed send is only logged. RetCheck is returned in both cases, so the caller
            // decides how to react.
            if (myAnswer.SendOnLineChangeAgreement(theNetStream, br, notificationID) == false)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                        ", SendOnLineChangeAgreement ERROR: " + myAnswer.RetCheck);
            }
            else
            {
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                        ", DownloadModification : AGREEMENT sent successfully");
            }

            return myAnswer.RetCheck;
        }
        
        /// <summary>
        /// Return a list of VA corresponding to the given element VA
        /// </summary>
        /// <param name="elementVA">the variable va or the block va</param>
        /// <returns>The list of VA of the lockBlock</returns>
        protected List<uint> GetListOfLockBlockVA(uint elementVA)
        {
            // This is a linear scan over every lock-block list, and the first list that contains
            // elementVA is returned. For example, with lists [10, 11] and [20, 21], an elementVA
            // of 21 returns [20, 21]. A VA that is in no list returns null.
            Dictionary<uint, List<uint>> blockVAlist = myResInfo.LockBlockVaList;
            ICollection blockVAListCollection = blockVAlist.Values;

            foreach (List<uint> blockVAs in blockVAListCollection)
            {
                if (blockVAs.Contains(elementVA))
                {
                    return blockVAs;
                }
            }

            return null;
        }

        /// <summary>
        /// get the variable name given the VA
        /// </summary>
        /// <param name="theVariableVA">the VA of the variable</param>
        /// <returns>the variable name</returns>
        protected string GetVariableNameFromVA(uint theVariableVA)
        {
            Dictionary<uint, string> variableList = myResInfo.VariableList;
            // The default text means the result is never null. A missing VA gives back a readable
            // message instead of a name.
            string varName = "No variable found with VA = " + theVariableVA;

            if (variableList.ContainsKey(theVariableVA))
            {
                varName = variableList[theVariableVA];
            }

            return varName;
        }

        /// <summary>
        /// Handles the inner exceptions of a faulted task, one at a time, by setting either
        /// StopThread or commError and logging each case.
        /// </summary>
        protected void HandleTaskException(AggregateException theTaskException)
        {
            Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Aggregate Exception occured");
            // Each inner exception goes through the same checks in order. More than one of them
            // can set commError, and a mix of kinds can set both flags.
            foreach (var ex in theTaskException.InnerExceptions)
            {
                if (ex is ThreadAbortException)
                {
                    // A thread abort asks the request list to stop. It does not set commError, so
                    // it is not treated as a communication failure.
                    opcRequestVarList.StopThread = true;
                    Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Aborted Thread occured within state machine task");
                }
                else if (ex is SocketException)
                {
                    // Socket and IO exceptions only set commError and log the message. They write
                    // no dump.
                    commError = true;
                    Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", SocketException occured within state machine task : " + ex.Message);
                }
                else if (ex is IOException)
                {
                    commError = true;
                    Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", IOException occured within state machine task : " + ex.Message);
                }
                else if (ex != null)
                {
                    commError = true;
                    Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Exception occured within state machine task : " + ex.StackTrace);
                    // Only exceptions outside the three known kinds write a minidump, labelled
                    // with this object's ToString text, along with the stack trace that was
                    // logged.
                    OpcCrashDump.CreateMiniDump(this.ToString());
                }

            }
        }
    }
}

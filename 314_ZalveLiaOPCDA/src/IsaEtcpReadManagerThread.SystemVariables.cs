using System;
using Softing.OPCToolbox;

namespace ZalveLia.OPC.DA
{
    partial class IsaEtcpReadManagerThread
    {
        private bool AskSystemVariableValue(uint theVa, ref bool theValue, ref EnumQuality theQuality)
        {
            ReadWriteRequest entry = AskSystemVariable(theVa, IsaVariableIXLSimpleType.IsaBool, ref theQuality);
            if (entry == null)
            {
                return false;
            }
            theValue = entry.ValueBool;
            return true;
        }

        private bool AskSystemVariableValue(uint theVa, ref int theValue, ref EnumQuality theQuality)
        {
            ReadWriteRequest entry = AskSystemVariable(theVa, IsaVariableIXLSimpleType.IsaDint, ref theQuality);
            if (entry == null)
            {
                return false;
            }
            theValue = entry.ValueInt32;
            return true;
        }

        private bool AskSystemVariableValue(uint theVa, ref uint theValue, ref EnumQuality theQuality)
        {
            ReadWriteRequest entry = AskSystemVariable(theVa, IsaVariableIXLSimpleType.IsaUdint, ref theQuality);
            if (entry == null)
            {
                return false;
            }
            theValue = entry.ValueUInt32;
            return true;
        }

        /// <summary>
        /// A system variable (or any VA of the resource) as the read cache holds it, asked of the
        /// target "independently" of the client reads. The first ask puts the VA in the cache and
        /// queues its read, and gives null until the answer has come; afterwards the cached entry,
        /// with its quality, its read queued again once it is older than the read expiration time.
        /// </summary>
        private ReadWriteRequest AskSystemVariable(uint theVa, IsaVariableIXLSimpleType theType, ref EnumQuality theQuality)
        {
            ReadWriteRequest entry;
            lock (myReadRequestCache.AcquireLock())
            {
                if (!myReadRequestCache.IsInCacheVA(theVa))
                {
                    entry = new ReadWriteRequest(theType);
                    entry.VA = theVa;
                    entry.Size = 4;
                    entry.Timestamp = DateTime.UtcNow;
                    myReadRequestCache.InsertVA(entry);
                    myOutReadRequestQueue.Add(entry);
                    return null;
                }
                entry = myReadRequestCache[theVa];
            }
            if (entry.Quality == EnumQuality.BAD_WAITING_FOR_INITIAL_DATA)
            {
                return null;
            }
            if (DateTime.UtcNow - entry.Timestamp > readExpirationTime && myOutReadRequestQueue.Add(entry))
            {
                entry.Timestamp = DateTime.UtcNow;
            }
            theQuality = entry.Quality;
            return entry;
        }
    }
}

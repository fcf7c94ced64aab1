using System;
using System.Globalization;
using Softing.OPCToolbox;

namespace ZalveLia.OPC.DA
{
    partial class IsaRsiReadManagerThread
    {
        private bool AskSystemVariableValue(ushort theResNumber, uint theVa, ref bool theValue, ref EnumQuality theQuality)
        {
            ReadWriteRequest entry = AskSystemVariable(theResNumber, theVa, IsaVariableIXLSimpleType.IsaBool, ref theQuality);
            if (entry == null)
            {
                return false;
            }
            theValue = entry.ValueBool;
            return true;
        }

        private bool AskSystemVariableValue(ushort theResNumber, uint theVa, ref int theValue, ref EnumQuality theQuality)
        {
            ReadWriteRequest entry = AskSystemVariable(theResNumber, theVa, IsaVariableIXLSimpleType.IsaDint, ref theQuality);
            if (entry == null)
            {
                return false;
            }
            theValue = entry.ValueInt32;
            return true;
        }

        private bool AskSystemVariableValue(ushort theResNumber, uint theVa, ref uint theValue, ref EnumQuality theQuality)
        {
            ReadWriteRequest entry = AskSystemVariable(theResNumber, theVa, IsaVariableIXLSimpleType.IsaUdint, ref theQuality);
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
        /// with its quality, its read queued again once it is older than the resource's read expiration time. The cache key is "&lt;resource&gt;,&lt;VA&gt;".
        /// </summary>
        private ReadWriteRequest AskSystemVariable(ushort theResNumber, uint theVa, IsaVariableIXLSimpleType theType, ref EnumQuality theQuality)
        {
            string key = theResNumber.ToString(CultureInfo.InvariantCulture) + "," + theVa.ToString(CultureInfo.InvariantCulture);
            ReadRequestList readQueue = (ReadRequestList)myOutReadRequestQueues[theResNumber];
            ReadWriteRequest entry;
            lock (myReadRequestCache.AcquireLock())
            {
                if (!myReadRequestCache.IsInCacheRVA(key))
                {
                    entry = new ReadWriteRequest(theType, theResNumber);
                    entry.VA = theVa;
                    entry.Size = 4;
                    entry.Timestamp = DateTime.UtcNow;
                    myReadRequestCache.InsertRVA(entry, theResNumber);
                    readQueue.Add(entry);
                    return null;
                }
                entry = myReadRequestCache[key];
            }
            if (entry.Quality == EnumQuality.BAD_WAITING_FOR_INITIAL_DATA)
            {
                return null;
            }
            if (DateTime.UtcNow - entry.Timestamp > (TimeSpan)readExpirationTimes[theResNumber] && readQueue.Add(entry))
            {
                entry.Timestamp = DateTime.UtcNow;
            }
            theQuality = entry.Quality;
            return entry;
        }
    }
}

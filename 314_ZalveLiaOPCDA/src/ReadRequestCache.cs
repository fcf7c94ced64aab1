/*
 * Stores ReadWriteRequest entries in a synchronized Hashtable. Entries are keyed either by VA
 * alone (a boxed uint) or by a "resource,VA" string. The class also carries an in-use flag and
 * three ManualResetEvents, all created unsignaled, which this class only exposes and never sets or
 * waits on. The two insert methods log an error when an entry's key style does not match the
 * method, then insert it anyway.
 */
namespace ZalveLia.OPC.DA
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Threading;

    /// <summary>
    /// Description résumée de ReadRequestCache.
    /// </summary>
    internal class ReadRequestCache
    {
        #region Private Fields

            /// <summary>
            /// Hashtable.Synchronized serializes single operations such as Add or ContainsKey, but
            /// not enumeration of the Keys or Values collections.
            /// </summary>
            private Hashtable theReadVaCache;
            private bool cacheInUsage = false;
            private readonly object lockThis = new object();
            private ManualResetEvent cacheInvalidEvent;
            private ManualResetEvent cacheInvalidAckEvent;
            private ManualResetEvent cacheValidAgainEvent;
           
        #endregion

        #region Public Properties

            /// <summary>
            /// Returns the table's live values collection, not a copy.
            /// </summary>
            public ICollection ValuesCollection
            {
                get
                {
                    return theReadVaCache.Values;
                }
            }

            public ICollection KeysCollection
            {
                get
                {
                    return theReadVaCache.Keys;
                }
            }

            /// <summary>
            /// A uint key and a string key never match each other: 4096u does not find an entry
            /// stored under "3,4096".
            /// </summary>
            public ReadWriteRequest this[uint theKey_VA]
            {
                get
                {
                    return (ReadWriteRequest)theReadVaCache[theKey_VA];
                }
                set
                {
                    theReadVaCache[theKey_VA] = value; ;
                }
            }

            /// <summary>
            /// Expects the "resource,VA" form InsertRVA builds. A missing key returns null, and
            /// setting a key adds or replaces its entry.
            /// </summary>
            public ReadWriteRequest this[string theKey_RES_VA]
            {
                get
                {
                    return (ReadWriteRequest)theReadVaCache[theKey_RES_VA];
                }
                set
                {
                    theReadVaCache[theKey_RES_VA] = value; ;
                }
            }

            /// <summary>
            /// A plain field with no locking.
            /// </summary>
            public bool CacheInUsage
            {
                get
                {
                    return cacheInUsage;
                }
                set
                {
                    cacheInUsage = value;
                }
            }

            public ManualResetEvent CacheInvalidEvent
            {
                get
                {
                    return cacheInvalidEvent;
                }
                set
                {
                    cacheInvalidEvent = value;
                }
            }

            public ManualResetEvent CacheInvalidAckEvent
            {
                get
                {
                    return cacheInvalidAckEvent;
                }
                set
                {
                    cacheInvalidAckEvent = value;
                }
            }

            public ManualResetEvent CacheValidAgainEvent
            {
                get
                {
                    return cacheValidAgainEvent;
                }
                set
                {
                    cacheValidAgainEvent = value;
                }
            }

        #endregion

        #region Constructors

            /// <summary>
            /// Each constructor creates its own wrapped table and three new unsignaled events.
            /// </summary>
            public ReadRequestCache()
                : base()
            {
                Hashtable theHashtable = new Hashtable();
                theReadVaCache = Hashtable.Synchronized(theHashtable);
                cacheInvalidEvent = new ManualResetEvent(false);
                cacheInvalidAckEvent = new ManualResetEvent(false);
                cacheValidAgainEvent = new ManualResetEvent(false);
            }

            /// <summary>
            /// cacheSize is the initial capacity and must not be negative. A load factor of 1 is
            /// the top of the 0.1 to 1.0 range that Hashtable accepts.
            /// </summary>
            public ReadRequestCache(Int32 cacheSize): base()
            {
                float loadFactor = (float)1;
                Hashtable theHashtable = new Hashtable(cacheSize, loadFactor);
                theReadVaCache = Hashtable.Synchronized(theHashtable);
                cacheInvalidEvent = new ManualResetEvent(false);
                cacheInvalidAckEvent = new ManualResetEvent(false);
                cacheValidAgainEvent = new ManualResetEvent(false);
            }

        #endregion

        #region Public Methods

            /// <summary>
            /// Only this method takes lockThis; all other operations rely on the synchronized
            /// wrapper alone.
            /// </summary>
            public void ResetCache()
            {
                lock (lockThis)
                {
                    theReadVaCache.Clear();
                }
            }

            public Int32 CacheSize()
            {
                return theReadVaCache.Count;
            }

            public void InsertVA(ReadWriteRequest theElement)
            {
                // A dual-key entry is logged as an error and then still stored under its bare VA.
                if (theElement.IsDualKeyStyle)
                    Form1.OPCLog.Error("ReadRequestCache::InsertRVA: Dual-key use in a single key cache");

                // Add throws ArgumentException when the VA is already present.
                theReadVaCache.Add(theElement.VA, theElement);
            }

            public void InsertRVA(ReadWriteRequest theElement, ushort resNumber)
            {
                if (!theElement.IsDualKeyStyle)
                    Form1.OPCLog.Error("ReadRequestCache::InsertVA: Single key use in a dual-key cache");

                // For resource 3 and VA 4096 the key is "3,4096"; invariant culture keeps it
                // independent of locale.
                string varKey = resNumber.ToString(CultureInfo.InvariantCulture) + "," +
                                theElement.VA.ToString(CultureInfo.InvariantCulture); ;

                theReadVaCache.Add(varKey, theElement);
            }

            /// <summary>
            /// Boxes VA as a uint, so it only finds entries added by InsertVA or the uint indexer.
            /// </summary>
            public bool IsInCacheVA(uint VA)
            {
                return theReadVaCache.ContainsKey(VA);
            }

            public bool IsInCacheRVA(string RES_VA)
            {
                return theReadVaCache.ContainsKey(RES_VA);
            }

            public Object AcquireLock()
            {
                return lockThis;
            }

        #endregion
    }
}

/*
 * Maps variable names to string keys of the form "resource,VA" and keeps a settable timestamp. It
 * also exposes a lock object through AcquireLock. Only ResetCache takes that lock itself; the
 * insert, the lookup and the indexer run without it, so coordinating them across threads rests on
 * callers locking the returned object.
 */
namespace ZalveLia.OPC.DA
{
    using System;
    using System.Collections;
    using System.Globalization;

    internal class LockCache
    {
        #region Public Properties

            public DateTime Timestamp
            {
                get
                {
                    return _timestamp;
                }
                set
                {
                    _timestamp = value;
                }
            }

            /// <summary>
            /// Expects the key format InsertLock builds, such as "3,4096" for resource 3 and VA
            /// 4096. Reading a missing key returns null, and setting a key adds or replaces its
            /// entry.
            /// </summary>
            public string this[string theKey_RES_VA]
            {
                get
                {
                    return (string)_lockList[theKey_RES_VA];
                }
                set
                {
                    _lockList[theKey_RES_VA] = value; ;
                }
            }

            public ICollection ValuesCollection
            {
                get
                {
                    return _lockList.Values;
                }
            }

        #endregion

        #region Private Fields

            private object lockThis = new object();
            private Hashtable _lockList = new Hashtable();
            private DateTime _timestamp;

        #endregion

        #region Constructors


            public LockCache()
                : base()
            {
               // Stays at DateTime.MinValue until a caller sets Timestamp.
               _timestamp = DateTime.MinValue;
            }

        #endregion

        #region Public Methods

            public void InsertLock(uint theVA, ushort resNumber, string varName)
            {
                // Invariant culture keeps the digits of the key the same under any locale, so
                // IsInCache and the indexer can build identical keys.
                string varKey = resNumber.ToString(CultureInfo.InvariantCulture) + "," +
                                theVA.ToString(CultureInfo.InvariantCulture); ;

                // Hashtable.Add throws ArgumentException if the same resource and VA pair is
                // inserted twice; the indexer setter replaces instead.
                _lockList.Add(varKey, varName);
            }

            public bool IsInCache(uint theVA, ushort resNumber)
            {
                string varKey = resNumber.ToString(CultureInfo.InvariantCulture) + "," +
                                theVA.ToString(CultureInfo.InvariantCulture);
                return _lockList.ContainsKey(varKey);
            }

            public void ResetCache()
            {
                lock (lockThis)
                {
                    _lockList.Clear();
                }
            }

            /// <summary>
            /// Returns the same object ResetCache locks on, so a caller holding it excludes a
            /// concurrent clear.
            /// </summary>
            public object AcquireLock()
            {
                return lockThis;
            }

            #endregion

    }
}

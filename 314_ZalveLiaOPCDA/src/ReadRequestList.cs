/*
 * Queue of pending ReadWriteRequest items for one resource number, along with a not-empty event, a
 * lock timestamp, a communication state and an overflow statistic. Add appends a request only if
 * no equal request is already queued and sets NotEmptyEvent; it counts every insert attempt and
 * every rejection. UpdateStatistic turns those counts into a percentage and restarts counting. The
 * indexer, Count, RemoveAt and Add all lock the object AcquireLock returns, so a caller holding
 * that lock can read and remove several items as one step. Nothing here resets NotEmptyEvent.
 */
namespace ZalveLia.OPC.DA
{
    using System;
    using System.Collections;
    using System.Threading;
    using ZalveLia.Opc.Api;

    /// <summary>
    /// Description résumée de ReadRequestList.
    /// </summary>
    internal class ReadRequestList
    {
        #region Private Fields

            private readonly object lockThis = new object();

            /// <summary>
            /// The ArrayList is wrapped as synchronized, and every member that touches it here also
            /// holds lockThis.
            /// </summary>
            private ArrayList theQueue;
            private DateTime theLockTimestamp = new DateTime(0);
            private IsaCommunicationState resCommState;
            private Mutex mutexThreadEnd = new Mutex();
            private ManualResetEvent notEmptyEvent;
            /// <summary>
            /// Starts at Int32.MaxValue; the constructor writes the same value again.
            /// </summary>
            private int readLockPendingMinCount = Int32.MaxValue;
            private int readPacketSizeMaxCount;
            /// <summary>
            /// Insert attempts and rejected duplicates since the last UpdateStatistic call.
            /// </summary>
            private long insertionCounter;
            private long missInsertionCounter;
            private float overflowPercentage;

        #endregion

        #region Public Properties

            public virtual uint theResourceNb
            {
                get;
                set;
            }

            public DateTime LockTimestamp
            {
                get
                {
                    return theLockTimestamp;
                }
                set
                {
                    theLockTimestamp = value;
                }
            }

            /// <summary>
            /// Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1.
            /// </summary>
            public ReadWriteRequest this[int index]
            {
                get
                {
                    ReadWriteRequest theElement;
                    lock (lockThis)
                    {
                        theElement = (ReadWriteRequest)theQueue[index];
                    }
                    return theElement;
                }
            }

            public int Count
            {
                get
                {
                    int counter;
                    lock (lockThis)
                    {
                        counter = theQueue.Count;
                    }
                    return counter;
                }
            }

            public IsaCommunicationState ResCommState
            {
                get
                {
                    return resCommState;
                }
                set
                {
                    resCommState = value;
                }
            }

            public Int32 ReadLockPendingMinCount
            {
                get
                {
                    return readLockPendingMinCount;
                }
                set
                {
                    readLockPendingMinCount = value;
                }
            }

            public Int32 ReadPacketSizeMaxCount
            {
                get
                {
                    return readPacketSizeMaxCount;
                }
                set
                {
                    readPacketSizeMaxCount = value;
                }
            }

            public Mutex MutexThreadEnd
            {
                get
                {
                    return mutexThreadEnd;
                }
            }

            /// <summary>
            /// Reading the field under the lock returns the event created in the constructor.
            /// </summary>
            public ManualResetEvent NotEmptyEvent
            {
                get
                {
                    ManualResetEvent theManualResetEvent;
                    lock (lockThis)
                    {
                        theManualResetEvent = notEmptyEvent;
                    }
                    return theManualResetEvent;
                }
            }

            public float OverflowPercentage
            {
                get
                {
                    return overflowPercentage;
                }
            }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts in IsaComState_INITIAL with an empty queue and an unsignaled event.
        /// </summary>
        public ReadRequestList(uint resNb): base()
        {
            lock (lockThis)
            {
                ArrayList arrayList = new ArrayList();
                theQueue = ArrayList.Synchronized(arrayList);
                notEmptyEvent = new ManualResetEvent(false);
                theResourceNb = resNb;
                resCommState = IsaCommunicationState.IsaComState_INITIAL;
                readLockPendingMinCount = Int32.MaxValue;
            }
        }

        #endregion

        #region Public Methods

            /// <summary>
            /// Throws ArgumentOutOfRangeException for an invalid index; the event stays set even
            /// when the queue becomes empty.
            /// </summary>
            public void RemoveAt(int index)
            {
                lock (lockThis)
                {
                    theQueue.RemoveAt(index);
                }
            }

            public bool Add(ReadWriteRequest newRequest)
            {
                lock (lockThis)
                {
                    insertionCounter++;
                    // Contains scans the queue with ReadWriteRequest.Equals. Two requests for the
                    // same VA and key style count as duplicates even when they are different
                    // objects.
                    if (theQueue.Contains(newRequest))
                    {
                        missInsertionCounter++;
                        return false;
                    }

                    // The event is set and the item appended under the same lock, so a waiter that
                    // takes the lock after waking sees the item.
                    notEmptyEvent.Set();
                    theQueue.Add(newRequest);
                }
                return true;
            }

            public Object AcquireLock()
            {
                return lockThis;
            }

            public void UpdateStatistic()
            {
                lock (lockThis)
                {
                    overflowPercentage = 0;
                    if (insertionCounter != 0)
                        overflowPercentage = ((missInsertionCounter * 100) / insertionCounter);
                    // Counters restart, so each percentage covers only the period since the
                    // previous call.
                    missInsertionCounter = 0;
                    insertionCounter = 0;
                }
            }

        #endregion
    }
}

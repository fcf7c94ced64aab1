using System;
using System.Threading;
using System.Diagnostics;

// This is a simple debugging helper class to record which thread the assembly's classes are
// instantiated in - the theory is that there is a possible threading problem because it is
// sometimes called from the UI thread as well as from the Tasking thread.
// This class is thread safe.

namespace DALMELIO.DrvAPI
{
    /// <summary>
    /// Compares threads by both the managed ID and the OS thread ID, so two snapshots taken on the
    /// same thread compare equal.
    /// </summary>
    [DebuggerStepThrough]
    public class ThreadID
    {
        // entirely thread safe

        int m_ManagedThreadID;
        int m_UnmanagedThreadID;

        public int ManagedThreadID { get { return m_ManagedThreadID; } }
        public int UnmanagedThreadID { get { return m_UnmanagedThreadID; } }
        /// <summary>
        /// Each read takes a fresh snapshot of the calling thread.
        /// </summary>
        public static ThreadID Current { get { return new ThreadID();} }

        public ThreadID()
        {
            m_ManagedThreadID = Thread.CurrentThread.ManagedThreadId;
            m_UnmanagedThreadID = AppDomain.GetCurrentThreadId();
        }

        public override bool Equals(object obj)
        {
            ThreadID other = obj as ThreadID;
            return other != null && other.m_ManagedThreadID == m_ManagedThreadID &&
                other.m_UnmanagedThreadID == m_UnmanagedThreadID;
        }

        /// <summary>
        /// The OS ID is combined with the managed ID with its 16-bit halves swapped. Example:
        /// managed 0x00010002 with OS ID 0 gives 0x00020001.
        /// </summary>
        public override int GetHashCode()
        {
            uint hash = (uint)m_UnmanagedThreadID;
            hash += (uint)((m_ManagedThreadID & 0x0FFFF) << 16);
            hash += (uint)(((Int64)m_ManagedThreadID & 0xFFFF0000) >> 16);
            return (int)hash;
        }

        public static bool operator ==(ThreadID id1, ThreadID id2)
        {
            if (((object)id1) == ((object)id2))
                return true;

            if (((object)id1) == null || ((object)id2) == null)
                return false;

            return id1.m_ManagedThreadID == id2.m_ManagedThreadID &&
                id1.m_UnmanagedThreadID == id2.m_UnmanagedThreadID;
        }

        public static bool operator !=(ThreadID id1, ThreadID id2)
        {
            return !(id1 == id2);
        }
    }   
}

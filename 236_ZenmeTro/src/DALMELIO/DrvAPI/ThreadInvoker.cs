/*
 * Captures a thread together with its SynchronizationContext and marshals delegate calls onto it,
 * alongside shared helpers for waiting and hashing. ThreadInvoker.Current snapshots the calling
 * thread. TryThreadInvoke posts a call through the context and blocks until the call signals a
 * ManualResetEvent or the timeout runs out, while BeginThreadInvoke posts without waiting.
 * IntHashAlgorithm supplies a table-driven CRC-32 that combines field hashes here and in DpiMsg.
 * WeakEventHandler keeps subscribers only as long as their targets live, queues adds and removes
 * while its list lock is busy, and prunes dead entries during Invoke.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;

namespace DALMELIO.DrvAPI
{
    public sealed class ThreadInvoker : IEquatable<ThreadInvoker>
    {
		/// <summary>
		/// A single static WaitCallback bound to BeginInvokeCall, which expects a BeginInvokeData
		/// as its state object.
		/// </summary>
		private static WaitCallback m_beginInvokeCall = new WaitCallback(BeginInvokeCall);
        /// <summary>
        /// The thread is held weakly so that a snapshot does not keep a finished thread alive; the
        /// Thread property returns null once the thread is collected.
        /// </summary>
        private WeakReference<Thread> m_thread;
        private SynchronizationContext m_context;
        public Thread Thread { [DebuggerStepThrough] get { return m_thread.Target; } }
        public SynchronizationContext Context { [DebuggerStepThrough] get { return m_context; } }
        /// <summary>
        /// This is -1 milliseconds, the value that WaitOne and WaitHandle.WaitAll treat as "wait
        /// forever".
        /// </summary>
        public static readonly TimeSpan InfiniteTimeout = new TimeSpan(0, 0, 0, 0, Timeout.Infinite);
        /// <summary>
        /// Computed once in the constructor and returned by GetHashCode, so the hash stays fixed
        /// even after the weak thread reference is cleared.
        /// </summary>
        private int m_hash;

        /// <summary>
        /// Static across all instances. It is set after the first snapshot on managed thread 1 has
        /// created a throwaway Control, so later snapshots there skip that step.
        /// </summary>
        private static bool m_createdOnMainThread = false;
        
        /// <summary>
        /// Per-call state for a blocking invoke. TryInvoke2 stores the delegate's result in
        /// RetValue and sets Reset when the call is done.
        /// </summary>
        private class ThreadInvokerData : BeginInvokeData
        {
            public object RetValue { get; set; }
            public ManualResetEvent Reset { get; set; }
        }
        
        /// <summary>
        /// BeginInvokeCall applies passedCultureInfo as the UI culture of the thread that runs the
        /// call.
        /// </summary>
        internal class BeginInvokeData
        { 
            public Delegate Method { get; set; }
            public object[] Args { get; set; }
            public CultureInfo passedCultureInfo { get; set; }
        }


        /// <summary>
        /// A reference holder that lets the Conditional retry method report success back, because
        /// Conditional methods must return void.
        /// </summary>
        private class RetryData
        {
            public bool Success { get; set; }

            public RetryData() { Success = false; }
        }

        #region Initializor
        public static ThreadInvoker Current { [DebuggerStepThrough] get { return new ThreadInvoker(); } }

        /// <summary>
        /// Without a context there is nothing to post to, so every invoke method throws
        /// InvalidOperationException when this is false.
        /// </summary>
        public bool CanInvoke { [DebuggerStepThrough] get { return m_context != null; } }

        private ThreadInvoker()
        { // NOTE: The constructor is private, so it can only be reached through Current
            // - the reason for it is to create a snapshot of the current thread
            Thread currentThread = Thread.CurrentThread;

            m_thread = new WeakReference<Thread>(currentThread);
            m_context = SynchronizationContext.Current;

            // Managed thread id 1 is treated as the UI thread. If that thread has no context, or
            // only the base SynchronizationContext (whose Post runs on the thread pool), a Windows
            // Forms context is obtained instead.
            if (currentThread.ManagedThreadId == 1) // the main thread
            {
                if (m_context == null || m_context.GetType() == typeof(SynchronizationContext))
                {
                    if (!m_createdOnMainThread)
                    {
                        // Creating and disposing a Control on this thread lets Windows Forms
                        // install its own context. Current is read again afterwards, and if that
                        // still fails, a WindowsFormsSynchronizationContext is created directly.
                        using (Control ctrl = new Control())
                        {
                            ctrl.CreateControl();
                        }

                        // check the context again
                        m_context = SynchronizationContext.Current;
                        m_createdOnMainThread = true;

                        if (m_context == null || m_context.GetType() == typeof(SynchronizationContext))
                            m_context = new WindowsFormsSynchronizationContext();
                    }
                    else
                       m_context = new WindowsFormsSynchronizationContext();
                }
            }

            // A snapshot without a context hashes by the Thread object alone. Otherwise the
            // context and the thread are combined by running the CRC over their hash codes.
            if (m_context == null)
                m_hash = currentThread.GetHashCode();
            else
                m_hash = IntHashAlgorithm.GetHashCode(m_context, currentThread);
        }

        #endregion

        #region Standard Stuff

        /// <summary>
        /// Delegates to the typed Equals. Any object that is not a ThreadInvoker becomes null and
        /// compares false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ThreadInvoker);
        }

        public override int GetHashCode()
        {
            return m_hash;
        }

        #endregion


        public CultureInfo passedCultureInfo { get; set; }


        /// <summary>
        /// Reads the handler under a lock on sender and calls it outside the lock, so subscribers
        /// do not run while the lock is held. A null handler means nothing is called, and a null
        /// sender makes the lock statement throw ArgumentNullException.
        /// </summary>
        [DebuggerStepThrough]
        public static void InvokeEvent<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            EventHandler<T> evt;

            lock (sender)
            {
                evt = handler;                
            }

            if (evt != null)
                evt(sender, e);
        }


        /// <summary>
        /// Runs a BeginInvokeData on the receiving thread after copying its UI culture there. Any
        /// exception, including one thrown by the delegate, is swallowed.
        /// </summary>
        private static void BeginInvokeCall(object o)
        {
            try
            {
                BeginInvokeData data = o as BeginInvokeData;
                Thread.CurrentThread.CurrentUICulture = data.passedCultureInfo; //Push out the current culture info to the other thread
                
                data.Method.DynamicInvoke(data.Args);
            }
            catch (Exception)
            {
            }
        }


        [DebuggerStepThrough]
        public static bool WaitAll(WaitHandle[] waitHandles)
        {
            // The infinite overload passes -1 ms, which the TimeSpan overload treats as having no
            // deadline.
            return WaitAll(waitHandles, new TimeSpan(0, 0, 0, 0, Timeout.Infinite));
        }

        [DebuggerStepThrough]
        public static bool WaitAll(WaitHandle[] waitHandles, int millisecondsTimeout)
        {
            return WaitAll(waitHandles, new TimeSpan(0, 0, 0, 0, millisecondsTimeout));
        }

        [DebuggerStepThrough]
        public static bool WaitAll(WaitHandle[] waitHandles, TimeSpan timeout)
        {
            // WaitHandle.WaitAll with several handles is not supported on an STA thread, so only
            // MTA threads call it directly.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.MTA)
                return WaitHandle.WaitAll(waitHandles, timeout);

            // If we get here we need to do some messy stuff to deal with STA threads
            // we can't manage to call WaitHandle.WaitAll from an STA thread

            DateTime endTime = DateTime.UtcNow + timeout;
            // Starts as infinite and stays infinite when the caller's timeout is negative.
            TimeSpan currentTimeout = new TimeSpan(0, 0, 0, 0, Timeout.Infinite);

            // Handles are waited on one at a time against one shared deadline. Example: with a 5 s
            // timeout, if the first handle takes 2 s, about 3 s remain for the rest. An empty
            // array returns true.
            foreach (WaitHandle wh in waitHandles)
            {
                if (timeout.TotalMilliseconds >= 0)
                {
                    currentTimeout = endTime - DateTime.UtcNow;
                    // The deadline had already passed before this handle was reached.
                    if (currentTimeout.TotalMilliseconds < 0)
                        return false;
                }

                if (!wh.WaitOne(currentTimeout))
                    return false;
            }

            return true;            
        }


        /// <summary>
        /// Runs method on the captured thread and reports whether it finished within timeout;
        /// retValue receives the delegate's result only on success. When called from the captured
        /// thread itself, the method runs inline, with no post and no wait.
        /// </summary>
        [DebuggerStepThrough]
        public bool TryThreadInvoke(TimeSpan timeout, Delegate method,out object retValue, params object[] args)
        {
            retValue = null;
            if (!CanInvoke)
                throw new InvalidOperationException("Cannot invoke - no valid SynchronizationContext exists for this ThreadInvoker");
            if (Equals(Current))
            {
                retValue = method.DynamicInvoke(args);
                return true;
            }

            bool retVal = true;

            // TryInvoke2 sets the event in a finally block, so it fires even if the method throws;
            // in that case RetValue stays null.
            ThreadInvokerData data = new ThreadInvokerData() { Method = method, Args = args, Reset = new ManualResetEvent(false) };
                       
            try
            {                
                // Post returns immediately. If posting itself fails, the call counts as not
                // invoked.
                m_context.Post(TryInvoke2, data);                
            }
            catch 
            {
                retVal=false;
            }

            if (retVal)
                retVal = data.Reset.WaitOne(timeout, false); 


            //This delay could be used to trap problem methods
            if (retVal==false)
            {                 
                // A timeout gets one more chance through TryInvoke_Retry. That method exists only
                // in DEBUG builds; in other builds the call is dropped and retData.Success stays
                // false.
                RetryData retData = new RetryData();

                TryInvoke_Retry(data, timeout, retData); //Try an alternative to see if the issue is in fact just a timeout

                retVal = retData.Success;
            }

            // After a timeout, retValue stays null even if the call later completes on the other
            // thread.
            if (retVal)
                retValue = data.RetValue;
            
            return retVal;

        }
        
        /// <summary>
        /// Works like the overload above but discards the result. Here a failed Post skips both the
        /// wait and the retry.
        /// </summary>
        [DebuggerStepThrough]
        public bool TryThreadInvoke(TimeSpan timeout, Delegate method, params object[] args)
        {
            if (!CanInvoke)
                throw new InvalidOperationException("Cannot invoke - no valid SynchronizationContext exists for this ThreadInvoker");
            if (Equals(Current))
            {
                method.DynamicInvoke(args);
                return true;
            }

            bool retVal = true;
            
            ThreadInvokerData data = new ThreadInvokerData() { Method = method,Args = args,Reset = new ManualResetEvent(false) };
            try
            {
                m_context.Post(TryInvoke2, data);
            }
            catch 
            {
                retVal =false;
            }

            if (retVal)
		    {
                retVal = data.Reset.WaitOne(timeout, false);

                //This delay could be used to trap problem methods
                if (retVal == false)
                {
                    RetryData retData = new RetryData();

                    TryInvoke_Retry(data, timeout, retData); //Try an alternative to see if the issue is in fact just a timeout

                    retVal = retData.Success;
                }
            }                
                 
            return retVal;
        }

        /// <summary>
        /// Posts the call and returns at once. A failed Post is ignored, and the Reset event that
        /// TryInvoke2 sets is never waited on.
        /// </summary>
        [DebuggerStepThrough]
        public void BeginThreadInvoke(Delegate method, params object[] args)
        {
            if ( !CanInvoke)
                throw new InvalidOperationException("Cannot invoke - no valid SynchronizationContext exists for this ThreadInvoker");

            ThreadInvokerData data = new ThreadInvokerData() { Method = method, Args = args, Reset = new ManualResetEvent(false) };
            try
            {
                m_context.Post(TryInvoke2, data);
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Calls to this method are omitted unless DEBUG is defined. With a debugger attached, it
        /// waits up to ten more rounds of half the timeout each; for example, a 2000 ms timeout
        /// allows 10 × 1000 ms more. A call that finishes within that extra time still counts as
        /// success.
        /// </summary>
        [Conditional("DEBUG")]
        private static void TryInvoke_Retry(ThreadInvokerData data, TimeSpan timeout,RetryData retData)
        {
            if (Debugger.IsAttached)
            {
                    for (int i = 0; i < 10; i++)
                    { 
                        if (data.Reset.WaitOne((int)timeout.TotalMilliseconds / 2, false))
                        {
                            retData.Success=true;
                            return;
                        }
                    }
                
            }
        }


        /// <summary>
        /// Runs on the target thread through Post. It stores the result, passes any exception to
        /// ComplainAboutException (which only exists in DEBUG builds, so elsewhere the exception is
        /// just swallowed), and always sets Reset so the waiting caller wakes.
        /// </summary>
        [DebuggerStepThrough]
        private static void TryInvoke2(object o)
        {
            ThreadInvokerData data = (ThreadInvokerData)o;
            try
            {
                data.RetValue = data.Method.DynamicInvoke(data.Args);
            }
            catch (Exception e)
            {
                ComplainAboutException(e);
            }
            finally
            {
                data.Reset.Set();
            }
        }

        /// <summary>
        /// Walks the InnerException chain into a stack so the innermost exception prints first.
        /// Each entry shows its message and stack trace, entries are separated by dashed lines, and
        /// the text appears in a MessageBox. Calls are omitted from non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void ComplainAboutException(Exception e)
        {
            StringBuilder log = new StringBuilder();
            Stack<Exception> exceptions = new Stack<Exception>();
            
            while (e != null)
	        {
                exceptions.Push(e);
                e = e.InnerException;
	        }

            while (exceptions.Count > 0)
            {
                e = exceptions.Pop();
                log.AppendLine(e.Message);
                log.AppendLine();
                log.Append(e.StackTrace);
                if (exceptions.Count > 0)
                {
                    log.AppendLine();
                    log.AppendLine();
                    log.AppendLine("-----------------------------------------------");
                }
            }

            MessageBox.Show(log.ToString());
        }

        #region IEquatable<ThreadInvoker> Members

        /// <summary>
        /// While this snapshot's thread is alive, equality means the same Thread object. If this
        /// snapshot's thread has been collected, a live other thread is unequal, and when both
        /// threads are gone the contexts are compared by reference.
        /// </summary>
        public bool Equals(ThreadInvoker other)
        {
            if (other == null)
                return false;

            Thread t1 = m_thread.Target;
            Thread t2 = other.m_thread.Target;

            // If the first WeakReference hasn't been collected, compare the threads by reference
            if (t1 != null)
            {
                if (t1 == t2)
                    return true;

                return false;
            }

            if (t2 != null)
                return false;

            return ReferenceEquals(m_context, other.m_context);
        }

        #endregion
    }

    /// <summary>
    /// A typed wrapper whose Target returns null both when the object has been collected and when
    /// it is not a T.
    /// </summary>
    [DebuggerStepThrough]
    public sealed class WeakReference<T> : WeakReference where T : class
    {
        public WeakReference(T target) : base(target) { }
        public WeakReference(T target, bool trackResurection) : base(target, trackResurection) { }

        public new T Target { get { return base.Target as T; } set { base.Target = value; } }
    }

    /// <summary>
    /// A table-driven CRC-32 using the 0x04C11DB7 polynomial in reflected form, with an all-ones
    /// start value and final XOR. It serves as a hash combiner over bytes, ints or the hash codes
    /// of objects.
    /// </summary>
    public static class IntHashAlgorithm
    {
        private const int PolynomialWidth = 32;
        private const int Polynomial = 0x04C11DB7;
        public const int DefaultInitValue = 0;
        private const bool ReflectInput = true;
        private const uint XorToOutput = 0xFFFFFFFF;
        private static int[] s_crcTable;

        /// <summary>
        /// Builds the 256-entry table. Each index is bit-reversed over 8 bits, shifted into the top
        /// byte and reduced by the polynomial over eight shifts, and the 32-bit result is reversed
        /// back, giving the table for the right-shifting form.
        /// </summary>
        static IntHashAlgorithm() // Simulates C++ global
        {
            s_crcTable = new int[256];
            int tmp, crc;
            int highBit = BitMask(PolynomialWidth - 1);

            for (int loop = 0; loop < s_crcTable.Length; loop++)
            {
                crc = loop;
                crc = Reflect(crc, 8);
                tmp = crc << 24;

                for (int loop2 = 0; loop2 < 8; loop2++)
                {
                    if ((tmp & highBit) != 0)
                        tmp = (tmp << 1) ^ Polynomial;
                    else
                        tmp = tmp << 1;
                }

                tmp = Reflect(tmp, PolynomialWidth);
                crc = tmp;
                // MakeMask(32) is 0xFFFFFFFF, so this keeps all bits.
                s_crcTable[loop] = crc & MakeMask(PolynomialWidth);
            }
        }

        public static int GetHashCode(params byte[] data)
        {
            return GetHashCode(data, DefaultInitValue);
        }

        public static int GetHashCode(byte[] data, int initValue)
        {
            return GetHashCode((IList<byte>)data, initValue);
        }

        public static int GetHashCode(IList<byte> data)
        {
            return GetHashCode(data, DefaultInitValue);
        }

        public static int GetHashCode(IList<byte> data, int initValue)
        {
            // initValue is XORed with all ones on entry, and the result is XORed again on exit, so
            // the default of 0 starts the register at 0xFFFFFFFF as in standard CRC-32.
            uint retVal = (uint)(initValue ^ XorToOutput);

            for (int loop = 0; loop < data.Count; loop++)
            {
                // Each byte is XORed with the low byte of the register to pick a table entry; the
                // register then shifts right eight bits and takes that entry in.
                retVal = (uint)(s_crcTable[(retVal ^ (byte)data[loop]) & 0xFF] ^ ((retVal >> 8) & 0x00FFFFFF));
            }

            return (int)((retVal ^ XorToOutput));
        }

        public static int GetHashCode(params int[] values)
        {
            return GetHashCode(values, 0);
        }

        public static int GetHashCode(int[] values, int initValue)
        {
            // Each int becomes four bytes in the machine's byte order, so results depend on
            // endianness.
            List<byte> vals = new List<byte>(values.Length * 4);
            foreach (int val in values)
                vals.AddRange(BitConverter.GetBytes(val));

            return GetHashCode(vals, initValue);
        }

        public static int GetHashCode(params object[] objects)
        {
            return GetHashCode(objects, DefaultInitValue);
        }

        public static int GetHashCode(object[] objects, int initValue)
        {
            // Null objects are skipped, so (null, x) hashes the same as (x). Every other object
            // adds the four bytes of its own GetHashCode.
            List<byte> vals = new List<byte>(objects.Length * 4);
            foreach (object obj in objects)
            {
                if (obj != null)
				{
                    vals.AddRange(BitConverter.GetBytes(obj.GetHashCode()));
				}
			}
            return GetHashCode(vals, initValue);
        }


        /// <summary>
        /// Returns an integer representation of a bit mask
        /// </summary>
        /// <param name="x">This input represents a 0 based index
        /// to the bit you want to flip. The output sets that bit to 1
        /// 2 = 00000000 00000000 00000000 00000100</param>
        /// <returns></returns>
        private static int BitMask(int x) { return 1 << x; }

        /// <summary>
        /// Reverses a select number of bits
        /// eg. 101101 -> 101101 or 1101111101 -> 1011111011
        /// this is for assitance in the CRC method
        /// and wont be valid outside its usage within this library
        /// </summary>
        /// <param name="bitPatternToReflect">input binary equation to reverse</param>
        /// <param name="bitsToReflect">how many bits int he expression you want reversed</param>
        /// <returns>a 32 bit integer</returns>
        private static int Reflect(int bitPatternToReflect, int bitsToReflect)
        {
            int inputPattern = bitPatternToReflect;

            // Only the low bitsToReflect bits are rewritten, and higher bits of the input are
            // kept; table building calls this with 8 on indices below 256 and with 32.
            for (int loop = 0; loop < bitsToReflect; loop++)
            {

                if ((inputPattern & 0x1) != 0)
                    bitPatternToReflect |= BitMask(bitsToReflect - 1 - loop);
                else
                    bitPatternToReflect &= ~BitMask(bitsToReflect - 1 - loop);

                inputPattern >>= 1;
            }
            return bitPatternToReflect;
        }

        /// <summary>
        /// Makes a bit mask of length l
        /// </summary>
        /// <param name="maskBits">number of low-order bits set to 1 in the mask</param>
        /// <returns></returns>
        private static int MakeMask(int maskBits)
        {
            // Built through a long shift so that a maskBits of 32 gives all ones: ((2^31 − 1) <<
            // 1) | 1 = 0xFFFFFFFF.
            return (int)(((1L << (maskBits - 1)) - 1) << 1 | 1);
        }

    }

    /// <summary>
    /// Weak Event Handler
    /// </summary>
    public class WeakEventHandler<T> where T : EventArgs
    {
        /// <summary>
        /// One entry per subscribed delegate. The listener is held weakly, and the delegate itself
        /// lives only in a DelegateInfo2 that WeakDelInfo also holds weakly. GetHashCode returns 1
        /// for every entry, so matching rests on Equals alone.
        /// </summary>
        private class DelegateInfo
        {
            ~DelegateInfo()
            {
                // Read by DelegateInfo2's finalizer, which may run on the finalizer thread, hence
                // the field is volatile.
                bIsCollected = true;
            }

            /// <summary>
            /// An InvalidOperationException from a WeakReference whose handle is no longer valid is
            /// treated as a dead listener.
            /// </summary>
            public object GetListener()
            {
                try
                {

                    return WeakListener.Target;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }

            public bool GetListenerIsAlive()
            {
                try
                {
                    return WeakListener.IsAlive;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }

            public WeakReference WeakListener;
            public bool StaticTarget;
            public WeakReference WeakDelInfo;
            public EventHandler<T> TestHandler;
            public System.Reflection.MethodInfo Method;
            public WeakEventHandler<T> Owner;

            public volatile bool bIsCollected;

            /// <summary>
            /// Called by List.Remove with a probe from DoTryRemove that carries only TestHandler.
            /// An entry whose non-static listener is gone never matches. While the delegate holder
            /// is alive, the delegates are compared directly; otherwise the listener and the
            /// MethodInfo are compared.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj))
                    return true;

                object listener = GetListener();
                if (!StaticTarget && listener == null)
                    return false;

                DelegateInfo del = (DelegateInfo)obj;
                if (del.TestHandler == null)
                    return false;

                DelegateInfo2 del2 = (DelegateInfo2)WeakDelInfo.Target;
                if (del2 != null) // If the target object hasnt expired
                    return del2.del.Equals(del.TestHandler);
                else
                    return object.Equals(listener, del.TestHandler.Target) &&
                        Method.Equals(del.TestHandler.Method);

            }

            public override int GetHashCode()
            {
                return 1;
            }
        }

        /// <summary>
        /// The only holder of the strong delegate, and reachable only weakly, so every collection
        /// runs its finalizer. While the listener lives, or the target is static, it resurrects
        /// itself: a fresh weak reference plus ReRegisterForFinalize keeps it usable. Once the
        /// listener is dead, it removes its entry from the owner's list, but only if the list lock
        /// can be taken without waiting.
        /// </summary>
        private class DelegateInfo2
        {
            ~DelegateInfo2()
            {
                if (owner.bIsCollected || Environment.HasShutdownStarted)
                    return;

                if (owner.StaticTarget || owner.GetListenerIsAlive())
                {
                    owner.WeakDelInfo = new WeakReference(this);
                    GC.ReRegisterForFinalize(this);
                }
                else
                {
                    if (Monitor.TryEnter(owner.Owner.m_DelInfo))
                    {
                        try
                        {
                            // Suppresses the entry's finalizer, so bIsCollected stays false for an
                            // entry removed this way.
                            GC.SuppressFinalize(owner);
                            owner.Owner.m_DelInfo.Remove(owner);
                        }
                        finally
                        {
                            Monitor.Exit(owner.Owner.m_DelInfo);
                        }
                    }
                }
            }

            public EventHandler<T> del;

            public DelegateInfo owner;
        }

        /// <summary>
        /// Holds the live entries. Its monitor is the lock shared by Invoke, DoTryAdd, DoTryRemove
        /// and the DelegateInfo2 finalizer.
        /// </summary>
        private List<DelegateInfo> m_DelInfo = new List<DelegateInfo>();

        /// <summary>
        /// Handlers waiting for the m_DelInfo lock; DoTryAdd applies them once the lock is free.
        /// </summary>
        private List<EventHandler<T>> m_ToAdd = new List<EventHandler<T>>();

        private List<EventHandler<T>> m_ToRemove = new List<EventHandler<T>>();

        /// <summary>
        /// Counts active Invoke calls that hold the lock. Because the lock is reentrant, a handler
        /// on the same thread could otherwise remove entries in the middle of the loop.
        /// </summary>
        private int m_InvokeDepth;

        public WeakEventHandler()
        {
        }

        /// <summary>
        /// Handlers run newest first, while m_DelInfo is locked, so a slow handler also delays
        /// pending adds and removes.
        /// </summary>
        public void Invoke(object sender, T e)
        {
            // Try to perform any pending Add or Remove operations.
            DoTryRemove();
            DoTryAdd();

            int loop;

            lock (m_DelInfo)
            {
                m_InvokeDepth++;
                try
                {
                    // Walking backwards lets RemoveAt drop the current entry without shifting
                    // entries that are still to be visited.
                    for (loop = m_DelInfo.Count - 1; loop >= 0; --loop)
                    {
                        DelegateInfo2 delInfo = (DelegateInfo2)m_DelInfo[loop].WeakDelInfo.Target;

                        // A missing delegate holder with a live listener means the DelegateInfo2
                        // is waiting on its resurrecting finalizer. Waiting for pending finalizers
                        // lets it publish a new weak reference before the retry.
                        if (delInfo == null)
                        {
                            if (!m_DelInfo[loop].StaticTarget && !m_DelInfo[loop].WeakListener.IsAlive)
                            {
                                m_DelInfo.RemoveAt(loop);
                                continue;
                            }

                            GC.WaitForPendingFinalizers();

                            delInfo = (DelegateInfo2)m_DelInfo[loop].WeakDelInfo.Target;
                            if (delInfo == null)
                                continue;
                        }

                        delInfo.del(sender, e);
                    }
                }
                finally
                {
                    m_InvokeDepth--;
                }
            }
        }

        /// <summary>
        /// Queues the handler and tries to apply it at once. If the list is busy, the handler is
        /// applied on the next Add, Remove or Invoke. Null handlers are ignored.
        /// </summary>
        public void Add(EventHandler<T> handler)
        {
            if (handler == null)
                return;

            lock (m_ToAdd)
            {
                m_ToAdd.Add(handler);
            }

            // Try to perform any pending Add or Remove operations.
            DoTryAdd();
        }

        private void DoTryAdd()
        {
            // Try to get the lock -- if we can't, we'll do this later but we don't block here...
            if (!Monitor.TryEnter(m_DelInfo))
                return;

            try
            {
                lock (m_ToAdd)
                {
                    // Add in all the delegates in the queue

                    foreach (EventHandler<T> del in m_ToAdd)
                    {
                        // A multicast handler is split into one entry per target and method.
                        Delegate[] delInvocs = del.GetInvocationList();
                        if (delInvocs == null || delInvocs.Length == 0)
                            return;

                        foreach (Delegate d in delInvocs)
                        {
                            DelegateInfo info = new DelegateInfo();
                            // A null Target marks a static method, and such entries are never
                            // pruned for a dead listener.
                            info.StaticTarget = d.Target == null;
                            info.WeakListener = new WeakReference(d.Target);
                            info.Owner = this;
                            DelegateInfo2 del2 = new DelegateInfo2();
                            del2.del = (EventHandler<T>)d;
                            del2.owner = info;
                            info.WeakDelInfo = new WeakReference(del2);
                            info.Method = d.Method;
                            m_DelInfo.Add(info);
                        }
                    }

                    m_ToAdd.Clear();
                }
            }
            finally
            {
                Monitor.Exit(m_DelInfo);
            }
        }

        /// <summary>
        /// Like Add, removal is queued; it is applied when the lock is free and no Invoke is
        /// running.
        /// </summary>
        public void Remove(EventHandler<T> handler)
        {
            if (handler == null)
                return;

            lock (m_ToRemove)
            {
                m_ToRemove.Add(handler);
            }

            DoTryRemove();
        }

        private void DoTryRemove()
        {
            // Try to grab the lock -- if we can't, that's fine because we will retry later (and we don't block here)
            if (!Monitor.TryEnter(m_DelInfo))
                return;

            try
            {
                // While Invoke is walking the list on this thread, the queue is kept for later.
                if (m_InvokeDepth > 0)
                    return;

                lock (m_ToRemove)
                {
                    // Remove delegates in queue
                    foreach (EventHandler<T> del in m_ToRemove)
                    {
                        Delegate[] delInvocs = del.GetInvocationList();
                        if (delInvocs == null || delInvocs.Length == 0)
                            return;

                        foreach (Delegate d in delInvocs)
                        {
                            // A probe entry that holds only TestHandler. List.Remove finds the
                            // first stored entry whose Equals accepts it, so each call drops one
                            // matching subscription.
                            DelegateInfo delInfo = new DelegateInfo();
                            delInfo.TestHandler = (EventHandler<T>)d;
                            m_DelInfo.Remove(delInfo);
                        }
                    }

                    m_ToRemove.Clear();
                }
            }
            finally
            {
                Monitor.Exit(m_DelInfo);
            }
        }
    }
}

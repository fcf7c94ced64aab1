using LORLEVEX.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Manages invoking methods across threads.
    /// </summary>
    public sealed class ThreadInvoker : IEquatable<ThreadInvoker>, IThreadInvoker
    {
        #region Fields, Indexers, Properties, and Events
        /// <summary>
        /// The thread that the method will be invoked on.
        /// </summary>
        /// <remarks>This is a WeakReference because we do not want to keep the Thread alive</remarks>
        WeakReference<Thread> m_thread;

        /// <summary>
        /// The <see cref="SynchronizationContext"/> to use when invoking the method.
        /// </summary>
        SynchronizationContext m_context;

        /// <summary>
        /// Computed once in the constructor and returned unchanged by GetHashCode.
        /// </summary>
        int m_hash;

        /// <summary>
        /// An infinite time span.
        /// </summary>
        /// <value>An infinite time span.</value>
        public static readonly TimeSpan InfiniteTimeout = new TimeSpan(0, 0, 0, 0, -1);

        /// <summary>
        /// The target <see cref="System.Threading.Thread"/> for cross-thread invokes.
        /// </summary>
        /// <value>The target <see cref="System.Threading.Thread"/> for cross-thread invokes.</value>
        public Thread Thread
        {
            // Null once the thread has been collected, so callers must handle a null result.
            [DebuggerStepThrough]
            get => m_thread.TryGetTarget(out var th) ? th : null;
        }

        /// <summary>
        /// The target <see cref="SynchronizationContext"/> for cross-thread invokes.
        /// </summary>
        /// <value>The target <see cref="SynchronizationContext"/> for cross-thread invokes.</value>
        /// <remarks>
        /// In general, this is a <see cref="WindowsFormsSynchronizationContext"/>.
        /// </remarks>
        public SynchronizationContext Context
        {
            [DebuggerStepThrough]
            get => m_context;
        }

        /// <summary>
        /// The <see cref="ThreadInvoker"/> for the current thread.
        /// </summary>
        /// <value>The <see cref="ThreadInvoker"/> for the current thread.</value>
        /// <remarks>
        /// If the current thread has no <see cref="SynchronizationContext"/>, the
        /// <see cref="AsyncInvoker"/> instance is returned instead.
        /// </remarks>
        public static IThreadInvoker Current
        {
            [DebuggerStepThrough]
            get
            {
                // A new instance is built on every read. On managed thread id 1 the first read may
                // create a Windows Forms control.
                ThreadInvoker currentInvoker = new ThreadInvoker();

                // Only threads other than managed id 1 can reach the AsyncInvoker branch, since
                // the constructor always gives that thread a context.
                if (currentInvoker.m_context.IsNull())
                {
                    return AsyncInvoker.Instance;
                }
                else
                {
                    return currentInvoker;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the method will be invoked on the current thread.
        /// </summary>
        /// <value><c>true</c> if the method will be invoked on the current thread; <c>false</c> otherwise.</value>
        public bool WillInvokeOnThisThread
        {
            get
            {
                // Read once, because the weak target can be collected between two reads of Thread.
                Thread thisThread = Thread;
                if (thisThread.IsNotNull())
                {
                    return thisThread.RefEquals(Thread.CurrentThread);
                }
                else
                {
                    // Reached only after the thread has been collected. The caller then counts as
                    // the target when its current context is the same instance as the stored one.
                    return Context.RefEquals(SynchronizationContext.Current);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the method can be invoked on a different thread.
        /// </summary>
        /// <value><c>true</c> if the method can be invoked on a different thread; <c>false</c> otherwise.</value>
        /// <remarks>
        /// This will be false when there is no <see cref="Context"/>.
        /// </remarks>
        public bool CanInvoke
        {
            // False only for an invoker built off managed thread id 1 without a context. Current
            // returns AsyncInvoker instead of such an instance, so invokers obtained from Current
            // can always post.
            [DebuggerStepThrough]
            get => m_context != null;
        }

        #endregion

        #region Construction
        /// <summary>
        /// Static and unsynchronized. Only the thread with managed id 1 reads or writes it, inside
        /// the constructor, so the Control is created at most once per process.
        /// </summary>
        static bool m_createdOnMainThread = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadInvoker"/> class targeting the current thread and
        /// using the current thread's <see cref="SynchronizationContext"/>.
        /// </summary>
        /// <seealso cref="Current"/>
        private ThreadInvoker()
        {
            // The invoker targets whichever thread reads Current. On managed thread id 1, which
            // this class takes as the UI thread, a missing or plain context is replaced below.
            // That thread therefore always ends with a context that is neither null nor a plain
            // SynchronizationContext.
            Thread thisThread = Thread.CurrentThread;

            m_thread = new WeakReference<Thread>(thisThread);

            // Captured once; a context installed on the thread later is not seen by this invoker.
            m_context = SynchronizationContext.Current;

            // Make sure we have a valid context for the main thread
            if (thisThread.ManagedThreadId == 1)
            {
                // A plain SynchronizationContext posts to the thread pool rather than to this
                // thread, so it is treated the same as having none.
                if (m_context == null || m_context.GetType() == typeof(SynchronizationContext))
                {
                    if (!m_createdOnMainThread)
                    {
                        // Create a new Control so that a WindowsFormsSynchronizationContext is
                        // attached to the main thread.
                        using (Control control = new Control())
                        {
                            // Creating a Control is what lets Windows Forms install its own
                            // context on this thread. The check below covers the case where none
                            // was installed.
                            control.CreateControl();
                        }

                        // See if one was set by the control
                        m_context = SynchronizationContext.Current;
                        // Set even if no context was installed, so later invokers on this thread
                        // skip the Control and construct a fresh
                        // WindowsFormsSynchronizationContext.
                        m_createdOnMainThread = true;

                        // If it wasn't set, create one
                        if (m_context == null || m_context.GetType() == typeof(SynchronizationContext))
                        {
                            // This context is only stored in the invoker; it is not made
                            // SynchronizationContext.Current for the thread.
                            m_context = new WindowsFormsSynchronizationContext();
                        }
                    }
                    else
                    {
                        // Each new invoker gets its own instance here, so two invokers on this
                        // thread hold different contexts. Equals still matches them by thread
                        // while the thread is alive.
                        m_context = new WindowsFormsSynchronizationContext();
                    }
                }
            }

            // The hash is fixed at construction from the context and thread. It does not change
            // when the weak thread reference is later cleared.
            if (m_context == null)
            {
                m_hash = thisThread.GetHashCode();
            }
            else
            {
                m_hash = IntHashAlgorithm.GetHashCode(new object[] { m_context, thisThread });
            }
        }
        #endregion

        #region Solution to make threading super easier
        /// <summary>
        /// Data class used when invoking the method
        /// </summary>
        class ThreadInvokerData : BeginInvokeData
        {
            /// <summary>
            /// Written by TryInvoke2 on the target thread and read by the waiting caller only after
            /// Reset is signalled.
            /// </summary>
            public object RetValue { get; set; } = default;

            public ManualResetEventSlim Reset { get; set; } = default;

            public Exception Exception { get; set; } = default;
        }

        /// <summary>
        /// Payload for the pool and dedicated-thread paths. The cultures are captured on the
        /// calling thread and applied by BeginInvokeCall.
        /// </summary>
        class BeginInvokeData
        {
            public Delegate Method { get; set; }

            public object[] Args { get; set; }

            public CultureInfo CurrentCulture { get; set; }

            public CultureInfo CurrentUICulture { get; set; }
        }

        /// <summary>
        /// A reference box so the retry can hand its result back. A method marked Conditional must
        /// return void and cannot take out parameters.
        /// </summary>
        class RetryData
        {
            public bool Success { get; set; }

            public RetryData()
            {
                Success = false;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="ThreadInvoker"/>.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with the current <see cref="ThreadInvoker"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="object"/> is equal to the current
        /// <see cref="ThreadInvoker"/>; otherwise, <c>false</c>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "System.__Canon.GetType", Justification = "We are not going to validate this parameter")]
        public override bool Equals(Object obj) => Equals(obj as ThreadInvoker);

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="ThreadInvoker"/>.</returns>
        public override int GetHashCode() => m_hash;

        /// <summary>
        /// Invokes an event method using a pooled thread.
        /// </summary>
        /// <typeparam name="T">The type of the arg.</typeparam>
        /// <param name="method">The method.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        /// <returns><c>true</c> if the invoking succeeds; <c>false</c> otherwise.</returns>
        /// <seealso cref="Thread"/>
        [DebuggerStepThrough]
        public static bool BeginInvoke<T>(EventHandler<T> method, Object sender, T args)
        {
            if (method.IsNull())
            {
                // A null handler counts as queued successfully, though nothing is queued.
                return true;
            }

            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = new object[] { sender, args },
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            // The bool is QueueUserWorkItem's result, which reports queuing, not whether the
            // method later succeeded. Failures in the method are only logged by BeginInvokeCall.
            // The culture is read here on the calling thread so the pooled thread can adopt it.
            return ThreadPool.QueueUserWorkItem(m_beginInvokeCall, data);
        }

        /// <summary>
        /// Invokes a method using a pooled thread.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <returns><c>true</c> if the invoking succeeds; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public static bool BeginInvoke(Action method)
        {
            // A null method is still queued; it fails on the pooled thread, where BeginInvokeCall
            // logs it.
            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = new object[0],
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            return ThreadPool.QueueUserWorkItem(m_beginInvokeCall, data);
        }

        /// <summary>
        /// Invokes the specified method using a pooled thread.
        /// </summary>
        /// <typeparam name="T1">The type of first argument.</typeparam>
        /// <param name="method">The method.</param>
        /// <param name="arg1">The first argument.</param>
        /// <returns><c>true</c> if the invoking succeeds; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public static bool BeginInvoke<T1>(Action<T1> method, T1 arg1)
        {
            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = new object[] { arg1 },
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            return ThreadPool.QueueUserWorkItem(m_beginInvokeCall, data);
        }

        /// <summary>
        /// Invokes the specified method using a pooled thread.
        /// </summary>
        /// <typeparam name="T1">The type of first argument.</typeparam>
        /// <typeparam name="T2">The type of second argument.</typeparam>
        /// <param name="method">The method.</param>
        /// <param name="arg1">The first argument.</param>
        /// <param name="arg2">The second argument.</param>
        /// <returns><c>true</c> if the invoking succeeds; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public static bool BeginInvoke<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = new object[] { arg1, arg2 },
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            return ThreadPool.QueueUserWorkItem(m_beginInvokeCall, data);
        }

        /// <summary>
        /// Invokes the specified method using a pooled thread.
        /// </summary>
        /// <typeparam name="T1">The type of first argument.</typeparam>
        /// <typeparam name="T2">The type of second argument.</typeparam>
        /// <typeparam name="T3">The type of third argument.</typeparam>
        /// <param name="method">The method.</param>
        /// <param name="arg1">The first argument.</param>
        /// <param name="arg2">The second argument.</param>
        /// <param name="arg3">The third argument.</param>
        /// <returns><c>true</c> if the invoking succeeds; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public static bool BeginInvoke<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = new object[] { arg1, arg2, arg3 },
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            return ThreadPool.QueueUserWorkItem(m_beginInvokeCall, data);
        }

        /// <summary>
        /// Invokes the specified method using a pooled thread.
        /// </summary>
        /// <typeparam name="T1">The type of first argument.</typeparam>
        /// <typeparam name="T2">The type of second argument.</typeparam>
        /// <typeparam name="T3">The type of third argument.</typeparam>
        /// <typeparam name="T4">The type of fourth argument.</typeparam>
        /// <param name="method">The method.</param>
        /// <param name="arg1">The first argument.</param>
        /// <param name="arg2">The second argument.</param>
        /// <param name="arg3">The third argument.</param>
        /// <param name="arg4">The fourth argument.</param>
        /// <returns><c>true</c> if the invoking succeeds; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public static bool BeginInvoke<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = new object[] { arg1, arg2, arg3, arg4 },
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            return ThreadPool.QueueUserWorkItem(m_beginInvokeCall, data);
        }

        /// <summary>
        /// Invokes the specified method using a pooled thread.
        /// </summary>
        /// <typeparam name="T1">The type of first argument.</typeparam>
        /// <typeparam name="T2">The type of second argument.</typeparam>
        /// <typeparam name="T3">The type of third argument.</typeparam>
        /// <typeparam name="T4">The type of fourth argument.</typeparam>
        /// <typeparam name="T5">The type of fifth argument.</typeparam>
        /// <param name="method">The method.</param>
        /// <param name="arg1">The first argumet.</param>
        /// <param name="arg2">The second argumet.</param>
        /// <param name="arg3">The third argumet.</param>
        /// <param name="arg4">The fourth argumet.</param>
        /// <param name="arg5">The fifth argumet.</param>
        /// <returns><c>true</c> if the invoking succeeds; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public static bool BeginInvoke<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = new object[] { arg1, arg2, arg3, arg4, arg5 },
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            return ThreadPool.QueueUserWorkItem(m_beginInvokeCall, data);
        }
        /// <summary>
        /// Runs on a new thread rather than the pool. The thread is not marked as background, so it
        /// keeps the process alive until the method returns.
        /// </summary>
        private static void BeginLongInvoke(Delegate method, params object[] args)
        {
            Thread newThread = new Thread(BeginInvokeCall);

            BeginInvokeData data = new BeginInvokeData()
            {
                Method = method,
                Args = args,
                CurrentCulture = CultureInfo.CurrentCulture,
                CurrentUICulture = CultureInfo.CurrentUICulture
            };
            // The cultures were captured on the calling thread before the start. Start returns
            // without waiting for the method.
            newThread.Start(data);
        }

        /// <summary>
        /// Invokes a method that has no parameters asynchronously on a new thread.
        /// </summary>
        /// <param name="method">The method to call.</param>
        public static void BeginLongInvoke(Action method)
        {
            BeginLongInvoke(method, new object[0]);
        }

        /// <summary>
        /// Invokes a method asynchronously on a new thread.
        /// </summary>
        public static void BeginLongInvoke<T1>(Action<T1> method, T1 arg1)
        {
            BeginLongInvoke(method, new object[] { arg1 });
        }

        /// <summary>
        /// Invokes a method asynchronously on a new thread.
        /// </summary>
        public static void BeginLongInvoke<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            BeginLongInvoke(method, new object[] { arg1, arg2 });
        }

        /// <summary>
        /// Invokes a method asynchronously on a new thread.
        /// </summary>
        public static void BeginLongInvoke<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            BeginLongInvoke(method, new object[] { arg1, arg2, arg3 });
        }

        /// <summary>
        /// Invokes a method asynchronously on a new thread.
        /// </summary>
        public static void BeginLongInvoke<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            BeginLongInvoke(method, new object[] { arg1, arg2, arg3, arg4 });
        }

        /// <summary>
        /// Invokes a method asynchronously on a new thread.
        /// </summary>
        public static void BeginLongInvoke<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            BeginLongInvoke(method, new object[] { arg1, arg2, arg3, arg4, arg5 });
        }
        #endregion

        #region Try Invoke

        /// <summary>
        /// Marshals a delegate to the captured context and blocks for up to timeout. It throws
        /// InvalidOperationException before posting anything when no context was captured. It
        /// rethrows a failure to post, and it rethrows whatever TryInvoke2 recorded from the
        /// method.
        /// </summary>
        [DebuggerStepThrough]
        private bool TryCrossThreadInvoke(TimeSpan timeout, [JetBrains.Annotations.NotNull] Delegate method, out object retValue, params object[] args)
        {
            if (!CanInvoke)
            {
                throw new InvalidOperationException("Cannot invoke - no valid SynchronizationContext exists for this ThreadInvoker");
            }

            retValue = default;
            bool success = true;
            // The culture fields are left unset here and TryInvoke2 never applies them.
            // Cross-thread invokes therefore run under the target thread's culture, unlike the
            // pool and dedicated-thread paths. The event starts unsignalled and only TryInvoke2
            // sets it.
            ThreadInvokerData data = new ThreadInvokerData()
            {
                Method = method,
                Args = args,
                Reset = new ManualResetEventSlim(false)
            };

            try
            {
                // Asynchronous here seems to solve the problem with the spinner control
                m_context.Post(TryInvoke2, data);
                // Post queues the call and returns at once; this Wait is what makes the call
                // synchronous. With InfiniteTimeout or Timeout.InfiniteTimeSpan it blocks until
                // the target context has run the method.
                success = data.Reset.Wait(timeout);
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Could not post message to thread.", e);
                }

                // A failure to post is logged and then rethrown to the caller. BeginThreadInvoke,
                // by contrast, only logs it.
                throw;
            }

            // Wait returns false only when the timeout elapses. The posted call stays queued and
            // may still run later. Its return value is then never read by this call, and an
            // exception it throws is rethrown only if it lands before the check below.
            if (!success)
            {
                RetryData retData = new RetryData();

                TryInvoke_Retry(data, timeout, retData);
                success = retData.Success;
            }

            // Checked even when the wait failed, so a failure that lands between the timeout and
            // this line is still rethrown. ExceptionDispatchInfo keeps the stack trace recorded on
            // the target thread rather than restarting it here.
            if (data.Exception.IsNotNull())
            {
                ExceptionDispatchInfo.Capture(data.Exception).Throw();
            }

            // On timeout retValue stays default, so callers must rely on the returned bool rather
            // than the value.
            if (success)
            {
                retValue = data.RetValue;
            }

            if (!success)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unable to complete the TryInvoke");
                }
            }

            return success;
        }

        /// <summary>
        /// Runs an event method on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T">The type of <see cref="EventArgs"/> used by the event method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The event arguments.</param>
        public void RunEventOnMainThread<T>(EventHandler<T> method, object sender, T args)
        {
            // Timeout.InfiniteTimeSpan is the same -1 ms span as InfiniteTimeout.
            TryThreadInvoke(Timeout.InfiniteTimeSpan, method, sender, args);
        }

        /// <summary>
        /// Runs an event method on the main thread using the specified timeout.
        /// </summary>
        /// <typeparam name="T">The type of <see cref="EventArgs"/> used by the event method.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The method to run on the main thread.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The event arguments.</param>
        /// <exception cref="InvalidOperationException">An <see cref="InvalidOperationException"/> is thrown if there
        /// is no valid <see cref="SynchronizationContext"/> associated with the main thread; <see cref="CanInvoke"/> should be
        /// checked to test the validatity of the main thread.</exception>
        public bool TryThreadInvoke<T>(TimeSpan timeout, EventHandler<T> method, object sender, T args)
        {
            // A null handler counts as success; nothing runs and nothing is posted.
            if (method.IsNull())
            {
                return true;
            }

            // On the target thread the method runs inline. The timeout is ignored, the call
            // returns true unless the method throws, and exceptions keep their own type rather
            // than arriving wrapped as they do from the cross-thread path.
            if (WillInvokeOnThisThread)
            {
                try
                {
                    method(sender, args);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                // Sender and args travel in the params array, and the overload without an out
                // parameter is chosen, so no return value is read.
                return TryCrossThreadInvoke(timeout, method, sender, args);
            }
        }

        /// <summary>
        /// Runs a function on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <returns>The return value of the function.</returns>
        [DebuggerStepThrough]
        public TResult RunFuncOnMainThread<TResult>(Func<TResult> method)
        {
            // The success flag is dropped. With the infinite timeout the wait cannot time out, so
            // the result is the method's own unless it throws.
            TryThreadInvoke(InfiniteTimeout, method, out var retval);
            return retval;
        }

        /// <summary>
        /// Runs a function on the main thread.
        /// </summary>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="retValue">The return value of the function.</param>
        /// <returns><c>true</c> if the function was invoked within the timeout; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<TResult>(TimeSpan timeout, Func<TResult> method, out TResult retValue)
        {
            // There is no null check here, unlike the EventHandler overload. A null method throws
            // on the same thread, or fails inside TryInvoke2 and is rethrown when marshalled.
            if (WillInvokeOnThisThread)
            {
                try
                {
                    retValue = method();
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                var success = TryCrossThreadInvoke(timeout, method, out var val);
                // val is the boxed result from DynamicInvoke and is cast only on success, so a
                // timeout yields default(TResult) without a cast.
                retValue = success ? (TResult)val : default;

                return success;
            }
        }

        /// <summary>
        /// Runs a function on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <returns>The return value of the function.</returns>
        [DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, TResult>(Func<T1, TResult> method, T1 arg1)
        {
            TryThreadInvoke(InfiniteTimeout, method, out var retval, arg1);
            return retval;
        }

        /// <summary>
        /// Runs a function on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="retValue">The return value of the function.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <returns><c>true</c> if the function was invoked within the timeout; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, TResult>(TimeSpan timeout, Func<T1, TResult> method, out TResult retValue, T1 arg1)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    retValue = method(arg1);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                var success = TryCrossThreadInvoke(timeout, method, out var val, arg1);
                retValue = success ? (TResult)val : default;

                return success;
            }
        }

        /// <summary>
        /// Runs a function on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <returns>The return value of the function.</returns>
        [DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, TResult>(Func<T1, T2, TResult> method, T1 arg1, T2 arg2)
        {
            TryThreadInvoke(InfiniteTimeout, method, out var retval, arg1, arg2);
            return retval;
        }

        /// <summary>
        /// Runs a function on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="retValue">The return value of the function.</param>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <returns><c>true</c> if the function was invoked within the timeout; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, TResult>(TimeSpan timeout,
                                                     Func<T1, T2, TResult> method, out TResult retValue, T1 arg1, T2 arg2)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    retValue = method(arg1, arg2);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                var success = TryCrossThreadInvoke(timeout, method, out var val, arg1, arg2);
                retValue = success ? (TResult)val : default;

                return success;
            }
        }

        /// <summary>
        /// Runs a function on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <param name="arg3">The third argument to pass to the function.</param>
        /// <returns>The return value of the function.</returns>
        [DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> method, T1 arg1, T2 arg2, T3 arg3)
        {
            TryThreadInvoke(InfiniteTimeout, method, out var retval, arg1, arg2, arg3);
            return retval;
        }

        /// <summary>
        /// Runs a function on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="retValue">The return value of the function.</param>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <param name="arg3">The third argument to pass to the function.</param>
        /// <returns><c>true</c> if the function was invoked within the timeout; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, TResult>(TimeSpan timeout,
                                                         Func<T1, T2, T3, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    retValue = method(arg1, arg2, arg3);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                var success = TryCrossThreadInvoke(timeout, method, out var val, arg1, arg2, arg3);
                retValue = success ? (TResult)val : default;

                return success;
            }
        }

        /// <summary>
        /// Runs a function on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the function.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <param name="arg3">The third argument to pass to the function.</param>
        /// <param name="arg4">The fourth argument to pass to the function.</param>
        /// <returns>The return value of the function.</returns>
        [DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            TryThreadInvoke(InfiniteTimeout, method, out var retval, arg1, arg2, arg3, arg4);
            return retval;
        }

        /// <summary>
        /// Runs a function on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the function.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="retValue">The return value of the function.</param>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <param name="arg3">The third argument to pass to the function.</param>
        /// <param name="arg4">The fourth argument to pass to the function.</param>
        /// <returns><c>true</c> if the function was invoked within the timeout; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4, TResult>(TimeSpan timeout,
                                                             Func<T1, T2, T3, T4, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    retValue = method(arg1, arg2, arg3, arg4);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                var success = TryCrossThreadInvoke(timeout, method, out var val, arg1, arg2, arg3, arg4);
                retValue = success ? (TResult)val : default;
                return success;
            }
        }

        /// <summary>
        /// Runs a function on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the function.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the function.</typeparam>
        /// <typeparam name="T5">The type of the fifth argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <param name="arg3">The third argument to pass to the function.</param>
        /// <param name="arg4">The fourth argument to pass to the function.</param>
        /// <param name="arg5">The fifth argument to pass to the function.</param>
        /// <returns>The return value of the function.</returns>
        [DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, T3, T4, T5, TResult>(Func<T1, T2, T3, T4, T5, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            TryThreadInvoke(InfiniteTimeout, method, out var retval, arg1, arg2, arg3, arg4, arg5);
            return retval;
        }

        /// <summary>
        /// Runs a function on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the function.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the function.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the function.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the function.</typeparam>
        /// <typeparam name="T5">The type of the fifth argument to the function.</typeparam>
        /// <typeparam name="TResult">The type of return value of the function.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="retValue">The return value of the function.</param>
        /// <param name="method">The function to invoke on the main thread.</param>
        /// <param name="arg1">The first argument to pass to the function.</param>
        /// <param name="arg2">The second argument to pass to the function.</param>
        /// <param name="arg3">The third argument to pass to the function.</param>
        /// <param name="arg4">The fourth argument to pass to the function.</param>
        /// <param name="arg5">The fifth argument to pass to the function.</param>
        /// <returns><c>true</c> if the function was invoked within the timeout; <c>false</c> otherwise.</returns>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4, T5, TResult>(TimeSpan timeout,
                                                                 Func<T1, T2, T3, T4, T5, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    retValue = method(arg1, arg2, arg3, arg4, arg5);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                var success = TryCrossThreadInvoke(timeout, method, out var val, arg1, arg2, arg3, arg4, arg5);
                retValue = success ? (TResult)val : default;

                return success;
            }
        }

        /// <summary>
        /// Variant for calls whose return value is not read; otherwise the same flow as the
        /// overload above.
        /// </summary>
        [DebuggerStepThrough]
        private bool TryCrossThreadInvoke(TimeSpan timeout, [JetBrains.Annotations.NotNull] Delegate method, params object[] args)
        {
            if (!CanInvoke)
            {
                throw new InvalidOperationException("Cannot invoke - no valid SynchronizationContext exists for this ThreadInvoker");
            }

            var success = true;
            ThreadInvokerData data = new ThreadInvokerData
            {
                Method = method,
                Args = args,
                Reset = new ManualResetEventSlim(false)
            };

            try
            {
                // Asynchronous here seems to solve the problem with the spinner control
                m_context.Post(TryInvoke2, data);
                // As above: false only after the timeout, and the posted call may still run
                // afterwards.
                success = data.Reset.Wait(timeout);
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Could not post message to thread.", e);
                }

                throw;
            }

            // The retry happens only in DEBUG builds with a debugger attached. Elsewhere the call
            // is compiled out and success stays false.
            if (!success)
            {
                RetryData retData = new RetryData();

                TryInvoke_Retry(data, timeout, retData);
                success = retData.Success;
            }

            // Rethrown even after a timeout if the method has failed by now, keeping the trace
            // from the target thread.
            if (data.Exception.IsNotNull())
            {
                ExceptionDispatchInfo.Capture(data.Exception).Throw();
            }

            if (!success && Logger.Instance.IsErrorEnabled)
            {
                Logger.Instance.Error("Unable to complete the TryInvoke");
            }

            return success;
        }

        /// <summary>
        /// Runs a method on the main thread.
        /// </summary>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        [DebuggerStepThrough]
        public void RunActionOnMainThread(Action method)
        {
            // The result is ignored. With the infinite timeout the call returns only after the
            // method has run or thrown.
            TryThreadInvoke(InfiniteTimeout, method);
        }

        /// <summary>
        /// Runs a method on the main thread using the specified timeout.
        /// </summary>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        [DebuggerStepThrough]
        public bool TryThreadInvoke(TimeSpan timeout, Action method)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    method();
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                return TryCrossThreadInvoke(timeout, method);
            }
        }

        /// <summary>
        /// Runs a method on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void RunActionOnMainThread<T1>(Action<T1> method, T1 arg1)
        {
            TryThreadInvoke(InfiniteTimeout, method, arg1);
        }

        /// <summary>
        /// Runs a method on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1>(TimeSpan timeout, Action<T1> method, T1 arg1)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    method(arg1);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                return TryCrossThreadInvoke(timeout, method, arg1);
            }
        }

        /// <summary>
        /// Runs a method on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            TryThreadInvoke(InfiniteTimeout, method, arg1, arg2);
        }

        /// <summary>
        /// Runs a method on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2>(TimeSpan timeout, Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    method(arg1, arg2);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                return TryCrossThreadInvoke(timeout, method, arg1, arg2);
            }
        }

        /// <summary>
        /// Runs a method on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            TryThreadInvoke(InfiniteTimeout, method, arg1, arg2, arg3);
        }

        /// <summary>
        /// Runs a method on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3>(TimeSpan timeout, Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    method(arg1, arg2, arg3);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                return TryCrossThreadInvoke(timeout, method, arg1, arg2, arg3);
            }
        }

        /// <summary>
        /// Runs a method on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            TryThreadInvoke(InfiniteTimeout, method, arg1, arg2, arg3, arg4);
        }

        /// <summary>
        /// Runs a method on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the method.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4>(TimeSpan timeout, Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    method(arg1, arg2, arg3, arg4);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                return TryCrossThreadInvoke(timeout, method, arg1, arg2, arg3, arg4);
            }
        }

        /// <summary>
        /// Runs a method on the main thread without a timeout.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the method.</typeparam>
        /// <typeparam name="T5">The type of the fifth argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        /// <param name="arg5">The fifth argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            TryThreadInvoke(InfiniteTimeout, method, arg1, arg2, arg3, arg4, arg5);
        }

        /// <summary>
        /// Runs a method on the main thread.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the method.</typeparam>
        /// <typeparam name="T5">The type of the fifth argument to the method.</typeparam>
        /// <param name="timeout">The timeout before this method cancels the invoke method.</param>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        /// <param name="arg5">The fifth argument to pass to the method.</param>
        [DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4, T5>(TimeSpan timeout, Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            if (WillInvokeOnThisThread)
            {
                try
                {
                    method(arg1, arg2, arg3, arg4, arg5);
                }
                catch (Exception)
                {
                    throw;
                }

                return true;
            }
            else
            {
                return TryCrossThreadInvoke(timeout, method, arg1, arg2, arg3, arg4, arg5);
            }
        }

        /// <summary>
        /// Posts without waiting. A failure to post is logged and swallowed, so the caller is not
        /// told. A failure in the method is logged by TryInvoke2 on the target thread and is not
        /// passed back. Throws InvalidOperationException when no context was captured.
        /// </summary>
        [DebuggerStepThrough]
        private void BeginThreadInvoke(Delegate method, params object[] args)
        {
            if (!CanInvoke)
            {
                throw new InvalidOperationException("Cannot invoke - no valid SynchronizationContext exists for this ThreadInvoker");
            }

            ThreadInvokerData data = new ThreadInvokerData()
            {
                Method = method,
                Args = args,
                Reset = new ManualResetEventSlim(false)
            };

            try
            {
                m_context.Post(TryInvoke2, data);
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Could not post message to thread.", e);
                }
            }
        }

        /// <summary>
        /// Posts a method to the main thread without waiting for it.
        /// </summary>
        /// <typeparam name="T">The type of the EventArgs for the method.</typeparam>
        /// <param name="method">The method to run on the main thread.</param>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The <see cref="EventArgs"/> for the event.</param>
        [DebuggerStepThrough]
        public void BeginThreadInvoke<T>(EventHandler<T> method, Object sender, T args)
        {
            // A null handler is ignored silently. The Action overloads have no such check.
            if (method.IsNull())
            {
                return;
            }

            BeginThreadInvoke(method, new object[] { sender, args });
        }

        /// <summary>
        /// Posts a method to the main thread without waiting for it.
        /// </summary>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        [DebuggerStepThrough]
        public void BeginThreadInvoke(Action method)
        {
            BeginThreadInvoke(method, new object[0]);
        }

        /// <summary>
        /// Posts a method to the main thread without waiting for it.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The arg1 value.</param>
        [DebuggerStepThrough]
        public void BeginThreadInvoke<T1>(Action<T1> method, T1 arg1)
        {
            BeginThreadInvoke(method, new object[] { arg1 });
        }

        /// <summary>
        /// Posts a method to the main thread without waiting for it.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            BeginThreadInvoke(method, new object[] { arg1, arg2 });
        }

        /// <summary>
        /// Posts a method to the main thread without waiting for it.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            BeginThreadInvoke(method, new object[] { arg1, arg2, arg3 });
        }

        /// <summary>
        /// Posts a method to the main thread without waiting for it.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            BeginThreadInvoke(method, new object[] { arg1, arg2, arg3, arg4 });
        }

        /// <summary>
        /// Posts a method to the main thread without waiting for it.
        /// </summary>
        /// <typeparam name="T1">The type of the first argument to the method.</typeparam>
        /// <typeparam name="T2">The type of the second argument to the method.</typeparam>
        /// <typeparam name="T3">The type of the third argument to the method.</typeparam>
        /// <typeparam name="T4">The type of the fourth argument to the method.</typeparam>
        /// <typeparam name="T5">The type of the fifth argument to the method.</typeparam>
        /// <param name="method">The method to run on the main thread. This cannot be <c>null</c></param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        /// <param name="arg5">The fifth argument to pass to the method.</param>
        [DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            BeginThreadInvoke(method, new object[] { arg1, arg2, arg3, arg4, arg5 });
        }

        #endregion

        /// <summary>
        /// The compiler removes calls to this method in builds without the DEBUG symbol. In such
        /// builds a timed-out invoke always stays a failure. In debug builds it acts only while a
        /// debugger is attached, when the target thread may be paused at a breakpoint.
        /// </summary>
        [Conditional("DEBUG")]
        private static void TryInvoke_Retry(ThreadInvokerData data, TimeSpan timeout, RetryData retData)
        {
            if (Debugger.IsAttached)
            {
                // Up to ten more waits of half the timeout each, stopping at the first that
                // succeeds. Example: a 2000 ms timeout gives waits of 1000 ms, so the caller may
                // block up to 10 s more after the first 2 s. A zero timeout gives ten waits of 0
                // ms, which only poll.
                for (int j = 0; j < 10; j++)
                {
                    // The cast binds before the division: TotalMilliseconds is truncated to int
                    // first, then halved with integer division, so 3 ms gives 1 ms. The infinite
                    // timeout never reaches here, because Wait with -1 ms does not return false.
                    if (data.Reset.Wait((int)timeout.TotalMilliseconds / 2))
                    {
                        retData.Success = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the thread behind the captured SynchronizationContext, as the callback given to
        /// Post. No exception escapes into that context's message loop; failures go to the log and
        /// into data.Exception.
        /// </summary>
        [DebuggerStepThrough]
        private static void TryInvoke2(object o)
        {
            // Post in this class only ever receives ThreadInvokerData, so the cast holds for every
            // callback queued here.
            ThreadInvokerData data = (ThreadInvokerData)o;

            // DynamicInvoke wraps anything the method throws in a TargetInvocationException. The
            // exception stored below and later rethrown to the waiting caller is therefore that
            // wrapper, with the method's own exception as its InnerException. Callers that catch a
            // specific type from a cross-thread invoke must look at InnerException. The
            // same-thread path in the TryThreadInvoke overloads throws the original type.
            try
            {
                // Gives more infomation in the CallStack
                data.RetValue = data.Method.DynamicInvoke(data.Args);
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unhandled Exception", e);
                }

                data.Exception = e;
            }
            finally
            {
                // Signalled in finally so the waiting caller is released whether the method
                // returned or threw. RetValue or Exception is written before this, so the waiter
                // sees the final value once Wait returns true.
                data.Reset.Set();
            }
        }

        /// <summary>
        /// Compiled out in builds without DEBUG, including the evaluation of its argument. Shows a
        /// modal message box on the calling thread, which blocks it until dismissed.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ComplainAboutException(Exception e)
        {
            StringBuilder sb = new StringBuilder();
            // The stack reverses the InnerException chain, so the innermost exception is printed
            // first and the outermost last, separated by a dashed line.
            Stack<Exception> exns = new Stack<Exception>();

            while (e != null)
            {
                exns.Push(e);

                e = e.InnerException;
            }

            while (exns.Count > 0)
            {
                e = exns.Pop();

                sb.AppendLine(e.Message);
                sb.AppendLine();
                // StackTrace is appended without a newline; the AppendLine below ends it when
                // another exception follows.
                sb.Append(e.StackTrace);

                if (exns.Count > 0)
                {
                    sb.AppendLine();
                    sb.AppendLine();
                    sb.AppendLine("-----------------------------------------------");
                }
            }

            System.Windows.Forms.MessageBox.Show(sb.ToString());
        }

        /// <summary>
        /// Cached so each QueueUserWorkItem call reuses one delegate rather than allocating a new
        /// one from the method group.
        /// </summary>
        private static WaitCallback m_beginInvokeCall = BeginInvokeCall;
        /// <summary>
        /// Entry point on pooled and dedicated threads. Every exception, including the
        /// TargetInvocationException that DynamicInvoke wraps around the method's own, is logged
        /// and swallowed, because no caller is waiting for it.
        /// </summary>
        static void BeginInvokeCall(object o)
        {
            try
            {
                // A payload of another type gives null here. The NullReferenceException on the
                // next line then lands in the catch and is logged.
                BeginInvokeData data = o as BeginInvokeData;
                // The captured cultures are applied before the call and are not reset afterwards.
                // A pooled thread keeps them for later work items until something else sets them.
                Thread.CurrentThread.CurrentCulture = data.CurrentCulture;
                Thread.CurrentThread.CurrentUICulture = data.CurrentUICulture;
                data.Method.DynamicInvoke(data.Args);
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unhandled Exception", e);
                }
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.</returns>
        [JetBrains.Annotations.ContractAnnotation("other: null => false")]
        public bool Equals(ThreadInvoker other)
        {
            if (other.IsNull())
            {
                return false;
            }

            // Each weak target is read once, so a collection cannot change the result between the
            // checks below.
            Thread my_thread = Thread;
            Thread other_thread = other.Thread;

            // Thread identity decides while this thread is alive. Contexts are compared only when
            // both threads are gone, and an alive thread never equals a collected one.
            if (my_thread.IsNotNull())
            {
                // Thread's == compares references. If the other thread has been collected, this
                // gives false.
                return my_thread == other_thread;
            }
            else if (other_thread.IsNotNull())
            {
                return false;
            }
            else
            {
                return m_context == other.m_context;
            }
        }
    }
}

using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// The current thread invoker.
    /// </summary>
    public sealed class AsyncInvoker : IThreadInvoker
    {
        /// <summary>
        /// The singleton instance of the current invoker
        /// </summary>
        private static readonly AsyncInvoker m_Instance = new AsyncInvoker();

        /// <summary>
        /// The singleton instance of the current invoker
        /// </summary>
        public static AsyncInvoker Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // One shared instance exists. The constructor is private, and Equals and
                // GetHashCode depend on that.
                return m_Instance;
            }
        }

        /// <summary>
        /// True if the current thread can invoke delegates
        /// </summary>
        public bool CanInvoke
        {
            get
            {
                // Always true, because this invoker has no thread of its own and runs work on the
                // caller's thread.
                return true;
            }
        }

        /// <summary>
        /// True if this thread will invoke on this thread.
        /// Since this is an async invoker, it will always return true.
        /// </summary>
        public bool WillInvokeOnThisThread
        {
            get
            {
                // Always true, for the same reason as CanInvoke.
                return true;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private AsyncInvoker()
        {
            // do nothing
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private bool TryThreadInvoke(TimeSpan timeout, Delegate method, out object retValue, params object[] args)
        {
            // The timeout is ignored. DynamicInvoke wraps any exception from the method in a
            // TargetInvocationException.
            retValue = method.DynamicInvoke(args);
            return true;
        }

        /// <summary>
        /// Attempts to invoke the method on the thread with the timeout.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        public bool TryThreadInvoke<T>(TimeSpan timeout, EventHandler<T> method, object sender, T args)
        {
            // An event with no subscribers arrives here as null. That counts as success, and
            // nothing runs.
            if (method.IsNull())
                return true;

            // Runs inline. An exception from a handler reaches the caller instead of producing
            // false.
            method(sender, args);
            return true;
        }

        /// <summary>
        /// Attempts to invoke the method on the thread with the timeout.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<TResult>(TimeSpan timeout, Func<TResult> method, out TResult retValue)
        {
            // The timeout is ignored. The result comes back through retValue, and any exception
            // reaches the caller.
            retValue = method();
            return true;
        }

        /// <summary>
        /// Attempts to invoke the method on the thread with the timeout.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, TResult>(TimeSpan timeout, Func<T1, TResult> method, out TResult retValue, T1 arg1)
        {
            // Same as the parameterless Func overload, with one argument passed through.
            retValue = method(arg1);
            return true;
        }

        /// <summary>
        /// Attempts to invoke the method on the thread with the timeout.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, TResult>(TimeSpan timeout, Func<T1, T2, TResult> method, out TResult retValue, T1 arg1, T2 arg2)
        {
            // Same as the parameterless Func overload, with two arguments passed through.
            retValue = method(arg1, arg2);
            return true;
        }

        /// <summary>
        /// Attempts to invoke the method on the thread with the timeout.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, TResult>(TimeSpan timeout, Func<T1, T2, T3, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3)
        {
            // Same as the parameterless Func overload, with three arguments passed through.
            retValue = method(arg1, arg2, arg3);
            return true;
        }

        /// <summary>
        /// Attempts to invoke the method on the thread with the timeout.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4, TResult>(TimeSpan timeout, Func<T1, T2, T3, T4, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            // Same as the parameterless Func overload, with four arguments passed through.
            retValue = method(arg1, arg2, arg3, arg4);
            return true;
        }

        /// <summary>
        /// Attempts to invoke the method on the thread with the timeout.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4, T5, TResult>(TimeSpan timeout, Func<T1, T2, T3, T4, T5, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            // Same as the parameterless Func overload, with five arguments passed through.
            retValue = method(arg1, arg2, arg3, arg4, arg5);
            return true;
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private bool TryThreadInvoke(TimeSpan timeout, Delegate method, params object[] args)
        {
            // The return value of the method is discarded. Exceptions arrive wrapped in a
            // TargetInvocationException.
            method.DynamicInvoke(args);
            return true;
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke(TimeSpan timeout, Action method)
        {
            // Runs inline, so the caller continues only after the method returns. The result is
            // always true.
            method();
            return true;
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1>(TimeSpan timeout, Action<T1> method, T1 arg1)
        {
            // Runs inline on the caller's thread, and the timeout is ignored.
            method(arg1);
            return true;
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2>(TimeSpan timeout, Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            // Runs inline on the caller's thread, and the timeout is ignored.
            method(arg1, arg2);
            return true;
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3>(TimeSpan timeout, Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            // Runs inline on the caller's thread, and the timeout is ignored.
            method(arg1, arg2, arg3);
            return true;
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4>(TimeSpan timeout, Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            // Runs inline on the caller's thread, and the timeout is ignored.
            method(arg1, arg2, arg3, arg4);
            return true;
        }

        /// <summary>
        /// Blocks the calling thread until the main thread
        /// returns.  If the thread is the main thread, then the
        /// method will be performed on this thread.
        /// 
        /// This method returns whether the method could perform.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool TryThreadInvoke<T1, T2, T3, T4, T5>(TimeSpan timeout, Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            // Runs inline on the caller's thread, and the timeout is ignored.
            method(arg1, arg2, arg3, arg4, arg5);
            return true;
        }

        /// <summary>
        /// Moves the delegate invokation onto the main thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void BeginThreadInvoke<T>(EventHandler<T> method, object sender, T args)
        {
            // This does not run inline. It is handed to ThreadInvoker.BeginInvoke, so
            // ProgressChanged in UdcProgress is still posted even with this invoker.
            ThreadInvoker.BeginInvoke(method, sender, args);
        }

        /// <summary>
        /// Moves the delegate invokation onto the main thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void BeginThreadInvoke(Action method)
        {
            // Posted through ThreadInvoker like the other BeginThreadInvoke overloads.
            ThreadInvoker.BeginInvoke(method);
        }

        /// <summary>
        /// Moves the delegate invokation onto the main thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void BeginThreadInvoke<T1>(Action<T1> method, T1 arg1)
        {
            ThreadInvoker.BeginInvoke(method, arg1);
        }

        /// <summary>
        /// Moves the delegate invokation onto the main thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            ThreadInvoker.BeginInvoke(method, arg1, arg2);
        }

        /// <summary>
        /// Moves the delegate invokation onto the main thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            ThreadInvoker.BeginInvoke(method, arg1, arg2, arg3);
        }

        /// <summary>
        /// Moves the delegate invokation onto the main thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            ThreadInvoker.BeginInvoke(method, arg1, arg2, arg3, arg4);
        }

        /// <summary>
        /// Moves the delegate invokation onto the main thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void BeginThreadInvoke<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            ThreadInvoker.BeginInvoke(method, arg1, arg2, arg3, arg4, arg5);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void RunActionOnMainThread(Action method)
        {
            // There is no separate main thread here. The method runs on whatever thread calls
            // this.
            method();
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void RunActionOnMainThread<T1>(Action<T1> method, T1 arg1)
        {
            method(arg1);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            method(arg1, arg2);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            method(arg1, arg2, arg3);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            method(arg1, arg2, arg3, arg4);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void RunActionOnMainThread<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            method(arg1, arg2, arg3, arg4, arg5);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void RunEventOnMainThread<T>(EventHandler<T> method, object sender, T args)
        {
            // Runs the handler directly on the calling thread.
            if (method.IsNull())
                return;

            method(sender, args);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public TResult RunFuncOnMainThread<TResult>(Func<TResult> method)
        {
            // The result of the method is returned directly to the caller.
            return method();
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, TResult>(Func<T1, TResult> method, T1 arg1)
        {
            return method(arg1);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, TResult>(Func<T1, T2, TResult> method, T1 arg1, T2 arg2)
        {
            return method(arg1, arg2);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> method, T1 arg1, T2 arg2, T3 arg3)
        {
            return method(arg1, arg2, arg3);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            return method(arg1, arg2, arg3, arg4);
        }

        /// <summary>
        /// Allows the program to access UI controls or
        /// safely create UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public TResult RunFuncOnMainThread<T1, T2, T3, T4, T5, TResult>(Func<T1, T2, T3, T4, T5, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            return method(arg1, arg2, arg3, arg4, arg5);
        }

        /// <summary>
        /// True iff the thread invoker is the AsyncInvoker
        /// </summary>
        public override bool Equals(object obj)
        {
            // Equal only to the singleton itself, compared by reference.
            return obj.RefEquals(m_Instance);
        }

        /// <summary>
        /// Unique hash
        /// </summary>
        public override int GetHashCode()
        {
            // A constant hash is consistent with Equals, because only one instance ever exists.
            return 1;
        }
    }
}

using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Utilities.COM_MFC;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Simplifies doing some threading standard features in a more async/await pattern.  These invoke the same asynchronous behavior
    /// as the original object - just with a bolted in TPL class.
    /// </summary>
    public static class ThreadingExtensions
    {
        /// <summary>
        /// Simple wrapper for waiting that doesn't have a timeout and doesn't cancel
        /// </summary>
        [DebuggerStepThrough]
        public static Task<bool> WaitAsync(this WaitHandle handle)
        {
            // A default CancellationToken never cancels.
            return handle.WaitAsync(Timeout.Infinite, new CancellationToken());
        }

        /// <summary>
        /// Same as WaitAsync but with cancellation.  Rethrows the cancel token result as the awaiter should know.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<bool> WaitAsync(this WaitHandle handle, CancellationToken cancelToken)
        {
            return handle.WaitAsync(Timeout.Infinite, cancelToken);
        }

        /// <summary>
        /// Allows support for the .NET idealogy of using timespan
        /// </summary>
        [DebuggerStepThrough]
        public static Task<bool> WaitAsync(this WaitHandle handle, TimeSpan timeout, CancellationToken cancelToken)
        {
            double milliseconds = timeout.TotalMilliseconds;
            // Timeout.Infinite is -1, so -1 ms (infinite) passes the check. The cast truncates
            // fractions, so 1.9 ms waits 1 ms. The upper limit is int.MaxValue ms, about 24.8
            // days.
            if (milliseconds < Timeout.Infinite || milliseconds > int.MaxValue)
                throw new ArgumentOutOfRangeException("timeout", timeout, "illegal timeout value");

            return handle.WaitAsync((int)milliseconds, cancelToken);
        }

        /// <summary>
        /// Allows the timeout function to be an awaiter for the duration.  A result of false means the 
        /// handle was not signaled - we timed out
        /// </summary>
        [DebuggerStepThrough]
        public static Task<bool> WaitAsync(this WaitHandle handle, int millisecondsTimeout)
        {
            return handle.WaitAsync(millisecondsTimeout, new CancellationToken());
        }

        /// <summary>
        /// The task gives true when signaled, false on timeout, and ends canceled if the token
        /// fires first.
        /// </summary>
        public static Task<bool> WaitAsync(this WaitHandle handle, int millisecondsTimeout, CancellationToken cancelToken)
        {
            Guard.ArgumentNotNull(handle, "handle");

            if (millisecondsTimeout < Timeout.Infinite)
                throw new ArgumentOutOfRangeException("millisecondsTimeout", millisecondsTimeout, "total milliseconds cannot be less than -1");

            // This zero-timeout poll is a real wait. On an auto-reset event or a semaphore it
            // consumes the signal, just like the pool wait would.
            bool signaled = handle.WaitOne(0);

            //we already have our object so we should not bother with the below
            if (signaled)
            {
                return Task.FromResult(true);
            }

            // The cancel callback and the pool callback both use TrySet*, so whichever fires first
            // decides the result and the other is ignored.
            TaskCompletionSource<bool> mainTask = new TaskCompletionSource<bool>();
            // The pool waits on this duplicate, and only the duplicate is disposed when the task
            // completes. The caller's handle is left as it was.
            WaitHandle supportHandle = Win32WaitHandle.DuplicateHandle(handle);

            //this will make it so that if the cancel token fires the main task won't be left out
            CancellationTokenRegistration cancelRegistration = cancelToken.Register(
                    state =>
                    ((TaskCompletionSource<bool>)state).TrySetCanceled(),
                    mainTask);

            //this will make it so that as soon as the thread pool reports back the handle signal state we will get the
            //  main task back
            RegisteredWaitHandle poolHandle = ThreadPool.RegisterWaitForSingleObject(
                supportHandle,
                (state, timedout) =>
                {
                    // Registered with executeOnlyOnce true, so this runs at most once. With a
                    // timeout of -1 it never reports a timeout.
                    TaskCompletionSource<bool> localTask =
                        (TaskCompletionSource<bool>)state;

                    if (timedout)
                    {
                        localTask.TrySetResult(false);
                    }
                    else
                    {
                        localTask.TrySetResult(true);
                    }
                },
                    mainTask,
                    millisecondsTimeout,
                    true);


            //this task ends the process by unregistering the thread and removing whatever object was made inside this method
            mainTask.Task.ContinueWith(
                (localTask, state) =>
                {
                    // Runs on every completion, including cancellation. It releases the pool
                    // registration, the token registration and the duplicate handle.
                    var wrapper = (Tuple<RegisteredWaitHandle, CancellationTokenRegistration, WaitHandle>)state;
                    wrapper.Item1.Unregister(null);
                    wrapper.Item2.Dispose();
                    wrapper.Item3.Dispose();
                },
                new Tuple<RegisteredWaitHandle, CancellationTokenRegistration, WaitHandle>(poolHandle, cancelRegistration, supportHandle),
                TaskScheduler.Default);

            return mainTask.Task;
        }

        /// <summary>
        /// This functionality is needed because Mutlexes, Events and Semaphores (Win32WaitHandles) CAN ONLY be called within a MTA apartment.  Even though
        /// this is optimized for STAs because operations such as COM will typically be run in that manner users don't care about the rule that should be
        /// standard dictated (mentioned above).
        /// </summary>
        /// <remarks>Make sure not to try to call this within a callback - any attempt while inside a callback or message pump is disallowed</remarks>
        [DebuggerStepThrough]
        public static bool WaitAll(this System.Collections.Generic.IEnumerable<WaitHandle> waitHandles)
        {
            // A TimeSpan of -1 ms is what WaitHandle treats as infinite.
            return waitHandles.WaitAll(new TimeSpan(0, 0, 0, 0, Timeout.Infinite));
        }

        /// <summary>
        /// Make sure not to try to call this within a callback - any attempt while inside a callback or message pump is disallowed
        /// </summary>
        [DebuggerStepThrough]
        public static bool WaitAll(this System.Collections.Generic.IEnumerable<WaitHandle> waitHandles, int millisecondsTimeout)
        {
            return waitHandles.WaitAll(new TimeSpan(0, 0, 0, 0, millisecondsTimeout));
        }

        /// <summary>
        /// Make sure not to try to call this within a callback - any attempt while inside a callback or message pump is disallowed
        /// </summary>
        [DebuggerStepThrough]
        public static bool WaitAll(this System.Collections.Generic.IEnumerable<WaitHandle> waitHandles, TimeSpan timeout)
        {
            // WaitHandle.WaitAll with several handles is not supported on STA threads, so only MTA
            // threads use it. Other threads wait on the handles one by one.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.MTA)
                return WaitHandle.WaitAll(waitHandles.ToArray(), timeout);

            // With a negative timeout, timeRemaining stays at -1 ms, so every wait below is
            // infinite.
            var limitTime = DateTime.UtcNow + timeout;
            var timeRemaining = new TimeSpan(0, 0, 0, 0, Timeout.Infinite);

            // The handles are not acquired atomically. Earlier ones stay acquired when a later one
            // times out. Each wait gets only what is left of the total: with 1000 ms and a first
            // wait of 300 ms, the second gets about 700 ms.
            foreach (var handle in waitHandles)
            {
                //we must consider the time remaining
                if (timeout.TotalMilliseconds >= 0)
                {
                    //timeout is less than 0 or min value - WaitOne will take care of that
                    timeRemaining = limitTime - DateTime.UtcNow;

                    //time cannot be negative because we handle the no wait case above by setting to 0 - don't EVER pass a negative time to a
                    //  timed operation - it will ignore your timeout and wait indefinetly - we did it above or they passed us something otherwise bad
                    if (timeRemaining.TotalMilliseconds < 0)
                        return false; //no point in waiting
                }

                if (!handle.WaitOne(timeRemaining))
                    return false;
            }

            // An empty sequence returns true without waiting.
            return true;
        }

        #region wait methods with cancellation

        /// <summary>
        /// Simple wrapper for waiting that doesn't have a timeout but can be canceled
        /// </summary>
        public static bool WaitOne(this WaitHandle handle, CancellationToken cancelToken)
        {
            return handle.WaitOne(Timeout.InfiniteTimeSpan, cancelToken);
        }


        /// <summary>
        /// Same as WaitOne but with cancellation.  Rethrows the cancel token result as the caller should know.
        /// </summary>
        public static bool WaitOne(this WaitHandle handle, TimeSpan timeout, CancellationToken cancelToken)
        {
            // WaitAny returns 0 for the handle, 1 for the token, or WaitTimeout.
            int indexNotTimedout = WaitHandle.WaitAny(new WaitHandle[] { handle, cancelToken.WaitHandle }, timeout);
            // Throws when the token is canceled, unless index 0 was returned and the handle
            // was acquired.
            if (indexNotTimedout != 0)
                cancelToken.ThrowIfCancellationRequested();

            return indexNotTimedout == 0;
        }

        #endregion


        /// <summary>
        /// A simple way to tell if a manual reset event is currently signaled (or not) with no moving parts and
        /// keeping true to the API interfaces
        /// </summary>
        /// <remarks>
        /// The read of the value is immediately out of date and can change upon our read.
        /// </remarks>
        public static bool IsSet(this ManualResetEvent handle)
        {
            // A zero-timeout WaitOne does not reset a ManualResetEvent, so this leaves its state
            // unchanged.
            return handle.WaitOne(0);
        }

    }
}

using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Marshals work onto the main (UI) thread. Try variants give up after the timeout, Begin
    /// variants return without waiting, and Run variants block until completion.
    /// </summary>
    public interface IThreadInvoker
    {

        // For the most part this is better than requiring a wpf dependency
        bool CanInvoke { get; }
        /// <summary>
        /// True when the calling thread is the target thread, so an invoke would run inline.
        /// </summary>
        bool WillInvokeOnThisThread { get; }


        /// <summary>
        /// Returns false if the call could not complete within the timeout.
        /// </summary>
        bool TryThreadInvoke<T>(TimeSpan timeout, EventHandler<T> method, object sender, T args);


        /// <summary>
        /// retValue is meaningful only when true is returned.
        /// </summary>
        bool TryThreadInvoke<TResult>(TimeSpan timeout, Func<TResult> method, out TResult retValue);
        bool TryThreadInvoke<T1, TResult>(TimeSpan timeout, Func<T1, TResult> method, out TResult retValue, T1 arg1);
        bool TryThreadInvoke<T1, T2, TResult>(TimeSpan timeout, Func<T1, T2, TResult> method, out TResult retValue, T1 arg1, T2 arg2);
        bool TryThreadInvoke<T1, T2, T3, TResult>(TimeSpan timeout, Func<T1, T2, T3, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3);
        bool TryThreadInvoke<T1, T2, T3, T4, TResult>(TimeSpan timeout, Func<T1, T2, T3, T4, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3, T4 arg4);
        bool TryThreadInvoke<T1, T2, T3, T4, T5, TResult>(TimeSpan timeout, Func<T1, T2, T3, T4, T5, TResult> method, out TResult retValue, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);

        /// <summary>
        /// Returns false when the action did not finish within the timeout.
        /// </summary>
        bool TryThreadInvoke(TimeSpan timeout, Action method);
        bool TryThreadInvoke<T1>(TimeSpan timeout, Action<T1> method, T1 arg1);
        bool TryThreadInvoke<T1, T2>(TimeSpan timeout, Action<T1, T2> method, T1 arg1, T2 arg2);
        bool TryThreadInvoke<T1, T2, T3>(TimeSpan timeout, Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3);
        bool TryThreadInvoke<T1, T2, T3, T4>(TimeSpan timeout, Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4);
        bool TryThreadInvoke<T1, T2, T3, T4, T5>(TimeSpan timeout, Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);

        /// <summary>
        /// Queues the handler and returns at once, so any exception surfaces on the target thread,
        /// not the caller.
        /// </summary>
        void BeginThreadInvoke<T>(EventHandler<T> method, object sender, T args);


        /// <summary>
        /// Fire and forget. Argument values are captured when queued.
        /// </summary>
        void BeginThreadInvoke(Action method);
        void BeginThreadInvoke<T1>(Action<T1> method, T1 arg1);
        void BeginThreadInvoke<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2);
        void BeginThreadInvoke<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3);
        void BeginThreadInvoke<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4);
        void BeginThreadInvoke<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);


        /// <summary>
        /// Executes the specified Action on the main thread, waits for it to complete,
        /// and blocks the source thread.
        /// </summary>
        /// <param name="method">The method that you want to run on the main thread.</param>
        void RunActionOnMainThread(Action method);

        /// <summary>
        /// Executes the specified Action on the main thread, waits for it to complete,
        /// and blocks the source thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <param name="method">The method that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        void RunActionOnMainThread<T1>(Action<T1> method, T1 arg1);

        /// <summary>
        /// Executes the specified Action on the main thread, waits for it to complete,
        /// and blocks the source thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <param name="method">The method that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        void RunActionOnMainThread<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2);

        /// <summary>
        /// Executes the specified Action on the main thread, waits for it to complete,
        /// and blocks the source thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <typeparam name="T3">Type of the third parameter to pass into the method.</typeparam>
        /// <param name="method">The method that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        /// <param name="arg3">Third parameter to pass into the method invocation.</param>
        void RunActionOnMainThread<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3);

        /// <summary>
        /// Executes the specified Action on the main thread, waits for it to complete,
        /// and blocks the source thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <typeparam name="T3">Type of the third parameter to pass into the method.</typeparam>
        /// <typeparam name="T4">Type of the fourth parameter to pass into the method.</typeparam>
        /// <param name="method">The method that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        /// <param name="arg3">Third parameter to pass into the method invocation.</param>
        /// <param name="arg4">Fourth parameter to pass into the method invocation.</param>
        void RunActionOnMainThread<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4);

        /// <summary>
        /// Executes the specified Action on the main thread, waits for it to complete,
        /// and blocks the source thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <typeparam name="T3">Type of the third parameter to pass into the method.</typeparam>
        /// <typeparam name="T4">Type of the fourth parameter to pass into the method.</typeparam>
        /// <typeparam name="T5">Type of the fifth parameter to pass into the method.</typeparam>
        /// <param name="method">The method that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        /// <param name="arg3">Third parameter to pass into the method invocation.</param>
        /// <param name="arg4">Fourth parameter to pass into the method invocation.</param>
        /// <param name="arg5">Fifth parameter to pass into the method invocation.</param>
        void RunActionOnMainThread<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);

        /// <summary>
        /// Executes the specified event on the main thread, waits for it to complete,
        /// and blocks the source thread.
        /// </summary>
        /// <typeparam name="T">Type of the event arguements parameter to pass into the method.</typeparam>
        /// <param name="method">The event that you want to run on the main thread.</param>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event-specific parameter to pass into the method invocation.</param>
        void RunEventOnMainThread<T>(EventHandler<T> method, object sender, T args);

        /// <summary>
        /// Executes the specified function on the main thread waits for it to complete,
        /// and blocks the source thread. Can be useful for getting data back from the main thread.
        /// </summary>
        /// <typeparam name="TResult">Type of the return value of the function.</typeparam>
        /// <param name="method">The function to execute.</param>
        /// <returns>The value that the method returned.</returns>
        TResult RunFuncOnMainThread<TResult>(Func<TResult> method);

        /// <summary>
        /// Executes the specified Func on the main thread, waits for it to complete,
        /// and blocks the source thread. Can be useful for getting data back from the main thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the function.</typeparam>
        /// <param name="method">The action that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <returns>The value the method returned.</returns>
        TResult RunFuncOnMainThread<T1, TResult>(Func<T1, TResult> method, T1 arg1);

        /// <summary>
        /// Executes the specified Func on the main thread, waits for it to complete,
        /// and blocks the source thread. Can be useful for getting data back from the main thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the function.</typeparam>
        /// <param name="method">The action that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        /// <returns>The value the method returned.</returns>
        TResult RunFuncOnMainThread<T1, T2, TResult>(Func<T1, T2, TResult> method, T1 arg1, T2 arg2);

        /// <summary>
        /// Executes the specified Func on the main thread, waits for it to complete,
        /// and blocks the source thread. Can be useful for getting data back from the main thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <typeparam name="T3">Type of the third parameter to pass into the method.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the function.</typeparam>
        /// <param name="method">The action that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        /// <param name="arg3">Third parameter to pass into the method invocation.</param>
        /// <returns>The value the method returned.</returns>
        TResult RunFuncOnMainThread<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> method, T1 arg1, T2 arg2, T3 arg3);

        /// <summary>
        /// Executes the specified Func on the main thread, waits for it to complete,
        /// and blocks the source thread. Can be useful for getting data back from the main thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <typeparam name="T3">Type of the third parameter to pass into the method.</typeparam>
        /// <typeparam name="T4">Type of the fourth parameter to pass into the method.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the function.</typeparam>
        /// <param name="method">The action that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        /// <param name="arg3">Third parameter to pass into the method invocation.</param>
        /// <param name="arg4">Fourth parameter to pass into the method invocation.</param>
        /// <returns>The value the method returned.</returns>
        TResult RunFuncOnMainThread<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4);

        /// <summary>
        /// Executes the specified Func on the main thread, waits for it to complete,
        /// and blocks the source thread. Can be useful for getting data back from the main thread.
        /// </summary>
        /// <typeparam name="T1">Type of the first parameter to pass into the method.</typeparam>
        /// <typeparam name="T2">Type of the second parameter to pass into the method.</typeparam>
        /// <typeparam name="T3">Type of the third parameter to pass into the method.</typeparam>
        /// <typeparam name="T4">Type of the fourth parameter to pass into the method.</typeparam>
        /// <typeparam name="T5">Type of the fifth parameter to pass into the method.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the function.</typeparam>
        /// <param name="method">The action that you want to run on the main thread.</param>
        /// <param name="arg1">First parameter to pass into the method invocation.</param>
        /// <param name="arg2">Second parameter to pass into the method invocation.</param>
        /// <param name="arg3">Third parameter to pass into the method invocation.</param>
        /// <param name="arg4">Fourth parameter to pass into the method invocation.</param>
        /// <param name="arg5">Fifth parameter to pass into the method invocation.</param>
        /// <returns>The value the method returned.</returns>
        TResult RunFuncOnMainThread<T1, T2, T3, T4, T5, TResult>(Func<T1, T2, T3, T4, T5, TResult> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);
    }
}

using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace LORLEVEX.Utilities
{
    public static class LongTask
    {
        #region SpecificAwaits

        /// <summary>
        /// Await a task to retrieve a Response
        /// </summary>
        /// <typeparam name="TData">Return type of the task</typeparam>
        /// <param name="task">The task to await</param>
        /// <param name="callerIsGui">If the codepath after this method should be run on the GUI thread</param>
        /// <returns>Awaitable that will produce a response</returns>
        public static ConfiguredTaskAwaitable<Response<TData>> AsResponse<TData>(this Task<TData> task, Boolean callerIsGui)
        {
            return AsResponse(task).ConfigureAwait(callerIsGui);
        }

        /// <summary>
        /// Await a task to retrieve a Response
        /// </summary>
        /// <typeparam name="TData">Return type of the task</typeparam>
        /// <param name="task">The task to await</param>
        /// <returns>Awaitable that will produce a response</returns>
        private static Task<Response<TData>> AsResponse<TData>(this Task<TData> task)
        {
            //ensure the task is completed
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
#pragma warning disable CC0057 // Unused parameters
            if (task.IsCompleted)
            {
                var result = GetResult(task);
                var data = default(TData);
                if (result.IsSuccess())
                    data = task.Result;
                return Task.FromResult(new Response<TData>(null, result, data, DateTime.UtcNow));
            }

            var tcs = new TaskCompletionSource<Response<TData>>();

            task.ContinueWith((t, state) =>
            {
                var result = GetResult(t);
                var data = default(TData);
                if (result.IsSuccess())
                    data = task.Result;

                ((TaskCompletionSource<Response<TData>>)state).TrySetResult(new Response<TData>(null, result, data, DateTime.UtcNow));
            }, tcs, TaskContinuationOptions.ExecuteSynchronously);

            return tcs.Task;
#pragma warning restore CC0057 // Unused parameters
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
        }

        /// <summary>
        /// Await a task for a result
        /// </summary>
        /// <param name="task">The task to await</param>
        /// <param name="callerIsGui">If the codepath after this method should be run on the GUI thread</param>
        /// <returns>Awaitable that will produce a result</returns>
        public static ConfiguredTaskAwaitable<Result> AsResult(this Task task, Boolean callerIsGui)
        {
            return AsResultTask(task).ConfigureAwait(callerIsGui);
        }

        /// <summary>
        /// Await a response to return a Task result
        /// </summary>
        /// <param name="task">Task to await</param>
        /// <returns>Task that will produce result</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Task<Result> AsResultTask(this Task task)
        {
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
#pragma warning disable CC0057 // Unused parameters

            //ensure the task is completed
            if (task.IsCompleted)
                return Task.FromResult(GetResult(task));

            var tcs = new TaskCompletionSource<Result>();

            task.ContinueWith((t, state) =>
                ((TaskCompletionSource<Result>)state).TrySetResult(GetResult(t)),
            tcs, TaskContinuationOptions.ExecuteSynchronously);

            return tcs.Task;
#pragma warning restore CC0057 // Unused parameters
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
        }

        private static Result GetResult(Task task)
        {
            //this checks for canceled and faulted
            if (task.IsCanceled) return Result.GetCancelResult();
            if (task.IsFaulted) return task.Exception.GetAsResult();

            //Cast the task to an explicit Task<Result> for speed
            var resultTask = task as Task<Result>;
            if (resultTask.IsNotNull())
                return resultTask.Result;

            //if we are here, we have a non-result generic Task
            //this could either be a Task or a Task<T>
            //check for result direct result
            var temp = task.GetType();
            while (temp != null && !(temp.IsGenericType && temp.GetGenericTypeDefinition() == typeof(Task<>)))
                temp = temp.BaseType;
            //fail if this is just a task
            if (temp != null && temp.IsGenericType &&
                temp.GetGenericTypeDefinition() == typeof(Task<>))
            {
                var tRes = temp.GenericTypeArguments[0];
                if (typeof(Response).IsAssignableFrom(tRes))
                    return ((Response)temp.GetProperty("Result").GetGetMethod().Invoke(task, null)).Result;
            }

            return Result.GetSuccessResult();
        }
        #endregion SpecificAwaits

        /// <summary>
        /// This will hook up a task to observe the exception that is smothered by the
        /// GUI sync context in non-await code (eg: If a task is started without await).
        /// </summary>
        /// <param name="task">Task whose exception to observe</param>
        public static void ObserveException(this Task task)
        {
            task.ContinueWith(t => t.Exception, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Action given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <returns>Task to await</returns>
        public static Task StartAction(Action<TaskToken> method, TaskToken token)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<Int32>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(ActionWrap,
                                                   new StartMethodHelper<Action<TaskToken>, object>(method, token, null),
                                                   token.CancellationToken,
                                                   TaskCreationOptions.LongRunning,
                                                   TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }

        private static void ActionWrap(Object o)
        {
            var oHelper = o as StartMethodHelper<Action<TaskToken>, object>;
            oHelper.Method(oHelper.Token);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Action given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <param name="data1">First data to pass to method</param>
        /// <returns>Task to await</returns>
        public static Task StartAction<TData1>(Action<TaskToken, TData1> method, TaskToken token, TData1 data1)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<int>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(ActionWrap<TData1>,
                            new StartMethodHelper<Action<TaskToken, TData1>, TData1>(method, token, data1),
                            token.CancellationToken,
                            TaskCreationOptions.LongRunning,
                            TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }
        private static void ActionWrap<TData1>(Object o)
        {
            var oHelper = o as StartMethodHelper<Action<TaskToken, TData1>, TData1>;
            oHelper.Method(oHelper.Token, oHelper.Data);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Action given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <param name="data1">First data to pass to method</param>
        /// <param name="data2">Second data to pass to method</param>
        /// <returns>Task to await</returns>
        public static Task StartAction<TData1, TData2>(Action<TaskToken, TData1, TData2> method, TaskToken token, TData1 data1, TData2 data2)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<int>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(ActionWrap<TData1, TData2>,
                            new StartMethodHelper<Action<TaskToken, TData1, TData2>, Tuple<TData1, TData2>>(method, token, new Tuple<TData1, TData2>(data1, data2)),
                            token.CancellationToken,
                            TaskCreationOptions.LongRunning,
                            TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }
        private static void ActionWrap<TData1, TData2>(Object o)
        {
            var oHelper = o as StartMethodHelper<Action<TaskToken, TData1, TData2>, Tuple<TData1, TData2>>;
            oHelper.Method(oHelper.Token, oHelper.Data.Item1, oHelper.Data.Item2);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Action given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <param name="data1">First data to pass to method</param>
        /// <param name="data2">Second data to pass to method</param>
        /// <param name="data3">Third data to pass to method</param>
        /// <returns>Task to await</returns>
        public static Task StartAction<TData1, TData2, TData3>(Action<TaskToken, TData1, TData2, TData3> method, TaskToken token, TData1 data1, TData2 data2, TData3 data3)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<int>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(ActionWrap<TData1, TData2, TData3>,
                            new StartMethodHelper<Action<TaskToken, TData1, TData2, TData3>, Tuple<TData1, TData2, TData3>>(method, token, new Tuple<TData1, TData2, TData3>(data1, data2, data3)),
                            token.CancellationToken,
                            TaskCreationOptions.LongRunning,
                            TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }
        private static void ActionWrap<TData1, TData2, TData3>(Object o)
        {
            var oHelper = o as StartMethodHelper<Action<TaskToken, TData1, TData2, TData3>, Tuple<TData1, TData2, TData3>>;
            oHelper.Method(oHelper.Token, oHelper.Data.Item1, oHelper.Data.Item2, oHelper.Data.Item3);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Function given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <returns>Task to await</returns>
        public static Task<TRet> StartFunc<TRet>(Func<TaskToken, TRet> method, TaskToken token)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<TRet>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(FuncWrap<TRet>,
                            new StartMethodHelper<Func<TaskToken, TRet>, Object>(method, token, null),
                            token.CancellationToken,
                            TaskCreationOptions.LongRunning,
                            TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }
        private static TRet FuncWrap<TRet>(Object o)
        {
            var oHelper = o as StartMethodHelper<Func<TaskToken, TRet>, Object>;
            return oHelper.Method(oHelper.Token);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Function given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <param name="data1">First data to pass to method</param>
        /// <returns>Task to await</returns>
        public static Task<TRet> StartFunc<TData1, TRet>(Func<TaskToken, TData1, TRet> method, TaskToken token, TData1 data1)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<TRet>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(FuncWrap<TData1, TRet>,
                            new StartMethodHelper<Func<TaskToken, TData1, TRet>, TData1>(method, token, data1),
                            token.CancellationToken,
                            TaskCreationOptions.LongRunning,
                            TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }
        private static TRet FuncWrap<TData1, TRet>(Object o)
        {
            var oHelper = o as StartMethodHelper<Func<TaskToken, TData1, TRet>, TData1>;
            return oHelper.Method(oHelper.Token, oHelper.Data);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Function given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <param name="data1">First data to pass to method</param>
        /// <param name="data2">Second data to pass to method</param>
        /// <returns>Task to await</returns>
        public static Task<TRet> StartFunc<TData1, TData2, TRet>(Func<TaskToken, TData1, TData2, TRet> method, TaskToken token, TData1 data1, TData2 data2)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<TRet>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(FuncWrap<TData1, TData2, TRet>,
                            new StartMethodHelper<Func<TaskToken, TData1, TData2, TRet>, Tuple<TData1, TData2>>(method, token, new Tuple<TData1, TData2>(data1, data2)),
                            token.CancellationToken,
                            TaskCreationOptions.LongRunning,
                            TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }
        private static TRet FuncWrap<TData1, TData2, TRet>(Object o)
        {
            var oHelper = o as StartMethodHelper<Func<TaskToken, TData1, TData2, TRet>, Tuple<TData1, TData2>>;
            return oHelper.Method(oHelper.Token, oHelper.Data.Item1, oHelper.Data.Item2);
        }

        /// <summary>
        /// This method will return Task that represents completion of the Function given or when canceled. This is useful
        /// when a method may not have any notion of cancellation or would take too long to inform-check for cancellation.
        /// When this is awaited on, token.Cancel() will cause the calling thread to return from the await,
        /// but the original method will perform no changes to notify it should finish.
        /// 
        /// WARNING: NEVER RELEASE ANYTHING MEANT TO BE PASSED INTO THE GIVEN METHOD!!!
        /// Consider a method that uses a Stream, resource, or other object that gets released once the method has finished 'running'.
        /// Using this method, the task representing the method will return once token is canceled.
        /// This will cause code that was waiting on the result to continue as if the method is complete, however the method
        /// has no notification. If this code releases any items meant to be passed into the given method, 
        /// the underlying method being run will certainly crash as soon as it attempts to use any disposed of parameter
        /// </summary>
        /// <param name="method">The method to run</param>
        /// <param name="token">The token to use to run the method, can be canceled at anytime to return</param>
        /// <param name="data1">First data to pass to method</param>
        /// <param name="data2">Second data to pass to method</param>
        /// <param name="data3">Third data to pass to method</param>
        /// <returns>Task to await</returns>
        public static Task<TRet> StartFunc<TData1, TData2, TData3, TRet>(Func<TaskToken, TData1, TData2, TData3, TRet> method, TaskToken token, TData1 data1, TData2 data2, TData3 data3)
        {
            //create a task completion source
            var cancelTaskSource = new TaskCompletionSource<TRet>();

            //register cancel on our given time
            token.CancellationToken.Register(() =>
            {
                cancelTaskSource.TrySetCanceled();
#if !DEBUG
            }, false);
#else
        });
#endif

            //get task out of source
            var cancelTask = cancelTaskSource.Task;

            //start method wrapped in a helper in a long running background thread
            var mainTask = Task.Factory.StartNew(FuncWrap<TData1, TData2, TData3, TRet>,
                            new StartMethodHelper<Func<TaskToken, TData1, TData2, TData3, TRet>, Tuple<TData1, TData2, TData3>>(method, token, new Tuple<TData1, TData2, TData3>(data1, data2, data3)),
                            token.CancellationToken,
                            TaskCreationOptions.LongRunning,
                            TaskScheduler.Default);

            //observe both tasks
            cancelTask.ObserveException();
            mainTask.ObserveException();

            return Task.WhenAny(mainTask, cancelTask).Unwrap();
        }
        private static TRet FuncWrap<TData1, TData2, TData3, TRet>(Object o)
        {
            var oHelper = o as StartMethodHelper<Func<TaskToken, TData1, TData2, TData3, TRet>, Tuple<TData1, TData2, TData3>>;
            return oHelper.Method(oHelper.Token, oHelper.Data.Item1, oHelper.Data.Item2, oHelper.Data.Item3);
        }

        #region Continuations

        /// <summary>
        /// This will continue the given task to run an Action when the task has been canceled and on the GUI thread
        /// </summary>
        /// <param name="parentTask">Task to listen on</param>
        /// <param name="action">action to run on cancel</param>
        /// <returns>Task that represents the new continued task</returns>
        public static Task ContinueOnGuiWhenCanceled(this Task parentTask, Action action)
        {
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
#pragma warning disable CC0057 // Unused parameters
            return parentTask.ContinueWith(t =>
            {
                action();
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnCanceled, TaskScheduler.FromCurrentSynchronizationContext());
#pragma warning restore CC0057 // Unused parameters
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
        }

        /// <summary>
        /// This will continue the given task to run an Action when the task has faulted and on the GUI thread
        /// </summary>
        /// <param name="parentTask">Task to listen on</param>
        /// <param name="action">action to run on fault</param>
        /// <returns>Task that represents the new continued task</returns>
        public static Task ContinueOnGuiWhenFaulted(this Task parentTask, Action<Exception> action)
        {
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
#pragma warning disable CC0057 // Unused parameters
            return parentTask.ContinueWith(t =>
            {
                action(t.Exception);
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
#pragma warning restore CC0057 // Unused parameters
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
        }

        /// <summary>
        /// This will continue the given task to run an Action when the task has finished and on the GUI thread
        /// </summary>
        /// <param name="parentTask">Task to listen on</param>
        /// <param name="action">action to run on completion</param>
        /// <returns>Task that represents the new continued task</returns>
        public static Task ContinueWhenCompleted(this Task parentTask, Action action)
        {
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
#pragma warning disable CC0057 // Unused parameters
            return parentTask.ContinueWith(t =>
            {
                action();
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
#pragma warning restore CC0057 // Unused parameters
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
        }

        /// <summary>
        /// This will continue the given task to run an Action when the task has finished and on the GUI thread
        /// </summary>
        /// <typeparam name="T">Type of the parentTask's result</typeparam>
        /// <param name="parentTask">Task to listen on</param>
        /// <param name="action">action to run on completion</param>
        /// <returns>Task that represents the new continued task</returns>
        public static Task ContinueWhenCompleted<T>(this Task<T> parentTask, Action<T> action)
        {
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
#pragma warning disable CC0057 // Unused parameters
            return parentTask.ContinueWith(t =>
            {
                action(t.Result);
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
#pragma warning restore CC0057 // Unused parameters
#pragma warning restore RECS0165 // Asynchronous methods should return a Task instead of void
        }
        #endregion Continuations

        private class StartMethodHelper<TMethod, TData>
        {
            public StartMethodHelper(TMethod method, TaskToken token, TData data)
            {
                Method = method;
                Token = token;
                Data = data;
            }

            public TMethod Method { get; }
            public TaskToken Token { get; }
            public TData Data { get; }
        }
    }
}

/*
 * Wraps a unit of work with shared cancellation, a pause gate and progress reporting, and runs
 * caller delegates inside a loop that logs UdcException failures and asks the user to retry,
 * ignore or cancel. A top-level TaskToken builds a TokenSourcePointer and a ManualResetEvent pause
 * gate. Split and GetZeroChild hand out children that alias both, while CloneForNewTask shares
 * only the cancel source and user input. Each TryAction, TryFunc, TryResult and TryResponse
 * overload builds a DoTask subclass, and DoTask.TryTaskInternal repeats RunTask until it succeeds,
 * is ignored or throws. TryResponseMulti overloads build DoBeginTask subclasses that start
 * callback-style tasks up to a parallel limit, each with its own timeout, and hand any failed task
 * to a user-driven retry loop on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Tokens made by the public constructors and by CloneForNewTask have m_isTop true and dispose
    /// their pointer and pause gate. Tokens made by the private constructor alias the parent's
    /// instances with m_isTop false and never dispose them.
    /// </summary>
    public class TaskToken
       : IDisposable
    {
        /// <summary>
        /// Shared by reference with every child and clone, so Cancel on any token that shares it
        /// cancels all of them. Once a top token disposes it, the pointer reports an
        /// already-cancelled token.
        /// </summary>
        private TokenSourcePointer m_cancelTokenSource;
        /// <summary>
        /// Pause gate: signaled means running and reset means paused. DoTask and DoBeginTask wait
        /// on it before each run, and children from Split and GetZeroChild wait on the same
        /// instance.
        /// </summary>
        private ManualResetEvent m_isPaused;
        /// <summary>
        /// Flipped to 1 by the first Dispose call through Interlocked.Exchange, so Dispose(true)
        /// runs at most once even when Dispose is called from several threads.
        /// </summary>
        private int m_disposeStarted;

        #region Fields: public

        /// <summary>
        /// Gets or sets whether an error state and ignored (exceptions are always re-thrown).
        /// This is useful for when a function, containing sub-tasks, needs to know whether a sub-task errored and was ignored.
        /// This flag is shared across all children and lasts as long as the factory that created tokens lives.
        /// </summary>
        /// <remarks>
        /// Note that this is essentially a child-to-parent communication channel, and parents should provide that same communication
        /// channel on as the parent's task's error state.
        /// </remarks>
        public bool WasErrorIgnored
        {
            get { return m_cancelTokenSource.WasErrorIgnored; }
            // The pointer ORs the assigned value in, so assigning false never clears a flag that
            // another sharer has already set to true.
            set { m_cancelTokenSource.WasErrorIgnored = value; }
        }

        /// <summary>
        /// Also true after the shared source has been disposed, because the pointer treats a null
        /// source as cancelled.
        /// </summary>
        public bool IsCancellationRequested { get { return m_cancelTokenSource.IsCancellationRequested; } }

        /// <summary>
        /// After disposal of the shared source this yields a token created already cancelled, so a
        /// ThrowIfCancellationRequested call on it throws OperationCanceledException.
        /// </summary>
        public CancellationToken CancellationToken { [DebuggerStepThrough]get { return m_cancelTokenSource.CancellationToken; } }
        /// <summary>
        /// Cancels the shared source, so every token built from this one by Split, GetZeroChild or
        /// CloneForNewTask sees the cancellation too.
        /// </summary>
        public void Cancel()
        {
            try
            {
                if (IsDisposed)
                {
                    return;
                }

                m_cancelTokenSource.Cancel();
                // Signals the pause gate so threads blocked in m_isPaused.WaitOne wake up and
                // reach their cancellation check instead of staying paused.
                m_isPaused.Set();
            }
            catch(ObjectDisposedException)
            {
                // no need to cancel if already disposed
                // Note: checking IsDispoed isn't enough in multithreaded situations, so must catch exception too.
            }
        }

        /// <summary> Gets the <see cref="IProgress{T}"/> that reports the progress. </summary>
        public UdcProgress Progress { get; private set; }

        /// <summary>
        /// Built once per top token from its CancellationToken and shared by reference with
        /// children and clones. Dispose calls CancelInputRequest on it.
        /// </summary>
        public TaskUserInput UserInput { get; private set; }

        /// <summary>
        /// True while the gate is reset. Setting it only changes the gate: work already inside
        /// RunTask or a started multi-task keeps going, and only the next WaitOne blocks.
        /// </summary>
        public bool Pause
        {
            get
            {
                try
                {
                    // A zero timeout tests the gate without blocking. WaitOne returns true when
                    // signaled, so the negation reports paused.
                    return !m_isPaused.WaitOne(0, false);
                }
                catch(ObjectDisposedException)
                {
                    // This can happen due to race conditions where one might try to access this during a disposal.
                    return false;
                }
            }
            set
            {
                // A disposed token ignores pause changes. Dispose has already signaled the gate
                // before disposing it, so waiters are not left blocked.
                if(IsDisposed)
                {
                    return;
                }

                try
                {
                    if(value)
                    {
                        m_isPaused.Reset();
                    }
                    else
                    {
                        m_isPaused.Set();
                    }

                    // Re-reports the current PercentDone after the gate changes state.
                    Progress.Report(Progress.PercentDone);
                }
                catch(ObjectDisposedException)
                {
                    // This can happen due to race conditions where one might try to access this during a disposal.
                }
            }
        }

        /// <summary>
        /// Default buttons for the single-task Try overloads that take no button list. Children and
        /// clones copy this reference when they are made, so later assignments on the parent do not
        /// reach them.
        /// </summary>
        public IEnumerable<MessageInputButtonData> MessageButtonOptions { get; set; } = MessageInputButtonData.GetRetryCancel();

        /// <summary>
        /// Left true for owning tokens. The private child constructor sets it to false so Dispose
        /// and the finalizer skip the shared resources.
        /// </summary>
        private bool m_isTop = true;
        #endregion
        #region Methods: public

        #region Constructors

        /// <summary>
        /// Makes a fresh CancellationTokenSource, progress and pause gate. UserInput is created
        /// last because it takes this token's CancellationToken.
        /// </summary>
        [DebuggerStepThrough]
        public TaskToken()
        {
            m_cancelTokenSource = new TokenSourcePointer(new CancellationTokenSource());
            Progress = new UdcProgress();
            // Created signaled so a new token starts unpaused.
            m_isPaused = new ManualResetEvent(true);
            UserInput = new TaskUserInput(CancellationToken);
        }

        /// <summary>
        /// Constructs a TaskToken from a existing cancellation source. This exists to provide people who need backwards compat a way to use current systems (like GlobalOperations,
        /// interrupt support and it's user input) with new code.
        /// </summary>
        [DebuggerStepThrough]
        public TaskToken(CancellationTokenSource cancelTokenSource)
        {
            // The caller's source is wrapped as is, so disposing this top token later disposes
            // that CancellationTokenSource through the pointer.
            if (cancelTokenSource == null)
            {
                throw new ArgumentNullException("cancelTokenSource");
            }
            m_cancelTokenSource = new TokenSourcePointer(cancelTokenSource);
            Progress = new UdcProgress();
            m_isPaused = new ManualResetEvent(true);
            UserInput = new TaskUserInput(CancellationToken);
        }


        /// <summary>
        /// Child constructor used by Split and GetZeroChild. It aliases the parent's pointer, user
        /// input, button options and pause gate, and only the progress object is its own.
        /// </summary>
        [DebuggerStepThrough]
        private TaskToken(TaskToken parent, UdcProgress progress)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            if (progress == null)
            {
                throw new ArgumentNullException("progress");
            }
            m_cancelTokenSource = parent.m_cancelTokenSource;
            Progress = progress;
            UserInput = parent.UserInput;
            MessageButtonOptions = parent.MessageButtonOptions;
            m_isPaused = parent.m_isPaused;
            // Marks the child as non-owning, so its Dispose and finalizer leave the aliased
            // pointer and gate alone.
            m_isTop = false;

            // A child holds nothing it must release, so finalization is skipped for it.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Produces a top-level token that shares cancellation and user input with this one but has
        /// its own UdcProgress and its own pause gate, so pausing either token does not pause the
        /// other.
        /// </summary>
        [DebuggerStepThrough]
        public TaskToken CloneForNewTask()
        {
            var newToken = new TaskToken();
            // The CancellationTokenSource made by the parameterless constructor is disposed before
            // its pointer is replaced, so it is not left undisposed.
            newToken.m_cancelTokenSource.Dispose();
            newToken.m_cancelTokenSource = m_cancelTokenSource;
            newToken.UserInput = UserInput;
            newToken.MessageButtonOptions = MessageButtonOptions;
            return newToken;
        }

        /// <summary>
        /// Returns one child per UdcProgress yielded by Progress.SplitProgress(scaleSet). Children
        /// share cancellation, pause and user input with this token, and disposing a child leaves
        /// those untouched.
        /// </summary>
        [DebuggerStepThrough]
        public List<TaskToken> Split(IEnumerable<UInt32> scaleSet)
        {
            var tokenList = new List<TaskToken>();
            foreach (UdcProgress progress in Progress.SplitProgress(scaleSet))
            {
                tokenList.Add(new TaskToken(this, progress));
            }
            return tokenList;
        }

        /// <summary>
        /// Same as the scale-set overload, with the progress slices taken from
        /// Progress.SplitProgress(numberOfParts).
        /// </summary>
        [DebuggerStepThrough]
        public List<TaskToken> Split(Int32 numberOfParts)
        {
            var tokenList = new List<TaskToken>();
            foreach (UdcProgress progress in Progress.SplitProgress(numberOfParts))
            {
                tokenList.Add(new TaskToken(this, progress));
            }
            return tokenList;
        }

        public void CompleteWithoutProgress()
        {
            Progress.CompleteWithoutProgress();
        }

        /// <summary>
        /// Returns a child that shares everything with this token except progress. Its progress is
        /// a new UdcProgress built from Progress.MainInvoker rather than a slice of this token's
        /// progress.
        /// </summary>
        [DebuggerStepThrough]
        public TaskToken GetZeroChild()
        {
            return new TaskToken(this, new UdcProgress(Progress.MainInvoker));
        }

        /// <summary>
        /// Throws OperationCanceledException when the shared source is cancelled, or through the
        /// pointer's fallback token when it has already been disposed.
        /// </summary>
        [DebuggerStepThrough]
        public void ThrowIfEnding()
        {
            CancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Order matters: disposal first, then a cancel result becomes a real cancellation of the
        /// shared source, then the token check, and only then result.ThrowIfNotSuccess. As a
        /// result, a cancel result surfaces as OperationCanceledException and not as a result
        /// error.
        /// </summary>
        [DebuggerStepThrough]
        public void ThrowIfEnding(Result result)
        {
            if (IsDisposed)
            {
                // A disposed token reports ending whatever result is passed in.
                throw new OperationCanceledException();
            }

            if (result.IsCancel())
            {
                // Cancelling the shared source here lets sibling tokens and other running DoTask
                // loops see the cancellation as well.
                Cancel();
            }

            CancellationToken.ThrowIfCancellationRequested();
            result.ThrowIfNotSuccess();
        }

        /// <summary>
        /// Runs the response's Result through ThrowIfEnding and returns Data only when that call
        /// does not throw.
        /// </summary>
        [DebuggerStepThrough]
        public TData GetOrThrow<TData>(Response<TData> response)
        {
            ThrowIfEnding(response.Result);
            return response.Data;
        }

        /// <summary>
        /// Cancels the shared source and then throws from its token. If the source was already
        /// disposed, the pointer's pre-cancelled token does the throwing.
        /// </summary>
        [DebuggerStepThrough]
        public void ThrowCancel()
        {
            Cancel();
            CancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Each TryAction, TryFunc, TryResult and TryResponse overload wraps the delegate and its
        /// arguments in a new DoTask subclass and runs it through TryTaskInternal. The overloads
        /// without a buttons argument use MessageButtonOptions.
        /// </summary>
        [DebuggerStepThrough]
        public void TryAction(Action task)
        {
            new DoTask_Action(this, task).TryTask();
        }
        /// <summary>
        /// The list may hold only Ignore, Retry and Cancel. TryTaskInternal rejects any other
        /// button with ArgumentOutOfRangeException before the delegate runs.
        /// </summary>
        [DebuggerStepThrough]
        public void TryAction(Action task, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoTask_Action(this, task).TryTask(buttons);
        }

        [DebuggerStepThrough]
        public void TryAction<TData1>(Action<TData1> task, TData1 data1)
        {
            new DoTask_Action<TData1>(this, task, data1).TryTask();
        }
        [DebuggerStepThrough]
        public void TryAction<TData1>(Action<TData1> task, TData1 data1, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoTask_Action<TData1>(this, task, data1).TryTask(buttons);
        }

        [DebuggerStepThrough]
        public void TryAction<TData1, TData2>(Action<TData1, TData2> task, TData1 data1, TData2 data2)
        {
            new DoTask_Action<TData1, TData2>(this, task, data1, data2).TryTask();
        }
        [DebuggerStepThrough]
        public void TryAction<TData1, TData2>(Action<TData1, TData2> task, TData1 data1, TData2 data2, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoTask_Action<TData1, TData2>(this, task, data1, data2).TryTask(buttons);
        }

        [DebuggerStepThrough]
        public void TryAction<TData1, TData2, TData3>(Action<TData1, TData2, TData3> task, TData1 data1, TData2 data2, TData3 data3)
        {
            new DoTask_Action<TData1, TData2, TData3>(this, task, data1, data2, data3).TryTask();
        }
        [DebuggerStepThrough]
        public void TryAction<TData1, TData2, TData3>(Action<TData1, TData2, TData3> task, TData1 data1, TData2 data2, TData3 data3, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoTask_Action<TData1, TData2, TData3>(this, task, data1, data2, data3).TryTask(buttons);
        }

        /// <summary>
        /// Returns the delegate's value from the successful run, or default(TResult) when the user
        /// chose Ignore after a failure.
        /// </summary>
        [DebuggerStepThrough]
        public TResult TryFunc<TResult>(Func<TResult> task)
        {
            return new DoTask_Func<TResult>(this, task).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryFunc<TResult>(Func<TResult> task, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoTask_Func<TResult>(this, task).TryTask(buttons);
        }

        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TResult>(Func<TData1, TResult> task, TData1 data1)
        {
            return new DoTask_Func<TData1, TResult>(this, task, data1).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TResult>(Func<TData1, TResult> task, TData1 data1, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoTask_Func<TData1, TResult>(this, task, data1).TryTask(buttons);
        }

        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TData2, TResult>(Func<TData1, TData2, TResult> task, TData1 data1, TData2 data2)
        {
            return new DoTask_Func<TData1, TData2, TResult>(this, task, data1, data2).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TData2, TResult>(Func<TData1, TData2, TResult> task, TData1 data1, TData2 data2, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoTask_Func<TData1, TData2, TResult>(this, task, data1, data2).TryTask(buttons);
        }

        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TData2, TData3, TResult>(Func<TData1, TData2, TData3, TResult> task, TData1 data1, TData2 data2, TData3 data3)
        {
            return new DoTask_Func<TData1, TData2, TData3, TResult>(this, task, data1, data2, data3).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TData2, TData3, TResult>(Func<TData1, TData2, TData3, TResult> task, TData1 data1, TData2 data2, TData3 data3, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoTask_Func<TData1, TData2, TData3, TResult>(this, task, data1, data2, data3).TryTask(buttons);
        }

        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TData2, TData3, TData4, TResult>(Func<TData1, TData2, TData3, TData4, TResult> task, TData1 data1, TData2 data2, TData3 data3, TData4 data4)
        {
            return new DoTask_Func<TData1, TData2, TData3, TData4, TResult>(this, task, data1, data2, data3, data4).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryFunc<TData1, TData2, TData3, TData4, TResult>(Func<TData1, TData2, TData3, TData4, TResult> task, TData1 data1, TData2 data2, TData3 data3, TData4 data4, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoTask_Func<TData1, TData2, TData3, TData4, TResult>(this, task, data1, data2, data3, data4).TryTask(buttons);
        }

        /// <summary>
        /// For delegates that report failure through a returned Result. DoResult passes that Result
        /// to ThrowIfEnding, so a cancel result cancels the shared source and any other result goes
        /// on to ThrowIfNotSuccess.
        /// </summary>
        [DebuggerStepThrough]
        public void TryResult(Func<Result> task)
        {
            new DoResult(this, task).TryTask();
        }
        [DebuggerStepThrough]
        public void TryResult<TData1>(Func<TData1, Result> task, TData1 data1)
        {
            new DoResult<TData1>(this, task, data1).TryTask();
        }
        [DebuggerStepThrough]
        public void TryResult<TData1, TData2>(Func<TData1, TData2, Result> task, TData1 data1, TData2 data2)
        {
            new DoResult<TData1, TData2>(this, task, data1, data2).TryTask();
        }
        [DebuggerStepThrough]
        public void TryResult<TData1, TData2, TData3>(Func<TData1, TData2, TData3, Result> task, TData1 data1, TData2 data2, TData3 data3)
        {
            new DoResult<TData1, TData2, TData3>(this, task, data1, data2, data3).TryTask();
        }

        [DebuggerStepThrough]
        public void TryResult(Func<Result> task, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoResult(this, task).TryTask(buttons);
        }
        [DebuggerStepThrough]
        public void TryResult<TData1>(Func<TData1, Result> task, TData1 data1, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoResult<TData1>(this, task, data1).TryTask(buttons);
        }
        [DebuggerStepThrough]
        public void TryResult<TData1, TData2>(Func<TData1, TData2, Result> task, TData1 data1, TData2 data2, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoResult<TData1, TData2>(this, task, data1, data2).TryTask(buttons);
        }
        [DebuggerStepThrough]
        public void TryResult<TData1, TData2, TData3>(Func<TData1, TData2, TData3, Result> task, TData1 data1, TData2 data2, TData3 data3, IEnumerable<MessageInputButtonData> buttons)
        {
            new DoResult<TData1, TData2, TData3>(this, task, data1, data2, data3).TryTask(buttons);
        }

        /// <summary>
        /// Like TryResult, but it returns Response.Data, taken only from an attempt whose Result
        /// passed ThrowIfEnding. An Ignore returns default(TResult).
        /// </summary>
        [DebuggerStepThrough]
        public TResult TryResponse<TResult>(Func<Response<TResult>> task)
        {
            return new DoResponse<TResult>(this, task).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryResponse<TData1, TResult>(Func<TData1, Response<TResult>> task, TData1 data1)
        {
            return new DoResponse<TData1, TResult>(this, task, data1).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryResponse<TData1, TData2, TResult>(Func<TData1, TData2, Response<TResult>> task, TData1 data1, TData2 data2)
        {
            return new DoResponse<TData1, TData2, TResult>(this, task, data1, data2).TryTask();
        }
        [DebuggerStepThrough]
        public TResult TryResponse<TData1, TData2, TData3, TResult>(Func<TData1, TData2, TData3, Response<TResult>> task, TData1 data1, TData2 data2, TData3 data3)
        {
            return new DoResponse<TData1, TData2, TData3, TResult>(this, task, data1, data2, data3).TryTask();
        }

        [DebuggerStepThrough]
        public TResult TryResponse<TResult>(Func<Response<TResult>> task, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoResponse<TResult>(this, task).TryTask(buttons);
        }
        [DebuggerStepThrough]
        public TResult TryResponse<TData1, TResult>(Func<TData1, Response<TResult>> task, TData1 data1, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoResponse<TData1, TResult>(this, task, data1).TryTask(buttons);
        }
        [DebuggerStepThrough]
        public TResult TryResponse<TData1, TData2, TResult>(Func<TData1, TData2, Response<TResult>> task, TData1 data1, TData2 data2, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoResponse<TData1, TData2, TResult>(this, task, data1, data2).TryTask(buttons);
        }
        [DebuggerStepThrough]
        public TResult TryResponse<TData1, TData2, TData3, TResult>(Func<TData1, TData2, TData3, Response<TResult>> task, TData1 data1, TData2 data2, TData3 data3, IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoResponse<TData1, TData2, TData3, TResult>(this, task, data1, data2, data3).TryTask(buttons);
        }

        /// <summary>
        /// Starts callback-style tasks, at most maxParallel at once, each bounded by timeout. Each
        /// task gets a state object and a callback, and must call the callback with a Response
        /// whose UserToken is that same state object. Otherwise its outcome is dropped and the run
        /// ends only by its timeout.
        /// </summary>
        [DebuggerStepThrough]
        public void TryResponseMulti(
            List<Action<object, Action<Response>>> tasks,
            List<string> taskDescriptions,
            TimeSpan timeout,
            uint maxParallel)
        {
            // The description list decides how many task indices run, and each index weighs 1 for
            // progress. tasks must have an entry for each description.
            new DoBeginResponse(this, maxParallel, timeout, taskDescriptions, tasks).TryTask();
        }
        [DebuggerStepThrough]
        public void TryResponseMulti(
            List<Action<object, Action<Response>>> tasks,
            List<string> taskDescriptions,
            TimeSpan timeout,
            uint maxParallel,
            IEnumerable<MessageInputButtonData> buttons)
        {
            new DoBeginResponse(this, maxParallel, timeout, taskDescriptions, tasks).TryTask(buttons);
        }
        /// <summary>
        /// Returns one entry per task index holding the Data of that index's last accepted
        /// response. An index that never delivered an accepted response keeps default(TResult).
        /// </summary>
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TResult>(
            List<Action<object, Action<Response<TResult>>>> tasks,
            List<string> taskDescriptions,
            TimeSpan timeout,
            uint maxParallel)
        {
            return new DoBeginResponse<TResult>(this, maxParallel, timeout, taskDescriptions, tasks).TryTask();
        }
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TResult>(
            List<Action<object, Action<Response<TResult>>>> tasks,
            List<string> taskDescriptions,
            TimeSpan timeout,
            uint maxParallel,
            IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoBeginResponse<TResult>(this, maxParallel, timeout, taskDescriptions, tasks).TryTask(buttons);
        }

        /// <summary>
        /// dataSet[i] is passed to tasks[i], so both lists are read with the same task index.
        /// </summary>
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TData1, TResult>(
            List<Action<TData1, object, Action<Response<TResult>>>> tasks,
            List<TData1> dataSet,
            List<string> taskDescriptions,
            TimeSpan timeout,
            uint maxParallel)
        {
            return new DoBeginResponse<TData1, TResult>(this, maxParallel, timeout, taskDescriptions, tasks, dataSet).TryTask();
        }
        /// <summary>
        /// Each tuple gives a task's description and its progress weight. The weights are summed to
        /// form the denominator of the progress fraction.
        /// </summary>
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TData1, TResult>(
            List<Action<TData1, object, Action<Response<TResult>>>> tasks,
            List<TData1> dataSet,
            List<Tuple<string, uint>> taskDescRatio,
            TimeSpan timeout,
            uint maxParallel,
            IEnumerable<MessageInputButtonData> buttons)
        {
            return new DoBeginResponse<TData1, TResult>(this, maxParallel, timeout, taskDescRatio, tasks, dataSet).TryTask(buttons);
        }
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TData1, TResult>(
            List<Action<TData1, object, Action<Response<TResult>>>> tasks,
            List<TData1> dataSet,
            List<Tuple<string, uint>> taskDescRatio,
            TimeSpan timeout,
            uint maxParallel)
        {
            return new DoBeginResponse<TData1, TResult>(this, maxParallel, timeout, taskDescRatio, tasks, dataSet).TryTask();
        }
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TData1, TData2, TResult>(
            List<Action<TData1, TData2, object, Action<Response<TResult>>>> tasks,
            List<Tuple<TData1, TData2>> dataSet,
            List<string> taskDescriptions,
            TimeSpan timeout,
            uint maxParallel)
        {
            return new DoBeginResponse<TData1, TData2, TResult>(this, maxParallel, timeout, taskDescriptions, tasks, dataSet).TryTask();
        }
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TData1, TData2, TResult>(
            List<Action<TData1, TData2, object, Action<Response<TResult>>>> tasks,
            List<Tuple<TData1, TData2>> dataSet,
            List<Tuple<string, uint>> taskDescRatio,
            TimeSpan timeout,
            uint maxParallel)
        {
            return new DoBeginResponse<TData1, TData2, TResult>(this, maxParallel, timeout, taskDescRatio, tasks, dataSet).TryTask();
        }
        [DebuggerStepThrough]
        public List<TResult> TryResponseMulti<TData1, TData2, TData3, TResult>(
            List<Action<TData1, TData2, TData3, object, Action<Response<TResult>>>> tasks,
            List<Tuple<TData1, TData2, TData3>> dataSet,
            List<string> taskDescriptions,
            TimeSpan timeout,
            uint maxParallel)
        {
            return new DoBeginResponse<TData1, TData2, TData3, TResult>(this, maxParallel, timeout, taskDescriptions, tasks, dataSet).TryTask();
        }

        /// <summary>
        /// Set at the start of Dispose(bool), which runs only on top tokens, so a child's
        /// IsDisposed stays false even after its Dispose.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Runs only for top tokens that were never disposed, because Dispose suppresses
        /// finalization. It is skipped during runtime shutdown. It passes false, so only IsDisposed
        /// and the user-input request are touched, not the pointer or the gate.
        /// </summary>
        ~TaskToken()
        {
            if (m_isTop && !Environment.HasShutdownStarted)
            {
                Dispose(false);
            }

        }
        /// <summary>
        /// Interlocked.Exchange lets only the first caller run Dispose(true). Child tokens also
        /// flip the flag but skip the body because m_isTop is false.
        /// </summary>
        public void Dispose()
        {
            if(Interlocked.Exchange(ref m_disposeStarted, 1) == 0 && m_isTop)
            {
                Dispose(true);
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// IsDisposed is set first so Cancel and the Pause setter become no-ops while resources are
        /// released. CancelInputRequest runs on both the explicit and the finalizer path.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            IsDisposed = true;
            UserInput?.CancelInputRequest();
            if(disposing)
            {
                // Disposing the pointer nulls its source, so children and clones still holding it
                // report cancellation from here on.
                m_cancelTokenSource.Dispose();
                m_isPaused.Set();   // Ensure it is signaled before disposal so if something listens to the disposal unblocks them
                m_isPaused.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Indirection shared by a token tree so that one Dispose can drop the
        /// CancellationTokenSource for every sharer at once. The cancellation members lock on the
        /// pointer itself and treat a null source as cancelled.
        /// </summary>
        class TokenSourcePointer
            : IDisposable
        {
            bool m_wasErrorIgnored;
            public bool WasErrorIgnored
            {
                get { return m_wasErrorIgnored; }
                set
                {
                    // The OR makes the flag sticky: once any sharer reports an ignored error, it
                    // stays true for the pointer's life.
                    lock (this)
                    {
                        m_wasErrorIgnored |= value;
                    }
                }
            }

            public CancellationTokenSource CancelTokenSource { get; private set; }
            public CancellationToken CancellationToken
            {
                get
                {
                    lock (this)
                    {
                        // new CancellationToken(true) is already cancelled, so callers that check
                        // the token after disposal get OperationCanceledException.
                        return CancelTokenSource != null ? CancelTokenSource.Token : new CancellationToken(true);
                    }
                }
            }
            public bool IsCancellationRequested
            {
                get
                {
                    lock (this)
                    {
                        return CancelTokenSource != null ? CancelTokenSource.IsCancellationRequested : true;
                    }
                }
            }

            public TokenSourcePointer(CancellationTokenSource source)
            {
                CancelTokenSource = source;
            }

            /// <summary>
            /// The lock is held across Cancel so Dispose cannot dispose the source between the null
            /// check and the call. Callbacks registered on the token therefore run while this lock
            /// is held.
            /// </summary>
            public void Cancel()
            {
                lock (this)
                {
                    var cancelTokenSource = CancelTokenSource;
                    if(cancelTokenSource == null)
                    {
                        return;
                    }

                    cancelTokenSource.Cancel();
                }
            }

            /// <summary>
            /// Repeat calls do nothing, because the first call leaves the source null.
            /// </summary>
            public void Dispose()
            {
                lock (this)
                {
                    if (CancelTokenSource.IsNotNull())
                    {
                        CancelTokenSource.Dispose();
                        CancelTokenSource = null;
                    }
                }
            }
        }
        /// <summary>
        /// Base for single-delegate runners. Subclasses capture the delegate and its arguments and
        /// implement RunTask, and TryTaskInternal wraps RunTask with pause, cancellation, logging
        /// and the user's retry choice.
        /// </summary>
        abstract class DoTask
        {
            protected TaskToken Owner { get; private set; }

            [DebuggerStepThrough]
            public DoTask(TaskToken owner)
            {
                Owner = owner;
            }

            [DebuggerStepThrough]
            protected void TryTaskInternal(IEnumerable<MessageInputButtonData> buttons)
            {
                // Validation comes before the first run, so a bad button list fails without
                // running the task. A null list throws from Any itself.
                if(buttons.Any(d => d.ID != MessageInputButtons.Ignore && d.ID != MessageInputButtons.Retry && d.ID != MessageInputButtons.Cancel))
                {
                    throw new ArgumentOutOfRangeException("buttons");
                }

                // Starts as success so the first ThrowIfEnding only checks disposal and
                // cancellation.
                var result = Result.GetSuccessResult();

                while(true)
                {
                    // Applies the result chosen on the previous pass. A Cancel choice cancels the
                    // shared source and throws here. A Retry choice has reset it to success and
                    // falls through. An error the user did not answer is handed to
                    // ThrowIfNotSuccess here.
                    Owner.ThrowIfEnding(result);
                    // Blocks while the token is paused. Cancel and Dispose signal the gate, so a
                    // pause does not outlast them.
                    Owner.m_isPaused.WaitOne();
                    try
                    {
                        // Only UdcException is handled. Any other exception leaves TryTaskInternal
                        // unchanged.
                        RunTask();
                    }
                    catch(UdcException ex)
                    {
                        // Checked before the exception is inspected, so a failure that happened
                        // because of cancellation ends the loop instead of prompting the user.
                        Owner.ThrowIfEnding();

                        result = ex.Result;
                        // A non-error result skips the prompt and loops, so the next ThrowIfEnding
                        // decides: a cancel result ends the loop, while a success result reruns
                        // the task.
                        if(result.IsError())
                        {
                            // Unrecoverable errors skip the prompt and go straight to
                            // ThrowIfEnding with the error.
                            if(result.IsUnrecoverable())
                            {
                                Owner.ThrowIfEnding(result);
                            }

                            // Logged before asking, so the failure is recorded even when the user
                            // then picks Retry or Ignore.
                            Utilities.Logging.Logger.Instance.Error(result);

                            var errorMessage = new ErrorMessage(result, buttons);
                            // When RequestInput returns false, the error result is kept and
                            // reaches ThrowIfEnding on the next pass.
                            if(Owner.UserInput.RequestInput(errorMessage))
                            {
                                switch(errorMessage.Response)
                                {
                                case MessageInputButtons.Ignore:
                                    // Records the ignore on the shared pointer for callers higher
                                    // up, then returns without another run. Func and Response
                                    // runners therefore return default(TResult).
                                    Owner.WasErrorIgnored = true;
                                    return;

                                case MessageInputButtons.Retry:
                                    result = Result.GetSuccessResult();
                                    break;

                                case MessageInputButtons.Abort:
                                    // Passes the error to ThrowIfEnding directly instead of
                                    // looping with a new result.
                                    Owner.ThrowIfEnding(result);
                                    break;

                                case MessageInputButtons.Cancel:
                                    result = Result.GetCancelResult();
                                    break;
                                }
                            }
                        }
                        // Every handled exception loops back to the top; only a run without an
                        // exception reaches the break.
                        continue;
                    }
                    break;
                }
            }
            /// <summary>
            /// Runs one attempt. Throwing from here is the only way an attempt reports failure to
            /// TryTaskInternal.
            /// </summary>
            protected abstract void RunTask();
        }

        /// <summary>
        /// The delegate and its arguments are captured once, so every retry calls it with the same
        /// values.
        /// </summary>
        [DebuggerStepThrough]
        class DoTask_Action : DoTask
        {
            Action m_task;

            public DoTask_Action([NotNull]TaskToken owner, [NotNull]Action task)
                : base(owner)
            {
                m_task = task;
            }

            protected override void RunTask()
            {
                m_task();
            }

            /// <summary>
            /// The parameterless form reads the owner's MessageButtonOptions at call time.
            /// </summary>
            public void TryTask()
            {
                TryTaskInternal(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }

        [DebuggerStepThrough]
        class DoTask_Action<TData1> : DoTask
        {
            TData1 m_data1;
            Action<TData1> m_task;

            public DoTask_Action([NotNull]TaskToken owner, [NotNull]Action<TData1> task, TData1 data1)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
            }

            protected override void RunTask()
            {
                m_task(m_data1);
            }

            public void TryTask()
            {
                TryTaskInternal(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }

        [DebuggerStepThrough]
        class DoTask_Action<TData1, TData2> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            Action<TData1, TData2> m_task;

            public DoTask_Action([NotNull]TaskToken owner, [NotNull]Action<TData1, TData2> task, TData1 data1, TData2 data2)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
            }

            protected override void RunTask()
            {
                m_task(m_data1, m_data2);
            }

            public void TryTask()
            {
                TryTaskInternal(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }

        [DebuggerStepThrough]
        class DoTask_Action<TData1, TData2, TData3> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            TData3 m_data3;
            Action<TData1, TData2, TData3> m_task;

            public DoTask_Action([NotNull]TaskToken owner, [NotNull]Action<TData1, TData2, TData3> task, TData1 data1, TData2 data2, TData3 data3)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
                m_data3 = data3;
            }

            protected override void RunTask()
            {
                m_task(m_data1, m_data2, m_data3);
            }

            public void TryTask()
            {
                TryTaskInternal(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }

        #region Inner Classes: Functions
        /// <summary>
        /// m_return is written only when the delegate returns, so a failed attempt never sets it
        /// and an ignored task yields default(TResult).
        /// </summary>
        [DebuggerStepThrough]
        class DoTask_Func<TResult> : DoTask
        {
            Func<TResult> m_task;
            TResult m_return;

            public DoTask_Func([NotNull]TaskToken owner, [NotNull]Func<TResult> task)
                : base(owner)
            {
                m_task = task;
            }

            protected override void RunTask()
            {
                m_return = m_task();
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                // Read after TryTaskInternal returns, whether it ended by success or by Ignore.
                return m_return;
            }
        }

        [DebuggerStepThrough]
        class DoTask_Func<TData1, TResult> : DoTask
        {
            TData1 m_data1;
            Func<TData1, TResult> m_task;
            TResult m_return;

            public DoTask_Func([NotNull]TaskToken owner, [NotNull]Func<TData1, TResult> task, TData1 data1)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
            }

            protected override void RunTask()
            {
                m_return = m_task(m_data1);
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }

        [DebuggerStepThrough]
        class DoTask_Func<TData1, TData2, TResult> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            Func<TData1, TData2, TResult> m_task;
            TResult m_return;

            public DoTask_Func([NotNull]TaskToken owner, [NotNull]Func<TData1, TData2, TResult> task, TData1 data1, TData2 data2)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
            }

            protected override void RunTask()
            {
                m_return = m_task(m_data1, m_data2);
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }

        [DebuggerStepThrough]
        class DoTask_Func<TData1, TData2, TData3, TResult> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            TData3 m_data3;
            Func<TData1, TData2, TData3, TResult> m_task;
            TResult m_return;

            public DoTask_Func([NotNull]TaskToken owner, [NotNull]Func<TData1, TData2, TData3, TResult> task, TData1 data1, TData2 data2, TData3 data3)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
                m_data3 = data3;
            }

            protected override void RunTask()
            {
                m_return = m_task(m_data1, m_data2, m_data3);
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }

        [DebuggerStepThrough]
        class DoTask_Func<TData1, TData2, TData3, TData4, TResult> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            TData3 m_data3;
            TData4 m_data4;
            Func<TData1, TData2, TData3, TData4, TResult> m_task;
            TResult m_return;

            public DoTask_Func([NotNull]TaskToken owner, [NotNull]Func<TData1, TData2, TData3, TData4, TResult> task, TData1 data1, TData2 data2, TData3 data3, TData4 data4)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
                m_data3 = data3;
                m_data4 = data4;
            }

            protected override void RunTask()
            {
                m_return = m_task(m_data1, m_data2, m_data3, m_data4);
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }
        #endregion
        #region Inner Classes: Single function does not throw, just returns a result
        /// <summary>
        /// Turns a returned Result into the exception flow that TryTaskInternal handles, by passing
        /// it to Owner.ThrowIfEnding inside RunTask.
        /// </summary>
        [DebuggerStepThrough]
        class DoResult : DoTask
        {
            Func<Result> m_task;

            public DoResult([NotNull]TaskToken owner, [NotNull]Func<Result> task)
                : base(owner)
            {
                m_task = task;
            }

            protected override void RunTask()
            {
                var result = m_task();
                // A cancel result here cancels the whole token tree, not only this task.
                Owner.ThrowIfEnding(result);
            }

            public void TryTask()
            {
                TryTask(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }

        [DebuggerStepThrough]
        class DoResult<TData1> : DoTask
        {
            TData1 m_data1;
            Func<TData1, Result> m_task;

            public DoResult([NotNull]TaskToken owner, [NotNull]Func<TData1, Result> task, TData1 data1)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
            }

            protected override void RunTask()
            {
                var result = m_task(m_data1);
                Owner.ThrowIfEnding(result);
            }

            public void TryTask()
            {
                TryTask(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }

        [DebuggerStepThrough]
        class DoResult<TData1, TData2> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            Func<TData1, TData2, Result> m_task;

            public DoResult([NotNull]TaskToken owner, [NotNull]Func<TData1, TData2, Result> task, TData1 data1, TData2 data2)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
            }

            protected override void RunTask()
            {
                var result = m_task(m_data1, m_data2);
                Owner.ThrowIfEnding(result);
            }

            public void TryTask()
            {
                TryTask(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }

        [DebuggerStepThrough]
        class DoResult<TData1, TData2, TData3> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            TData3 m_data3;
            Func<TData1, TData2, TData3, Result> m_task;

            public DoResult([NotNull]TaskToken owner, [NotNull]Func<TData1, TData2, TData3, Result> task, TData1 data1, TData2 data2, TData3 data3)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
                m_data3 = data3;
            }

            protected override void RunTask()
            {
                var result = m_task(m_data1, m_data2, m_data3);
                Owner.ThrowIfEnding(result);
            }

            public void TryTask()
            {
                TryTask(Owner.MessageButtonOptions);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
            }
        }
        #endregion

        #region Inner Classes: response that can be errors
        /// <summary>
        /// m_return is set only after the response's Result passes ThrowIfEnding, so Data from a
        /// failed attempt is never returned.
        /// </summary>
        [DebuggerStepThrough]
        class DoResponse<TResult> : DoTask
        {
            Func<Response<TResult>> m_task;
            TResult m_return;

            public DoResponse([NotNull]TaskToken owner, [NotNull]Func<Response<TResult>> task)
                : base(owner)
            {
                m_task = task;
            }

            protected override void RunTask()
            {
                var response = m_task();
                Owner.ThrowIfEnding(response.Result);
                m_return = response.Data;
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }

        [DebuggerStepThrough]
        class DoResponse<TData1, TResult> : DoTask
        {
            TData1 m_data1;
            Func<TData1, Response<TResult>> m_task;
            TResult m_return;

            public DoResponse([NotNull]TaskToken owner, [NotNull]Func<TData1, Response<TResult>> task, TData1 data1)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
            }

            protected override void RunTask()
            {
                var response = m_task(m_data1);
                Owner.ThrowIfEnding(response.Result);
                m_return = response.Data;
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }

        [DebuggerStepThrough]
        class DoResponse<TData1, TData2, TResult> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            Func<TData1, TData2, Response<TResult>> m_task;
            TResult m_return;

            public DoResponse([NotNull]TaskToken owner, [NotNull]Func<TData1, TData2, Response<TResult>> task, TData1 data1, TData2 data2)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
            }

            protected override void RunTask()
            {
                var response = m_task(m_data1, m_data2);
                Owner.ThrowIfEnding(response.Result);
                m_return = response.Data;
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }

        [DebuggerStepThrough]
        class DoResponse<TData1, TData2, TData3, TResult> : DoTask
        {
            TData1 m_data1;
            TData2 m_data2;
            TData3 m_data3;
            Func<TData1, TData2, TData3, Response<TResult>> m_task;
            TResult m_return;

            public DoResponse([NotNull]TaskToken owner, [NotNull]Func<TData1, TData2, TData3, Response<TResult>> task, TData1 data1, TData2 data2, TData3 data3)
                : base(owner)
            {
                m_task = task;
                m_data1 = data1;
                m_data2 = data2;
                m_data3 = data3;
            }

            protected override void RunTask()
            {
                var response = m_task(m_data1, m_data2, m_data3);
                Owner.ThrowIfEnding(response.Result);
                m_return = response.Data;
            }

            public TResult TryTask()
            {
                return TryTask(Owner.MessageButtonOptions);
            }
            public TResult TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryTaskInternal(buttons);
                return m_return;
            }
        }
        #endregion

        /// <summary>
        /// Runs a list of callback-based tasks by index. The calling thread loops on
        /// GetNextAction_A1 and starts tasks up to m_maxParallel_99r. Callbacks and timeouts on
        /// other threads report outcomes through CallbackHandler_A1 and wake the loop through
        /// m_resetEvent_A1. On a failure, every running task is abandoned and requeued, and the
        /// failed one goes to UserInputRetryLoop_AA00 on the calling thread.
        /// </summary>
        abstract class DoBeginTask
        {
            protected readonly TaskToken m_Owner_99r;
            readonly IReadOnlyList<string> m_taskDescriptions_99r;// Describes the *whole* progress of this task
            readonly IReadOnlyList<UInt32> m_taskRatios_99r;// These define how much progress each individual task accounts for, relative to one another
            /// <summary>
            /// Denominator of the progress fraction: the task count for equal weights, otherwise
            /// the sum of the given weights.
            /// </summary>
            readonly UInt32 m_ratioSum_99r;
            /// <summary>
            /// Armed separately for each start of a task, including every retry attempt.
            /// </summary>
            readonly TimeSpan m_taskTimeout_99r;
            /// <summary>
            /// Upper bound on m_activeTasks_A1.Count. With 0, GetNextAction_A1 takes its wait
            /// branch on every call, so no task is started.
            /// </summary>
            readonly UInt32 m_maxParallel_99r;
            
            //////////////////////////////////////////////////////
            ///  Note -- neither task/tasks has locks on  
            ///          their A1 & AA00 variables.
            ///          Please lock logically relevant
            ///          variables when accessing their
            ///          A1/AA00 counterparts.
            //////////////////////////////////////////////////////

            /// <summary>
            /// Protects all of the A1 variables, including the member variables of the classes they reference
            /// </summary>
            protected readonly Object m_A1_lockObject = new Object();
            /// <summary>
            /// Created signaled so the first GetNextAction_A1 does not wait. It is reset when the
            /// loop must wait for running tasks and set by each completion or failure.
            /// </summary>
            readonly ManualResetEvent m_resetEvent_A1 = new ManualResetEvent(true);
            /// <summary>
            /// Runs that ended with a non-success result, or that threw while starting, waiting for
            /// GetNextAction_A1 to pick them up.
            /// </summary>
            readonly Queue<RunningTaskInfo> m_failureResults_A1 = new Queue<RunningTaskInfo>();
            /// <summary>
            /// Task indices abandoned after a failure that must be started again.
            /// </summary>
            readonly Queue<int> m_toRetry_A1 = new Queue<int>();
            /// <summary>
            /// Runs started and not yet finished, keyed by task index. Its count is what
            /// maxParallel limits.
            /// </summary>
            readonly Dictionary<int, RunningTaskInfo> m_activeTasks_A1 = new Dictionary<int, RunningTaskInfo>();
            /// <summary>
            /// Next never-started index. It advances once per index, while restarts come from
            /// m_toRetry_A1 instead.
            /// </summary>
            int m_nextTaskIndex_A1;

            /// <summary>
            /// Equal-weight form: each task counts 1, so with four tasks the reported fractions are
            /// 0.25, 0.5, 0.75 and 1 as the tasks start.
            /// </summary>
            [DebuggerStepThrough]
            public DoBeginTask(TaskToken owner, UInt32 maxParallel, TimeSpan taskTimeout, IEnumerable<String> taskDescriptions)
            {
                m_Owner_99r = owner;
                m_maxParallel_99r = maxParallel;
                m_taskTimeout_99r = taskTimeout;
                // The descriptions are copied, and their count fixes how many task indices are
                // run.
                m_taskDescriptions_99r = new List<string>(taskDescriptions);
                var ratios = new List<UInt32>(m_taskDescriptions_99r.Count);
                foreach (var td in m_taskDescriptions_99r)
                {
                    ratios.Add(1); // Every task has equal weight
                }
                m_taskRatios_99r = ratios;
                // Equals the sum of the 1s added above.
                m_ratioSum_99r = (UInt32)ratios.Count;
            }
            /// <summary>
            /// Weighted form. With weights 1 and 3 the sum is 4, so starting the first task reports
            /// 0.25 and starting the second reports 1.
            /// </summary>
            [DebuggerStepThrough]
            public DoBeginTask(TaskToken owner, UInt32 maxParallel, TimeSpan taskTimeout, IEnumerable<Tuple<String, UInt32>> taskDescRatio)
            {
                m_Owner_99r = owner;
                m_maxParallel_99r = maxParallel;
                m_taskTimeout_99r = taskTimeout;
                var ratios = new List<UInt32>();
                var taskDesc = new List<String>();
                var ratioSum = 0u;
                foreach (var tdr in taskDescRatio)
                {
                    taskDesc.Add(tdr.Item1);
                    ratios.Add(tdr.Item2);
                    // A weight of 0 lets a task start without moving progress.
                    ratioSum += tdr.Item2;
                }
                m_taskRatios_99r = ratios;
                m_taskDescriptions_99r = taskDesc;
                m_ratioSum_99r = ratioSum;
            }

            /// <summary>
            /// Loop on the calling thread. Each pass waits for the pause gate and stops on
            /// cancellation. Then it either waits (null info), runs the retry loop for a failed
            /// task, or reports progress and starts a task with its timeout.
            /// </summary>
            protected void TryMultiTaskInternal_AA00(IEnumerable<MessageInputButtonData> buttons)
            {
                if (buttons.Any(d => d.ID != MessageInputButtons.Ignore && d.ID != MessageInputButtons.Retry && d.ID != MessageInputButtons.Cancel))
                {
                    throw new ArgumentOutOfRangeException("buttons");
                }

                RunningTaskInfo info;
                bool isRetry;
                // Sum of the weights of tasks started so far. Restarts add 0, so an index counts
                // once however many times it runs.
                UInt32 progressSum = 0;
                UInt32 toAdd;
                while (GetNextAction_A1(out info, out isRetry, out toAdd))
                {
                    // The pause gate only delays starting more tasks; outcomes of running tasks
                    // are still recorded by their callbacks.
                    m_Owner_99r.m_isPaused.WaitOne();
                    // Checked after the pause wait, so cancelling a paused token takes effect as
                    // soon as Cancel signals the gate.
                    if (m_Owner_99r.IsCancellationRequested)
                    {
                        // Set all running tasks to be ignored when complete
                        lock (m_A1_lockObject)
                        {
                            foreach (var task in m_activeTasks_A1)
                            {
                                task.Value.HasBeenAborted_A1 = true;
                            }
                        }
                        m_Owner_99r.ThrowIfEnding(); // Should throw the cancel exception
                        throw new InvalidOperationException("Task canceled, but didn't end?");
                    }
                    // info is null when GetNextAction_A1 asks the loop to wait. The next call then
                    // blocks on m_resetEvent_A1 until a callback or timeout sets it.
                    if (info != null)
                    {
                        // Progress counts a task when it starts, not when it finishes.
                        progressSum += toAdd;

                        int taskIndex;
                        Result result;
                        // Copied under the lock because a timer or callback thread may write
                        // Result_A1 at the same time.
                        lock (m_A1_lockObject)
                        {
                            taskIndex = info.TaskIndex_A1;
                            result = info.Result_A1;
                        }
                        if (isRetry)
                        {
                            // Stays on the calling thread until that index succeeds or the user
                            // ignores it. Other abandoned indices wait in m_toRetry_A1 meanwhile.
                            UserInputRetryLoop_AA00(taskIndex, result, buttons);
                        }
                        else
                        {
                            try
                            {
                                // Reported before the start with the starting task's description.
                                // For example, the third of four equal tasks reports 0.75.
                                m_Owner_99r.Progress.Report(progressSum * 1d / m_ratioSum_99r, m_taskDescriptions_99r[taskIndex]);
                                // The timer is armed before the task begins, so a task that never
                                // calls back still ends with a timeout result.
                                StartTimeout_A1(info);
                                BeginRunTask_AA00(info);
                            }
                            catch (Exception ex)
                            {
                                // A task that throws while starting is handled like a failed
                                // callback. It is removed from the active set, marked so its own
                                // callback is ignored, and queued as a failure with the exception
                                // as its result.
                                lock (m_A1_lockObject)
                                {
                                    m_activeTasks_A1.Remove(taskIndex);
                                    info.HasBeenAborted_A1 = true;
                                    info.Result_A1 = ex.GetAsResult();

                                    // The timer is absent when StartTimeout_A1 itself threw.
                                    if (info.AbortTimeout_A1.IsNotNull())
                                    {
                                        info.AbortTimeout_A1.Dispose();
                                    }

                                    m_failureResults_A1.Enqueue(info);
                                    // Wakes GetNextAction_A1 so the failure is picked up on the
                                    // next pass.
                                    m_resetEvent_A1.Set();
                                }
                            }
                        }
                    }
                }
                // Reached only when GetNextAction_A1 returns false, after every index was started
                // and no run is active. An empty task list reports only this.
                m_Owner_99r.Progress.Report(1d, null);
            }

            /// <summary>
            /// The lambda expects eh.UserToken to be the RunningTaskInfo passed as the last
            /// argument. It routes a timeout Result through CallbackHandler_A1 like a real
            /// response, so whichever outcome arrives first is the one kept.
            /// </summary>
            void StartTimeout_A1(RunningTaskInfo taskInfo)
            {
                var timeout = Timer.SingleShot(m_taskTimeout_99r, (o, eh) =>
                {
                    var info_local = (RunningTaskInfo)eh.UserToken;
                    var result = new LORLEVEX.Utilities.Result("Timed out waiting for a task to complete", LORLEVEX.Utilities.Properties.Resources.Timeout_Header, String.Format(CultureInfo.CurrentCulture, LORLEVEX.Utilities.Properties.Resources.Timeout_Message, this.m_taskDescriptions_99r[info_local.TaskIndex_A1]));
                    CallbackHandler_A1(info_local, result);
                }, taskInfo);
                // Stored under the lock because CallbackHandler_A1 disposes it from another
                // thread.
                lock (m_A1_lockObject)
                {
                    taskInfo.AbortTimeout_A1 = timeout;
                }
            }

            /// <summary>
            /// Picks the loop's next step under the lock, in this order: wait while maxParallel
            /// runs are active, hand out the oldest failure for the retry loop, restart an
            /// abandoned index, start the next new index, wait for the last runs, or return false
            /// when all are done.
            /// </summary>
            bool GetNextAction_A1(out RunningTaskInfo info, out bool runAsRetryLoop, out UInt32 addToProgress)
            {
                // Blocks while the event is reset; the reset and set calls around it are how the
                // loop sleeps and wakes.
                m_resetEvent_A1.WaitOne();
                lock (m_A1_lockObject)
                {
                    if (m_activeTasks_A1.Count >= m_maxParallel_99r)
                    {
                        // We've done somewhere between 0 and MaxParallel tasks, we need to wait for some more
                        m_resetEvent_A1.Reset();
                        info = null;
                        runAsRetryLoop = false;
                        addToProgress = 0;
                        return true;
                    }

                    Int32 taskIndex;
                    if (m_failureResults_A1.Count > 0)
                    {
                        // If one fails, we should do them all one at a time and all the currently running ones are invalid. Fire them all at once to make it faster though
                        var firstFailed = m_failureResults_A1.Dequeue();
                        while (m_failureResults_A1.Count > 0)
                        {
                            // The extra failures are not prompted now. They are restarted as
                            // ordinary runs later and prompt only if they fail again.
                            m_toRetry_A1.Enqueue(m_failureResults_A1.Dequeue().TaskIndex_A1);
                        }
                        foreach (KeyValuePair<int, RunningTaskInfo> activeTask in m_activeTasks_A1)
                        {
                            m_toRetry_A1.Enqueue(activeTask.Key);
                            // Marking the run aborted makes its callback vanish in
                            // CallbackHandler_A1, and disposing its timer stops its timeout.
                            activeTask.Value.HasBeenAborted_A1 = true;
                            if (activeTask.Value.AbortTimeout_A1.IsNotNull())
                            {
                                activeTask.Value.AbortTimeout_A1.Dispose();
                            }
                        }
                        // Clearing the set means the retry loop and the requeued indices start
                        // with no slots taken.
                        m_activeTasks_A1.Clear();
                        
                        info = firstFailed;
                        runAsRetryLoop = true;
                        addToProgress = 0;
                        return true;
                    }

                    // Requeued indices start before new ones and add 0 to progress, since their
                    // first start already counted.
                    if (m_toRetry_A1.Count > 0)
                    {
                        taskIndex = m_toRetry_A1.Dequeue();
                        addToProgress = 0;
                    }
                    else
                    {
                        taskIndex = m_nextTaskIndex_A1;
                        if (taskIndex >= m_taskDescriptions_99r.Count)
                        {
                            // All indices have started but some are still running, so the event is
                            // reset and the next call waits for their outcomes.
                            if (m_activeTasks_A1.Count > 0)
                            {
                                info = null;
                                runAsRetryLoop = false;
                                addToProgress = 0;
                                m_resetEvent_A1.Reset();
                                return true;
                            }
                            info = null;
                            runAsRetryLoop = false;
                            addToProgress = 0;
                            return false;
                        }
                        m_nextTaskIndex_A1++;
                    }

                    info = new RunningTaskInfo();
                    info.TaskIndex_A1 = taskIndex;
                    // Registered before returning so the count check above includes it on the next
                    // call.
                    m_activeTasks_A1.Add(taskIndex, info);
                    runAsRetryLoop = false;
                    // The caller adds this weight to progressSum.
                    addToProgress = m_taskRatios_99r[taskIndex];
                    return true;
                }
            }

            /// <summary>
            /// Called from response callbacks and from the timeout timer, possibly on several
            /// threads at once, so every state change happens under the lock.
            /// </summary>
            protected void CallbackHandler_A1(RunningTaskInfo info, Result result)
            {
                lock (m_A1_lockObject)
                {
                    info.AbortTimeout_A1.Dispose(); // Cancels the timer
                    if (info.HasBeenAborted_A1)
                    {
                        // This one should essentially vanish
                        return;
                    }
                    // Only the first outcome of a run is handled; later ones for it vanish too.
                    info.HasBeenAborted_A1 = true;

                    info.Result_A1 = result;
                    // Removing the run from the active set frees a maxParallel slot. A success
                    // needs nothing more.
                    m_activeTasks_A1.Remove(info.TaskIndex_A1);
                    if (!info.Result_A1.IsSuccess())
                    {
                        m_failureResults_A1.Enqueue(info);
                    }
                    // Set for success and failure alike, so the loop either starts another task or
                    // picks up the failure.
                    m_resetEvent_A1.Set();
                }
            }

            /// <summary>
            /// Subclasses start the task for taskInfo's index and pass taskInfo as the state
            /// object, so the callback can return it as UserToken.
            /// </summary>
            protected abstract void BeginRunTask_AA00(RunningTaskInfo taskInfo);

            /// <summary>
            /// Prompts for one failed index and reruns it alone, waiting for each run's outcome,
            /// until it succeeds or is ignored. Cancel choices and ExceptionResult values are
            /// passed to ThrowIfEnding.
            /// </summary>
            void UserInputRetryLoop_AA00(Int32 taskIndex, Result result, IEnumerable<MessageInputButtonData> buttons)
            {
                while (true)
                {
                    // Cancellation is checked at the start of every attempt, before any prompt.
                    m_Owner_99r.ThrowIfEnding();
                    // Results of type ExceptionResult skip the prompt and go straight to
                    // ThrowIfEnding.
                    if (result is ExceptionResult)
                    {
                        m_Owner_99r.ThrowIfEnding(result);
                    }
                    if (result.IsError())
                    {
                        var errorMessage = new ErrorMessage(result, buttons);
                        // If RequestInput returns false, the error is left as is and reaches
                        // ThrowIfEnding below.
                        if (m_Owner_99r.UserInput.RequestInput(errorMessage))
                        {
                            switch (errorMessage.Response)
                            {
                                case MessageInputButtons.Ignore:
                                    return;

                                case MessageInputButtons.Retry:
                                    result = Result.GetSuccessResult();
                                    break;

                                case MessageInputButtons.Abort:
                                    m_Owner_99r.ThrowIfEnding(result);
                                    break;

                                case MessageInputButtons.Cancel:
                                    result = Result.GetCancelResult();
                                    break;
                            }
                        }
                    }
                    // After a Retry choice the result is success and passes here to run again; a
                    // Cancel choice throws here.
                    m_Owner_99r.ThrowIfEnding(result);
                    m_Owner_99r.m_isPaused.WaitOne();
                    try
                    {
                        // Each attempt uses a new RunningTaskInfo, so a late callback from an
                        // earlier attempt updates only the old object.
                        var info = new RunningTaskInfo();
                        info.TaskIndex_A1 = taskIndex;
                        lock (this.m_A1_lockObject)
                        {
                            // Reset before starting, so the wait below ends only after this run's
                            // outcome sets the event.
                            this.m_resetEvent_A1.Reset();
                        }

                        StartTimeout_A1(info);
                        BeginRunTask_AA00(info);
                        // This run is not added to m_activeTasks_A1 and takes no maxParallel slot;
                        // it is tracked only through info.
                        m_resetEvent_A1.WaitOne();


                        // The outcome is read from info directly, so the failure entry it may have
                        // queued is discarded.
                        m_failureResults_A1.Clear();

                        lock (this.m_A1_lockObject)
                        {
                            result = info.Result_A1;
                        }

                        if (result.IsSuccess())
                        {
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        // A start that throws becomes this attempt's result and is handled on the
                        // next pass.
                        result = e.GetAsResult();
                    }
                }
            }
            /// <summary>
            /// Used by the multi-task runners' parameterless TryTask in place of the owner's
            /// MessageButtonOptions, so Ignore is offered by default here.
            /// </summary>
            protected static readonly IEnumerable<MessageInputButtonData> s_DefaultButtons = MessageInputButtonData.GetRetryIgnoreCancel();
            protected class RunningTaskInfo // Describes the current state of the task at index taskIndex
            {
                public bool HasBeenAborted_A1 { get; set; }// If true, then don't bother checking the result's state
                public Int32 TaskIndex_A1 { get; set; }// Used to lookup the function to run
                public Result Result_A1 { get; set; }// The last result, check this every update
                /// <summary>
                /// Set by StartTimeout_A1. CallbackHandler_A1 and the abort paths dispose it to
                /// stop the timeout.
                /// </summary>
                public IDisposable AbortTimeout_A1 { get; set; }
                public UInt32 AddTaskRatio_A1 { get; set; }// The ratio by which the progress changes when this task completes
            }
        }

        /// <summary>
        /// Runner for tasks that report only a Response. No data is collected, and only the Result
        /// reaches CallbackHandler_A1.
        /// </summary>
        [DebuggerStepThrough]
        class DoBeginResponse : DoBeginTask
        {
            readonly IReadOnlyList<Action<Object, Action<Response>>> m_tasks_99r;
            public DoBeginResponse(TaskToken owner, UInt32 maxParallel, TimeSpan timeout, IEnumerable<String> taskDescriptions, List<Action<Object, Action<Response>>> tasks)
                : base(owner, maxParallel, timeout, taskDescriptions)
            {
                m_tasks_99r = tasks;
            }
            protected override void BeginRunTask_AA00(RunningTaskInfo taskInfo)
            {
                int taskIndex;
                lock (m_A1_lockObject)
                {
                    taskIndex = taskInfo.TaskIndex_A1;
                }
                // taskInfo is handed over as the state object; the task must echo it back in the
                // Response's UserToken.
                m_tasks_99r[taskIndex](taskInfo, MyCallback);
            }

            void MyCallback(Response response)
            {
                // Responses that are null, or that lack a RunningTaskInfo token, are dropped,
                // leaving that run to end by its timeout.
                if (response.IsNull())
                { 
                    return;
                }
                var rti = response.UserToken as RunningTaskInfo;
                if (rti.IsNull()) { return; }

                CallbackHandler_A1(rti, response.Result);
            }

            public void TryTask()
            {
                TryTask(s_DefaultButtons);
            }
            public void TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryMultiTaskInternal_AA00(buttons);
            }
        }

        /// <summary>
        /// Collects each index's Data into a list indexed by task index.
        /// </summary>
        [DebuggerStepThrough]
        class DoBeginResponse<TResult> : DoBeginTask
        {
            readonly IReadOnlyList<Action<Object, Action<Response<TResult>>>> m_tasks_99r;
            readonly List<TResult> m_return_A1;
            public DoBeginResponse(TaskToken owner, UInt32 maxParallel, TimeSpan timeout, IEnumerable<String> taskDescriptions, List<Action<Object, Action<Response<TResult>>>> tasks)
                : base(owner, maxParallel, timeout, taskDescriptions)
            {
                m_tasks_99r = tasks;
                // Pre-filled so that m_return_A1[index] can be assigned for any index below
                // tasks.Count.
                m_return_A1 = new List<TResult>(tasks.Count);
                for (int i = 0; i < tasks.Count; i++)
                {
                    m_return_A1.Add(default(TResult));
                }
            }
            protected override void BeginRunTask_AA00(RunningTaskInfo taskInfo)
            {
                int taskIndex;
                lock (m_A1_lockObject)
                {
                    taskIndex = taskInfo.TaskIndex_A1;
                }
                m_tasks_99r[taskIndex](taskInfo, MyCallback);
            }

            void MyCallback(Response<TResult> response)
            {
                if (response.IsNull()) 
                { 
                    return; 
                }
                var rti = response.UserToken as RunningTaskInfo;
                if (rti.IsNull()) { return; }
                lock (m_A1_lockObject)
                {
                    // The data is stored before the outcome is handled. A response from an aborted
                    // or already completed run is dropped, and a failed response
                    // also leaves its data here.
                    if (!rti.HasBeenAborted_A1)
                    {
                        m_return_A1[rti.TaskIndex_A1] = response.Data;
                    }
                }

                CallbackHandler_A1(rti, response.Result);
            }
            public List<TResult> TryTask()
            {
                return TryTask(s_DefaultButtons);
            }
            public List<TResult> TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryMultiTaskInternal_AA00(buttons);
                // The internal list itself is returned.
                return m_return_A1;
            }
        }

        /// <summary>
        /// Like the typed runner above, but dataSet[index] is passed to the task together with the
        /// state object and the callback.
        /// </summary>
        [DebuggerStepThrough]
        class DoBeginResponse<TData1, TResult> : DoBeginTask
        {
            readonly IReadOnlyList<Action<TData1, Object, Action<Response<TResult>>>> m_tasks_99r;
            readonly IReadOnlyList<TData1> m_dataSet_99r;
            readonly List<TResult> m_return_A1;
            public DoBeginResponse(TaskToken owner, UInt32 maxParallel, TimeSpan timeout, IEnumerable<String> taskDescriptions, List<Action<TData1, Object, Action<Response<TResult>>>> tasks, List<TData1> dataSet)
                : base(owner, maxParallel, timeout, taskDescriptions)
            {
                m_tasks_99r = tasks;
                m_dataSet_99r = dataSet;
                m_return_A1 = new List<TResult>(tasks.Count);
                for (int i = 0; i < tasks.Count; i++)
                {
                    m_return_A1.Add(default(TResult));
                }
            }
            public DoBeginResponse(TaskToken owner, UInt32 maxParallel, TimeSpan timeout, IEnumerable<Tuple<String, UInt32>> taskDescRatio, List<Action<TData1, Object, Action<Response<TResult>>>> tasks, List<TData1> dataSet)
                : base(owner, maxParallel, timeout, taskDescRatio)
            {
                m_tasks_99r = tasks;
                m_dataSet_99r = dataSet;
                m_return_A1 = new List<TResult>(tasks.Count);
                for (int i = 0; i < tasks.Count; i++)
                {
                    m_return_A1.Add(default(TResult));
                }
            }
            protected override void BeginRunTask_AA00(RunningTaskInfo taskInfo)
            {
                int taskIndex;
                lock (m_A1_lockObject)
                {
                    taskIndex = taskInfo.TaskIndex_A1;
                }
                // dataSet must have an entry for every task index that runs.
                m_tasks_99r[taskIndex](m_dataSet_99r[taskIndex], taskInfo, MyCallback);
            }

            void MyCallback(Response<TResult> response)
            {
                if (response.IsNull()) { return; }
                var rti = response.UserToken as RunningTaskInfo;
                if (rti.IsNull()) { return; }
                lock (m_A1_lockObject)
                {
                    // Data from an aborted run is discarded, so an abandoned attempt cannot
                    // overwrite a later attempt's value.
                    if (!rti.HasBeenAborted_A1)
                    {
                        m_return_A1[rti.TaskIndex_A1] = response.Data;
                    }
                }

                CallbackHandler_A1(rti, response.Result);
            }
            public List<TResult> TryTask()
            {
                return TryTask(s_DefaultButtons);
            }
            public List<TResult> TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryMultiTaskInternal_AA00(buttons);
                return m_return_A1;
            }
        }

        /// <summary>
        /// Two-argument form: each dataSet tuple holds the arguments for the task at the same
        /// index.
        /// </summary>
        [DebuggerStepThrough]
        class DoBeginResponse<TData1, TData2, TResult> : DoBeginTask
        {
            readonly IReadOnlyList<Action<TData1, TData2, Object, Action<Response<TResult>>>> m_tasks_99r;
            readonly IReadOnlyList<Tuple<TData1, TData2>> m_dataSet_99r;
            readonly List<TResult> m_return_A1;
            public DoBeginResponse(TaskToken owner, UInt32 maxParallel, TimeSpan timeout, IEnumerable<String> taskDescriptions, List<Action<TData1, TData2, Object, Action<Response<TResult>>>> tasks, List<Tuple<TData1, TData2>> dataSet)
                : base(owner, maxParallel, timeout, taskDescriptions)
            {
                m_tasks_99r = tasks;
                m_dataSet_99r = dataSet;
                m_return_A1 = new List<TResult>(tasks.Count);
                for (int i = 0; i < tasks.Count; i++)
                {
                    m_return_A1.Add(default(TResult));
                }
            }
            public DoBeginResponse(TaskToken owner, UInt32 maxParallel, TimeSpan timeout, IEnumerable<Tuple<String, UInt32>> taskDescRatio, List<Action<TData1, TData2, Object, Action<Response<TResult>>>> tasks, List<Tuple<TData1, TData2>> dataSet)
                : base(owner, maxParallel, timeout, taskDescRatio)
            {
                m_tasks_99r = tasks;
                m_dataSet_99r = dataSet;
                m_return_A1 = new List<TResult>(tasks.Count);
                for (int i = 0; i < tasks.Count; i++)
                {
                    m_return_A1.Add(default(TResult));
                }
            }
            protected override void BeginRunTask_AA00(RunningTaskInfo taskInfo)
            {
                int taskIndex;
                lock (m_A1_lockObject)
                {
                    taskIndex = taskInfo.TaskIndex_A1;
                }
                // The tuple items are unpacked into separate task arguments.
                var args = m_dataSet_99r[taskIndex];
                m_tasks_99r[taskIndex](args.Item1, args.Item2, taskInfo, MyCallback);
            }

            void MyCallback(Response<TResult> response)
            {
                if (response.IsNull()) { return; }
                var rti = response.UserToken as RunningTaskInfo;
                if (rti.IsNull()) { return; }
                lock (m_A1_lockObject)
                {
                    if (!rti.HasBeenAborted_A1)
                    {
                        m_return_A1[rti.TaskIndex_A1] = response.Data;
                    }
                }

                CallbackHandler_A1(rti, response.Result);
            }
            public List<TResult> TryTask()
            {
                return TryTask(s_DefaultButtons);
            }
            public List<TResult> TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryMultiTaskInternal_AA00(buttons);
                return m_return_A1;
            }
        }

        /// <summary>
        /// Three-argument form; it offers only the equal-weight constructor.
        /// </summary>
        [DebuggerStepThrough]
        class DoBeginResponse<TData1, TData2, TData3, TResult> : DoBeginTask
        {
            readonly IReadOnlyList<Action<TData1, TData2, TData3, Object, Action<Response<TResult>>>> m_tasks_99r;
            readonly IReadOnlyList<Tuple<TData1, TData2, TData3>> m_dataSet_99r;
            readonly List<TResult> m_return_A1;
            public DoBeginResponse(TaskToken owner, UInt32 maxParallel, TimeSpan timeout, IEnumerable<string> taskDescriptions, List<Action<TData1, TData2, TData3, Object, Action<Response<TResult>>>> tasks, List<Tuple<TData1, TData2, TData3>> dataSet)
                : base(owner, maxParallel, timeout, taskDescriptions)
            {
                m_tasks_99r = tasks;
                m_dataSet_99r = dataSet;
                m_return_A1 = new List<TResult>(tasks.Count);
                for (int i = 0; i < tasks.Count; i++)
                {
                    m_return_A1.Add(default(TResult));
                }
            }
            protected override void BeginRunTask_AA00(RunningTaskInfo taskInfo)
            {
                int taskIndex;
                lock (m_A1_lockObject)
                {
                    taskIndex = taskInfo.TaskIndex_A1;
                }
                var args = m_dataSet_99r[taskIndex];
                // All three tuple items are passed ahead of the state object and callback.
                m_tasks_99r[taskIndex](args.Item1, args.Item2, args.Item3, taskInfo, MyCallback);
            }

            void MyCallback(Response<TResult> response)
            {
                if (response.IsNull()) { return; }
                var rti = response.UserToken as RunningTaskInfo;
                if (rti.IsNull()) { return; }
                lock (m_A1_lockObject)
                {
                    if (!rti.HasBeenAborted_A1)
                    {
                        m_return_A1[rti.TaskIndex_A1] = response.Data;
                    }
                }

                CallbackHandler_A1(rti, response.Result);
            }
            public List<TResult> TryTask()
            {
                return TryTask(s_DefaultButtons);
            }
            public List<TResult> TryTask(IEnumerable<MessageInputButtonData> buttons)
            {
                TryMultiTaskInternal_AA00(buttons);
                return m_return_A1;
            }
        }
    }
}

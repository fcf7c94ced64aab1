using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Represents a mechanism for requesting input for a task
    /// </summary>
    public class TaskUserInput
    {
        /// <summary>
        /// The user token for input requests
        /// </summary>
        public object UserToken { get; private set; }

        /// <summary>
        /// The thread invoker for input events.
        /// </summary>
        private IThreadInvoker m_mainInvoker;
        /// <summary>
        /// The thread invoker for input events.
        /// </summary>
        public IThreadInvoker MainInvoker
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_mainInvoker;
            }
            set
            {
                if(value.IsNull())
                {
                    // A null invoker falls back to AsyncInvoker, which runs the InputRequested
                    // handlers on the calling thread.
                    value = AsyncInvoker.Instance;
                }

                m_mainInvoker = value;
            }
        }

        /// <summary>
        /// The list of waiting requests for input
        /// </summary>
        private List<ITaskUserInput> m_inputRequests = new List<ITaskUserInput>();

        /// <summary>
        /// The lock used to allow only one input request at a time.
        /// </summary>
        private AsyncLock m_lock = new AsyncLock();

        /// <summary>
        /// Create a new input requester
        /// </summary>
        public TaskUserInput()
        {
            m_mainInvoker = ThreadInvoker.Current;
        }

        /// <summary>
        /// Create a new input requester
        /// </summary>
        internal TaskUserInput(CancellationToken cancelToken) : this()
        {
            // When cancelled, every pending request has its Finished signal set, so each waiting
            // caller resumes and gets true.
            cancelToken.Register(CancelInputRequest);
        }

        /// <summary>
        /// Request input from the user.
        /// </summary>
        public bool RequestInput(ITaskUserInput request)
        {
            // Blocks the calling thread until the request finishes or the handlers decline it.
            return RequestInputTask(request).Result;
        }
        
        /// <summary>
        /// Request input from the user.
        /// </summary>
        public bool RequestInputAgain(ITaskUserInput request)
        {
            return RequestInputTaskAgain(request).Result;
        }

        /// <summary>
        /// Request input from the user.
        /// </summary>
        public async Task<bool> RequestInputTask(ITaskUserInput request)
        {
            Guard.ArgumentNotNull(request, "request");
            Guard.ArgumentNotNull(request.Finished, "request.Finished");

            // Takes the lock so only one request is shown at a time. RequestInputTaskAgain does
            // not take it, so it can be called while this lock is held.
            using(await m_lock.Lock().ConfigureAwait(false))
            {
                return await RequestInputTaskAgain(request).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Request input from the user.
        /// </summary>
        public async Task<bool> RequestInputTaskAgain(ITaskUserInput request)
        {
            lock(m_inputRequests)
            {
                // The request is listed before the event is raised, so Retry and Cancel can reach
                // it while the handler runs.
                m_inputRequests.Add(request);
            }

            var eventArgs = new TaskUserInputEventArgs(UserToken, request);

            try
            {
                // Runs the handlers through the invoker with no timeout, so this returns only
                // after they do.
                m_mainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, InputRequested, this, eventArgs);

                // Returns false only when no handler claimed the request and it is not already
                // finished.
                if (!eventArgs.ClientWillHandleInput && !eventArgs.InputRequest.Finished.IsSet())
                {
                    return false;
                }

                await request.Finished.WaitAsync().ConfigureAwait(false);
            }
            finally
            {
                // The request is removed in a finally block, so it leaves the list even when the
                // wait throws.
                lock(m_inputRequests)
                {
                    m_inputRequests.Remove(request);
                }
            }

            return true;
        }

        /// <summary>
        /// Retries the last input request.
        /// </summary>
        public void RetryInputRequest()
        {
            BasicMessage request;

            lock (m_inputRequests)
            {
                // Only the oldest pending request is retried, and only when it is a BasicMessage.
                // Other kinds keep waiting.
                request = m_inputRequests.FirstOrDefault() as BasicMessage;
            }

            if (request.IsNull())
                return;

            request.Response = MessageInputButtons.Retry;
            request.Finished.Set();
        }

        /// <summary>
        /// Cancels all input requests.
        /// </summary>
        public void CancelInputRequest()
        {
            lock (m_inputRequests)
            {
                m_inputRequests.ForEach(a =>
                {
                    a.Finished.Set();
                });
            }
        }

        /// <summary>
        /// Ask the agent for more input
        /// </summary>
        public event EventHandler<TaskUserInputEventArgs> InputRequested;
    }
}

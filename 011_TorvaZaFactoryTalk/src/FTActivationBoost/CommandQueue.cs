namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Class that can queue commands which will be processed in multiple threads.
    /// </summary>
    class CommandQueue
    {
        private System.Collections.Generic.Queue<ICommand> queue = new Queue<ICommand>();
        private ITrace tracer;
        int maxThreads;
        string queueName;
        long threadCount;
        int meteringDelay;
        public delegate void CompletionDelegate();
        CompletionDelegate completionMethod;

        /// <summary>
        /// Constructor. Initializes the command queuing instance.
        /// </summary>
        /// <param name="tracer">Tracer to use.</param>
        /// <param name="queueName">Name of this queue which will be used for diagnostic messages.</param>
        /// <param name="maxThreads">Maximum number of threads to use while processing commands.</param>
        /// <param name="completionMethod">Method to call after the queue has been emptied out.</param>
        /// <param name="meteringDelay">Amount of time in milliseconds to delay between starting off work threads.</param>
        public CommandQueue(ITrace tracer, string queueName, int maxThreads, int meteringDelay, CompletionDelegate completionMethod)
        {
            this.tracer = tracer;
            this.queueName = queueName;
            this.maxThreads = maxThreads;
            this.meteringDelay = meteringDelay;
            this.completionMethod = completionMethod;
            tracer.Trace("CommandQueue constructed queue \"{0}\"", queueName);
        }

        /// <summary>
        /// Internal method used to call the completion method.
        /// </summary>
        public void DoCompletionMethod()
        {
            try
            {
                if (completionMethod != null)
                {
                    completionMethod();
                }
            }
            catch (Exception e)
            {
                tracer.Trace("CommandQueue.Worker exception on completion method: {0}", e);
            }
        }

        /// <summary>
        /// Constructor. Initializes the command queuing instance.
        /// </summary>
        /// <param name="tracer">Tracer to use.</param>
        /// <param name="queueName">Name of this queue which will be used for diagnostic messages.</param>
        /// <param name="maxThreads">Maximum number of threads to use while processing commands.</param>
        /// <param name="meteringDelay">Amount of time in milliseconds to delay between starting off work threads.</param>
        public CommandQueue(ITrace tracer, string queueName, int maxThreads, int meteringDelay) : this(tracer, queueName, maxThreads, meteringDelay, null)
        { }

        /// <summary>
        /// Puts a command in the queue.
        /// </summary>
        /// <param name="command">Command to put in the queue.</param>
        public void Enqueue(ICommand command)
        {
            tracer.Trace("CommandQueue.Enqueue queuing \"{0}\" in \"{1}\"", command.ToString(), queueName);
            lock (queue)
            {
                queue.Enqueue(command);
            }
        }

        /// <summary>
        /// Starts executing commands in the queue.
        /// </summary>
        public void Start()
        {
            // Start reads queue.Count outside the lock, so a command enqueued at the same moment
            // may or may not cause a starter thread. With an empty queue the completion method
            // runs at once on the calling thread.
            if (queue.Count > 0)
            {
                Thread workStarter = new Thread(WorkStarter);
                workStarter.Name = "CommandQueue starter thread";
                workStarter.Start();
            }
            else
            {
                DoCompletionMethod();
            }
        }

        void WorkStarter()
        {
            int queueCount;
            lock (queue)
            {
                // Threads to start are capped by both queued commands and maxThreads. For example,
                // 3 commands with maxThreads 8 start 3 workers, and 20 commands start 8.
                queueCount = Math.Min(queue.Count, maxThreads);
            }

            // The starter holds one count of its own while launching, released after the loop.
            Interlocked.Increment(ref threadCount);
            for (int i = 0; i < queueCount; ++i)
            {
                // The running count is raised before the thread starts, so a worker finishing
                // early cannot drop it to zero while more are still to launch. If the count passes
                // maxThreads because of an earlier Start, the starter backs off and stops
                // launching.
                Interlocked.Increment(ref threadCount);
                long newCount = Interlocked.Read(ref threadCount);
                if (newCount - 1 > maxThreads)
                {
                    Interlocked.Decrement(ref threadCount);
                    break;
                }
                // No delay comes before the first worker, so only later workers are staggered by
                // meteringDelay.
                if(meteringDelay > 0 && i > 0)
                {
                    Thread.Sleep(meteringDelay);
                }
                Thread worker = new Thread(Worker);
                worker.Name = string.Format("{0} worker", queueName);
                worker.Start();
            }
            if (Interlocked.Decrement(ref threadCount) == 0)
            {
                DoCompletionMethod();
            }
        }

        ICommand Dequeue()
        {
            lock (queue)
            {
                if (queue.Count > 0)
                {
                    return queue.Dequeue();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the empty state of the queue.
        /// </summary>
        /// <value>
        /// True if the queue is empty, false otherwise.
        /// </value>
        public bool IsEmpty
        {
            get
            {
                lock (queue)
                {
                    return queue.Count == 0;
                }
            }
        }

        /// <summary>
        /// Cancels all queued commands for the specified client.
        /// </summary>
        public void CancelAllForClient(string client)
        {
            lock (queue)
            {
                List<ICommand> tempList = new List<ICommand>();
                ICommand command;
                // Dequeue takes the same lock again, which is allowed because Monitor locks are
                // re-entrant on one thread. Commands that do not cancel are put back in their
                // original order.
                while((command = Dequeue()) != null)
                {
                    if(!command.CancelForClient(client))
                    {
                        tempList.Add(command);
                    }
                }
                foreach(ICommand temp in tempList)
                {
                    queue.Enqueue(temp);
                }
            }
        }

        /// <summary>
        /// Each worker drains the shared queue until it is empty and then exits. The worker that
        /// brings the count to zero calls the completion method.
        /// </summary>
        void Worker()
        {
            try
            {
                tracer.Trace("CommandQueue.Worker thread \"{0}\" starting", Thread.CurrentThread.Name);
                ICommand workCommand;
                while ((workCommand = Dequeue()) != null)
                {
                    // An exception from Execute ends this worker without being caught here, but
                    // the finally block still lowers the count.
                    workCommand.Execute();
                }
            }
            finally
            {
                tracer.Trace("CommandQueue.Worker thread \"{0}\" exiting", Thread.CurrentThread.Name);

                long works = Interlocked.Decrement(ref threadCount);
                if (works == 0)
                {
                    DoCompletionMethod();
                }
            }
        }
    }
}

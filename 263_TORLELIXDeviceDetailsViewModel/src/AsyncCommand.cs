namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.CommonDialog;
    using TORLELIX.Logger;
    using TORLELIX.ModelInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// AsyncCommand class
    /// </summary>
    public abstract class AsyncCommand : ICommand
    {
        #region Fields


        /// <summary>
        /// Created lazily on first use of Logger and then shared by every AsyncCommand instance.
        /// </summary>
        private static GSRLogger logger_;

        /// <summary>
        /// CanExcuteChanged event
        /// </summary>
        private EventHandler canExecuteChanged_;

        /// <summary>
        /// runWorkerStarting_ event
        /// </summary>
        private EventHandler runWorkerStarting_;

        /// <summary>
        /// runWokerCompleted_ Event
        /// </summary>
        private RunWorkerCompletedEventHandler runWokerCompleted_;

        /// <summary>
        /// isExecuting_ field
        /// </summary>
        private bool isExecuting_;

        #endregion Fields

        /// <summary>
        /// Gets a value indicating whether Logger singleton instance for the logger class
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // MethodBase.GetCurrentMethod() inside this getter resolves to the getter
                    // itself, so DeclaringType is AsyncCommand, not the derived command type.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AsyncCommand class.
        /// </summary>
        public AsyncCommand()
            : this(String.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AsyncCommand class.
        /// </summary>
        /// <param name="name">The name of the command.</param>
        public AsyncCommand(string name)
        {
            this.Name = name;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // The add and remove accessors use a compare-and-swap loop. If another thread
                // changes the delegate between the read and the swap, CompareExchange returns the
                // newer value and the loop retries, so no subscription is lost.
                EventHandler handler = canExecuteChanged_;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    // Delegate.Combine builds a new invocation list. The delegate already stored
                    // in the field is never modified in place.
                    EventHandler newValue = (EventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref canExecuteChanged_, newValue, assumed);
                } while (handler != assumed);
            }

            remove
            {
                EventHandler handler = canExecuteChanged_;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    // If value is not subscribed, Delegate.Remove returns the list unchanged and
                    // the swap still succeeds.
                    EventHandler newValue = (EventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref canExecuteChanged_, newValue, assumed);
                } while (handler != assumed);
            }
        }

        /// <summary>
        /// Event call back. RunWorkerStarting event.
        /// </summary>
        public event EventHandler RunWorkerStarting
        {
            add
            {
                EventHandler handler = runWorkerStarting_;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    EventHandler newValue = (EventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref runWorkerStarting_, newValue, assumed);
                } while (handler != assumed);
            }

            remove
            {
                EventHandler handler = runWorkerStarting_;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    EventHandler newValue = (EventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref runWorkerStarting_, newValue, assumed);
                } while (handler != assumed);
            }
        }

        /// <summary>
        /// Event call back. RunWorkerCompleted event.
        /// </summary>
        public event RunWorkerCompletedEventHandler RunWorkerCompleted
        {
            add
            {
                RunWorkerCompletedEventHandler handler = runWokerCompleted_;
                RunWorkerCompletedEventHandler assumed;
                do
                {
                    assumed = handler;
                    RunWorkerCompletedEventHandler newValue = (RunWorkerCompletedEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<RunWorkerCompletedEventHandler>(ref runWokerCompleted_, newValue, assumed);
                } while (handler != assumed);
            }

            remove
            {
                RunWorkerCompletedEventHandler handler = runWokerCompleted_;
                RunWorkerCompletedEventHandler assumed;
                do
                {
                    assumed = handler;
                    RunWorkerCompletedEventHandler newValue = (RunWorkerCompletedEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<RunWorkerCompletedEventHandler>(ref runWokerCompleted_, newValue, assumed);
                } while (handler != assumed);
            }
        }

        #endregion Events

        #region Public Properties

        /// <summary>
        /// This name is kept for callers. ToString uses DisplayText, not Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Derived commands override this to supply their caption. An empty value makes ToString
        /// fall back to the type name.
        /// </summary>
        public virtual string DisplayText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets a value indicating whether gets and sets IsExecuting. 
        /// If IsExecuting is true, raise the event back to the CanExecuteChanged.
        /// </summary>
        public bool IsExecuting
        {
            get
            {
                return this.isExecuting_;
            }

            // Every assignment raises CanExecuteChanged, even when the value is unchanged. This is
            // what re-enables bound controls after a run.
            private set
            {
                this.isExecuting_ = value;
                // The handlers run on whichever thread sets the value. OnRunWorkerCompleted sets
                // it from the BackgroundWorker completion callback.
                if (this.canExecuteChanged_ != null)
                {
                    this.canExecuteChanged_(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Given the derived types ability to ,marshal its thread
        /// </summary>
        protected Dispatcher UIDispatcher
        {
            get
            {
                // This is resolved through the services provider on every access. It is null when
                // no Dispatcher is registered, so callers check it before use.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// ICommand interface's Execute Command implementation.
        /// </summary>
        /// <param name="parameter">parameter is null.</param>
        public virtual void Execute(object parameter)
        {
            try
            {
                // IsExecuting is set before the worker starts, so CanExecute already returns false
                // while the worker is being created. A second click cannot start an overlapping
                // run.
                this.OnRunWorkerStarting();
                BackgroundWorker worker = new BackgroundWorker();

                worker.DoWork += (sender, e) =>
                {
                    // A worker thread does not inherit the UI culture. It is copied here so that
                    // resource strings read inside OnExecute are localised.
                    Thread.CurrentThread.CurrentUICulture = ThreadCultureUtil.CurrentThreadCulture.GetCurrentUICultureInfo();
                    this.OnExecute(e);
                };
                // BackgroundWorker raises RunWorkerCompleted on the synchronization context that
                // was captured when RunWorkerAsync was called. From the UI thread, this is the UI
                // thread.
                worker.RunWorkerCompleted += (sender, e) =>
                {
                    // This also runs when OnExecute throws. In that case e.Error holds the
                    // exception, and reading e.Result would rethrow it.
                    this.OnRunWorkerCompleted(e);
                };

                // Kickoff the worker thread to begin it's DoWork function.
                worker.RunWorkerAsync(parameter);
            }
            catch (Exception e)
            {
                // The exception is only logged and then rethrown. If it is raised after
                // OnRunWorkerStarting, IsExecuting is left true.
                Logger.Debug(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Override ToString() method. If DisplayText is empty, return the base.ToString(); else return the DisplayText.
        /// </summary>
        /// <returns>Return the displayName.</returns>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(DisplayText))
            {
                return DisplayText;
            }

            return base.ToString();
        }

        /// <summary>
        /// Center's command can execute status invoker
        /// </summary>
        /// <returns>True when the command is not executing.</returns>
        public virtual bool CanExecute(object parameter)
        {
            // There is at most one concurrent run per command instance. The parameter is ignored.
            return !this.IsExecuting;
        }

        /// <summary>
        /// Provide runWorkerStarting event callback. When OnRunWorkerStarting is called, IsExecuting value is true.
        /// </summary>
        protected void OnRunWorkerStarting()
        {
            this.IsExecuting = true;

            if (this.runWorkerStarting_ != null)
            {
                this.runWorkerStarting_(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Provide runWorkerCompleted event callback. And set IsExecuting value to false.
        /// </summary>
        /// <param name="e">RunWorkerCompleted event argument.</param>
        protected void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // IsExecuting is cleared before the completed handlers run, so handlers that query
            // CanExecute already see the command as enabled.
            this.IsExecuting = false;
            if (this.runWokerCompleted_ != null)
            {
                this.runWokerCompleted_(this, e);
            }
        }

        /// <summary>
        /// This runs on the worker thread. An implementation reports its outcome by setting
        /// e.Result, normally to an AsyncCommand.Result.
        /// </summary>
        protected abstract void OnExecute(DoWorkEventArgs e);

        #endregion Public Methods


        /// <summary>
        /// Helper class Result
        /// </summary>
        public class Result
        {
            /// <summary>
            /// Initializes a new instance of the Result class.
            /// </summary>
            /// <param name="isSuccess">success message.</param>
            /// <param name="message">completed message.</param>
            public Result(bool isSuccess, string message)
            {
                this.IsSuccess = isSuccess;
                this.Message = message;
            }

            /// <summary>
            /// Accessor for the auto generated property IsSuccess.
            /// </summary>
            public bool IsSuccess { get; private set; }

            /// <summary>
            /// Accessor for the auto generated property Message.
            /// </summary>
            public string Message { get; private set; }
        }
    }
}

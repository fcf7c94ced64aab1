using System;
using System.Reflection;
using System.Windows.Input;
using TORLELIX.Logger;


namespace TORLELIX.UIFramework
{
    /// <summary>
    /// This is an ICommand wrapping a delegate. A missing canExecute means the command is always
    /// enabled.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        #region field

        /// <summary>
        /// Logger for delegate command
        /// </summary>
        private static GSRLogger logger_;

        #endregion

        #region Property

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // The logger is created lazily and without locking. Concurrent first use may
                    // create it twice, and the last write wins.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        #endregion
        
        #region Delight Command

        /// <summary>
        /// Execute action of the command
        /// </summary>
        private readonly Action<object> execute_;

        /// <summary>
        /// Get the value whether the command can be execute
        /// </summary>
        private readonly Predicate<object> canExecute_;

        /// <summary>
        /// Initializes a new instance of the delight command class
        /// </summary>
        /// <param name="execute">execute action of the command</param>
        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the delight command class
        /// </summary>
        /// <param name="execute">execute action of the command</param>
        /// <param name="canExecute">get the value whether the command is execute</param>
        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                string message = "There is no executed action for the command";
                Logger.Debug(message);
                // The message is passed as the paramName argument of ArgumentNullException, not as
                // its message.
                throw new ArgumentNullException(message);
            }

            execute_ = execute;

            if (canExecute != null)
            {
                canExecute_ = canExecute;
            }
        }

        /// <summary>
        /// Determines whether the command is able to be executed
        /// </summary>
        /// <param name="parameter">The parameter</param>
        /// <returns>True means the command can been execute</returns>
        public bool CanExecute(object parameter)
        {
            return canExecute_ == null || canExecute_(parameter);
        }

        /// <summary>
        /// Event monitoring whether the state of the command changed
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Re-query depends on WPF's CommandManager, which raises RequerySuggested on input and
            // focus changes. State changes outside the UI need
            // CommandManager.InvalidateRequerySuggested to refresh.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Executes the concrete operate of the command
        /// </summary>
        /// <param name="parameter">Parameter of the method</param>
        public void Execute(object parameter)
        {
            execute_(parameter);
        }
        
        #endregion
    }
}

using System;
using System.Diagnostics;
using System.Windows.Input;

using NORSAREX.Device.Interfaces;

namespace NORSAREX.WpfBase
{
    /// <summary>
    /// This class allows delegating the ICommand interface methods to delegates methods.
    /// </summary>
    public class DelegateCommand : ICommand, IDelegateCommand
    {
        #region Constructors

        /// <summary>
        /// Command constructor.
        /// </summary>
        /// <param name="executeMethod"></param>
        public DelegateCommand(Action<object> executeMethod) : this(executeMethod, null)
        {

        }

        /// <summary>
        /// DelegateCommand constructor.
        /// </summary>
        /// <param name="execute"></param>
        /// <param name="canExecute"></param>
        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null execute delegate is rejected at construction, so Execute never needs a null
            // check.
            if (execute == null) throw new ArgumentException("execute");
            executeMethod_ = execute;
            canExecuteMethod_ = canExecute;
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// Check if the command can be executed.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // A null predicate means the command is always enabled; otherwise the parameter goes
            // to the predicate unchanged.
            return (canExecuteMethod_ == null || canExecuteMethod_(parameter));
        }

        /// <summary>
        /// Event that happens when the command can be executed has changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Enabled state is requeried through CommandManager, so a change in the predicate
            // shows only when WPF raises RequerySuggested.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Execute the command.
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            // Runs synchronously on the caller's thread, unlike AsyncDelegateCommand.
            executeMethod_(parameter);
        }

        private readonly Action<object> executeMethod_;
        private readonly Predicate<object> canExecuteMethod_;

        #endregion
    }
}

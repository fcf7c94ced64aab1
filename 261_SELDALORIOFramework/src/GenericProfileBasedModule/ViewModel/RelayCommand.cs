/*
 * Adapts delegates to WPF's ICommand so that view-model methods can be bound as commands. Execute
 * calls the stored action. CanExecute returns true when no predicate was given; otherwise it
 * returns the predicate's result. CanExecuteChanged is forwarded to
 * CommandManager.RequerySuggested, so WPF asks CanExecute again on its own requery cycle instead
 * of on an explicit raise from this class.
 */
using System;
using System.Windows.Input;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    public class RelayCommand : ICommand
    {
        ///standard relay command
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="execute">The execution logic</param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="execute">The execution logic</param>
        /// <param name="canExecute">The execution status logic</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null action is refused at construction, so Execute never needs a null check.
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute.Invoke(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public void Execute(object parameter)
        {
            _execute.Invoke(parameter);
        }

        #endregion  
  
        #region Fields  

        readonly Action<object> _execute;  
        readonly Predicate<object> _canExecute;  

        #endregion  
    }
}

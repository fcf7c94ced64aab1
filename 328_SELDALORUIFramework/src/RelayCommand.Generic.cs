using System;
using System.Windows.Input;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other objects by invoking delegates. The 
    /// default return value for the CanExecute method is 'true'. This class 
    /// allows you to accept command parameters in the Execute and CanExecute 
    /// callback methods
    /// </summary>
    /// <typeparam name="T">The type of the command parameter.</typeparam>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        /// <summary>
        /// Creates a new command that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // A parameter not assignable to T, or null, is passed to the
            // predicate as default(T) rather than rejected.
            return _canExecute == null || (parameter is T ? _canExecute((T)parameter) : _canExecute(default(T)));
        }

        public event EventHandler CanExecuteChanged
        {
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Same rule as CanExecute: a parameter not assignable to type T runs the action with
        /// default(T).
        /// </summary>
        public void Execute(object parameter)
        {
            if (parameter is T)
            {
                _execute((T)parameter);
            }
            else
            {
                _execute(default(T));
            }
        }

        public void Execute(T parameter)
        {
            _execute(parameter);
        }
    }
}

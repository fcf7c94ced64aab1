/*
 * Wraps an execute delegate and an optional predicate as a WPF ICommand, passing the parameter
 * through untyped.
 */
using System;
using System.Windows.Input;

namespace SELDALOR.UI.Framework
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// Creates a new command that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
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
            // With no predicate the command is always executable. Otherwise the predicate receives
            // the parameter unchanged, including null.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        /// <summary>
        /// Subscribers are attached to CommandManager.RequerySuggested, so they are told to requery
        /// whenever WPF suggests it. This class never raises the event itself.
        /// </summary>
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
            // Runs the delegate without consulting CanExecute.
            _execute(parameter);
        }
    }
}

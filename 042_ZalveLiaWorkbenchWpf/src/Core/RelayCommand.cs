/*
 * Adapts delegates to ICommand: Execute and CanExecute cast the parameter to T and call the stored
 * delegates, and CanExecuteChanged is forwarded to CommandManager.RequerySuggested so WPF asks
 * CanExecute again on its own requery cycle. The non-generic form fixes T to object.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace ZalveLia.Workbench.Wpf.Core
{    
    public class RelayCommand<T> : ICommand
    {
        readonly Action<T> _execute;
        readonly Predicate<T> _canExecute;

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public RelayCommand(Action<T> execute)
        {
            if (execute == null) 
                throw new ArgumentNullException("execute");
            _execute = execute;
            // Without a predicate the command is always enabled.
            _canExecute = x => true;
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute) : this(execute)
        {
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public void Execute(object parameter)
        {
            // A parameter of another type throws InvalidCastException; null throws when T is a
            // value type.
            _execute((T)parameter);
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute((T)parameter);
        }
    }


    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action<object> execute) : base(execute) { }
        public RelayCommand(Action<object> execute, Predicate<object> canExecute) : base(execute, canExecute) { }
    }
}

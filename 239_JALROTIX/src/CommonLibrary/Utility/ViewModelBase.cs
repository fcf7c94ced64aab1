using System;
using System.ComponentModel;
using System.Windows.Input;

namespace JALROTIX.CommonLibrary.Utility
{
    /// <summary>
    /// Base of the dialog view models: change notification for the bindings, and the action that
    /// closes the dialog, which the code that opens the dialog sets.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Action CloseAction { get; set; }

        protected void OnPropertyChange(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Command of a dialog button: the view model decides when it is enabled and calls
    /// UpdateCommandStatus when that may have changed.
    /// </summary>
    public class ViewModelCommand : ICommand
    {
        private readonly Func<object, bool> _canExecute;
        private readonly Action<object> _execute;

        public ViewModelCommand(Func<object, bool> canExecute, Action<object> execute)
        {
            _canExecute = canExecute;
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void UpdateCommandStatus()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

/*
 * Wraps a parameterless action as an ICommand: Execute ignores its parameter and runs the
 * constructor's action, and CanExecute returns true for every parameter.
 */
using System;
using System.Windows.Input;

namespace TORLELIX.SLE.ViewModel.Command
{
    public class DelegateCommand : ICommand
    {
        #region --- Prived Fields ---
        private Action _executeMethod;
        #endregion
        #region --- Constructors ---
        public DelegateCommand(Action executeMethod)
        {
            _executeMethod = executeMethod;
        }
        #endregion

        #region --- ICommand Members ---
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            // A null action given to the constructor surfaces here as a NullReferenceException.
            _executeMethod();
        }
        #endregion
    }
}

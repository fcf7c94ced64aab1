using System;
using System.Diagnostics;
using System.Windows.Input;

namespace SdCardUtilityToolBase
{    /// <summary>
     /// A command that provides the user the ability to execute some action or
     /// logic in the presentation logic without having to have 
     /// clicking the control on the screen.
     /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Func<bool> canExecute;
        private readonly Action execute;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Initializes a new RelayCommand.
        /// </summary>
        /// <param name="execute">execute</param>
        /// <param name="canExecute">canExecute, null if the command can always execute.</param>
        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            if (execute == null)
            {
                // Rejected at construction so Execute never has to check for null.
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        /// <summary>
        /// CanExecuteChanged
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // With no predicate the command is always enabled, so it never subscribes to
                // requery events.
                if (this.canExecute != null)
                {
                    // CommandManager holds handlers weakly, so subscribers must keep their own
                    // reference to the delegate.
                    CommandManager.RequerySuggested += value;
                }
            }

            remove
            {
                if (this.canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        /// <summary>
        /// Determines whether this <see cref="RelayCommand" /> can execute in its current state.
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <returns>Returns whether this RelayCommand" can execute</returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled.
            return this.canExecute == null || this.canExecute();
        }

        /// <summary>
        /// Executes the <see cref="RelayCommand" /> on the current command target.
        /// </summary>
        /// <param name="parameter">This parameter will be ignored.</param>
        public void Execute(object parameter)
        {
            this.execute();
        }
        #endregion // ICommand Members
    }

}

using System;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Provides a relay command class.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action<object> m_execute;
        private readonly Predicate<object> m_canExecute;
        private readonly WeakEvent<EventArgs> m_canExecuteEvent;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            Guard.ArgumentNotNull(execute, nameof(execute));

            m_execute = execute;
            m_canExecute = canExecute;

            // create event only when it is necessary!
            if (canExecute.IsNotNull())
            {
                // Without a canExecute predicate, CanExecute is always true, so no event is needed
                // and adding a handler does nothing.
                m_canExecuteEvent = new WeakEvent<EventArgs>();
            }
        }

        #endregion

        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return m_canExecute?.Invoke(parameter) ?? true;
        }

        public event EventHandler CanExecuteChanged
        {
            // Wraps value.Invoke, so a null handler throws here.
            add { m_canExecuteEvent?.Add(value.Invoke); } // store a weak reference to the event handler
            remove { m_canExecuteEvent?.Remove(value.Invoke); } // remove a weak reference from the target object (if one was stored)
        }

        public void Execute(object parameter)
        {
            m_execute(parameter);
        }

        #endregion

        #region Methods

        /// <summary>
        /// "Raises" the CanExecuteChanged event which determines the state of an automatically linked button, for example.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // "Raise" the event
            m_canExecuteEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}

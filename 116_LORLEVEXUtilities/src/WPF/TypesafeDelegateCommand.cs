/*
 * An ICommand that can always execute. Execute converts the parameter to T with Convert.ChangeType
 * under the invariant culture, so the string "42" becomes 42 when T is int, then passes it to the
 * stored action. A null action makes Execute do nothing.
 */
using System;
using System.Globalization;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// A <see cref="System.Windows.Input.ICommand"/> which allows safely casting the parameter to the specific type.
    /// </summary>
    public class TypesafeDelegateCommand<T> : ICommand
    {
        private readonly Action<T> m_action;

        public TypesafeDelegateCommand(Action<T> action)
        {
            m_action = action;
        }

        /// <summary>
        /// CanExecute never changes, so subscriptions are accepted and dropped.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (m_action == null)
                return;

            var castParameter = (T)Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture);
            m_action(castParameter);
        }
    }
}

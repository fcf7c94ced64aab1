/*
 * Extends the background-running command with an IsVisible flag that raises PropertyChanged, so
 * bound UI can show or hide the command while execution works exactly as in the base class.
 */
using System.ComponentModel;

using NORSAREX.Device.Interfaces;

namespace NORSAREX.WpfBase
{
    /// <summary>
    /// This class allows delegating the ICommand interface methods to delegates methods.
    /// It also implements the INotifiesPropertyChanged interface.
    /// </summary>
    public class AsyncNotificationCommand : AsyncDelegateCommand, INotifyPropertyChanged, IAsyncNotificationCommand
    {
        #region Constructors

        public AsyncNotificationCommand(System.Action executeMethod, System.Func<bool> canExecuteMethod = null)
            : base(executeMethod, canExecuteMethod)
        {
        }

        #endregion

        #region INotifiesPropertyChanged Interface

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Starts visible; the setter raises PropertyChanged only when the value actually changes,
        /// so assigning the same value twice notifies once.
        /// </summary>
        bool isVisible_ = true;
        public bool IsVisible
        {
            get { return isVisible_; }
            set
            {
                if (isVisible_ != value)
                {
                    isVisible_ = value;
                    OnPropertyChanged("IsVisible");
                }
            }
        }
        #endregion
    }
}

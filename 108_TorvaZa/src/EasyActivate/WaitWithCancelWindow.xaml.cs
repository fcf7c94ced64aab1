/*
 * Shows a modal wait message bound to PopupText, with a cancel command. The window binds to
 * itself, so setting PopupText updates the displayed text. WasManuallyClosed lets the caller tell
 * a user cancel apart from a close made in code.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace TorvaZa.EasyActivate
{
    public partial class WaitWithCancelWindow : Window, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged members

        private void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private string popupText = string.Empty;
        /// <summary>
        /// The setter raises PropertyChanged even when the value is unchanged, so assigning the
        /// same text still refreshes bindings.
        /// </summary>
        public string PopupText
        {
            get { return this.popupText; }
            set
            {
                this.popupText = value;
                OnPropertyChanged("PopupText");
            }
        }

        public bool WasManuallyClosed
        {
            get;
            private set;
        }

        public WaitWithCancelWindow()
        {
            this.WasManuallyClosed = false;
            this.InitializeComponent();
            this.DataContext = this; // to facilitate binding of the text as reported by FlexNet.
        }

        /// <summary>
        /// Cancel is always enabled while the window is open.
        /// </summary>
        private void CancelDongleSearchCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Sets the flag before Close, so it is already true when the Closing and Closed handlers
        /// run and when ShowDialog returns.
        /// </summary>
        private void CancelDongleSearchExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.WasManuallyClosed = true;
            this.Close();
            e.Handled = true;
        }
    }
}

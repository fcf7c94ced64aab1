/*
 * Code-behind for a modal dialog whose bindings read a ProposeChangesSetting created in the
 * constructor. Callers configure Setting, show the dialog, then read Result. Each of the four
 * button handlers records a MessageBoxResult and closes the window. OnClosing then supplies a
 * result when the window was closed some other way, and turns the result into DialogResult.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Workbench.Wpf.Controls;

namespace ZalveLia.Workbench.Wpf.Dialogs
{
    /// <summary>
    /// Interaction logic for ProposeChangesDialog.xaml
    /// </summary>
    public partial class ProposeChangesDialog
    {
        #region Constructors and Destructor

        public ProposeChangesDialog()
        {
            InitializeComponent();
            Setting = new ProposeChangesSetting();
            Result = MessageBoxResult.None;
            DataContext = Setting;
            Owner = Setting.Owner;
        }

        #endregion


        public ProposeChangesSetting Setting { get; private set; }

        #region Properties

        public MessageBoxResult Result { get; private set; }

        #endregion

        #region Methods

        protected override void OnClosing(CancelEventArgs e)
        {
            // None here means no button handler ran, for example when the title-bar close box or
            // Alt+F4 closed the window.
            if (Result == MessageBoxResult.None)
            {
                // The fallback follows the buttons shown: No when a No button is visible,
                // otherwise Cancel.
                Result = Setting.IsShowingNoButton ? MessageBoxResult.No : MessageBoxResult.Cancel;
            }

            // Only OK or Yes make ShowDialog return true; Cancel and No both return false.
            if (Result == MessageBoxResult.OK || Result == MessageBoxResult.Yes)
            {
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }

            base.OnClosing(e);
        }

        #endregion

        #region Event handling

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            Close();
        }

        private void YesButtonClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            Close();
        }

        private void NoButtonClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }
        #endregion
    }
}

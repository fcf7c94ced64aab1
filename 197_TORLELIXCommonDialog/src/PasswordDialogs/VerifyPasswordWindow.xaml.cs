/*
 * Dialog that checks an entered password against the active online session and reports the outcome
 * through DialogResult. A too-short entry is refused locally; otherwise
 * OnlineSession.VerifyPassword decides. On success DialogResult is set to true and the window
 * closes. On failure the returned text or an access-denied warning is shown and the box is cleared
 * for another try, with the dialog left open.
 */
using System.Windows;
using TORLELIX.ContextHelper;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.CommonDialog.PasswordDialogs
{
    /// <summary>
    /// Interaction logic for VerifyPasswordWindow.xaml
    /// </summary>
    public partial class VerifyPasswordWindow : PasswordWindowBase
    {
        public VerifyPasswordWindow()
        {
            InitializeComponent();
            SetOwnerToMainUi();
            passwordInputBox.Focus();
        }

        /// <summary>
        /// add OK button callback
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            bool isValid = ValidatePasswordAndShowMessage(passwordInputBox.Password, GeneralRes.PasswordInputMessageCaption);
            bool isSet = false;
            if (!isValid)
            {
                ClearPassword(passwordInputBox, true);
                return;
            }
            string errorMsg;
            isSet = OnlineSession.VerifyPassword(passwordInputBox.Password, out errorMsg);

            if (isSet)
            {
                // Callers must open this window with ShowDialog. Setting DialogResult makes
                // ShowDialog return true, while Cancel or closing the window returns false.
                DialogResult = true;
                Close();
            }
            else
            {
                // Whitespace-only error text also falls through to access denied, because this
                // check uses IsNullOrWhiteSpace where the other dialogs use IsNullOrEmpty.
                if (!string.IsNullOrWhiteSpace(errorMsg))
                {
                    ReminderError(errorMsg);
                }
                else
                {
                    ReminderAccessDenied();
                }
                ClearPassword(passwordInputBox, true);
            }
        }

        /// <summary>
        /// Display context help
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            GSRContextHelper.DisplayHelp(HelpKeywords.PasswordProtection);
        }

    }
}

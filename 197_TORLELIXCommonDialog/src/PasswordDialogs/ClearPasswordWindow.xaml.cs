/*
 * Dialog that clears the password on the active online session once the entered password passes
 * the length check. On success the window closes without any message. On failure it shows the
 * session's error text after the failure reminder, or an access-denied warning when no text came
 * back. It then empties the box and focuses it again, so the user can retry without reopening the
 * dialog.
 */
using System.Windows;
using TORLELIX.ContextHelper;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.CommonDialog.PasswordDialogs
{
    /// <summary>
    /// Interaction logic for ClearPasswordWindow.xaml
    /// </summary>
    public partial class ClearPasswordWindow : PasswordWindowBase
    {
        #region Construction
        public ClearPasswordWindow()
        {
            InitializeComponent();
            SetOwnerToMainUi();
            passwordClearBox.Focus();
        }

        #endregion

        #region UI event

        /// <summary>
        /// add OK button callback
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            bool isValid = ValidatePasswordAndShowMessage(passwordClearBox.Password, GeneralRes.PasswordInputMessageCaption);
            // A too-short entry is refused locally and never reaches OnlineSession.ClearPassword.
            if (!isValid)
            {
                ClearPassword(passwordClearBox, true);
                return;
            }

            string errorMsg;
            bool isSet = false;
            // clear
            isSet = OnlineSession.ClearPassword(passwordClearBox.Password, out errorMsg);

            if (isSet)
            {
                // Unlike the set and change dialogs, success here closes silently with no reminder
                // box.
                Close();
            }
            else
            {
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    // A reminder "X" and an error "Y" give "X Y", joined by a single space.
                    string msg = GeneralRes.ClearPasswordFailedReminder + " " + errorMsg;
                    ReminderError(msg);
                }
                else
                {
                    ReminderAccessDenied();
                }
                ClearPassword(passwordClearBox, true);
            }
        }

        /// <summary>
        /// Display context help
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            GSRContextHelper.DisplayHelp(HelpKeywords.ClearPassword);
        }
        #endregion
    }
}

/*
 * Dialog that changes the password of the active online session after three local checks, run in
 * order: the old password's length, the new password's length, and whether the confirmation
 * matches. Each failed check shows a warning through the base class, clears the offending box,
 * focuses it and stops. OnlineSession.ChangePassword is called only when all three pass. Success
 * shows the reminder and closes the window. Failure shows the returned error text, or an
 * access-denied message, and clears all three boxes.
 */
using System.Windows;
using TORLELIX.ContextHelper;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.CommonDialog.PasswordDialogs
{
    /// <summary>
    /// change password window
    /// </summary>
    public partial class ChangePasswordWindow : PasswordWindowBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordWindow"/> class.
        /// </summary>
        public ChangePasswordWindow()
        {
            InitializeComponent();
            // The owner is set right after the XAML loads, so the dialog is tied to the main
            // window before it is shown.
            SetOwnerToMainUi();
            oldPassWordBox.Focus();
        }

        /// <summary>
        /// add handler for OK button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // check the old password
            bool isValid = ValidatePasswordAndShowMessage(oldPassWordBox.Password, GeneralRes.OldPasswordMessageCaption);
            // A too-short old password is refused here, so no session call is made for it.
            if (!isValid)
            {
                ClearPassword(oldPassWordBox, true);
                return;
            }

            // check the new password
            isValid = ValidatePasswordAndShowMessage(newPassWordBox.Password, GeneralRes.NewPasswordMessageCaption);
            if (!isValid)
            {
                // The confirmation is emptied along with the new password, because it would no
                // longer pair with a retyped entry.
                ClearPassword(newPassWordBox, true);
                ClearPassword(confirmPassWordBox);
                return;
            }
            // check the confirmation
            isValid = CheckPasswordConfirmationAndShowMessage(newPassWordBox.Password, confirmPassWordBox.Password, GeneralRes.NewPasswordMessageCaption);
            if (!isValid)
            {
                ClearPassword(confirmPassWordBox, true);
                return;
            }

            // change new password
            bool isChanged = false;
            string errorMsg;
            // errorMsg is read only when the change fails.
            isChanged = OnlineSession.ChangePassword(oldPassWordBox.Password, newPassWordBox.Password, out errorMsg);
            if (isChanged)
            {
                ReminderSetPasswordSuccess();
                return;
            }

            // Empty error text means the session gave no reason, and that case is reported as
            // access denied.
            if (!string.IsNullOrEmpty(errorMsg))
            {
                string msg = GeneralRes.ChangePasswordFailedReminder + " " + errorMsg;
                ReminderError(msg);
            }
            else
            {
                ReminderAccessDenied();
            }
            // Focus goes back to the first box so the user enters the whole sequence again.
            ClearPassword(oldPassWordBox, true);
            ClearPassword(newPassWordBox);
            ClearPassword(confirmPassWordBox);
        }

        /// <summary>
        /// Display context help
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            GSRContextHelper.DisplayHelp(HelpKeywords.ChangePassword);
        }
    }
}

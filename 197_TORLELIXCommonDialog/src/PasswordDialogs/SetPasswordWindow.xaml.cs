/*
 * Dialog that sets a new password on the active online session. The OK handler checks the length
 * first, then that the confirmation matches. Only after both pass does it call
 * OnlineSession.SetPassword, and each failed check warns, clears the relevant box and focuses it.
 * Success shows the reminder and closes the window. A failed session call shows the failure
 * reminder with the returned error text and resets both boxes.
 */
using System.Windows;
using TORLELIX.ContextHelper;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.CommonDialog.PasswordDialogs
{
    /// <summary>
    /// The Set password dialog
    /// </summary>
    public partial class SetPasswordWindow : PasswordWindowBase
    {
        #region Construction
        public SetPasswordWindow()
        {
            InitializeComponent();
            SetOwnerToMainUi();
            setPasswordBox.Focus();
        }
        #endregion

        #region UI Event

        /// <summary>
        /// Add handler for OK button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            //check the set password
            bool isValid = ValidatePasswordAndShowMessage(setPasswordBox.Password, GeneralRes.PasswordInputMessageCaption);
            if (!isValid)
            {
                // Both boxes are emptied, because a kept confirmation would not pair with a
                // retyped password.
                ClearPassword(setPasswordBox, true);
                ClearPassword(confirmPasswordBox);
                return;
            }
            //check the confirmation
            isValid = CheckPasswordConfirmationAndShowMessage(setPasswordBox.Password, confirmPasswordBox.Password, GeneralRes.PasswordInputMessageCaption);
            if (!isValid)
            {
                // Only the confirmation is cleared. The valid first entry stays, so the user
                // retypes only the confirmation.
                ClearPassword(confirmPasswordBox, true);
                return;
            }

            string errorMsg;
            bool isSet = false;

            isSet = OnlineSession.SetPassword(setPasswordBox.Password, out errorMsg); 


            if (isSet)
            {
                ReminderSetPasswordSuccess();
            }
            else
            {
                // Unlike the change and clear dialogs, this path always shows the error box, with
                // the reminder text directly followed by errorMsg. It never shows the
                // access-denied message.
                string msg = GeneralRes.SetPasswordFailedReminder + errorMsg;
                ReminderError(msg);
                ClearPassword(setPasswordBox, true);
                ClearPassword(confirmPasswordBox);
            }
        }

        /// <summary>
        /// Display context help
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            GSRContextHelper.DisplayHelp(HelpKeywords.CreatePassword);
        }
        #endregion
    }
}

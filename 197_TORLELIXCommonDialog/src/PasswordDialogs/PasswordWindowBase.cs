/*
 * Shared base for the password dialogs. It supplies the minimum-length rule, the confirmation
 * check, the warning and error message boxes, and the reset of a PasswordBox. Each validation
 * method returns its result and, on failure, also shows a modal warning through CommonMessageBox,
 * so derived OK handlers only need to clear boxes and return. The online session is resolved
 * through the device data manager on every access, so it follows the currently active device
 * configuration.
 */
using System.Windows;
using System.Windows.Controls;
using TORLELIX.ContextHelper;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.CommonDialog.PasswordDialogs
{
    public class PasswordWindowBase : Window
    {
        #region Defines

        public static readonly int PasswordMaxLength = 32;
        /// <summary>
        /// Minimum accepted length: an 8-character entry passes and a 7-character one is refused.
        /// </summary>
        private readonly int PasswordMinLength = 8;

        #endregion

        #region Private method

        protected void SetOwnerToMainUi()
        {
            // When Application.Current.MainWindow is null, the dialog ends up with no owner.
            Owner = Application.Current.MainWindow;
        }

        private IDeviceDataManager GsrDeviceDataManager 
        {
            get
            { 
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; 
            }
        }

        protected IOnlineSession OnlineSession
        {
            get
            {
                // An IDeviceDataManager must be registered and must have an active configuration;
                // otherwise this chain throws NullReferenceException.
                return GsrDeviceDataManager.ActiveDeviceConfiguration.OnlineSession;   
            }
        }

        /// <summary>
        /// Validate password whether is valid
        /// </summary>
        /// <param name="password">password string</param>
        /// <param name="caption">caption</param>
        /// <returns>boolean</returns>
        protected bool ValidatePasswordAndShowMessage(string password, string caption)
        {
            bool isValid = false;
            // Null counts as invalid, and only the length is checked. For example, "abcdefgh" (8
            // characters) passes and "abc" fails.
            if ((password != null) && (password.Length >= PasswordMinLength))
            {
                isValid = true;
            }
            else
            {
                // The caption is inserted into the format string, so one message template names
                // whichever field failed.
                string msg = string.Format(GeneralRes.InvalidInputPasswordMessage, caption);
                // Display the message box
                CommonMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return isValid;
        }

        /// <summary>
        /// Check the confirm password whether is the same with PasswordBox
        /// </summary>
        /// <param name="newPassword">password string</param>
        /// <param name="confirmation">confirm password string</param>
        /// <param name="newPasswordCaption">The password caption</param>
        /// <returns>boolean</returns>
        protected bool CheckPasswordConfirmationAndShowMessage(string newPassword, string confirmation, string newPasswordCaption)
        {
            // Both strings must be non-null before they are compared. A null on either side counts
            // as a mismatch and shows the warning.
            bool blRet = (newPassword != null && confirmation != null) && newPassword.EqualsOrdinal(confirmation);
            if (!blRet)
            {
                string msg = string.Format(GeneralRes.PasswordConfirmDismatchMessage, newPasswordCaption);
                CommonMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return blRet;
        }

        /// <summary>
        /// Cancel password operation
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        protected void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// send the reminder and close the window
        /// </summary>
        protected void ReminderSetPasswordSuccess()
        {
            // The box appears before Close and blocks until the user dismisses it, so the dialog
            // stays open while the message is read.
            CommonMessageBox.Show(GeneralRes.SetPasswordReminder, MessageBoxButton.OK, MessageBoxImage.Warning);
            Close();
        }

        /// <summary>
        /// send access denied reminder information.
        /// </summary>
        protected void ReminderAccessDenied()
        {
            CommonMessageBox.Show(GeneralRes.PasswordAccessDenyMessage, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        protected void ReminderError(string errorMsg)
        {
            CommonMessageBox.Show(errorMsg, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        protected static void ClearPassword(PasswordBox pswBox)
        {
            ClearPassword(pswBox, false);
        }

        /// <summary>
        /// A null box is ignored. Focus moves only when asked, so a single box takes focus after
        /// each failure.
        /// </summary>
        protected static void ClearPassword(PasswordBox pswBox, bool isSetFoucs)
        {
            if (pswBox != null)
            {
                pswBox.Clear();
                if (isSetFoucs)
                {
                    pswBox.Focus();
                }
            }
        }

        #endregion
    }
}

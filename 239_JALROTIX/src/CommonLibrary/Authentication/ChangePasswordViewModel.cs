/*
 * Drives the dialog that replaces a module password with a new one. After Connect,
 * ProcessConnection treats an unprotected idle module as Error and accepts the open or locked
 * states. Password1 is the current password and Password2/Password3 the new one and its
 * confirmation; each setter revalidates its field and cross-checks Password2 with Password3. The
 * command is enabled only when connected, not in Error, all three entries reach MINPASSWORDLENGTH
 * and the new entries match; executing it warns the user, asks the module to change the password
 * and may save the returned OTP value.
 */
using JALROTIX.CommonLibrary.Utility;
using TELVEVIO.Protocol.CIP;
using System.Security;
using System.Windows.Forms;

namespace JALROTIX.CommonLibrary.Authentication
{
    public class ChangePasswordViewModel : AuthenticationViewModel
    {
        #region Constructor

        public ChangePasswordViewModel()
        {
            ChangePasswordCommand = new ViewModelCommand(can_execute_changepassword, execute_changepassword);

            RememberOption = true;
        }

        #endregion Constructor

        #region Properties
        private SecureString _pass1;
        private SecureString _pass2;
        private SecureString _pass3;

        public ViewModelCommand ChangePasswordCommand { get; private set; }

        public SecureString Password1
        {
            get { return _pass1; }
            set
            {
                _pass1 = value;
                // Each setter validates before notifying so the bound error text updates with the
                // value; UpdateCommandStatus then re-evaluates can_execute_changepassword.
                ValidatePassword1();

                OnPropertyChange("Password1");
                ChangePasswordCommand.UpdateCommandStatus();
            }
        }

        public SecureString Password2
        {
            get { return _pass2; }
            set
            {
                _pass2 = value;
                ValidatePassword2();

                OnPropertyChange("Password2");
                ChangePasswordCommand.UpdateCommandStatus();
            }
        }

        public SecureString Password3
        {
            get { return _pass3; }
            set
            {
                _pass3 = value;
                ValidatePassword3();

                OnPropertyChange("Password3");
                ChangePasswordCommand.UpdateCommandStatus();
            }
        }

        public bool RememberOption { get; set; }

        #endregion Properties

        #region AuthenticationViewModel

        protected override int ProcessConnection()
        {
            if (Connected)
            {
                switch (Status)
                {
                    case ActionStatus.Ready:
                        {
                            // An unprotected idle module has no password to change, so it becomes
                            // Error; an active verified or protected idle module stays Ready; any
                            // other keyed state leaves Status unchanged.
                            if (_ixlService.GetKeyedState() == IXLStandard.KeyedState.Idle_Unprotected)
                            {
                                Status = ActionStatus.Error;
                            }
                            else if (_ixlService.GetKeyedState() == IXLStandard.KeyedState.Active_Verified || 
                                _ixlService.GetKeyedState() == IXLStandard.KeyedState.Idle_Protected)
                            {
                                //Open/Locked state
                                Status = ActionStatus.Ready;
                            }
                        }
                        break;
                }
            }

            if (Status == ActionStatus.Error)
            {
                // Same warning text as the other dialogs use for an unusable keyed state.
                ReportStatus(0, PVcCommonLibraryStrRes.ClearPasswordWarning1);
            }

            return 0;
        }
        #endregion

        #region Validate

        /// <summary>
        /// at least 8 characters
        /// </summary>
        /// <returns>The error status result.</returns>
        private bool ValidatePassword1()
        {
            PasswordError1 = false;
            PasswordErrorMessage1 = null;

            // A null entry gets PasswordErrorMessage1 and a short entry PasswordErrorMessage3;
            // returns true when either error was set.
            if (Password1 == null)
            {
                PasswordError1 = true;
                PasswordErrorMessage1 = PVcCommonLibraryStrRes.PasswordErrorMessage1;
                return true;
            }

            if (Password1.Length < MINPASSWORDLENGTH)
            {
                PasswordError1 = true;
                PasswordErrorMessage1 = PVcCommonLibraryStrRes.PasswordErrorMessage3;
                return true;
            }

            return false;
        }

        private bool ValidatePassword2()
        {
            PasswordError2 = false;
            PasswordErrorMessage2 = null;

            if (Password2 == null)
            {
                PasswordError2 = true;
                PasswordErrorMessage2 = PVcCommonLibraryStrRes.PasswordErrorMessage1;
                return true;
            }

            if (Password2.Length < MINPASSWORDLENGTH)
            {
                PasswordError2 = true;
                PasswordErrorMessage2 = PVcCommonLibraryStrRes.PasswordErrorMessage3;//at least 8 characters.
                return true;
            }

            //double check for confirm password.
            if (Password3 != null)
            {
                if (!IXL.IsSamePassword(Password2, Password3))
                {
                    PasswordError2 = true;
                    PasswordErrorMessage2 = PVcCommonLibraryStrRes.PasswordErrorMessage2;
                }
                else
                {
                    PasswordError3 = false;
                    PasswordErrorMessage3 = null;
                }
            }

            // The return value is true only for the null and length cases; a mismatch sets
            // PasswordError2 yet still returns false.
            return false;
        }

        /// <summary>
        /// Mirrors ValidatePassword2 with the roles swapped, so whichever of the two new-password
        /// fields is edited last carries the mismatch error.
        /// </summary>
        private bool ValidatePassword3() // "Confirm New Password" group
        {
            PasswordError3 = false;
            PasswordErrorMessage3 = null;

            if (Password3 == null)
            {
                PasswordError3 = true;
                PasswordErrorMessage3 = PVcCommonLibraryStrRes.PasswordErrorMessage1;
                return true;
            }

            if (Password3.Length < MINPASSWORDLENGTH)
            {
                PasswordError3 = true;
                PasswordErrorMessage3 = PVcCommonLibraryStrRes.PasswordErrorMessage3;
                return true;
            }

            //double check for confirm password.
            if (Password2 != null)
            {
                if (!IXL.IsSamePassword(Password2, Password3))
                {
                    PasswordError3 = true;
                    PasswordErrorMessage3 = PVcCommonLibraryStrRes.PasswordErrorMessage2;
                }
                else
                {
                    PasswordError2 = false;
                    PasswordErrorMessage2 = null;
                }
            }

            return false;
        }

        #endregion Validate

        #region Command

        private bool can_execute_changepassword(object parameter)
        {
            //Can't set password if device is not connected
            if (!Connected)
            {
                return false;
            }

            // An Error status from ProcessConnection keeps the command disabled whatever is typed.
            if (Status == ActionStatus.Error)
            {
                return false;
            }

            if (Password1 == null || Password1.Length < MINPASSWORDLENGTH)
            {
                return false;
            }

            if (Password2 == null || Password2.Length < MINPASSWORDLENGTH)
            {
                return false;
            }

            if (Password3 == null || Password3.Length < MINPASSWORDLENGTH)
            {
                return false;
            }

            // Length checks come first so IsSamePassword only compares two entries that each meet
            // MINPASSWORDLENGTH.
            if (!IXL.IsSamePassword(Password2, Password3))
            {
                return false;
            }

            return true;
        }

        private void execute_changepassword(object parameter)
        {
            // Ready and CompletedError attempt the change, allowing a retry after failure;
            // CompletedOK just closes the dialog.
            switch (_status)
            {
                case ActionStatus.Ready:
                    if (internalExecuteChangePassword())
                    {
                        internalExecuteClose();
                    }
                    break;
                case ActionStatus.CompletedOK:
                    internalExecuteClose();
                    break;

                case ActionStatus.CompletedError:
                    if (internalExecuteChangePassword())
                    {
                        internalExecuteClose();
                    }
                    break;
            }
        }

        private bool internalExecuteChangePassword()
        {
            byte[] otpProperty = null;
            bool result = false;//return result.

            if (Connected)
            {
                // A Cancel answer returns before any module call and before the failure message,
                // leaving Status unchanged.
                if (PromptWarningMessage() == DialogResult.Cancel)
                {
                    return false;
                }
                
                var identity = _driver.GetIdentity();
                // Password1 is passed first and Password2 second; Password3 is never sent and
                // serves only as confirmation.
                int error = _ixlService.ChangePassword(this.Password1, this.Password2, _ixlService.GetDeviceKey(identity), out otpProperty);
                if (error == 0)
                {
                    //Reamin password
                    if (this.RememberOption)
                    {
                        // The returned OTP value is saved for CommunicationPath only when
                        // RememberOption is set.
                        ApplicationSettingUtil.SaveAuthenticationInfo(this.CommunicationPath, otpProperty);
                    }

                    Status = ActionStatus.CompletedOK;
                    result = true;
                }
                else
                {
                    Status = ActionStatus.CompletedError;
                }
            }

            // The failure text covers both a module error and a call made while disconnected.
            if (!result)
            {
                ReportStatus(0, PVcCommonLibraryStrRes.ChangePasswordFailureMessage);
            }

            return result;
        }

        #endregion Command
    }
}

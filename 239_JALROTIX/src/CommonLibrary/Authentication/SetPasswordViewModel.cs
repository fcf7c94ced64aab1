/*
 * Drives the dialog that sets the first password on an unprotected module. After Connect,
 * ProcessConnection allows only the unprotected idle keyed state and turns every other one into
 * Error with a warning. Password1 and Password2 are the new password and its confirmation; each
 * setter validates length, cross-checks the other field and refreshes SetPasswordCommand.
 * Executing the command warns the user, sets the password on the module, may save the returned OTP
 * value per communication path, and closes the dialog on success.
 */
using JALROTIX.CommonLibrary.Utility;
using TELVEVIO.Protocol.CIP;
using System.Security;
using System.Windows.Forms;

namespace JALROTIX.CommonLibrary.Authentication
{
    public class SetPasswordViewModel : AuthenticationViewModel
    {
        #region Constructor

        public SetPasswordViewModel()
        {
            RememberOption = true;

            SetPasswordCommand = new ViewModelCommand(can_execute_setpassword, execute_setpassword);
        }

        #endregion Constructor

        #region Properties

        private SecureString _pass1;
        private SecureString _pass2;

        public ViewModelCommand SetPasswordCommand { get; private set; }

        public SecureString Password1
        {
            get { return _pass1; }
            set
            {
                _pass1 = value;
                ValidatePassword1();

                OnPropertyChange("Password1");
                SetPasswordCommand.UpdateCommandStatus();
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
                SetPasswordCommand.UpdateCommandStatus();
            }
        }

        public bool RememberOption { get; set; }

        #endregion Properties

        protected override int ProcessConnection()
        {
            if (Connected)
            {
                switch (Status)
                {
                    case ActionStatus.Ready:
                        {
                            //valid state is entered in keyed state = Virgin
                            if (_ixlService.GetKeyedState() == IXLStandard.KeyedState.Idle_Unprotected)
                            {
                                Status = ActionStatus.Ready;
                            }
                            else
                            {
                                Status = ActionStatus.Error;
                            }
                        }
                        break;
                }
            }

            if (Status == ActionStatus.Error)
            {
                // This dialog uses its own warning text rather than the one shared by the other
                // dialogs.
                ReportStatus(0, PVcCommonLibraryStrRes.SetPasswordWarning1);
            }

            return 0;
        }

        #region MyCommand

        private bool can_execute_setpassword(object parameter)
        {
            if (!Connected)
            {
                return false;
            }

            bool result = false;
            // In Ready the entries decide; after an attempt the command stays enabled so the user
            // can retry or close; Idle and Error disable it.
            switch (_status)
            {
                case ActionStatus.Ready:
                    result = internalQuerySetPassword();
                    break;
                case ActionStatus.CompletedError:
                case ActionStatus.CompletedOK:
                    result = true;
                    break;
            }

            return result;
        }

        private void execute_setpassword(object parameter)
        {
            switch (this.Status)
            {
                case ActionStatus.Ready:
                    if (internalExecuteSetPassword())
                    {
                        internalExecuteClose();
                    }
                    break;
                case ActionStatus.CompletedOK:
                    internalExecuteClose();
                    break;

                case ActionStatus.CompletedError:
                    if (internalExecuteSetPassword())
                    {
                        internalExecuteClose();
                    }
                    break;
            }
        }

        /// <summary>
        /// Cheap checks run before IsSamePassword: for example an 8-character and a 9-character
        /// entry are rejected at the length comparison without comparing contents.
        /// </summary>
        private bool internalQuerySetPassword()
        {
            //0 Length
            if (Password1 == null || Password1.Length == 0)
            {
                return false;
            }
            if (Password2 == null || Password2.Length == 0)
            {
                return false;
            }
            //different length
            if (Password1.Length != Password2.Length)
            {
                return false;
            }

            if (Password1.Length < MINPASSWORDLENGTH)
            {
                return false;
            }

            if (Password2.Length < MINPASSWORDLENGTH)
            {
                return false;
            }
            //double check the same as Password1
            if (!IXL.IsSamePassword(Password1, Password2))
            {
                return false;
            }

            return true;
        }

        private bool internalExecuteSetPassword()
        {
            bool result = false;
            if (Connected)
            {
                // Cancel returns before contacting the module and before the failure message,
                // leaving Status as it was.
                if (PromptWarningMessage() == DialogResult.Cancel)
                {
                    return false;
                }

                byte[] otpProperty = null;
                var identity = _driver.GetIdentity();
                // The device key is derived from the connected module's identity; on success
                // otpProperty holds the value saved below.
                int error = _ixlService.SetPassword(this.Password1, _ixlService.GetDeviceKey(identity), out otpProperty);
                if (error == 0)
                {
                    if (RememberOption)
                    {
                        ApplicationSettingUtil.SaveAuthenticationInfo(this.CommunicationPath, otpProperty);
                    }

                    Status = ActionStatus.CompletedOK;

                    result = true;
                }
                else
                {
                    Status = ActionStatus.CompletedError;

                    //Failed
                }
            }

            // The failure text covers both a module error and a call made while disconnected.
            if (!result)
            {
                ReportStatus(0, PVcCommonLibraryStrRes.SetPasswordFailureMessage);
            }

            return result;
        }

        #endregion Command

        #region Validate

        /// <summary>
        /// at least 8 characters
        /// </summary>
        private void ValidatePassword1()
        {
            // A null entry clears the flags without showing an error; only short or mismatching
            // entries are flagged.
            PasswordError1 = false;
            PasswordErrorMessage1 = null;

            if (Password1 == null)
            {
                return;
            }

            if (Password1.Length < MINPASSWORDLENGTH)
            {
                PasswordError1 = true;
                PasswordErrorMessage1 = PVcCommonLibraryStrRes.PasswordErrorMessage3;
                return;
            }

            // A mismatch is flagged on Password1 when it is the field being edited; a match also
            // clears Password2's error, so fixing either field clears both.
            if (Password2 != null)
            {
                if (!IXL.IsSamePassword(Password1, Password2))
                {
                    PasswordError1 = true;
                    PasswordErrorMessage1 = PVcCommonLibraryStrRes.PasswordErrorMessage2;
                    return;
                }

                PasswordError2 = false;
                PasswordErrorMessage2 = null;
            }
        }

        /// <summary>
        /// Mirrors ValidatePassword1 with the roles swapped, so the field edited last carries the
        /// mismatch error.
        /// </summary>
        private void ValidatePassword2()
        {
            PasswordError2 = false;
            PasswordErrorMessage2 = null;

            if (Password2 == null)
            {
                return;
            }

            if (Password2.Length < MINPASSWORDLENGTH)
            {
                PasswordError2 = true;
                PasswordErrorMessage2 = PVcCommonLibraryStrRes.PasswordErrorMessage3;
                return;
            }

            if (Password1 != null)
            {
                if (!IXL.IsSamePassword(Password1, Password2))
                {
                    PasswordError2 = true;
                    PasswordErrorMessage2 = PVcCommonLibraryStrRes.PasswordErrorMessage2;
                    return;
                }

                PasswordError1 = false;
                PasswordErrorMessage1 = null;
            }
        }

        #endregion Validate
    }
}

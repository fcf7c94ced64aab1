/*
 * Drives the dialog that proves the current password to a protected module and obtains an OTP
 * value in return. After Connect, ProcessConnection accepts only the protected idle keyed state
 * and turns the others it checks into an Error status with a warning. Typing into Password1
 * revalidates it and refreshes EnterPasswordCommand, whose enablement depends on Status and the
 * 8-character minimum. Executing the command challenges the module, stores the returned OTP value,
 * saves it per communication path when RememberOption is set, and closes the dialog on success.
 */
using JALROTIX.CommonLibrary.Utility;
using TELVEVIO.Protocol.CIP;
using System.Security;

namespace JALROTIX.CommonLibrary.Authentication
{
    public class ChallengePasswordViewModel : AuthenticationViewModel
    {
        #region Constructor

        public ChallengePasswordViewModel()
        {
            EnterPasswordCommand = new ViewModelCommand(can_execute_enterpassword, execute_enterpassword);

            RememberOption = true;
        }

        /// <summary>
        /// The base constructor runs first and sets Status to Idle; this body then raises it to
        /// Ready for a supplied driver, whereas the default constructor leaves it Idle.
        /// </summary>
        public ChallengePasswordViewModel(RSLinxTransportDriver driver)
            : base(driver)
        {
            if (driver != null)
            {
                Status = ActionStatus.Ready;//app will ready first.
            }

            EnterPasswordCommand = new ViewModelCommand(can_execute_enterpassword, execute_enterpassword);

            RememberOption = true;
        }

        #endregion Constructor

        #region Properties

        private SecureString _pass1;

        public ViewModelCommand EnterPasswordCommand { get; private set; }

        public SecureString Password1
        {
            get { return _pass1; }
            set
            {
                _pass1 = value;
                // Validation runs before the notifications so bound error flags and the command's
                // enabled state reflect the same value; UpdateCommandStatus makes the command
                // re-query can_execute_enterpassword.
                ValidatePassword1();

                OnPropertyChange("Password1");
                EnterPasswordCommand.UpdateCommandStatus();
            }
        }

        public bool RememberOption { get; set; }

        #endregion Properties

        protected override int ProcessConnection()
        {
            if (Connected)
            {
                // Only a Ready status is examined; any other status passes through unchanged.
                switch (Status)
                {
                    case ActionStatus.Ready:
                        {
                            // An unprotected idle module or one already verified has nothing to
                            // challenge, so Status becomes Error; a protected idle module stays
                            // Ready, and any other keyed state leaves Status as it was. Each
                            // comparison calls GetKeyedState again.
                            if (_ixlService.GetKeyedState() == IXLStandard.KeyedState.Idle_Unprotected ||
                                _ixlService.GetKeyedState() == IXLStandard.KeyedState.Active_Verified)
                            {
                                //Virgin/Open state
                                Status = ActionStatus.Error;
                            }
                            else if (_ixlService.GetKeyedState() == IXLStandard.KeyedState.Idle_Protected)
                            {
                                //Locked state
                                Status = ActionStatus.Ready;
                            }
                        }
                        break;
                }
            }

            // The warning is shown for any Error status at this point, including one set before
            // Connect.
            if (Status == ActionStatus.Error)
            {
                ReportStatus(0, PVcCommonLibraryStrRes.ClearPasswordWarning1);
            }

            return 0;
        }

        #region Command

        /// <summary>
        /// execute "ok" action for enter password.
        /// </summary>
        /// <param name="parameter"></param>
        private void execute_enterpassword(object parameter)
        {
            // Ready and CompletedError both attempt the challenge, so a failed attempt can be
            // retried with a new password; CompletedOK only closes; other statuses do nothing.
            switch (_status)
            {
                case ActionStatus.Ready:
                    if (internalExecuteEnterPassword())
                    {
                        internalExecuteClose();
                    }
                    break;
                case ActionStatus.CompletedOK:
                    internalExecuteClose();
                    break;

                case ActionStatus.CompletedError:
                    if (internalExecuteEnterPassword())
                    {
                        internalExecuteClose();
                    }
                    break;
            }
        }

        /// <summary>
        /// the rule if enabled "ok" for enter password.
        /// </summary>
        /// <returns></returns>
        private bool can_execute_enterpassword(object paramerter)
        {
            if (!Connected)
            {
                return false;
            }

            bool result = false;
            switch (_status)
            {
                //Connected module successfully.
                case ActionStatus.Ready:
                    result = internalQueryEnterPassword();
                    break;

                // After an attempt the command stays enabled regardless of the password field,
                // letting the user either retry or close.
                case ActionStatus.CompletedError:
                case ActionStatus.CompletedOK:
                    result = true;
                    break;
            }

            return result;
        }

        #endregion Command

        #region Methods

        private bool internalQueryEnterPassword()
        {
            // The entry is acceptable only when present and at least MINPASSWORDLENGTH long; for
            // example 7 characters returns false and 8 returns true.
            if (Password1 == null) {
                return false; 
            }

            if (Password1.Length < MINPASSWORDLENGTH)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enter password for this password-bearing path.
        /// </summary>
        /// <returns></returns>
        private bool internalExecuteEnterPassword()
        {
            //challenge
            bool result = false;

            if (Connected)
            {
                var identity = _driver.GetIdentity();
                // The constructor that takes a driver never builds IXL, so it is created here on
                // first use.
                if (_ixlService == null)
                {
                    _ixlService = new IXL(_driver);
                }

                byte[] otpProperty = null;
                // The device key is derived from the connected module's identity; on success
                // otpProperty receives the value stored below.
                int error = _ixlService.ChallengePassword(this.Password1, _ixlService.GetDeviceKey(identity), out otpProperty);
                if (error == 0)
                {
                    // OTP_Passkey is updated on every success, while the saved copy keyed by
                    // CommunicationPath is written only when RememberOption is set.
                    ApplicationSettingUtil.OTP_Passkey = otpProperty;
                    if (this.RememberOption)
                    {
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

            // When not connected, result stays false and Status is untouched, so the failure text
            // appears only if a previous attempt already left CompletedError.
            if (Status == ActionStatus.CompletedError)
            {
                StatusMessage = PVcCommonLibraryStrRes.ChallengePasswordFailureMessage;
            }

            return result;
        }

        private bool ValidatePassword1()
        {
            // Flags are cleared first so a corrected entry removes a stale error; the method
            // returns true when an error was set.
            PasswordError1 = false;
            PasswordErrorMessage1 = null;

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
        #endregion
    }
}

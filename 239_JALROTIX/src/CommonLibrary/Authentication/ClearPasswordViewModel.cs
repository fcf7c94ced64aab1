/*
 * Drives the dialog that removes the password from a protected module. After Connect,
 * ProcessConnection marks unprotected modules as Error and keeps the open or locked states Ready.
 * Password1 is revalidated on each change, and ClearPasswordCommand is enabled only when
 * connected, not in Error, and the entry reaches MINPASSWORDLENGTH. Executing the command sends
 * the password with the device key, deletes stored authentication info on success, and closes the
 * dialog.
 */
using JALROTIX.CommonLibrary.Utility;
using TELVEVIO.Protocol.CIP;
using System.Security;
using System.Windows.Forms;

namespace JALROTIX.CommonLibrary.Authentication
{
    public class ClearPasswordViewModel : AuthenticationViewModel
    {
        #region Constructor

        public ClearPasswordViewModel()
        {
            ClearPasswordCommand = new ViewModelCommand(can_execute_clearpassword, execute_clearpassword);
        }

        #endregion Constructor

        #region Properties
        private SecureString _pass1;

        public ViewModelCommand ClearPasswordCommand { get; private set; }

        public SecureString Password1
        {
            get { return _pass1; }
            set
            {
                _pass1 = value;
                ValidatePassword();

                OnPropertyChange("Password1");
                ClearPasswordCommand.UpdateCommandStatus();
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
                            // Unprotected modules, idle or active, have no password to clear, so
                            // Status becomes Error; active verified and protected idle modules
                            // stay Ready; any other keyed state leaves Status unchanged.
                            if (_ixlService.GetKeyedState() == IXLStandard.KeyedState.Idle_Unprotected ||
                                _ixlService.GetKeyedState() == IXLStandard.KeyedState.Active_Unprotected)
                            {
                                //Virgin/Failed state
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
                ReportStatus(0, PVcCommonLibraryStrRes.ClearPasswordWarning1);
            }

            return 0;
        }

        #region MyCommand

        /// <summary>
        /// Validate the authentication to enable or disable clear password button.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool can_execute_clearpassword(object parameter)
        {
            //Can't set password if device is not connected
            if (!Connected)
            {
                return false;
            }

            if (Status == ActionStatus.Error)
            {
                return false;
            }

            // Together with the length check below, the command is enabled only for an entry of at
            // least MINPASSWORDLENGTH characters; the empty case is rejected first.
            if (Password1 == null || Password1.Length == 0)
            {
                return false;
            }

            if (Password1.Length < MINPASSWORDLENGTH)
            {
                return false;
            }

            return true;
        }

        private void execute_clearpassword(object parameter)
        {
            // Ready and CompletedError attempt the clear, so a failed attempt can be retried;
            // CompletedOK closes the dialog.
            switch (_status)
            {
                case ActionStatus.Ready:
                    if (internalExecuteClearPassword())
                    {
                        internalExecuteClose();
                    }
                    break;
                case ActionStatus.CompletedOK:
                    internalExecuteClose();
                    break;

                case ActionStatus.CompletedError:
                    if (internalExecuteClearPassword())
                    {
                        internalExecuteClose();
                    }
                    break;
            }
        }

        private bool internalExecuteClearPassword()
        {
            bool result = false;

            if (Connected)
            {
                var identity = _driver.GetIdentity();
                // The device key comes from the connected module's identity; unlike set and
                // change, no OTP value is returned.
                int error = _ixlService.ClearPassword(this.Password1, _ixlService.GetDeviceKey(identity));
                if (error == 0)
                {
                    Status = ActionStatus.CompletedOK;
                    // Status is set before stored info is removed; DelAuthenticationInfo is given
                    // null rather than the CommunicationPath that SaveAuthenticationInfo uses.
                    ApplicationSettingUtil.DelAuthenticationInfo(null);

                    result = true;
                }
                else
                {
                    Status = ActionStatus.CompletedError;
                }
            }

            // The failure text is shown both for a module error and for a call made while
            // disconnected.
            if (!result)
            {
                ReportStatus(0, PVcCommonLibraryStrRes.ClearPasswordFailureMessage);
            }

            return result;
        }

        #endregion

        private void ValidatePassword()
        {
            PasswordError1 = false;
            PasswordErrorMessage1 = null;

            // A null or empty entry shows no error message, although the command still stays
            // disabled for it.
            if (Password1 == null || Password1.Length == 0)
            {
                return;
            }

            if (Password1.Length < MINPASSWORDLENGTH)
            {
                PasswordError1 = true;
                PasswordErrorMessage1 = PVcCommonLibraryStrRes.PasswordErrorMessage3;
            }

        }
    }
}

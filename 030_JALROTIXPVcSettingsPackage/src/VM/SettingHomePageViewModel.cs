/*
 * Backs a settings home page for one PVcApplication: it shows the platform name and version, keeps
 * the application's communication path in the shared application settings store, and offers four
 * password commands. Each command first makes sure a communication path exists and prompts for one
 * if the store has none. It then builds its own authentication view model, hands it the path and
 * the dialog's CloseAction, and shows the matching dialog modally with HWnd as owner. The path is
 * never cached here; every read goes back to the store under a key built from the application's
 * folder and name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Interop;
using JALROTIX.CommonLibrary.Authentication;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Utility;
using TELVEVIO.Protocol.CIP;

namespace JALROTIX.PVcSettingsPackage.VM
{
    public class SettingHomePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplies the platform, version, folder and name; it is stored without a null check, and
        /// every property here reads through it.
        /// </summary>
        private readonly PVcApplication _application;

        public SettingHomePageViewModel(PVcApplication application)
        {
            _application = application;

            SetPasswordCommand = new ViewModelCommand(can_execute_setpassword, execute_setpassword);
            EnterPasswordCommand = new ViewModelCommand(can_execute_enterpassword, execute_enterpassword);
            ChangePasswordCommand = new ViewModelCommand(can_execute_changepassword, execute_changepassword);
            ClearPasswordCommand = new ViewModelCommand(can_execute_clearpassword, execute_clearpassword);

        }

        /// <summary>
        /// Native handle made the owner of each password dialog; set it before any command runs.
        /// </summary>
        public IntPtr HWnd { get; set; }

        public PVcApplication Application
        {
            get
            {
                return _application;
            }
        }

        #region Properties

        /// <summary>
        /// Follows Platform.PlatformName on every get, so it always reflects the application's
        /// current platform object.
        /// </summary>
        public string PlatformDisplayName
        {
            get
            {
                return _application.Platform.PlatformName.PlatformDisplayName;
            }
        }

        public string Version
        {
            get
            {
                return _application.Version;
            }
        }

        #endregion

        #region communication path

        /// <summary>
        /// The getter builds its key from the folder combined with the name when the application
        /// has a folder, and from the name alone otherwise. For example, Path "C:\Apps" and Name
        /// "Line1" give "C:\Apps\Line1", while an empty Path gives "Line1". It returns the last
        /// selected path stored under that key.
        /// </summary>
        public string CommunicationPath {
            get
            {
                string commPath;

                if (!string.IsNullOrEmpty(_application.Path))
                {
                    string appPath = Path.Combine(_application.Path, _application.Name);
                    commPath = ApplicationSettingUtil.GetAppLastSelectedPath(appPath);
                }
                else
                {
                    commPath = ApplicationSettingUtil.GetAppLastSelectedPath(_application.Name);
                }
                return commPath;
            }
            set
            {
                // A non-empty value is saved with the flag true under the same key scheme the
                // getter reads; the change is raised in every branch, including the clear that
                // writes nothing.
                if (string.IsNullOrEmpty(value))
                {
                    // Clearing writes only when the application has a folder; without one the
                    // set does nothing but still raises the change.
                    if (!string.IsNullOrEmpty(_application.Path))
                    {
                        string appPath = Path.Combine(_application.Path, _application.Name);
                        ApplicationSettingUtil.SelectAppDevicePath(appPath, string.Empty);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(_application.Path))
                    {
                        string appPath = Path.Combine(_application.Path, _application.Name);
                        ApplicationSettingUtil.SaveAppDevicePath(appPath, value, true);
                    }
                    else
                    {
                        ApplicationSettingUtil.SaveAppDevicePath(_application.Name, value, true);
                    }
                }
                OnPropertyChange("CommunicationPath");
            }
        }

        #endregion

        #region Commands

        public ViewModelCommand SetPasswordCommand { get; private set; }

        public ViewModelCommand EnterPasswordCommand { get; private set; }

        public ViewModelCommand ChangePasswordCommand { get; private set; }

        public ViewModelCommand ClearPasswordCommand { get; private set; }

        /// <summary>
        /// All four password commands are always executable; the path check happens inside each
        /// execute method instead.
        /// </summary>
        private bool can_execute_setpassword(object parameter)
        {
            return true;
        }

        private bool can_execute_changepassword(object parameter)
        {
            return true;
        }

        private bool can_execute_clearpassword(object parameter)
        {
            return true;
        }

        private bool can_execute_enterpassword(object parameter)
        {
            return true;
        }

        /// <summary>
        /// When the store holds no path, the user is asked for one with no owner window. Cancelling
        /// ends the command before any dialog opens, and a chosen path is stored through the setter
        /// before the dialog reads it.
        /// </summary>
        private void execute_setpassword(object parameter)
        {
            if (string.IsNullOrEmpty(CommunicationPath))
            {
                //command through ethernet, pop up dialog for ip address prompt
                string commPath;
                if (RSLinxTransportDriver.PromptCommunicationPath(out commPath, (System.Windows.Forms.IWin32Window)null))
                {
                    CommunicationPath = commPath;
                }
                else return;

            }

            AuthenticationViewModel model = new SetPasswordViewModel();
            // Read back through the getter, so the dialog gets whatever the store returns after
            // the prompt, not the raw prompt value.
            model.CommunicationPath = CommunicationPath;
            SetPasswordDialog dialog = new SetPasswordDialog();
            // The model receives the dialog's CloseAction delegate before the dialog receives the
            // model.
            model.CloseAction = dialog.CloseAction;
            dialog.ViewModel = model;
            // WindowInteropHelper ties the WPF dialog to the native HWnd owner; the owner must be
            // set before ShowDialog, which blocks until the dialog closes.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(dialog);
            windowInteropHelper.Owner = HWnd;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Same flow as setting a password, using the change-password view model and dialog.
        /// </summary>
        private void execute_changepassword(object parameter)
        {
            if (string.IsNullOrEmpty(CommunicationPath))
            {
                //command through ethernet, pop up dialog for ip address prompt
                string commPath;
                if (RSLinxTransportDriver.PromptCommunicationPath(out commPath, (System.Windows.Forms.IWin32Window)null))
                {
                    CommunicationPath = commPath;
                }
                else return;

            }

            AuthenticationViewModel model = new ChangePasswordViewModel();
            model.CommunicationPath = CommunicationPath;
            ChangePasswordDialog dialog = new ChangePasswordDialog();
            model.CloseAction = dialog.CloseAction;
            dialog.ViewModel = model;
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(dialog);
            windowInteropHelper.Owner = HWnd;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Same flow again, using the clear-password view model and dialog.
        /// </summary>
        private void execute_clearpassword(object parameter)
        {
            if (string.IsNullOrEmpty(CommunicationPath))
            {
                //command through ethernet, pop up dialog for ip address prompt
                string commPath;
                if (RSLinxTransportDriver.PromptCommunicationPath(out commPath, (System.Windows.Forms.IWin32Window)null))
                {
                    CommunicationPath = commPath;
                }
                else return;

            }

            AuthenticationViewModel model =   new ClearPasswordViewModel();
            model.CommunicationPath = CommunicationPath;
            ClearPasswordDialog dialog = new ClearPasswordDialog();
            model.CloseAction = dialog.CloseAction;
            dialog.ViewModel = model;
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(dialog);
            windowInteropHelper.Owner = HWnd;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Same flow, but it shows the challenge view model in the logon dialog.
        /// </summary>
        private void execute_enterpassword(object parameter)
        {
            if (string.IsNullOrEmpty(CommunicationPath))
            {
                //command through ethernet, pop up dialog for ip address prompt
                string commPath;
                if (RSLinxTransportDriver.PromptCommunicationPath(out commPath, (System.Windows.Forms.IWin32Window)null))
                {
                    CommunicationPath = commPath;
                }
                else return;

            }

            AuthenticationViewModel model = new ChallengePasswordViewModel();
            model.CommunicationPath = CommunicationPath;
            LogonPasswordDialog dialog = new LogonPasswordDialog();
            model.CloseAction = dialog.CloseAction;
            dialog.ViewModel = model;
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(dialog);
            windowInteropHelper.Owner = HWnd;
            dialog.ShowDialog();
        }
        #endregion
    }
}

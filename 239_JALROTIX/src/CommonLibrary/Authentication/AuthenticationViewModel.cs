/*
 * Provides the shared base for the password dialogs: it owns the transport driver connection to a
 * module, the IXL service built on top of it, the dialog's Status and StatusMessage, and three
 * password error flag/message pairs that views bind to. Connect creates the driver, opens it,
 * wraps it in IXL, sets Connected and then calls the virtual ProcessConnection so a subclass can
 * map the module's keyed state onto Status. A driver passed to the constructor is treated as
 * already connected and is only released, never closed, by DisConnect. Cancel and every successful
 * subclass action end in internalExecuteClose, which disconnects before invoking CloseAction.
 */
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Utility;
using TELVEVIO.Protocol.CIP;
using System;
using System.Security;
using System.Windows.Forms;
using EnvDTE;
using F1Help = Microsoft.VisualStudio.VSHelp.Help;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ServiceProvider = Microsoft.VisualStudio.Shell.ServiceProvider;

namespace JALROTIX.CommonLibrary.Authentication
{
    public class AuthenticationViewModel : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// With no driver the view model starts disconnected and Idle, so Connect must create and
        /// open a driver before any subclass operation can run.
        /// </summary>
        public AuthenticationViewModel()
        {
            CancelCommand = new ViewModelCommand(can_execute_cancel, execute_cancel);

            HelpCommand = new ViewModelCommand(can_execute_help, execute_help);

            Status = ActionStatus.Idle;
            SharedDriver = false;
        }

        /// <summary>
        /// Construct by an exist driver, which is shared to this ViewModel.
        /// </summary>
        /// <param name="driver"></param>
        public AuthenticationViewModel(RSLinxTransportDriver driver)
        {
            // A supplied driver marks the view model connected without calling Connect, so a later
            // Connect returns 0 at once and ProcessConnection does not run; _ixlService stays null
            // here.
            if (driver != null)
            {
                _driver = driver;
                SharedDriver = true;
                this.Connected = true;
            }
            else
            {
                SharedDriver = false;
            }

            CancelCommand = new ViewModelCommand(can_execute_cancel, execute_cancel);

            HelpCommand = new ViewModelCommand(can_execute_help, execute_help);

            Status = ActionStatus.Idle;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Try to connect to the module.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public int Connect(string path = null)
        {
            // 0 is also returned when nothing is attempted (already connected, no path, or a
            // driver already present), so callers cannot tell a skipped attempt from a successful
            // one.
            int result = 0;

            if (!Connected)
            {
                // A null or empty path keeps the previous CommunicationPath, so a retry can call
                // Connect() with no argument.
                if (!string.IsNullOrEmpty(path))
                {
                    this.CommunicationPath = path;
                }

                // An existing driver blocks a new connection attempt.
                if (!string.IsNullOrEmpty(this.CommunicationPath) && _driver == null)
                {
                    ReportStatus(0,PVcCommonLibraryStrRes.ConnectToTerminal);

                    _driver = new RSLinxTransportDriver();
                    // A failed Connect or OpenConnection releases the driver, so a later call
                    // can try the connection again.
                    result = _driver.Connect(this.CommunicationPath);
                    if (result == 0)
                    {
                        result = _driver.OpenConnection();
                        if (result == 0)
                        {
                            // IXL is created only after both Connect and OpenConnection return 0;
                            // the subclasses' ProcessConnection overrides read _ixlService, so it
                            // must exist before the call below.
                            _ixlService = new IXL((ICIPTransport)_driver);

                            Connected = true;

                            // Connected is set first because every ProcessConnection override
                            // checks it; the hook's return value is discarded and Connect still
                            // returns the 0 from OpenConnection.
                            ProcessConnection();
                        }
                        else
                        {
                            ReportStatus(0, PVcCommonLibraryStrRes.ConnectFailed);
                            _driver.CloseConnection();
                            _driver.Disconnect();
                            _driver = null;
                        }
                    }
                    else
                    {
                        _driver = null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Disconnected before.
        /// </summary>
        /// <returns></returns>
        public bool DisConnect()
        {
            // false means nothing was released: either not connected, or connected through no
            // driver.
            if (!this.Connected)
            {
                return false;
            }

            if (_driver == null)
            {
                return false;
            }

            // A shared driver belongs to whoever passed it in, so only this view model's
            // references are dropped and the connection stays open for that owner.
            if (!this.SharedDriver)
            {
                _driver.CloseConnection();
                _driver.Disconnect();
            }

            _ixlService = null;
            _driver = null;

            // Connected is cleared last, after both references are null, so the Connected
            // notification is raised with the view model already in a disconnected state.
            Connected = false;

            return true;
        }

        #endregion Method

        /// <summary>
        /// Close the dialog.
        /// </summary>
        /// <returns></returns>
        private bool can_execute_cancel(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Show Help.
        /// </summary>
        /// <returns></returns>
        private bool can_execute_help(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Execute Close window
        /// </summary>
        /// <param name="obj"></param>
        private void execute_cancel(object obj)
        {
            internalExecuteClose();
        }

        /// <summary>
        /// Display help topic.
        /// </summary>
        /// <param name="obj"></param>
        private void execute_help(object obj)
        {
            // When SystemInfo.m_bCCW is set, help goes through the Visual Studio automation object
            // and the F1 keyword; if the DTE2 or the Help object cannot be obtained, nothing is
            // shown and no error is raised.
            if (SystemInfo.m_bCCW)
            {
                DTE2 dte2 = Package.GetGlobalService(typeof(SDTE)) as DTE2;
                if (dte2 != null)
                {
                    F1Help f1Help = dte2.GetObject("Help") as F1Help;
                    if (f1Help != null)
                    {
                        f1Help.DisplayTopicFromF1Keyword("PVc_DesignStation_main");
                    }
                }
            }
            else
            {
                PVcApplication.InvokeHelp();
            }

        }

        /// <summary>
        /// The disconnect runs before CloseAction, so the driver is released (or, when shared, only
        /// dropped) before the owner closes the dialog; CloseAction is skipped when no handler was
        /// assigned.
        /// </summary>
        protected void internalExecuteClose()
        {
            //Disconnect
            DisConnect();

            //CloseAction
            if (CloseAction != null)
            {
                CloseAction();
            }
        }

        /// <summary>
        /// For process status bar message.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="message"></param>
        protected void ReportStatus(int error, string message)
        {
            // Only the message reaches StatusMessage; the error code does not change what is
            // displayed.
            StatusMessage = message;
        }

        #region Propteries

        protected ActionStatus _status;
        protected string _statusMessage;

        public ViewModelCommand CancelCommand { get; private set; }
        public ViewModelCommand HelpCommand { get; private set; }

        public IntPtr HWnd { get; set; }

        /// <summary>
        /// The flag is true for either error status or whenever the module is disconnected; for
        /// example Status Ready with Connected false still yields true.
        /// </summary>
        public bool DeviceStatusError
        {
            get
            {
                if (this.Status == ActionStatus.CompletedError || this.Status == ActionStatus.Error)
                {
                    return true;
                }

                if (!this.Connected)
                {
                    return true;
                }

                return false;
            }
        }

        public ActionStatus Status
        {
            get { return _status; }
            set
            {
                // DeviceStatusError and ActionDescription are computed from _status, so their
                // change notifications are raised here as well as Status's own.
                _status = value;

                OnPropertyChange("Status");
                OnPropertyChange("DeviceStatusError");
                OnPropertyChange("ActionDescription");
            }
        }

        public string ActionDescription
        {
            get
            {
                string result = "?";

                // Idle, Error and Ready fall through to the same OK text, CompletedOK shows
                // Finish, CompletedError shows Retry, and any other status leaves "?".
                switch (_status)
                {
                    case ActionStatus.Idle:

                    case ActionStatus.Error:

                    case ActionStatus.Ready:
                        result = PVcCommonLibraryStrRes.OK;
                        break;
                    case ActionStatus.CompletedOK:
                        result = PVcCommonLibraryStrRes.Finish;
                        break;

                    case ActionStatus.CompletedError:
                        result = PVcCommonLibraryStrRes.Retry;
                        break;

                    default:
                        break;
                }

                return result;
            }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                _statusMessage = value;
                OnPropertyChange("StatusMessage");
            }
        }

        public string CommunicationPath { get; set; }

        public bool Connected
        {
            get { return _connected; }
            set
            {
                // Only "Connected" is announced here, not the derived DeviceStatusError.
                _connected = value;
                OnPropertyChange("Connected");
            }
        }

        /// <summary>
        /// Minimum password length shared by all subclasses: a 7-character SecureString fails every
        /// check that uses it, while 8 passes.
        /// </summary>
        public readonly int MINPASSWORDLENGTH = 8;

        /// <summary>
        /// Both references are null while disconnected; subclasses use _driver for GetIdentity and
        /// _ixlService for the keyed-state and password operations.
        /// </summary>
        protected RSLinxTransportDriver _driver;
        protected IXL _ixlService;

        protected bool _connected; //Connected with terminal.

        private bool _passwordError1;
        private bool _passwordError2;
        private bool _passwordError3;
        private string _passwordErrorMessage1;
        private string _passwordErrorMessage2;
        private string _passwordErrorMessage3;
        public bool PasswordError1
        {
            get { return _passwordError1; }
            set
            {
                // The notification is raised only when the value actually changes; the same
                // pattern is used by all six error properties below, so repeated validation of
                // unchanged input raises no events.
                if (this._passwordError1 != value)
                {
                    _passwordError1 = value;
                    OnPropertyChange("PasswordError1");
                }
            }
        }
        public bool PasswordError2
        {
            get { return _passwordError2; }
            set
            {
                if (this._passwordError2 != value)
                {
                    _passwordError2 = value;
                    OnPropertyChange("PasswordError2");
                }
            }
        }
        public bool PasswordError3
        {
            get { return _passwordError3; }
            set
            {
                if (this._passwordError3 != value)
                {
                    _passwordError3 = value;
                    OnPropertyChange("PasswordError3");
                }
            }
        }

        public string PasswordErrorMessage1
        {
            get { return _passwordErrorMessage1; }
            set
            {
                if (this._passwordErrorMessage1 != value)
                {
                    _passwordErrorMessage1 = value;
                    OnPropertyChange("PasswordErrorMessage1");
                }
            }
        }
        public string PasswordErrorMessage2
        {
            get { return _passwordErrorMessage2; }
            set
            {
                if (this._passwordErrorMessage2 != value)
                {
                    _passwordErrorMessage2 = value;
                    OnPropertyChange("PasswordErrorMessage2");
                }
            }
        }
        public string PasswordErrorMessage3
        {
            get { return _passwordErrorMessage3; }
            set
            {
                if (_passwordErrorMessage3 != value)
                {
                    _passwordErrorMessage3 = value;
                    OnPropertyChange("PasswordErrorMessage3");
                }
            }
        }

        /// <summary>
        /// Do not need disconnect in this ViewModel
        /// </summary>
        public bool SharedDriver { get; set; }

        #endregion Propteries


        /// <summary>
        /// Hook called by Connect right after a successful open; the base version leaves Status
        /// unchanged and returns 0, and each subclass overrides it to check the module's keyed
        /// state.
        /// </summary>
        protected virtual int ProcessConnection()
        {
            return 0;
        }

        /// <summary>
        /// Common:Prompt Warining message if customer forget to save password.
        /// </summary>
        /// <returns></returns>
        protected DialogResult PromptWarningMessage()
        {
            // Returns OK or Cancel from an OK/Cancel warning box; the set and change flows abort
            // without contacting the module when Cancel is returned.
            DialogResult result =
                System.Windows.Forms.MessageBox.Show(PVcCommonLibraryStrRes.SecurePwdForm_PwdRemediation_Message,
                                                     PVcCommonLibraryStrRes.SetPasswordDialogTitle,
                                                     System.Windows.Forms.MessageBoxButtons.OKCancel,
                                                     System.Windows.Forms.MessageBoxIcon.Warning);

            return result;
        }
    }
}

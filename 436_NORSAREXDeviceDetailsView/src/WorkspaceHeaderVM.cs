using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Device.Services;
using NORSAREX.Enums;
using NORSAREX.ShellInterop;
using NORSAREX.WpfBase;

namespace NORSAREX.DeviceDetailsView
{
    /// <summary>The details of a device window: its header.</summary>
    public class DeviceDetailsVM : IDeviceDetailsVM
    {
        public DeviceDetailsVM(int windowId)
        {
            WorkspaceHeaderVM = new WorkspaceHeaderVM(windowId);
        }

        public IWorkspaceHeaderVM WorkspaceHeaderVM { get; private set; }

        public void Cleanup()
        {
            WorkspaceHeaderVM.Cleanup();
        }
    }

    /// <summary>
    /// The header of a device window: the connection path (kept in the device preferences), the
    /// online commands and the commands that open the diagnostic and parameter windows.
    /// </summary>
    public class WorkspaceHeaderVM : ViewModelBase, IWorkspaceHeaderVM
    {
        private HwType? hwType_;

        public WorkspaceHeaderVM(int windowId)
            : base(windowId)
        {
            DeviceStatusVM = new DeviceStatusVM(windowId, () => ConnectionPath);
            DiagnoseCmd = new DelegateCommand(p => ShellUtils.OpenToolWindow(Guids.DiagnosticWindowGuid, WindowId));
            ParameterCmd = new DelegateCommand(p => ShellUtils.OpenToolWindow(Guids.ParameterWindowGuid, WindowId), p => ShowParameterButton);
        }

        public IDeviceStatusVM DeviceStatusVM { get; private set; }

        public IDelegateCommand DiagnoseCmd { get; private set; }

        public IDelegateCommand ParameterCmd { get; private set; }

        public string ConnectionPath
        {
            get
            {
                var preferences = DeviceServices.DevicesDataMgr.DevicePreferenceManagerInstance.GetDevicePreferences(WindowId);
                return preferences == null ? string.Empty : preferences.LcConnectionPath;
            }
            set
            {
                if (ConnectionPath == value) return;
                DeviceServices.DevicesDataMgr.DevicePreferenceManagerInstance.SetSelectedPath(WindowId, value);
                OnPropertyChanged("ConnectionPath");
            }
        }

        /// <summary>The parameter list shows the parameters of a known hardware type.</summary>
        public bool ShowParameterButton
        {
            get { return hwType_.HasValue; }
        }

        public void UpdateHwType(HwType hwType)
        {
            hwType_ = hwType;
            OnPropertyChanged("ShowParameterButton");
        }

        public override void Cleanup()
        {
            DeviceStatusVM.Cleanup();
        }
    }

    /// <summary>
    /// The online commands of a device window, run through its online session on the header's
    /// connection path. The session uploads only, so the download command stays hidden.
    /// </summary>
    public class DeviceStatusVM : IDeviceStatusVM
    {
        private readonly int windowId_;

        public DeviceStatusVM(int windowId, System.Func<string> connectionPath)
        {
            windowId_ = windowId;
            ConnectCmd = new AsyncNotificationCommand(() => Session.ConnectToDevice(connectionPath()), () => Session != null && !Session.IsOnline);
            UploadCmd = new AsyncNotificationCommand(() => Session.Upload(connectionPath()), () => Session != null);
            DisconnectCmd = new AsyncNotificationCommand(() => Session.DisconnectFromDevice(true), () => Session != null && Session.IsOnline);
            DownloadCmd = new AsyncNotificationCommand(() => { }, () => false) { IsVisible = false };
        }

        private IOnlineSession Session
        {
            get { return DeviceServices.DevicesDataMgr.GetOnlineSession(windowId_); }
        }

        public IAsyncNotificationCommand ConnectCmd { get; private set; }

        public IAsyncNotificationCommand DownloadCmd { get; private set; }

        public IAsyncNotificationCommand UploadCmd { get; private set; }

        public IAsyncNotificationCommand DisconnectCmd { get; private set; }

        public void Cleanup()
        {
        }
    }
}

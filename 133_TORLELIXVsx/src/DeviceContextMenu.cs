/*
 * Registers the device commands with a Visual Studio menu command service and, each time the shell
 * asks for a command's status, decides whether that command is shown and enabled. InitDeviceMenu
 * pairs each command id with an invoke handler and a BeforeQueryStatus handler. Outside the GSR
 * context the query handlers hide and disable their command. Otherwise they enable it from flags
 * on the active device header view model, and most invoke handlers forward to that view model's
 * commands. The class holds no fields: services and the header view model are looked up from the
 * global service provider on every property read, so each check sees whichever device view is
 * active at that moment. Verify and firmware update do not use the header commands; they open
 * their own windows.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using TORLELIX.ModelInterface;

using GSRServiceProvider = TORLELIX.ServicesProvider.GsrServicesProvider;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.Utility;
using TORLELIX.DeviceDetailsView;
using TORLELIX.ModelInterface.View;
using SELDALOR.ControlFlash;
using System.Windows;
using Globalization = TORLELIX.Vsx.Globalization;

using Microsoft.VisualStudio.Shell.Interop;

namespace TORLELIX.Vsx
{
    public class DeviceContextMenu
    {
        #region properties

        /// <summary>
        /// Resolved from the global provider on every access. The `as` cast yields null when the
        /// service is not registered or is of another type.
        /// </summary>
        IOnlineSessionManager OnlineSessionMgr
        {
            get { return GSRServiceProvider.Instance.GetServiceProvider(typeof(IOnlineSessionManager)) as IOnlineSessionManager; }
        }

        IBuildTaskManager BuildTaskMgr
        {
            get { return GSRServiceProvider.Instance.GetServiceProvider(typeof(IBuildTaskManager)) as IBuildTaskManager; }
        }

        /// <summary>
        /// Looked up afresh on each read. DeviceContextQuery reads it twice per status query.
        /// </summary>
        IDeviceDataManager DataMgr { get { return GSRServiceProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; } }

        /// <summary>
        /// Returns null when the session manager cannot be resolved; otherwise it passes through
        /// whatever the manager reports as active.
        /// </summary>
        protected IOnlineSession CurrentSession
        {
            get
            {
                if (OnlineSessionMgr == null)
                    return null;
                return OnlineSessionMgr.ActiveSession;
            }
        }

        /// <summary>
        /// Each read repeats the whole lookup: view manager, then its active view factory, then the
        /// view model registered under Guids.CAT_DetailWinHeader. It yields null if any step is
        /// missing or the model is not a GSRDeviceHeaderViewModel. Handlers that read it several
        /// times therefore do several lookups, and the results can differ if the active view
        /// changes in between.
        /// </summary>
        protected GSRDeviceHeaderViewModel DeviceHeaderVM
        {
            get
            {
                IDeviceViewManager viewManager =  GSRServiceProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager;

                if (viewManager != null && viewManager.ActiveDeviceViewFactory != null)
                {
                    return viewManager.ActiveDeviceViewFactory.GetViewModel(Guids.CAT_DetailWinHeader) as GSRDeviceHeaderViewModel;
                }
                return null;
            }
        }

        #endregion
        
        /// <summary>
        /// Does nothing when menuservice is null. Every command shares the
        /// guidRelayDeviceMenuCmdSet group and differs only by its PkgCmdIDList id, so each id must
        /// match a command defined in that group for the handlers to be reached.
        /// </summary>
        public void InitDeviceMenu(OleMenuCommandService menuservice, OleMenuCommand upgradeCmd)
        {
            if (menuservice == null)
                return;

            CommandID menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.DeviceTopLevelMenu);
            // The top-level menu entry carries a do-nothing invoke handler. Only its status query
            // matters, because it shows or hides the device menu as a whole.
            OleMenuCommand menuCmd = new OleMenuCommand(DoNothingMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += DeviceContextQuery;
            menuservice.AddCommand(menuCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidConnect);
            menuCmd = new OleMenuCommand(ConnectMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += ConnectMenuQuery;
            menuservice.AddCommand(menuCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidDisconnect);
            menuCmd = new OleMenuCommand(DisconnectMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += DisconnectMenuQuery;
            menuservice.AddCommand(menuCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidDownload);
            menuCmd = new OleMenuCommand(DownloadMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += DownloadMenuQuery;
            menuservice.AddCommand(menuCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidUpload);
            menuCmd = new OleMenuCommand(UploadMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += UploadMenuQuery;
            menuservice.AddCommand(menuCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidEdit);
            menuCmd = new OleMenuCommand(EditLogicMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += EditLogicMenuQuery;
            menuservice.AddCommand(menuCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidBuild);
            menuCmd = new OleMenuCommand(BuildMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += BuildMenuQuery;
            menuservice.AddCommand(menuCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidVerify);
            menuCmd = new OleMenuCommand(VerifyMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += VerifyMenuQuery;
            menuservice.AddCommand(menuCmd);

            // The upgrade command arrives already built with its own handlers and is registered as
            // given; a null argument simply leaves it out.
            if (upgradeCmd != null)
                menuservice.AddCommand(upgradeCmd);

            menuCommandID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CommandUpdateFirmware);
            menuCmd = new OleMenuCommand(UpdateFirmwareMenuInvoke, menuCommandID);
            menuCmd.BeforeQueryStatus += UpdateFirmwareQuery;
            menuservice.AddCommand(menuCmd);
        }

        #region context menu
        void DoNothingMenuInvoke(object sender, EventArgs e)
        {
            // do nothing
        }

        /// <summary>
        /// Visible only when an active device exists and the shell is in the GSR context. Enabled
        /// repeats the device check and then requires Visible, so in practice it always equals
        /// Visible.
        /// </summary>
        void DeviceContextQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            command.Visible = DataMgr.IsActiveDeviceExistent() && ShellUtils.IsGSRContext();
            command.Enabled = DataMgr.IsActiveDeviceExistent() && command.Visible;            
        }

        void ConnectMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            // Leaving early here skips the header view model lookup entirely whenever the shell is
            // outside the GSR context.
            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // Connect needs a header view model, an offline device and IsCommandEnabled.
            // Disconnect needs the same but online. For example, with commands enabled and
            // IsOnline true, only Disconnect is enabled; with no header view model, both are
            // disabled.
            if (DeviceHeaderVM !=null && !DeviceHeaderVM.IsOnline && DeviceHeaderVM.IsCommandEnabled)
            {
                command.Enabled = true;
            }
            else
            {
                command.Enabled = false;
            }
        }

        void ConnectMenuInvoke(object sender, EventArgs e)
        {
            // Both the view model and its command are null-checked, so a missing one makes the
            // click a silent no-op. Each DeviceHeaderVM reference here is a separate lookup.
            if ((DeviceHeaderVM != null) && (DeviceHeaderVM.ConnToDeviceCmd != null))
            {
                DeviceHeaderVM.ConnToDeviceCmd.Execute(null);
            }
        }

        void DisconnectMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // Mirror of the connect rule: enabled only while the device is online and header
            // commands are enabled.
            if (DeviceHeaderVM != null && DeviceHeaderVM.IsOnline && DeviceHeaderVM.IsCommandEnabled)
            {
                command.Enabled = true;
            }
            else
            {
                command.Enabled = false;
            }
        }
        void DisconnectMenuInvoke(object sender, EventArgs e)
        {
            if ((DeviceHeaderVM != null) && (DeviceHeaderVM.DisconnFromDeviceCmd != null))
            {
                DeviceHeaderVM.DisconnFromDeviceCmd.Execute(null);
            }
        }

        void DownloadMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // Download availability comes entirely from the view model's IsDownloadEnabled flag.
            // Without a header view model the command stays visible but disabled.
            if (DeviceHeaderVM != null)
            {
                command.Enabled = DeviceHeaderVM.IsDownloadEnabled;
            }
            else
            {
                command.Enabled = false;
            }
        }

        void DownloadMenuInvoke(object sender, EventArgs e)
        {
            if ((DeviceHeaderVM != null) && (DeviceHeaderVM.DownloadCmd != null))
            {
                DeviceHeaderVM.DownloadCmd.Execute(null);
            }
        }

        void UploadMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // Same rule as download, using IsUploadEnabled.
            if (DeviceHeaderVM != null)
            {
                command.Enabled = DeviceHeaderVM.IsUploadEnabled;
            }
            else
            {
                command.Enabled = false;
            }
        }

        void UploadMenuInvoke(object sender, EventArgs e)
        {
            if ((DeviceHeaderVM != null) && (DeviceHeaderVM.UploadCmd != null))
            {
                DeviceHeaderVM.UploadCmd.Execute(null);
            }
        }

        void EditLogicMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // Edit logic checks no further flag: it is enabled whenever a header view model can be
            // found.
            command.Enabled = DeviceHeaderVM != null;
        }

        void EditLogicMenuInvoke(object sender, EventArgs e)
        {
            if ((DeviceHeaderVM != null) && (DeviceHeaderVM.EditLogicCmd != null))
            {
                DeviceHeaderVM.EditLogicCmd.Execute(null);
            }
        }

        void BuildMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // Build availability follows IsBuildEnabled on the header view model.
            if (DeviceHeaderVM != null)
            {
                command.Enabled = DeviceHeaderVM.IsBuildEnabled;
            }
            else
            {
                command.Enabled = false;
            }
        }

        void BuildMenuInvoke(object sender, EventArgs e)
        {
            if ((DeviceHeaderVM != null) && (DeviceHeaderVM.BuildCmd != null))
            {
                DeviceHeaderVM.BuildCmd.Execute(null);
            }
        }

        void VerifyMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // The enabled state follows IsVerifyEnabled, even though the invoke handler below does
            // not touch the header view model.
            if (DeviceHeaderVM != null)
            {
                command.Enabled = DeviceHeaderVM.IsVerifyEnabled;
            }
            else
            {
                command.Enabled = false;
            }
        }

        void VerifyMenuInvoke(object sender, EventArgs e)
        {
            // Builds a verification window whose view model wraps the active device configuration
            // and metadata, then shows it modally. ShowDialog blocks until the window closes.
            VerificationWindow verificationSolnView = new VerificationWindow();
            IDeviceDataManager dataManager = GSRServiceProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            verificationSolnView.DataContext = new VerificationViewModel(dataManager.ActiveDeviceConfiguration, dataManager.ActiveDeviceMetaData);
            verificationSolnView.ShowDialog();
        }
        void UpdateFirmwareQuery(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null)
                return;

            if (!ShellUtils.IsGSRContext())
            {
                command.Visible = false;
                command.Enabled = false;
                return;
            }
            else
            {
                command.Visible = true;
            }

            // The firmware update service is resolved on every query. The command is enabled only
            // when the device is offline, header commands are enabled and that service is
            // registered.
            IFirmwareUpdateService firmwareUpdate = GSRServiceProvider.Instance.GetServiceProvider(typeof(IFirmwareUpdateService)) as IFirmwareUpdateService;
            if (DeviceHeaderVM != null && !DeviceHeaderVM.IsOnline && DeviceHeaderVM.IsCommandEnabled && firmwareUpdate !=null)
            {
                command.Enabled = true;
            }
            else
            {
                command.Enabled = false;
            }
        }

        /// <summary>
        /// Returns quietly when no firmware update service is registered. A new FlashablePanel is
        /// initialised with ignoreDownload left false. If Init fails because the profile manager,
        /// the active device metadata or a matching device profile is missing, no window opens and
        /// nothing is reported.
        /// </summary>
        void UpdateFirmwareMenuInvoke(object sender, EventArgs e)
        {
            IFirmwareUpdateService firmwareUpdate = GSRServiceProvider.Instance.GetServiceProvider(typeof(IFirmwareUpdateService)) as IFirmwareUpdateService;
            if (firmwareUpdate == null)
            {
                return;
            }            
            FlashablePanel flashablePanel = new FlashablePanel();
            if (flashablePanel.Init())
            {
                firmwareUpdate.OpenFirmwareUpdateWindow(string.Empty, flashablePanel, true, null);
            }
        }
        #endregion
    }
}

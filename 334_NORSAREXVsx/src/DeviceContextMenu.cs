/*
 * Registers the device context-menu commands with the Visual Studio menu command service and
 * decides their state each time the shell queries it. Each query handler walks from the selected
 * node's window id to the device details control. From there it goes to its workspace header view
 * model and then to the device status view model. Visibility and enablement are copied from the
 * matching view-model commands. The invoke handlers run those same commands, or open the firmware
 * update window. Initialize must run once, with a non-null service, before any command appears.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Device.Interfaces;
using NORSAREX.Logger;
using NORSAREX.ShellInterop;

namespace NORSAREX.Vsx
{
    /// <summary>
    /// Helper class that presents and control the MenuCommand for device
    /// </summary>
    public static class DeviceContextMenu
    {
        #region methods

        #region privated methods

        /// <summary>
        /// Set during Initialize, so a second call with a service returns without adding duplicate
        /// commands.
        /// </summary>
        private static bool isInitialized_ = false;

        /// <summary>
        /// Resolves the header through DeviceId, then the details control, then its view model. It
        /// returns null and logs at debug level if any link in that chain is missing.
        /// </summary>
        private static IWorkspaceHeaderVM SelectedWorkspaceHeaderVM
        {
            get
            {
                if (DeviceId != null)
                {
                    IDeviceDetailsCtrl detailsCtrl =
                        ServiceProxy.DevicesDataMgr.GetDeviceDetailsCtrl((int)DeviceId);
                    if (detailsCtrl != null && detailsCtrl.ViewModle != null)
                    {
                        return detailsCtrl.ViewModle.WorkspaceHeaderVM;
                    }
                }
                LcLogger.Debug(typeof(DeviceContextMenu).ToString(),
                    "Failed to get the selected workspace header view model.");
                return null;
            }
        }

        /// <summary>
        /// Builds on SelectedWorkspaceHeaderVM and returns null (with a debug log) when no header
        /// is available.
        /// </summary>
        private static IDeviceStatusVM SelectedDeviceStatusVM
        {
            get
            {
                IWorkspaceHeaderVM wsHeader = SelectedWorkspaceHeaderVM;
                if (wsHeader != null)
                {
                    return wsHeader.DeviceStatusVM;
                }
                LcLogger.Debug(typeof(DeviceContextMenu).ToString(),
                    "Failed to get the selected device status view model.");
                return null;
            }
        }

        /// <summary>
        /// Null when the devices data manager is unavailable; otherwise it is the selected node
        /// window id, which may itself be null. Each read queries the manager again.
        /// </summary>
        private static int? DeviceId
        {
            get
            {
                // device id is node window id
                IDevicesDataManager dataMgr = ServiceProxy.DevicesDataMgr;
                return dataMgr == null ? (int?)null : dataMgr.SelectedNodeWindowId;
            }
        }

        public static void Initialize(IMenuCommandService mcs)
        {
            // Logged on every call, including calls that then return early.
            LcLogger.Debug(typeof(DeviceContextMenu).ToString(), "Initialize the device context menu.");
            // A null service leaves the class uninitialized, so a later call with a real service
            // can still register the commands.
            if (mcs == null || isInitialized_)
            {
                return;
            }

            CommandID viewItemCmdId = new CommandID(GuidList.GuidLcDeviceMenuCmdSet, 4098);
            // The handler does nothing; this command exists only so DeviceContextQuery can show or
            // hide it.
            OleMenuCommand viewItemMenu = new OleMenuCommand((sender, e) => { }, viewItemCmdId);
            viewItemMenu.BeforeQueryStatus += DeviceContextQuery;
            mcs.AddCommand(viewItemMenu);

            CommandID connectCmdId = new CommandID(GuidList.GuidLcDeviceMenuCmdSet, 4609);
            OleMenuCommand connectMenu = new OleMenuCommand(ConnectMenuInvoke, connectCmdId);
            connectMenu.BeforeQueryStatus += ConnectMenuQuery;
            mcs.AddCommand(connectMenu);

            CommandID disconnectCmdId = new CommandID(GuidList.GuidLcDeviceMenuCmdSet, 4610);
            OleMenuCommand disconnectMenu = new OleMenuCommand(DisconnectMenuInvoke, disconnectCmdId);
            disconnectMenu.BeforeQueryStatus += DisconnectMenuQuery;
            mcs.AddCommand(disconnectMenu);

            CommandID diagnoseCmdId = new CommandID(GuidList.GuidLcDeviceMenuCmdSet, 4611);
            OleMenuCommand diagnoseMenu = new OleMenuCommand(DiagnoseMenuInvoke, diagnoseCmdId);
            diagnoseMenu.BeforeQueryStatus += DiagnoseMenuQuery;
            mcs.AddCommand(diagnoseMenu);
            isInitialized_ = true;

            CommandID parameterCmdId = new CommandID(GuidList.GuidLcDeviceMenuCmdSet, 4612);
            OleMenuCommand parameterMenu = new OleMenuCommand(ParameterMenuInvoke, parameterCmdId);
            parameterMenu.BeforeQueryStatus += ParameterMenuQuery;
            mcs.AddCommand(parameterMenu);
            isInitialized_ = true;

            CommandID updateFirmewareCmdId = new CommandID(GuidList.GuidLcDeviceMenuCmdSet,
                12292);
            OleMenuCommand updateFirmewareMenu = new OleMenuCommand(UpdateFirmewareMenuInvoke, updateFirmewareCmdId);
            updateFirmewareMenu.BeforeQueryStatus += UpdateFirmewareQuery;
            mcs.AddCommand(updateFirmewareMenu);
            isInitialized_ = true;

            CommandID updateFirmewareOidCmdId = new CommandID(GuidList.GuidLcDeviceMenuCmdSet,
                12293);
            OleMenuCommand updateFirmewareOidMenu = new OleMenuCommand(UpdateFirmewareOidMenuInvoke, updateFirmewareOidCmdId);
            // Both firmware update commands share one query handler, so they are always shown and
            // enabled together.
            updateFirmewareOidMenu.BeforeQueryStatus += UpdateFirmewareQuery;
            mcs.AddCommand(updateFirmewareOidMenu);
            isInitialized_ = true;

            LcLogger.Debug(typeof(DeviceContextMenu).ToString(), "Initialize the device context menu end.");
        }

        /// <summary>
        /// Sets only Visible: the item shows only when a light curtain is selected and the selected
        /// device is software-compatible.
        /// </summary>
        private static void DeviceContextQuery(object sender, EventArgs e)
        {
            OleMenuCommand myCommand = sender as OleMenuCommand;
            if (myCommand == null)
            {
                return;
            }
            myCommand.Visible = ServiceProxy.IsLightCurtainSelected && 
                ServiceProxy.DevicesDataMgr.IsSelectedDeviceSWCompatible;
        }

        /// <summary>
        /// Enabled mirrors whether the connect command is visible. If a status view model exists
        /// but has no connect command, Enabled keeps whatever value it had before.
        /// </summary>
        private static void ConnectMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand myCommand = sender as OleMenuCommand;
            if (myCommand == null)
            {
                return;
            }
            IDeviceStatusVM deviceStatusVm = SelectedDeviceStatusVM;
            if (deviceStatusVm != null)
            {
                IAsyncNotificationCommand notificationCommand = deviceStatusVm.ConnectCmd;
                if (notificationCommand != null)
                {
                    myCommand.Enabled = notificationCommand.IsVisible;
                }
            }
            else
            {
                myCommand.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the connect command of the currently selected device; it does nothing if the view
        /// model or command is missing.
        /// </summary>
        private static void ConnectMenuInvoke(object sender, EventArgs e)
        {
            IDeviceStatusVM deviceStatusVm = SelectedDeviceStatusVM;
            if (deviceStatusVm != null)
            {
                IAsyncNotificationCommand notificationCommand = deviceStatusVm.ConnectCmd;
                if (notificationCommand != null)
                {
                    notificationCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Enabled only when the disconnect command exists and is visible; a missing status view
        /// model disables the item.
        /// </summary>
        private static void DisconnectMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand myCommand = sender as OleMenuCommand;
            if (myCommand == null)
            {
                return;
            }
            IDeviceStatusVM deviceStatusVm = SelectedDeviceStatusVM;
            if (deviceStatusVm != null)
            {
                IAsyncNotificationCommand notificationCommand = deviceStatusVm.DisconnectCmd;
                myCommand.Enabled = notificationCommand != null && notificationCommand.IsVisible;
            }
            else
            {
                myCommand.Enabled = false;
            }
        }

        private static void DisconnectMenuInvoke(object sender, EventArgs e)
        {
            IDeviceStatusVM deviceStatusVm = SelectedDeviceStatusVM;
            if (deviceStatusVm != null)
            {
                IAsyncNotificationCommand notificationCommand = deviceStatusVm.DisconnectCmd;
                if (notificationCommand != null)
                {
                    notificationCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Diagnose follows the disconnect command's visibility, so it is enabled under the same
        /// condition as Disconnect.
        /// </summary>
        private static void DiagnoseMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand myCommand = sender as OleMenuCommand;
            if (myCommand == null)
            {
                return;
            }
            IDeviceStatusVM deviceStatusVm = SelectedDeviceStatusVM;
            if (deviceStatusVm != null)
            {
                IAsyncNotificationCommand notificationCommand = deviceStatusVm.DisconnectCmd;
                myCommand.Enabled = notificationCommand != null && notificationCommand.IsVisible;
            }
            else
            {
                myCommand.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the workspace header's diagnose command rather than a device status command.
        /// </summary>
        private static void DiagnoseMenuInvoke(object sender, EventArgs e)
        {
            IWorkspaceHeaderVM workspaceHeaderVm = SelectedWorkspaceHeaderVM;
            if (workspaceHeaderVm != null)
            {
                IDelegateCommand diagnoseCmd = workspaceHeaderVm.DiagnoseCmd;
                if (diagnoseCmd != null)
                {
                    diagnoseCmd.Execute(null);
                }
            }
        }

        /// <summary>
        /// Starts disabled, so every early return below leaves the item disabled. It ends enabled
        /// only when the disconnect command is visible and the header allows the parameter button.
        /// </summary>
        private static void ParameterMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand myCommand = sender as OleMenuCommand;
            if (myCommand == null)
            {
                return;
            }
            myCommand.Enabled = false;
            IDeviceStatusVM deviceStatusVm = SelectedDeviceStatusVM;
            if (deviceStatusVm == null)
            {
                return;
            }
            IAsyncNotificationCommand notificationCommand = deviceStatusVm.DisconnectCmd;
            if (notificationCommand == null)
            {
                return;
            }
            IWorkspaceHeaderVM workspaceHeaderVm = SelectedWorkspaceHeaderVM;
            if (workspaceHeaderVm == null)
            {
                return;
            }
            myCommand.Enabled = notificationCommand.IsVisible && workspaceHeaderVm.ShowParameterButton;
        }

        /// <summary>
        /// Executes the header's parameter command, despite the local variable's name.
        /// </summary>
        private static void ParameterMenuInvoke(object sender, EventArgs e)
        {
            IWorkspaceHeaderVM workspaceHeaderVm = SelectedWorkspaceHeaderVM;
            if (workspaceHeaderVm != null)
            {
                IDelegateCommand diagnoseCmd = workspaceHeaderVm.ParameterCmd;
                if (diagnoseCmd != null)
                {
                    diagnoseCmd.Execute(null);
                }
            }
        }

        /// <summary>
        /// Outside the light curtain context both firmware items are hidden and disabled. Inside
        /// it, visibility uses the same rule as DeviceContextQuery, and Enabled mirrors the connect
        /// command's visibility.
        /// </summary>
        private static void UpdateFirmewareQuery(object sender, EventArgs e)
        {
            OleMenuCommand myCommand = sender as OleMenuCommand;
            if (myCommand == null)
            {
                return;
            }
            // Returning here skips the view-model lookup entirely.
            if (ShellUtils.IsLCContext() == false)
            {
                myCommand.Visible = false;
                myCommand.Enabled = false;
                return;
            }
            //Check SW compatibility
            myCommand.Visible = ServiceProxy.IsLightCurtainSelected &&
                ServiceProxy.DevicesDataMgr.IsSelectedDeviceSWCompatible;

            // As in ConnectMenuQuery, a missing connect command leaves Enabled unchanged.
            IDeviceStatusVM deviceStatusVm = SelectedDeviceStatusVM;
            if (deviceStatusVm != null)
            {
                IAsyncNotificationCommand notificationCommand = deviceStatusVm.ConnectCmd;
                if (notificationCommand != null)
                {
                    myCommand.Enabled = notificationCommand.IsVisible;
                }
            }
            else
            {
                myCommand.Enabled = false;
            }
        }

        /// <summary>
        /// DeviceId is read twice, and each read queries the data manager. The window opens with
        /// false for this command.
        /// </summary>
        private static void UpdateFirmewareMenuInvoke(object sender, EventArgs e)
        {
            if (DeviceId == null)
                return;
           Helper.OpenFirmwareUpdateWindow((int)DeviceId, false);
        }

        /// <summary>
        /// Same as UpdateFirmewareMenuInvoke but passes true to the firmware update window.
        /// </summary>
        private static void UpdateFirmewareOidMenuInvoke(object sender, EventArgs e)
        {
            if (DeviceId == null)
                return;
            Helper.OpenFirmwareUpdateWindow((int)DeviceId, true);
        }

    
        #endregion privated methods

        #endregion methods
    }
}

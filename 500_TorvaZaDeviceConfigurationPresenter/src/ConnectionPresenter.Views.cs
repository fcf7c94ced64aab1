using SELDALOR.UI.Framework;
using System;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The connection state of the controller that the device-details editor has open (online,
    /// mode, remote switch, fault, current user action) and the toolbar's connection actions. It
    /// reads and drives the connected controller that the workbench registers in CCWSingleton.
    /// </summary>
    public partial class ConnectionPresenter : PresenterBase
    {
        /// <summary>The remote-mode soft switch of the toolbar.</summary>
        public enum SoftSwitch
        {
            SSW_INVALID = 0,
            SSW_PROGRAM,
            SSW_RUN
        }

        /// <summary>What the configuration is edited for.</summary>
        public enum ConfigTarget
        {
            NO_VALID_DEVICE = 0,
            CONTROLLER,
            SIMULATOR
        }

        public enum MajorFaultState
        {
            NO_FAULT = 0,
            MAJOR_FAULT
        }

        public static ConnectionPresenter Instance { get; } = new ConnectionPresenter();

        public PropDescriptor<ConfigTarget> ConfigTargetProp { get; private set; }
        public PropDescriptor<ControllerMode> ControllerModeProp { get; private set; }
        public PropDescriptor<bool> IsOnlineProp { get; private set; }
        public PropDescriptor<MajorFaultState> MajorFaultStatusProp { get; private set; }
        public PropDescriptor<SoftSwitch> SoftSwitchProp { get; private set; }
        /// <summary>The action in progress (download, upload, ...); empty when idle.</summary>
        public PropDescriptor<string> UserActionProp { get; private set; }

        public ActionDescriptor ToggleOnlineAction { get; private set; }
        public ActionDescriptor DownloadAction { get; private set; }
        public ActionDescriptor UploadAction { get; private set; }
        public ActionDescriptor ProgramAction { get; private set; }
        public ActionDescriptor DiagnosesAction { get; private set; }
        public ActionDescriptor ControllerDiagnoseAction { get; private set; }
        public ActionDescriptor FaultDiagnoseAction { get; private set; }
        public ActionDescriptor NetworkDiagnoseAction { get; private set; }
        public ActionDescriptor SecureAction { get; private set; }
        public ActionDescriptor SetPasswordAction { get; private set; }
        public ActionDescriptor ChangePasswordAction { get; private set; }
        public ActionDescriptor ClearPasswordAction { get; private set; }
        public ActionDescriptor CommunicationAccessAction { get; private set; }
        public ActionDescriptor AxisMonitorAction { get; private set; }
        public ActionDescriptor ShowVariablesAction { get; private set; }

        private ConnectionPresenter()
        {
            ConfigTargetProp = new PropDescriptor<ConfigTarget>(this) { ID = "ConfigTarget", IsReadOnly = true };
            ControllerModeProp = new PropDescriptor<ControllerMode>(this) { ID = "ControllerMode", Text = "Controller Mode", IsReadOnly = true };
            IsOnlineProp = new PropDescriptor<bool>(this) { ID = "IsOnline", Text = "Connection Status", IsReadOnly = true };
            MajorFaultStatusProp = new PropDescriptor<MajorFaultState>(this) { ID = "MajorFaultStatus", Text = "Major Fault", IsReadOnly = true };
            SoftSwitchProp = new PropDescriptor<SoftSwitch>(this) { ID = "SoftSwitch", Text = "Remote Mode" };
            SoftSwitchProp.ValueRangeType = RangeType.Discrete;
            SoftSwitchProp.SetValueRange(SoftSwitch.SSW_PROGRAM, SoftSwitch.SSW_RUN);
            SoftSwitchProp.ValueRange[0].StringRepresentation = "Program";
            SoftSwitchProp.ValueRange[1].StringRepresentation = "Run";
            UserActionProp = new PropDescriptor<string>(this) { ID = "UserAction", IsReadOnly = true };
            foreach (PropDescriptor prop in new PropDescriptor[] { ConfigTargetProp, ControllerModeProp, IsOnlineProp, MajorFaultStatusProp, SoftSwitchProp, UserActionProp })
            {
                SupportedProperties.Add(prop);
            }

            ToggleOnlineAction = new ActionDescriptor(this, "Connect");
            DownloadAction = new ActionDescriptor(this, "Download");
            UploadAction = new ActionDescriptor(this, "Upload");
            ProgramAction = new ActionDescriptor(this, "Program");
            DiagnosesAction = new ActionDescriptor(this, "Diagnose");
            ControllerDiagnoseAction = new ActionDescriptor(this, "Controller");
            FaultDiagnoseAction = new ActionDescriptor(this, "Faults");
            NetworkDiagnoseAction = new ActionDescriptor(this, "Network");
            SecureAction = new ActionDescriptor(this, "Secure");
            SetPasswordAction = new ActionDescriptor(this, "Set Password");
            ChangePasswordAction = new ActionDescriptor(this, "Change Password");
            ClearPasswordAction = new ActionDescriptor(this, "Clear Password");
            CommunicationAccessAction = new ActionDescriptor(this, "Communication Access");
            AxisMonitorAction = new ActionDescriptor(this, "Axis Monitor");
            ShowVariablesAction = new ActionDescriptor(this, "Variables");
        }

        /// <summary>The connected controller registered by the workbench; null when none is.</summary>
        private static IMicro800ConnectedController Connected
        {
            get { return CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_Micro800ConnectedController) as IMicro800ConnectedController; }
        }

        private static IControllerStateChange State
        {
            get
            {
                IMicro800ConnectedController connected = Connected;
                return connected == null || !connected.IsOnline ? null : connected.ControllerState;
            }
        }

        protected override object GetRawValue(PropDescriptor propDesc)
        {
            IControllerStateChange state = State;
            if (propDesc == ConfigTargetProp)
            {
                IDeviceInfo device = PresenterData.Device;
                if (device == null || device.Controller == null || !device.Initialized)
                {
                    return ConfigTarget.NO_VALID_DEVICE;
                }
                return device.Controller.IsSimulator() ? ConfigTarget.SIMULATOR : ConfigTarget.CONTROLLER;
            }
            if (propDesc == IsOnlineProp)
            {
                return Connected != null && Connected.IsOnline;
            }
            if (propDesc == ControllerModeProp)
            {
                return state == null ? ControllerMode.Unknown : state.CurrentControllerMode;
            }
            if (propDesc == MajorFaultStatusProp)
            {
                return state != null && state.CurrentOperatingState == OperatingState.Faulted ? MajorFaultState.MAJOR_FAULT : MajorFaultState.NO_FAULT;
            }
            if (propDesc == SoftSwitchProp)
            {
                // The switch works only online with the key switch in remote.
                if (state == null || !state.IsRemote)
                {
                    return SoftSwitch.SSW_INVALID;
                }
                return state.CurrentControllerMode == ControllerMode.Run ? SoftSwitch.SSW_RUN : SoftSwitch.SSW_PROGRAM;
            }
            if (propDesc == UserActionProp)
            {
                return state == null || state.CurrentUserAction == UserAction.Idle ? string.Empty : state.CurrentUserAction.ToString();
            }
            return null;
        }

        /// <summary>A remote-mode choice puts the connected controller in run or program mode.</summary>
        public override void ChangeValue(IdentifiedValue value, object initiator)
        {
            if (value != null && value.PropDesc == SoftSwitchProp && Connected != null && Connected.IsOnline)
            {
                bool done = (SoftSwitch)value.Value == SoftSwitch.SSW_RUN ? Connected.RunMode() : Connected.ProgramMode();
                if (done)
                {
                    base.ChangeValue(value, initiator);
                    RefreshPropValue(ControllerModeProp, initiator);
                }
                return;
            }
            base.ChangeValue(value, initiator);
        }

        protected override IdentifiedValue ExecuteAction(ActionDescriptor action)
        {
            IMicro800ConnectedController connected = Connected;
            if (connected == null)
            {
                return null;
            }
            if (action == ToggleOnlineAction)
            {
                if (connected.IsOnline)
                {
                    connected.GoOffline();
                }
                else
                {
                    connected.GoOnline(UserAction.Idle);
                }
                RefreshPropValue(IsOnlineProp, this);
            }
            else if (action == DownloadAction)
            {
                connected.Download();
            }
            else if (action == UploadAction)
            {
                connected.Upload();
            }
            else if (action == ProgramAction)
            {
                connected.ProgramMode();
                RefreshPropValue(ControllerModeProp, this);
            }
            else if (action == SetPasswordAction || action == ChangePasswordAction || action == ClearPasswordAction)
            {
                // The connected controller's own password workflows.
                SELDALOR.Micro800Controller.ConnectedController controller = connected as SELDALOR.Micro800Controller.ConnectedController;
                if (controller != null && action == SetPasswordAction)
                {
                    controller.StartSetPassword();
                }
                else if (controller != null && action == ChangePasswordAction)
                {
                    controller.StartChangePassword();
                }
                else if (controller != null)
                {
                    controller.StartClearPassword();
                }
            }
            // The diagnose, axis-monitor and variables actions open windows of the IDE, which is
            // not in the tree.
            return null;
        }

        protected override bool OkToUpdateGui()
        {
            return true;
        }
    }

    public static class SoftSwitchExtensions
    {
        public static bool IsRun(this ConnectionPresenter.SoftSwitch value)
        {
            return value == ConnectionPresenter.SoftSwitch.SSW_RUN;
        }

        public static bool IsEnabled(this ConnectionPresenter.SoftSwitch value)
        {
            return value != ConnectionPresenter.SoftSwitch.SSW_INVALID;
        }
    }
}

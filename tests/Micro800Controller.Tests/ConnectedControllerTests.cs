using System.Collections.Generic;
using System.Security;
using System.Threading;
using ControllerStandIn;
using SELDALOR.CommServer;
using SELDALOR.Micro800.Security;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using Xunit;
using KeyedState = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLConfigStandard.KeyedState;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The controller connection (074) as the workbench runs it: the connected controller through the
    /// communication server (259) to the controller stand-in.
    /// </summary>
    [Collection("controller")]
    public class ConnectedControllerTests : System.IDisposable
    {
        private readonly PipeServerHost host_;
        private readonly StandInController device_ = StandInController.Controllers[Workbench.ControllerPath];
        private readonly ConnectedController controller_;

        public ConnectedControllerTests()
        {
            Workbench.OpenProject();
            // Each test starts from a controller without a password, in program, key switch in remote.
            device_.PassKey = new Micro800Authentication().DefaultPassKey;
            device_.KeyedState = StandInController.IdleUnprotected;
            device_.Mode = 8;
            device_.Remote = 1;
            host_ = new PipeServerHost(new Workbench.Trace());
            Assert.Equal(0, host_.Start());
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            controller_ = ConnectedController.Instance;
        }

        public void Dispose()
        {
            controller_.GoOffline();
            DteCommandLineFlags.ControllerPassword = null;
            host_.Stop();
        }

        // The job: go online, set a password, log in with a wrong one (refused, offline) and with the
        // right one, switch the controller to run and back to program, download.
        [Fact]
        public void GoesOnlineLogsInWithThePasswordAndSwitchesMode()
        {
            controller_.GoOnline(UserAction.Download);
            Assert.True(controller_.IsOnline);
            Assert.Equal("2080-LC50-24QWB", controller_.ConnectedDeviceIdentity.ProductName);
            Assert.Equal(KeyedState.Active_Unprotected, controller_.ConnectedDeviceProtectionStatus.KeyedState);
            Assert.Null(controller_.AuthenticateConnection_SetPassword(controller_.ConnectedDeviceProtectionStatus.KeyedState, Secure("Micro-Pass-1")));
            controller_.GoOffline();

            DteCommandLineFlags.ControllerPassword = "Wrong-Pass-9";
            controller_.GoOnline(UserAction.Download);
            Assert.False(controller_.IsOnline);
            Assert.Equal(1, controller_.ConnectedDeviceAuthenticationAttemptCounter);

            DteCommandLineFlags.ControllerPassword = "Micro-Pass-1";
            controller_.GoOnline(UserAction.Download);
            Assert.True(controller_.IsOnline);
            Assert.Equal(KeyedState.Active_Verified, controller_.ConnectedDeviceProtectionStatus.KeyedState);

            Assert.True(controller_.SetControllerModeToRun());
            Assert.Equal(ControllerMode.Run, controller_.GetCurrentControllerMode());
            Assert.True(controller_.SetControllerModeToProgram());
            Assert.Equal(ControllerMode.Program, controller_.GetCurrentControllerMode());

            // Download: the configuration goes to the controller, then the logic download is the
            // logic engine's (the IDE's); the configuration CRCs read back match the project's.
            controller_.Download();
            Assert.True(controller_.Downloading);
            IList<ICIPConfigObject> differ, same;
            Assert.True(controller_.IsConfigMatchWithController(out differ, out same));
            Assert.Empty(differ);
            Assert.NotEmpty(same);
            Assert.True(controller_.SetControllerModeToProgram());
        }

        // Offline, no mode change is sent.
        [Fact]
        public void OfflineTheModeIsNotChanged()
        {
            Assert.False(controller_.IsOnline);
            Assert.False(controller_.SetControllerModeToRun());
            Assert.Equal(8, device_.Mode);
        }

        // The mode shown follows the controller's status: run and program only while it is operating;
        // downloading or faulted, the mode is unknown; the key switch falls back to run.
        [Theory]
        [InlineData(PPICDConstants.InternalControllerMode.RemoteRun, PPICDConstants.MechanicalSwitchPosition.Remote, OperatingState.OK, ControllerMode.Run, MechSwitchPosition.Remote)]
        [InlineData(PPICDConstants.InternalControllerMode.HardProgram, PPICDConstants.MechanicalSwitchPosition.Program, OperatingState.OK, ControllerMode.Program, MechSwitchPosition.Program)]
        [InlineData(PPICDConstants.InternalControllerMode.Download, PPICDConstants.MechanicalSwitchPosition.Remote, OperatingState.Download, ControllerMode.Unknown, MechSwitchPosition.Remote)]
        [InlineData(PPICDConstants.InternalControllerMode.Fault, PPICDConstants.MechanicalSwitchPosition.Run, OperatingState.Faulted, ControllerMode.Unknown, MechSwitchPosition.Run)]
        public void TheModeFollowsTheControllerStatus(PPICDConstants.InternalControllerMode internalMode, PPICDConstants.MechanicalSwitchPosition keySwitch,
            OperatingState operating, ControllerMode mode, MechSwitchPosition position)
        {
            var status = new SystemStatus { InternalControllerMode = internalMode, MechanicalSwitchPosition = keySwitch };
            var change = new ControllerStateChange(ControllerStateChangeHint.NoChange, status, UserAction.Idle);
            Assert.Equal(operating, change.CurrentOperatingState);
            Assert.Equal(mode, change.CurrentControllerMode);
            Assert.Equal(position, change.CurrentMechSWPosition);
        }

        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (char c in text)
                secure.AppendChar(c);
            return secure;
        }
    }
}

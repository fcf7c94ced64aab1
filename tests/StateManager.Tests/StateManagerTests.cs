using System;
using System.Collections.Generic;
using Moq;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.StateManager;
using Xunit;

namespace StateManager.Tests
{
    // One class: the state manager's services and log4net are process-wide.
    public class StateManagerTests
    {
        [Fact]
        public void ConnectRunsTheConnectStatesAndEndsIdle()
        {
            var device = new InProcessDevice();
            int inProgressChanges = 0;
            device.Manager.InProgressChanged += (s, e) => inProgressChanges++;

            Assert.True(device.Manager.Connect());

            Assert.Equal(new[]
            {
                "IdleState -> UnconnectedState", "UnconnectedState -> ConnectedState",
                "ConnectedState -> VerifiedState", "VerifiedState -> ActionComplete", "ActionComplete -> IdleState",
            }, device.Transitions());
            Assert.Equal(2, inProgressChanges);
            Assert.False(device.Manager.InProgress);
            Assert.Equal(UserAction.Idle, device.Manager.CurrentUserAction);
            Assert.Equal(StateMachineVerbs.Stop, device.Manager.StateMachineOperation);
        }

        [Fact]
        public void ASecondUserActionIsRefusedWhileConnectIsInProgress()
        {
            var device = new InProcessDevice();
            bool downloadStarted = true;
            device.OnConnect = () => downloadStarted = device.Manager.Download();

            Assert.True(device.Manager.Connect());

            Assert.False(downloadStarted);
            Assert.DoesNotContain(device.Transitions(), t => t.Contains("InitState"));
        }

        [Fact]
        public void ACancelledPathSelectionGoesBackToIdleWithoutConnecting()
        {
            var device = new InProcessDevice { PathSelectable = false };

            Assert.False(device.Manager.Connect());

            device.Session.Verify(s => s.ConnectToDevice(), Times.Never());
            Assert.Empty(device.Transitions());
            Assert.False(device.Manager.InProgress);
            // Back at rest, so the next action may start.
            device.PathSelectable = true;
            Assert.True(device.Manager.Connect());
        }

        [Fact]
        public void TheSafetyCrcLeavesOutTheProcessorModuleFileAndFollowsFileOrder()
        {
            var device = new InProcessDevice();
            var verify = new VerifySafetyTransaction(device.Manager);
            IConfigObject io = SafetyFile(SafetyFileKind.IOConfig, 1, 2);
            IConfigObject app = SafetyFile(SafetyFileKind.ApplicationConfigPart1, 3);
            IConfigObject module = SafetyFile(SafetyFileKind.ProcessorModule, 9, 9, 9);

            ushort ioAndApp = verify.GenerateSafetyConfigCrc(new List<IConfigObject> { io, app });

            Assert.Equal(ioAndApp, verify.GenerateSafetyConfigCrc(new List<IConfigObject> { io, module, app, Mock.Of<IConfigObject>() }));
            Assert.NotEqual(ioAndApp, verify.GenerateSafetyConfigCrc(new List<IConfigObject> { app, io }));
        }

        private static IConfigObject SafetyFile(SafetyFileKind kind, params byte[] userData)
        {
            return Mock.Of<ICIPSafetyConfigFile>(f => f.FileKind == kind && f.Processor == (eProcessorType)0x0A && f.ConfigUserData == userData);
        }
    }
}

using System.Reflection;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.Micro800Controller.ChangePassword;
using Xunit;

namespace Micro800Controller.Tests
{
    public class PasswordWorkflowRegressionTests
    {
        // 074 ChangePasswordWorkflowManager: once a set-password run is preapproved it reports itself in progress,
        // with its action.
        [Fact]
        public void APreapprovedPasswordRunIsInProgress()
        {
            var manager = new ChangePasswordWorkflowManager(null);
            typeof(ChangePasswordWorkflowManager).GetField("currentUserAction_", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, Operation.SetPassword);
            manager.operation_ = ChangePasswordWorkflowManager.eVerbs.Go;
            typeof(ChangePasswordWorkflowManager).GetProperty("Preapproved").SetValue(manager, true);

            Assert.True(manager.ChangeState());
            Assert.True(manager.InProgress);
            Assert.Equal(Operation.SetPassword, manager.InProgressUserAction);
        }
    }
}

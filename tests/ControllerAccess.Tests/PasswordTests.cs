using System;
using System.Security;
using System.Threading;
using ControllerStandIn;
using SELDALOR.CommServer;
using SELDALOR.CommsUtility;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.Micro800.Security;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.IXL;
using Xunit;
using KeyedState = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLConfigStandard.KeyedState;

namespace ControllerAccess.Tests
{
    /// <summary>
    /// The controller password exchange (063) as the IDE runs it: the connection manager's pipe client
    /// (060, 014) through the communication server (259) to the controller stand-in.
    /// </summary>
    [Collection("controller")]
    public class PasswordTests : ITraceProvider, IDisposable
    {
        private const string Path = "AB_ETHIP-1\\127.0.0.1";
        private readonly PipeServerHost host_;
        private readonly CCWControllerConnectionManager manager_;
        private readonly IXLClient client_;
        private readonly string owner_ = OwnerID.MyOwnerID.ToString();
        private readonly string target_ = CIPStandard.GenerateDeviceKey(1, 14, 0xC0, 6);

        public PasswordTests()
        {
            Setup.Drivers();
            // Each test starts from a controller without a password.
            StandInController controller = StandInController.Controllers[Path];
            controller.PassKey = new Micro800Authentication().DefaultPassKey;
            controller.KeyedState = StandInController.IdleUnprotected;
            host_ = new PipeServerHost(this);
            Assert.Equal(0, host_.Start());
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            manager_ = CCWControllerConnectionManager.Instance;
            Assert.True(manager_.RequestConnPermission());
            client_ = manager_.PipeClient;
            Assert.True(client_.SetCIPPath(Path, "ControllerStandIn.StandInCommBrowser"));
        }

        public void Dispose()
        {
            manager_.ReleaseConnPermission();
            host_.Stop();
        }

        [Fact]
        public void PasswordIsSetProvenChangedAndCleared()
        {
            Micro800CryptographicCapability capability;
            Assert.Null(client_.Authenticate_UnverifiedAccess(State(), owner_, out capability));
            Assert.Equal(Micro800CryptographicCapability.Sha256, capability);
            Assert.Equal(KeyedState.Active_Unprotected, State());

            Assert.Null(client_.Authenticate_SetPassword(State(), owner_, target_, Secure("Micro-Pass-1"), capability));
            Assert.Equal(KeyedState.Idle_Protected, State());

            AuthenticationErrorObject wrong = client_.Authenticate_VerifiedAccess(State(), owner_, target_, Secure("Wrong-Pass-9"), out capability);
            Assert.True(wrong.Connected && wrong.MessageDelivered);
            Assert.Equal(IXLConfigStandard.CIPResponse_GeneralStatus.PrivilegeViolation, wrong.GeneralStatus);
            Assert.Equal(IXLConfigStandard.PrivilegeViolation_ExtendedError.ChallengeKeyMismatch, wrong.ExtendedError);
            Assert.Equal(KeyedState.Idle_Protected, State());

            Assert.Null(client_.Authenticate_VerifiedAccess(State(), owner_, target_, Secure("Micro-Pass-1"), out capability));
            Assert.Equal(KeyedState.Active_Verified, State());

            Assert.Null(client_.Authenticate_ChangePassword(State(), owner_, target_, Secure("Micro-Pass-1"), Secure("Micro-Pass-2"), capability));
            Assert.NotNull(client_.Authenticate_VerifiedAccess(State(), owner_, target_, Secure("Micro-Pass-1"), out capability));
            Assert.Null(client_.Authenticate_ClearPassword(State(), owner_, target_, Secure("Micro-Pass-2"), capability));
            Assert.Equal(KeyedState.Idle_Unprotected, State());
        }

        // A change or clear must prove the current password: with a wrong one the controller refuses
        // it and keeps its key.
        [Fact]
        public void ChangeOrClearWithAWrongPasswordKeepsTheKey()
        {
            Assert.Null(client_.Authenticate_SetPassword(State(), owner_, target_, Secure("Micro-Pass-1"), Micro800CryptographicCapability.Sha256));

            AuthenticationErrorObject change = client_.Authenticate_ChangePassword(State(), owner_, target_, Secure("Wrong-Pass-9"), Secure("Micro-Pass-2"), Micro800CryptographicCapability.Sha256);
            Assert.Equal(IXLConfigStandard.PrivilegeViolation_ExtendedError.ChallengeKeyMismatch, change.ExtendedError);
            Assert.NotNull(client_.Authenticate_ClearPassword(State(), owner_, target_, Secure("Wrong-Pass-9"), Micro800CryptographicCapability.Sha256));

            Micro800CryptographicCapability capability;
            Assert.Null(client_.Authenticate_VerifiedAccess(State(), owner_, target_, Secure("Micro-Pass-1"), out capability));
            Assert.Equal(KeyedState.Active_Verified, State());
        }

        // Set is for a controller without a password, change and clear for one with: asked of the
        // other kind, nothing is sent and the controller stays as it was.
        [Fact]
        public void OperationsForTheOtherKeyedStateSendNothing()
        {
            Assert.Null(client_.Authenticate_ChangePassword(KeyedState.Idle_Unprotected, owner_, target_, Secure("a"), Secure("Micro-Pass-2"), Micro800CryptographicCapability.Sha256));
            Assert.Null(client_.Authenticate_ClearPassword(KeyedState.Idle_Unprotected, owner_, target_, Secure("a"), Micro800CryptographicCapability.Sha256));
            Assert.Equal(KeyedState.Idle_Unprotected, State());

            Assert.Null(client_.Authenticate_SetPassword(State(), owner_, target_, Secure("Micro-Pass-1"), Micro800CryptographicCapability.Sha256));
            Assert.Null(client_.Authenticate_SetPassword(KeyedState.Idle_Protected, owner_, target_, Secure("Micro-Pass-2"), Micro800CryptographicCapability.Sha256));
            Micro800CryptographicCapability capability;
            Assert.Null(client_.Authenticate_VerifiedAccess(State(), owner_, target_, Secure("Micro-Pass-1"), out capability));
        }

        // A hash the controller does not offer is refused as an invalid parameter; extended errors are
        // read only for privilege violations.
        [Fact]
        public void AHashTheControllerDoesNotOfferIsRefused()
        {
            AuthenticationErrorObject error = client_.Authenticate_SetPassword(State(), owner_, target_, Secure("Micro-Pass-1"), Micro800CryptographicCapability.Sha1);
            Assert.True(error.MessageDelivered);
            Assert.False(error.CommsFailure);
            Assert.Equal(IXLConfigStandard.CIPResponse_GeneralStatus.InvalidParameter, error.GeneralStatus);
            Assert.Equal(IXLConfigStandard.PrivilegeViolation_ExtendedError.UnknownViolation, error.ExtendedError);
            Assert.Equal(KeyedState.Idle_Unprotected, State());
        }

        // An error that no controller sent (the path is not connected) is a communication failure,
        // not a delivered refusal.
        [Fact]
        public void AnUndeliveredMessageIsACommunicationFailure()
        {
            AuthenticationErrorObject error = AuthenticationErrorObject.CreateFromCCWErrorObject(new CCWErrorObject(CCWErrorObject.ERR_NOTCONNECTED, "Unable to connect"));
            Assert.False(error.Connected);
            Assert.True(error.CommsFailure);
            Assert.False(error.MessageDelivered);
            Assert.Equal(IXLConfigStandard.CIPResponse_GeneralStatus.UnknownError, error.GeneralStatus);
        }

        /// <summary>
        /// The controller's keyed state, as the IDE reads its keyed-access object (Get_Attributes_All).
        /// </summary>
        private KeyedState State()
        {
            PipeTransaction read = new CIPMessageTransaction(0x350, 1, 0x01);
            Assert.True(client_.SendMessage(ref read));
            return (KeyedState)BitConverter.ToUInt16(((CIPMessageTransaction)read).Data.ToArray(), 2);
        }

        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (char c in text)
            {
                secure.AppendChar(c);
            }
            return secure;
        }

        public void WriteInfo(string info) { }
        public void WriteWarning(string warning) { }
        public void WriteError(string error) { }
        public void WriteMessage(MessageType type, string message) { }
        public void Clear() { }
    }
}

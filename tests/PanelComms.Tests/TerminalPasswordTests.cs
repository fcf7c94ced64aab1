using System;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using JALROTIX.CommonLibrary;
using JALROTIX.CommonLibrary.Authentication;
using JALROTIX.CommonLibrary.Utility;
using SELDALOR.PV800.Security;
using TELVEVIO.Protocol.CIP;
using ControllerStandIn;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The terminal password dialogs' view models (239) over the CIP password service (224) against
    /// the terminal stand-in, which keeps the pass key it was sent.
    /// </summary>
    public class TerminalPasswordTests : IDisposable
    {
        private const string TerminalPath = @"AB_ETHIP-1\127.0.0.2";
        private readonly Terminal terminal = Terminal.Terminals[TerminalPath];

        public TerminalPasswordTests()
        {
            // In the IDE the panel bridge names the driver's browser; its shell service does not load
            // under Mono, so the browser is picked here as the host would: the stand-in's.
            typeof(RSLinxTransportDriver).GetField("_browser", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new StandInCommBrowser());
            terminal.KeyedState = Terminal.IdleUnprotected;
            terminal.PassKey = new PV800Authentication().DefaultPassKey;
            ApplicationSettingUtil.DelAuthenticationInfo(null);
        }

        public void Dispose()
        {
            ApplicationSettingUtil.DelAuthenticationInfo(null);
        }

        [Fact]
        public void SetChangeWithAWrongThenTheRightOldPasswordAndClear()
        {
            var set = Open(new SetPasswordViewModel());
            set.Password1 = Secure("Panel-Pass-1");
            set.Password2 = Secure("Panel-Pass-1");
            AnswerWarningWithOk();
            set.SetPasswordCommand.Execute(null);
            Assert.Equal(ActionStatus.CompletedOK, set.Status);
            Assert.Equal(IXLStandard.KeyedState.Idle_Protected, (IXLStandard.KeyedState)terminal.KeyedState);
            Assert.Equal(terminal.PassKey, ApplicationSettingUtil.GetAuthenticationInfo(TerminalPath));

            byte[] firstKey = terminal.PassKey;
            var change = Open(new ChangePasswordViewModel());
            change.Password1 = Secure("Wrong-Pass-9");
            change.Password2 = Secure("Panel-Pass-2");
            change.Password3 = Secure("Panel-Pass-2");
            AnswerWarningWithOk();
            change.ChangePasswordCommand.Execute(null);
            Assert.Equal(ActionStatus.CompletedError, change.Status);
            Assert.Equal(PVcCommonLibraryStrRes.ChangePasswordFailureMessage, change.StatusMessage);
            Assert.Equal(firstKey, terminal.PassKey);

            change.Password1 = Secure("Panel-Pass-1");
            AnswerWarningWithOk();
            change.ChangePasswordCommand.Execute(null);
            Assert.Equal(ActionStatus.CompletedOK, change.Status);
            Assert.NotEqual(firstKey, terminal.PassKey);
            Assert.Equal(terminal.PassKey, ApplicationSettingUtil.GetAuthenticationInfo(TerminalPath));

            var clear = Open(new ClearPasswordViewModel());
            clear.Password1 = Secure("Panel-Pass-2");
            clear.ClearPasswordCommand.Execute(null);
            Assert.Equal(ActionStatus.CompletedOK, clear.Status);
            Assert.Equal(IXLStandard.KeyedState.Idle_Unprotected, (IXLStandard.KeyedState)terminal.KeyedState);
            Assert.Null(ApplicationSettingUtil.GetAuthenticationInfo(TerminalPath));
        }

        [Fact]
        public void EachDialogRefusesATerminalInTheWrongKeyedState()
        {
            Assert.Equal(ActionStatus.Error, Open(new ChangePasswordViewModel()).Status);
            var clear = Open(new ClearPasswordViewModel());
            clear.Password1 = Secure("Panel-Pass-1");
            Assert.Equal(ActionStatus.Error, clear.Status);
            Assert.False(clear.ClearPasswordCommand.CanExecute(null));

            terminal.KeyedState = Terminal.IdleProtected;
            var set = Open(new SetPasswordViewModel());
            Assert.Equal(ActionStatus.Error, set.Status);
            Assert.Equal(PVcCommonLibraryStrRes.SetPasswordWarning1, set.StatusMessage);
        }

        [Fact]
        public void ShortOrUnconfirmedPasswordsKeepOkDisabled()
        {
            var set = Open(new SetPasswordViewModel());
            set.Password1 = Secure("Short-7");
            Assert.True(set.PasswordError1);
            Assert.Equal(PVcCommonLibraryStrRes.PasswordErrorMessage3, set.PasswordErrorMessage1);
            set.Password1 = Secure("Panel-Pass-1");
            set.Password2 = Secure("Panel-Pass-2");
            Assert.True(set.PasswordError2);
            Assert.Equal(PVcCommonLibraryStrRes.PasswordErrorMessage2, set.PasswordErrorMessage2);
            Assert.False(set.SetPasswordCommand.CanExecute(null));

            set.Password2 = Secure("Panel-Pass-1");
            Assert.False(set.PasswordError1 || set.PasswordError2);
            Assert.True(set.SetPasswordCommand.CanExecute(null));
        }

        [Fact]
        public void OnlyTheCurrentPasswordOpensTheTerminal()
        {
            var driver = new RSLinxTransportDriver();
            Assert.Equal(0, driver.Connect(TerminalPath));
            Assert.Equal(0, driver.OpenConnection());
            var ixl = new IXL(driver);
            string deviceKey = ixl.GetDeviceKey(driver.GetIdentity());
            byte[] sent;
            Assert.Equal(0, ixl.SetPassword(Secure("Panel-Pass-1"), deviceKey, out sent));
            Assert.Equal(terminal.PassKey, sent);

            Assert.False(ixl.IsAuthenticated("Panel-Pass-2"));
            Assert.NotEqual(0, ixl.ClearPassword(Secure("Panel-Pass-2"), deviceKey));
            Assert.True(ixl.IsAuthenticated("Panel-Pass-1"));
            Assert.Equal(IXLStandard.KeyedState.Active_Verified, ixl.GetKeyedState());
            Assert.Equal(0, ixl.DirectChallengePassword(sent));

            // The same password on another terminal gives another key.
            Assert.Equal(0, ixl.ChallengePassword(Secure("Panel-Pass-1"), deviceKey, out sent));
            Assert.NotEqual(0, ixl.ChallengePassword(Secure("Panel-Pass-1"), ixl.GenerateDeviceKey(1, 24, 201, 4), out sent));
            driver.Disconnect();
        }

        [Fact]
        public void AFailedKeyedStateRequestStillAsksForThePassword()
        {
            var driver = new RSLinxTransportDriver();
            Assert.Equal(0, driver.Connect(TerminalPath));
            Assert.Equal(0, driver.OpenConnection());
            byte[] sent;
            Assert.Equal(0, new IXL(driver).SetPassword(Secure("Panel-Pass-1"), new IXL(driver).GetDeviceKey(driver.GetIdentity()), out sent));

            // A busy terminal refuses the keyed-state request; the download's check must not take it
            // as a terminal without a password.
            var ixl = new IXL(new StateRefusingTransport(driver));
            Assert.False(ixl.IsAuthenticated("Wrong-Pass-9"));
            Assert.True(ixl.IsAuthenticated("Panel-Pass-1"));
            driver.Disconnect();
        }

        /// <summary>
        /// Passes every request to the terminal but answers the keyed-state request (Get Attribute
        /// All of the IXL object) with "device state conflict".
        /// </summary>
        private class StateRefusingTransport : ICIPTransport
        {
            private readonly ICIPTransport inner;

            public StateRefusingTransport(ICIPTransport inner) { this.inner = inner; }

            public int Connect(string path) { return inner.Connect(path); }
            public int Disconnect() { return inner.Disconnect(); }
            public bool IsConnected() { return inner.IsConnected(); }
            public int OpenConnection() { return inner.OpenConnection(); }
            public int CloseConnection() { return inner.CloseConnection(); }
            public Identity GetIdentity() { return inner.GetIdentity(); }
            public void Clear() { inner.Clear(); }

            public CIPResponse SendMessage(uint service, uint classCode, uint instance, uint attribute, byte[] data)
            {
                if (service == CIPStandard.GET_ATTRIBUTE_ALL && classCode == IXL.IXL_CLASS_CODE)
                {
                    return new CIPResponse { Status = 0x10, ResponseData = new byte[0] };
                }
                return inner.SendMessage(service, classCode, instance, attribute, data);
            }
        }

        private T Open<T>(T viewModel) where T : AuthenticationViewModel
        {
            viewModel.CommunicationPath = TerminalPath;
            viewModel.Status = ActionStatus.Ready;
            viewModel.Connect();
            return viewModel;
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

        /// <summary>
        /// Set and change first warn the user to keep the password; the user answers OK.
        /// </summary>
        private static void AnswerWarningWithOk()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.DialogResult = DialogResult.OK;
                    timer.Stop();
                }
            };
            timer.Start();
        }
    }
}

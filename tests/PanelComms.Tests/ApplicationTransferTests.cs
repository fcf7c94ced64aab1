using System;
using System.IO;
using System.Reflection;
using ControllerStandIn;
using JALROTIX.PVcFileTransferLibrary;
using SELDALOR.PV800.Security;
using TELVEVIO.Protocol.CIP;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// Application download and upload (010) over the CIP file services of the terminal stand-in,
    /// which keeps the files it was sent.
    /// </summary>
    public class ApplicationTransferTests : IDisposable
    {
        private const string TerminalPath = @"AB_ETHIP-1\127.0.0.2";
        private readonly Terminal terminal = Terminal.Terminals[TerminalPath];
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ApplicationTransferTests-" + Guid.NewGuid().ToString("N"));

        public ApplicationTransferTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "up"));
            terminal.Files.Clear();
            terminal.KeyedState = Terminal.IdleUnprotected;
            terminal.PassKey = new PV800Authentication().DefaultPassKey;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DownloadedApplicationUploadsBackUnchanged()
        {
            byte[] application = new byte[2000];
            new Random(3).NextBytes(application);
            File.WriteAllBytes(Path.Combine(folder, "Line1.cha"), application);

            Transfer().DownloadApplication(folder, "Line1", TerminalPath, "");
            Assert.Equal(application, terminal.Files[@"\VFS\Applications\Line1.cha"]);
            Assert.False(terminal.Files.ContainsKey(@"\Temp\Line1.cha"));

            Transfer().UploadApplication(TerminalPath, "Line1", Path.Combine(folder, "up"), "");
            Assert.Equal(application, File.ReadAllBytes(Path.Combine(folder, "up", "Line1.cha")));
        }

        [Fact]
        public void AnAbsentTerminalFailsToConnect()
        {
            File.WriteAllBytes(Path.Combine(folder, "Line1.cha"), new byte[10]);
            var e = Assert.Throws<Exception>(() => Transfer().DownloadApplication(folder, "Line1", @"AB_ETHIP-1\127.0.0.9", ""));
            Assert.Equal(PVcFileTransferLibrary.Failed, e.Message);
        }

        [Fact]
        public void AProtectedTerminalTakesOnlyItsPassword()
        {
            File.WriteAllBytes(Path.Combine(folder, "Line1.cha"), new byte[10]);
            var driver = new RSLinxTransportDriver();
            PickBrowser();
            driver.Connect(TerminalPath);
            driver.OpenConnection();
            var ixl = new IXL(driver);
            byte[] sent;
            ixl.SetPassword(Secure("Panel-Pass-1"), ixl.GetDeviceKey(driver.GetIdentity()), out sent);
            driver.Disconnect();

            var e = Assert.Throws<Exception>(() => Transfer().DownloadApplication(folder, "Line1", TerminalPath, "Panel-Pass-2"));
            Assert.Equal(PVcFileTransferLibrary.AuthenticationFailure, e.Message);
            Assert.Empty(terminal.Files);

            Transfer().DownloadApplication(folder, "Line1", TerminalPath, "Panel-Pass-1");
            Assert.True(terminal.Files.ContainsKey(@"\VFS\Applications\Line1.cha"));
        }

        [Fact]
        public void UploadingAnApplicationTheTerminalLacksFails()
        {
            var e = Assert.Throws<Exception>(() => Transfer().UploadApplication(TerminalPath, "Missing", Path.Combine(folder, "up"), ""));
            Assert.Equal(PVcFileTransferLibrary.UploadingApplicationFailure, e.Message);
            Assert.False(File.Exists(Path.Combine(folder, "up", "Missing.cha")));
        }

        /// <summary>
        /// Each transfer clears the driver's browser when it ends; the host picks it again.
        /// </summary>
        private static PVcFileTransferAI Transfer()
        {
            PickBrowser();
            return new PVcFileTransferAI();
        }

        private static void PickBrowser()
        {
            typeof(RSLinxTransportDriver).GetField("_browser", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new StandInCommBrowser());
        }

        private static System.Security.SecureString Secure(string text)
        {
            var secure = new System.Security.SecureString();
            foreach (char c in text)
            {
                secure.AppendChar(c);
            }
            return secure;
        }
    }
}

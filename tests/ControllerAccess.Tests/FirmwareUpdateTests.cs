using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ControlFlashStandIn;
using Micro800CommunicationWrapper;
using Micro800ControlFlashWrapper;
using Microsoft.Win32;
using RSLinx;
using SELDALOR.ControlFlash;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;

namespace ControllerAccess.Tests
{
    /// <summary>
    /// The firmware update decision of the Micro800 flash wrapper (080 on 185) against a controller of
    /// the RSLinx Classic stand-in, with the flash tool's stand-in finding the kits and flashing.
    /// </summary>
    [Collection("controller")]
    public class FirmwareUpdateTests : IDisposable
    {
        private const string Path = "PC!AB_ETHIP-1\\127.0.0.1";
        private const string Product = MsiStandIn.Msi.ProductsKey + "\\{5D0E3C1A-0000-4000-8000-00000000C0F1}";
        private readonly string kits_ = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControlFLASH");
        private readonly RSLinxDevice controller_;

        public FirmwareUpdateTests()
        {
            Setup.Drivers();
            // The flash tool as its installer registers it, with its kits for the Micro850 (1/14/0xC0).
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Product))
            {
                key.SetValue("UpgradeCode", "{A81E491C-E65B-4A62-AB91-C68E92794F26}");
                key.SetValue("InstallLocation", kits_);
            }
            if (Directory.Exists(kits_)) Directory.Delete(kits_, true);
            Directory.CreateDirectory(System.IO.Path.Combine(kits_, "0001", "000E", "00C0"));
            Kit("LC50_10.nvs", "10.011");
            Kit("LC50_21.nvs", "21.011");

            RSLinxServer.Reset();
            controller_ = RSLinxServer.AddDriver("AB_ETHIP-1", RSLinxServer.EtherNetIPBus).AddDevice("127.0.0.1",
                new RSLinxDevice { Name = "2080-LC50-24QWB", VendorId = 1, DeviceType = 14, ProductCode = 0xC0, MajorRevision = 12, MinorRevision = 11, SerialNumber = 0x10203040 });

            // Under Mono the RSLinx driver's connection thread must be the first to use WinForms: the
            // controller is reached once, as the IDE's connection to it, before the flash tool's control.
            var connection = new CommUtilityProxy(CommunicationMetadata.CommunicationMessageType.UnconnectedMessage);
            Assert.True(connection.OpenConnection(Path));
            connection.CloseConnection();
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Product, false);
        }

        [Fact]
        public void ADowngradeBelow11IsRefusedAndTheAllowedKitIsFlashed()
        {
            controller_.SetFile(0x141, new byte[] { 0x00, 0x05, 0x00, 0x8E }); // boot 5.142: new series
            var flashTool = new StandInControlFlash();
            Micro800ControlFlash wrapper = Wrapper(flashTool);
            Assert.Equal(12, wrapper.ElectronicKeyMajorRevision);
            Assert.Equal(new[] { "10.011", "21.011" }, wrapper.NvsScripts.Select(s => s.DialogNewRevision));

            using (var answer = new Setup.MessageBoxAnswer(DialogResult.OK))
            {
                Assert.False(wrapper.IsAllowUpgrade(false, "10.011"));
                Assert.Equal(1, answer.Shown);
                Assert.True(wrapper.IsAllowUpgrade(false, "21.011"));
                Assert.Equal(1, answer.Shown);
            }

            int result = -1;
            flashTool.OnDone += (sender, e) => result = e.retval;
            flashTool.Run(wrapper.NvsScripts[1]);
            Assert.Equal(0, result);
            wrapper.DeviceIdLoaded = false;
            wrapper.PopulateControlFlashObjects(Path, false);
            Assert.Equal(21, wrapper.ElectronicKeyMajorRevision);
        }

        // An older series (boot revision below 4 on a Micro850, here none is reported) keeps its
        // signing: moving to 11 or later needs the user's yes; below 11 nothing is asked.
        [Fact]
        public void AnOlderSeriesAsksBeforeRevision11()
        {
            Micro800ControlFlash wrapper = Wrapper(new StandInControlFlash());
            using (var answer = new Setup.MessageBoxAnswer(DialogResult.No))
            {
                Assert.False(wrapper.IsAllowUpgrade(false, "21.011"));
                Assert.True(wrapper.IsAllowUpgrade(false, "10.011"));
                Assert.Equal(1, answer.Shown);
            }
        }

        // A controller of the newer series does not list the 1K-signed kits of revision 11 or later.
        [Fact]
        public void TheNewerSeriesHidesThe1KKits()
        {
            controller_.SetFile(0x141, new byte[] { 0x00, 0x05, 0x00, 0x8E });
            Kit("LC50_21_1K.nvs", "21.011");
            Micro800ControlFlash wrapper = Wrapper(new StandInControlFlash());
            Assert.Equal(new[] { "LC50_10.nvs", "LC50_21.nvs" }, wrapper.NvsScripts.Select(s => s.ScriptFileName));
        }

        // A device that is not the one the update is for is refused, and is read again next time.
        [Fact]
        public void AnotherDeviceAtThePathIsRefused()
        {
            var wrapper = new Micro800ControlFlash(Controller(0xC1)) { ControlFlashPath = new ControlFlashPathProvider().ControlFlashExecutablePath };
            wrapper.SetActiveXControl(new StandInControlFlash());
            string error;
            Assert.False(wrapper.ValidateDeviceIdentity(Path, out error));
            Assert.Equal(SELDALOR.Core.Globalization.ControlFlash.IncorrectSelectedDeviceMessage, error);
            Assert.False(wrapper.DeviceIdLoaded);
        }

        private Micro800ControlFlash Wrapper(StandInControlFlash flashTool)
        {
            var wrapper = new Micro800ControlFlash(Controller(0xC0)) { ControlFlashPath = new ControlFlashPathProvider().ControlFlashExecutablePath };
            wrapper.SetActiveXControl(flashTool);
            string error;
            Assert.True(wrapper.ValidateDeviceIdentity(Path, out error));
            wrapper.PopulateControlFlashObjects(Path, false);
            return wrapper;
        }

        private void Kit(string file, string revision)
        {
            File.WriteAllLines(System.IO.Path.Combine(kits_, "0001", "000E", "00C0", file), new[]
            {
                "Description = Micro850 firmware " + revision,
                "Identity1 = 1, 14, 0xC0",
                "NewRevision = " + revision,
                "CatalogRevision = 2080-LC50-24QWB",
            });
        }

        /// <summary>
        /// The device to flash as the identity check makes it: the project's controller (a
        /// 2080-LC50-24QWB is 0xC0) by its product identity.
        /// </summary>
        private static FlashableController Controller(ushort productCode)
        {
            var project = CIPProductID.ABPLCProductID("2080-LC50-24QWB", productCode, new MajorMinorRevision(12, 11));
            return new FlashableController(project.VendorID, project.ProductCode, project.DeviceType);
        }
    }
}

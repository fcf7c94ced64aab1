using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcScreenEditorPackage;
using MvDesigntimeLib;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The screen designer's controls (240) on a screen of the screen editor (188): a control's
    /// property, edited in the property grid, passes the control's own range check and goes to the
    /// runtime through the screen that holds the control, down to the bridge services' panel devices.
    /// </summary>
    public class PanelDeviceTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PanelDeviceTests-" + Guid.NewGuid().ToString("N"));
        private readonly IPVcLocalServices runtime;
        private readonly IPVcPanelDevices devices;
        private readonly int screenId;
        private string snapshot, snapshotName;

        [DllImport("libc")]
        private static extern int symlink(string target, string linkpath);

        [DllImport("libc")]
        private static extern int unlink(string path);

        public PanelDeviceTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
            IServiceProvider bridge = new JALROTIX.PVcBridgePackage.PVcBridgePackagePackage();
            devices = (IPVcPanelDevices)bridge.GetService(typeof(SPVcBridgeServices));
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), devices);
            runtime = (IPVcLocalServices)bridge.GetService(typeof(SPVcBridgeServicesLocal));
            Assert.True(runtime.StartBridge());
            int appId;
            Assert.True(((IPVcApplicationManager)devices).SetPlatformType("2711R-T7T_L"));
            Assert.True(((IPVcApplicationManager)devices).CreateNewApplication(out appId));
            Assert.True(((IPVcScreenManager)devices).CreateScreen(out screenId));
        }

        public void Dispose()
        {
            ((IDisposable)runtime).Dispose();
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), null);
            PanelShell.Instance.Set(typeof(SScreenEditorService), null);
            if (snapshot != null)
            {
                File.Delete(snapshot);
                unlink(snapshotName);
            }
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A screen with a button, opened as the screen editor shows it, and the button clicked: the
        /// property grid then holds the button's meta object.
        /// </summary>
        private MOMomentaryPushButton SelectedButton()
        {
            int deviceId;
            Assert.True(devices.CreatePanelDevice(DeviceManager.EnumPanelDeviceType.MomentaryPushButton, 10, 10, 80, 40, screenId, out deviceId));
            // The runtime's renderer is not rebuilt: the snapshot that it draws for the device is a blank image.
            // PanelDevice reads it by its Windows path, which Mono maps but its GDI+ (Image.FromFile) takes as one name.
            string name = "PVcRuntime\\www\\Cache\\Screens_" + screenId + "_PanelDevices_" + deviceId + "_.png";
            snapshot = Path.Combine(Path.GetTempPath(), name.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(snapshot));
            new Bitmap(1, 1, PixelFormat.Format24bppRgb).Save(snapshot, ImageFormat.Png);
            snapshotName = Path.GetTempPath() + name;
            symlink(snapshot, snapshotName);

            IServiceProvider package = new PVcScreenEditorPkgPackage();
            PanelShell.Instance.Set(typeof(SScreenEditorService), package.GetService(typeof(SScreenEditorService)));
            // ScreenEditor's constructor stops under Mono (SetClipboardViewer, user32): the screen gets the editor uninitialized.
            var screen = new ScreenDevice(package, (ScreenEditor)FormatterServices.GetUninitializedObject(typeof(ScreenEditor)));
            Assert.True(screen.Create(screenId));
            PanelDevice device = screen.Controls.OfType<PanelDevice>().Single();
            screen.SelectDevice(device);
            return (MOMomentaryPushButton)device.MetaObject;
        }

        private object RuntimeHoldTime(MOMomentaryPushButton button)
        {
            object value;
            devices.GetPanelDevicePropertyByDesignTimePropertyName(screenId, button.Id, typeof(MOMomentaryPushButton), "HoldTime", out value);
            return value;
        }

        [Fact]
        public void AGridEditReachesTheRuntimeUnderTheControlsLocalizedNames()
        {
            MOMomentaryPushButton button = SelectedButton();
            PropertyDescriptor holdTime = TypeDescriptor.GetProperties(button)["HoldTime"];
            Assert.Equal("Navigation", holdTime.Category);
            Assert.Equal("Hold time millisecond", holdTime.DisplayName);

            holdTime.SetValue(button, 500u);
            Assert.Equal(500u, button.HoldTime);
            Assert.Equal(500L, Convert.ToInt64(RuntimeHoldTime(button)));
        }

        [Fact]
        public void AValueOutOfRangeNeverReachesTheRuntime()
        {
            MOMomentaryPushButton button = SelectedButton();
            object before = RuntimeHoldTime(button);
            var e = Assert.Throws<Exception>(() => button.HoldTime = 1500);
            Assert.Equal("Invalid value 1500: enter a whole number from 0 to 1000.", e.Message);
            Assert.Equal(before, RuntimeHoldTime(button));

            // Without the runtime the designer keeps any value.
            button.UpdateRuntime = false;
            button.HoldTime = 1500;
            Assert.Equal(1500u, button.HoldTime);
            Assert.Equal(before, RuntimeHoldTime(button));
        }

        [Fact]
        public void AValueTheRuntimeRefusesIsNotKept()
        {
            MOMomentaryPushButton button = SelectedButton();
            uint before = button.HoldTime;
            // The runtime refuses a value for a device that it no longer holds.
            List<string> removed;
            Assert.True(devices.DeletePanelDevices(screenId, new List<int> { button.Id }, out removed));
            var e = Assert.Throws<Exception>(() => button.HoldTime = before + 100);
            Assert.Equal(PVcPanelDeviceLibStrRes.SetValueError, e.Message);
            Assert.Equal(before, button.HoldTime);
        }

        [Fact]
        public void TheCatalogFindsAControlByItsRuntimeInterface()
        {
            PanelDeviceInfo info = DeviceManager.FindPanelDeviceInfoByDeviceType("IMvPushButtonMomentary");
            Assert.Equal(typeof(MOMomentaryPushButton), info.DesignTimeType);
            Assert.Equal("Momentary push button", info.DisplayName);
            Assert.Null(DeviceManager.FindPanelDeviceInfoByDeviceType("IMvUnknown"));
        }
    }
}

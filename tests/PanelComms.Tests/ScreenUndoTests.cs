using System;
using System.Collections.Generic;
using System.IO;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Services;
using MvDesigntimeLib;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// What the screen editor's undo and redo of an added device ask of the bridge services: the
    /// device is removed with its data kept, and made again from that data with its properties.
    /// </summary>
    public class ScreenUndoTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ScreenUndoTests-" + Guid.NewGuid().ToString("N"));
        private readonly PVcBridgeServicesLocal session = new PVcBridgeServicesLocal();

        public ScreenUndoTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
        }

        public void Dispose()
        {
            session.Dispose();
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AnUndoneAddedDeviceIsMadeAgainWithItsProperties()
        {
            Assert.True(((IPVcLocalServices)session).StartBridge());
            var services = new PVcBridgeServices(session);
            int appId, screenId, deviceId;
            Assert.True(((IPVcApplicationManager)services).SetPlatformType("2711R-T7T_L"));
            Assert.True(((IPVcApplicationManager)services).CreateNewApplication(out appId));
            Assert.True(((IPVcScreenManager)services).CreateScreen(out screenId));
            var devices = (IPVcPanelDevices)services;
            Assert.True(devices.CreatePanelDevice(DeviceManager.EnumPanelDeviceType.MomentaryPushButton, 10, 10, 80, 40, screenId, out deviceId));
            Assert.True(devices.SetPanelDeviceProperty(screenId, deviceId, typeof(MOMomentaryPushButton), "HoldTime", 250));

            List<string> data;
            Assert.True(devices.DeletePanelDevices(screenId, new List<int> { deviceId }, out data));
            var removed = new DeviceRecreationBlob { m_DeletedDevice = new Device { Id = deviceId, DeviceType = "IMvPushButtonMomentary" }, m_DeviceData = data[0] };
            List<Device> recreated;
            Assert.True(devices.RecreatePanelDevicesForUndoRedo(screenId, new List<DeviceRecreationBlob> { removed }, out recreated));

            List<Device> onScreen;
            Assert.True(((IPVcScreenManager)services).GetPanelDevices(screenId, out onScreen));
            Assert.Equal(Assert.Single(recreated).Id, Assert.Single(onScreen).Id);
            object holdTime;
            Assert.True(devices.GetPanelDevicePropertyByDesignTimePropertyName(screenId, onScreen[0].Id, typeof(MOMomentaryPushButton), "HoldTime", out holdTime));
            Assert.Equal(250L, Convert.ToInt64(holdTime));
        }
    }
}

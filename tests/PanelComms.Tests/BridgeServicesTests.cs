using System;
using System.Collections.Generic;
using System.IO;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.PVcBridgePackage.Services;
using MvDesigntimeLib;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The bridge services (189) over the bridge control (110) and the designer runtime stand-in:
    /// an application is built, saved into the runtime's Applications folder and opened again in
    /// a new session.
    /// </summary>
    public class BridgeServicesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BridgeServicesTests-" + Guid.NewGuid().ToString("N"));
        private readonly List<PVcBridgeServicesLocal> sessions = new List<PVcBridgeServicesLocal>();

        public BridgeServicesTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
        }

        public void Dispose()
        {
            sessions.ForEach(s => s.Dispose());
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private PVcBridgeServices Start()
        {
            var local = new PVcBridgeServicesLocal();
            sessions.Add(local);
            Assert.True(((IPVcLocalServices)local).StartBridge());
            return new PVcBridgeServices(local);
        }

        private void SaveLine1()
        {
            PVcBridgeServices services = Start();
            var app = (IPVcApplicationManager)services;
            int appId, screenId;
            Assert.True(app.SetPlatformType("2711R-T7T_L"));
            Assert.True(app.CreateNewApplication(out appId));
            Assert.True(((IPVcScreenManager)services).CreateScreen(out screenId));
            Assert.True(((IPVcScreenManager)services).SetScreenProperty(screenId, "Name", "Main", typeof(ScreenMetaObject)));
            List<int> tagIds;
            ((IPVcTagManager)services).AddMemoryTags(new List<MemoryTag> { new MemoryTag { Name = "Motor_Speed", DataType = 3, InitialValue = 42 } }, out tagIds);
            Assert.NotEqual(0, tagIds[0]);
            Assert.True(app.SaveApplication("Line1"));
            bool modified;
            Assert.True(app.IsApplicationModified(out modified));
            Assert.False(modified);
            sessions[0].Dispose();
            sessions.Clear();
        }

        [Fact]
        public void ASavedApplicationOpensAgainWithItsScreenAndTag()
        {
            SaveLine1();

            PVcBridgeServices services = Start();
            int appId;
            Assert.True(((IPVcApplicationManager)services).OpenExistingApplication("Line1", out appId));
            string platform;
            Assert.True(((IPVcApplicationManager)services).GetApplicationPlatform(appId, out platform));
            Assert.Equal("2711R-T7T_L", platform);
            List<Device> screens;
            Assert.True(((IPVcScreenManager)services).GetScreens(out screens));
            string name;
            int number;
            Assert.True(((IPVcScreenManager)services).GetScreen(Assert.Single(screens).Id, out name, out number));
            Assert.Equal("Main", name);
            Assert.Equal(1, number);
            List<MemoryTag> tags;
            Assert.True(((IPVcTagManager)services).GetMemoryTags(out tags));
            MemoryTag tag = Assert.Single(tags);
            Assert.Equal("Motor_Speed", tag.Name);
            Assert.Equal(42L, tag.InitialValue);
        }

        [Fact]
        public void AnApplicationOpensOnlyByItsExactName()
        {
            SaveLine1();

            PVcBridgeServices services = Start();
            int appId;
            Assert.False(((IPVcApplicationManager)services).OpenExistingApplication("line1", out appId));
            Assert.Equal(0, appId);
            Assert.True(((IPVcApplicationManager)services).OpenExistingApplication("Line1", out appId));
            Assert.NotEqual(0, appId);
        }
    }
}

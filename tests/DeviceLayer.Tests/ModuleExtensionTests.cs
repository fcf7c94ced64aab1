using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using TORLELIX.DeviceDataManager;
using TORLELIX.DeviceMetaData;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.ModuleExtensionFramework;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using Xunit;

namespace DeviceLayer.Tests
{
    public class ModuleExtensionTests
    {
        private const string Catalog = "440C-CR30-22BBB";

        // Registers 319's data manager and the module extension manager as the GSR package does,
        // then adds the relay; the manager answers with that device's plug-in configuration.
        // GSRMetaData's constructor reads the product version from the IDE shell's registry, which
        // needs WPF (not under Mono): the meta data is made without it and initialised from the
        // relay's profile as DeviceProfile.CreateDeviceMetaData does, and the data manager adds the
        // device as its CreateDevice does once the meta data exists.
        private static ModuleExtensionManager AddRelay(ushort major, ushort minor)
        {
            GsrServicesProvider.Instance.CleanUp();
            var metaData = (GSRMetaData)FormatterServices.GetUninitializedObject(typeof(GSRMetaData));
            typeof(GSRMetaData).GetProperty("DeviceProfile", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(metaData, new GSRDeviceProfileManager().GetDeviceProfile(Catalog));
            typeof(GSRMetaData).GetProperty("GsrFWRevision").SetValue(metaData, new MajorMinorRevision(major, minor));
            metaData.Initialize();

            var dataManager = new GSRDeviceDataManager();
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceDataManager), dataManager);
            var manager = new ModuleExtensionManager();
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IModuleExtensionManager), manager);
            typeof(GSRDeviceDataManager).GetMethod("CreateDevice", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IDeviceMetaData) }, null)
                .Invoke(dataManager, new object[] { metaData });
            return manager;
        }

        private static ushort[] Ids(IEnumerable<IModule> modules)
        {
            return modules.Select(m => m.Identity.ModuleID).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void AddedRelayGetsThePlugInModulesOfTheModuleAssemblyAndAViewFactory()
        {
            var manager = AddRelay(10, 0);

            Assert.Equal(new ushort[] { 103, 192, 193, 195, 197 }, Ids(manager.ActiveConfig.GetSupportedModules(0)));
            // The Ethernet module fits the host slot only.
            Assert.Equal(new ushort[] { 192, 193, 195, 197 }, Ids(manager.ActiveConfig.GetSupportedModules(1)));
            IModule ethernet = manager.ActiveConfig.GetSupportedModule(ModuleConstants.EthernetModuleID);
            Assert.True(ModuleUtil.IsEthernetModule(ethernet));
            IModule iq4ob4 = manager.ActiveConfig.GetSupportedModule(ModuleConstants.DigitalIQ4OB4ModuleID);
            Assert.True(ModuleUtil.IsDigitalModule(iq4ob4));
            Assert.Equal(4, iq4ob4.ModuleIOInfo.UsableInputInfo.TerminalNumber);
            // No module is fitted yet, so the slot's view is empty.
            Assert.Null(manager.ActiveFactory.GetPluginControl(0));
        }

        [Fact]
        public void UnsupportedModuleIsRefusedAndAModuleCountsAgainstItsLimit()
        {
            var config = AddRelay(10, 0).ActiveConfig;
            Assert.Throws<Exception>(() => config.AddModule(0, ModuleConstants.MemoryModuleID));
            Assert.Throws<Exception>(() => config.CheckMaxNumOfModule(null));
            Assert.True(config.CheckMaxNumOfModule(config.GetSupportedModule(ModuleConstants.EthernetModuleID)));
        }

        [Theory]
        [InlineData("192.168.1.10", true)]
        [InlineData("127.0.0.1", false)]     // loopback
        [InlineData("224.0.0.5", false)]     // multicast
        [InlineData("10.0.0.0", false)]      // host part 0
        [InlineData("10.0.0.255", false)]    // broadcast host part
        [InlineData("169.254.3.4", false)]   // automatic address without DHCP
        [InlineData("0.1.2.3", false)]
        public void EthernetPageAcceptsOnlyAssignableAddresses(string ip, bool valid)
        {
            Assert.Equal(valid, EthernetUtil.VerifyIP(ip));
        }

        [Fact]
        public void GatewayMustShareTheSubnetAndAZeroMaskFollowsTheAddressClass()
        {
            Assert.True(EthernetUtil.VerifyGateway("192.168.1.10", "255.255.255.0", "192.168.1.1"));
            Assert.False(EthernetUtil.VerifyGateway("192.168.1.10", "255.255.255.0", "192.168.2.1"));
            // No gateway.
            Assert.True(EthernetUtil.VerifyGateway("192.168.1.10", "255.255.255.0", "0.0.0.0"));
            // 10.x is class A, so 10.9.9.9 is on the same subnet.
            Assert.True(EthernetUtil.VerifyGateway("10.1.2.3", "0.0.0.0", "10.9.9.9"));
            Assert.False(EthernetUtil.VerifySubnetMask(EthernetUtil.BroadcastIP));
            Assert.Throws<Exception>(() => EthernetUtil.VerifyIP("1.2.3"));
        }
    }
}

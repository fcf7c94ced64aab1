using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.DeviceConfiguration;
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
        // Registers the relay's data manager and the module extension manager as the GSR package
        // does, then adds a device; the manager answers with that device's plug-in configuration.
        private static ModuleExtensionManager AddRelay(string firmware)
        {
            GsrServicesProvider.Instance.CleanUp();
            var dataManager = new RelayDataManager(new RelayMetaData(firmware));
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceDataManager), dataManager);
            var manager = new ModuleExtensionManager();
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IModuleExtensionManager), manager);
            dataManager.Add();
            return manager;
        }

        private static ushort[] Ids(IEnumerable<IModule> modules)
        {
            return modules.Select(m => m.Identity.ModuleID).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void AddedRelayGetsThePlugInModulesOfTheModuleAssemblyAndAViewFactory()
        {
            var manager = AddRelay("1.2");

            Assert.Equal(new ushort[] { 103, 192, 193, 195, 197 }, Ids(manager.ActiveConfig.GetSupportedModules(0)));
            IModule ethernet = manager.ActiveConfig.GetSupportedModule(ModuleConstants.EthernetModuleID);
            Assert.True(ModuleUtil.IsEthernetModule(ethernet));
            IModule iq4ob4 = manager.ActiveConfig.GetSupportedModule(ModuleConstants.DigitalIQ4OB4ModuleID);
            Assert.True(ModuleUtil.IsDigitalModule(iq4ob4));
            Assert.Equal(4, iq4ob4.ModuleIOInfo.UsableInputInfo.TerminalNumber);
            // No module is fitted yet, so the slot's view is empty.
            Assert.Null(manager.ActiveFactory.GetPluginControl(0));
        }

        [Fact]
        public void SupportedSlotsAndFirmwareDecideWhichModulesAreOffered()
        {
            // The Ethernet module fits the host slot only.
            Assert.Equal(new ushort[] { 192, 193, 195, 197 }, Ids(AddRelay("1.0").ActiveConfig.GetSupportedModules(1)));
            // Every profile needs firmware major 1 or later.
            Assert.Empty(AddRelay("0.9").ActiveConfig.GetSupportedModules(0));
        }

        [Fact]
        public void UnsupportedModuleIsRefusedAndAModuleCountsAgainstItsLimit()
        {
            var config = AddRelay("1.2").ActiveConfig;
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

        // The relay's data manager and meta data (319 and 337, not in the build): one device with
        // a host and a safety plug-in slot.
        private sealed class RelayDataManager : IDeviceDataManager
        {
            public RelayDataManager(IDeviceMetaData metaData)
            {
                ActiveDeviceMetaData = metaData;
                ActiveDeviceConfiguration = new GSRDeviceConfiguration(metaData, null);
            }

            public void Add() { DeviceAdded(this, EventArgs.Empty); }

            public string ActiveDeviceId { get { return "relay"; } }
            public IDeviceMetaData ActiveDeviceMetaData { get; private set; }
            public IDeviceConfiguration ActiveDeviceConfiguration { get; private set; }
            public event EventHandler<EventArgs> DeviceDeleted = delegate { };
            public event EventHandler<EventArgs> DeviceAdded = delegate { };
            public string GSRProjectDirectory { get { throw new NotSupportedException(); } }
            public bool CreateDevice(string catalogId, ushort major, ushort minor, string persistFileName) { throw new NotSupportedException(); }
            public CIPDevice CreateDevice(string catalogId, ushort major, ushort minor) { throw new NotSupportedException(); }
            public IConfigObject CreateCIPObj(string content) { throw new NotSupportedException(); }
            public IConfigObject CreateCIPObjByKey(string cipObjectKey) { throw new NotSupportedException(); }
            public bool IsActiveDeviceExistent() { return true; }
            public bool IsDeviceExistent(string deviceId) { return deviceId == ActiveDeviceId; }
            public bool CheckSWCompatibility(string fileName = null) { return true; }
            public void CleanUp() { }
            public void Read() { throw new NotSupportedException(); }
            public void Read(string fileName) { throw new NotSupportedException(); }
            public void Write() { throw new NotSupportedException(); }
            public void Write(string fileName) { throw new NotSupportedException(); }
            public bool ReadFromSessionFile(string filePath, MajorMinorRevision revision, IDeviceConfiguration deviceConfig) { throw new NotSupportedException(); }
            public bool ReadFromSessionFile(string filePath, ushort classCode, ushort instanceId, IConfigObject configObject) { throw new NotSupportedException(); }
            public bool WriteToSessionFile(string filePath, MajorMinorRevision revision, IDeviceConfiguration deviceConfig) { throw new NotSupportedException(); }
            public bool CanDoUpgrade(bool allowUserInteraction = true) { return false; }
            public bool UpgradeToLatest() { return false; }
        }

        private sealed class RelayMetaData : IDeviceMetaData
        {
            public RelayMetaData(string firmware) { GsrFWRevision = new MajorMinorRevision(firmware); }

            public string DeviceId { get { return "relay"; } }
            public string CatalogId { get { return "440C-CR30-22BBB"; } }
            public MajorMinorRevision GsrFWRevision { get; private set; }
            public MajorMinorRevision GsrSWRevision { get { return GsrFWRevision; } }
            public MajorMinorRevision CCWRevision { get { return GsrFWRevision; } }
            public int SlotCount { get { return Slots.Count; } }
            public List<PluginSlotInfo> Slots
            {
                get
                {
                    return new List<PluginSlotInfo>
                    {
                        new PluginSlotInfo { Index = 0, SlotType = DeviceSlotType.Host },
                        new PluginSlotInfo { Index = 1, SlotType = DeviceSlotType.Safety }
                    };
                }
            }
            public List<string> AllConfigObjIDs { get { return new List<string>(); } }
            public List<string> WorkingConfigObjIDs { get { return new List<string>(); } }
            public List<CipObjInfoStruct> ConfigData { get { return new List<CipObjInfoStruct>(); } }
            public ushort SMFMaxInstanceCount { get { return 0; } }
            public ushort LLAMaxInstanceCount { get { return 0; } }
            public ushort LLBMaxInstanceCount { get { return 0; } }
            public ushort SOFMaxInstanceCount { get { return 0; } }
            public string SLEViewModelClassName { get { return null; } }
            public string SLEDataModelClassName { get { return null; } }
            public string FunctionBlockDefinitionFileName { get { return null; } }
            public FeatureMatrix SupportedFeatures { get { return FeatureMatrix.EthernetFeature; } }
            public bool IsFeatureSupported(FeatureMatrix feature) { return (SupportedFeatures & feature) == feature; }
            public string GetConfigObjID(string partialKey) { return null; }
            public string GetConfigObjDefinition(string partialKey) { return null; }
        }
    }
}

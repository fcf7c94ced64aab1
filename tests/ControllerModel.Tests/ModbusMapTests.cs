using System.IO;
using System.Linq;
using System.Xml.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using Xunit;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The controller configuration model (170) as its editors use it: a controller setting in its
    /// CIP file layout, the Modbus map with the rule that no two variables share a register, its
    /// XML export, and the datalog configuration file.
    /// </summary>
    public class ModbusMapTests
    {
        private static ModbusServerMapping Map(MB_Server server, string name, string dataType, string elemType, string size, string address, out bool free)
        {
            var mapping = new ModbusServerMapping(name, "Micro850", dataType, new MBVariableInfo(dataType, elemType, elemType, size, "0", null), string.Empty, 0);
            server.MappingTable.Add(mapping);
            free = MappingUtility.CanAddMapping(address, mapping, server);
            mapping.ModbusAddress = address;
            return mapping;
        }

        // The job: three variables mapped to holding registers, the third on a register the REAL
        // before it already takes; the map is written to XML with all three.
        [Fact]
        public void ThirdVariableOverlapsTheRealAndTheMapIsExportedToXml()
        {
            var server = new MB_Server();
            bool first, second, third;
            Map(server, "Tank_Level", "INT", "Int", "2", "400001", out first);
            Map(server, "Flow_Rate", "REAL", "Real", "4", "400002", out second);
            Map(server, "Pump_Speed", "INT", "Int", "2", "400003", out third);

            Assert.True(first && second);
            Assert.False(third);
            Assert.Equal("400002 - 400003", server.MappingTable[1].AddressRange);

            string file = Path.Combine(Path.GetTempPath(), "ControllerModelTests-MbSrvConf.xml");
            MappingUtility.SaveToXMLFile(server, file);
            var mappings = XDocument.Load(file).Descendants("mapping").ToList();
            Assert.Equal(new[] { "Tank_Level", "Flow_Rate", "Pump_Speed" }, mappings.Select(m => (string)m.Attribute("variable")));
            Assert.Equal(new[] { "400001", "400002", "400003" }, mappings.Select(m => (string)m.Attribute("address")));
        }

        // A register is only taken within its own register type, a REAL takes two, and the
        // register after them is free again.
        [Fact]
        public void OverlapIsCountedPerRegisterTypeAndOverTheWholeSpan()
        {
            var server = new MB_Server();
            bool free;
            Map(server, "Flow_Rate", "REAL", "Real", "4", "400002", out free);

            Map(server, "Next_Free", "INT", "Int", "2", "400004", out free);
            Assert.True(free);
            Map(server, "Input_Copy", "INT", "Int", "2", "300003", out free);
            Assert.True(free);
            Map(server, "Below_Real", "REAL", "Real", "4", "400001", out free);
            Assert.False(free);
        }

        // The controller's miscellaneous settings are one flag word of a 20-byte CIP file.
        [Fact]
        public void MiscellaneousSettingsRoundTripThroughTheirCipFile()
        {
            var settings = new MiscellaneousConfiguration2 { IsEnabledDisModbus = true, IsEnableDisEnip = false, HardFaultAutoRestart = true };
            byte[] packet = settings.ToPacket(null);

            var read = new MiscellaneousConfiguration2();
            read.FromPacket(null, packet);

            Assert.Equal(20, packet.Length);
            Assert.True(read.IsEnabledDisModbus);
            Assert.False(read.IsEnableDisEnip);
            Assert.True(read.HardFaultAutoRestart);
        }

        // The datalog job: a set with two variables is saved and loaded by another manager.
        [Fact]
        public void DatalogConfigurationIsSavedAndLoaded()
        {
            var config = new DLGRCP_Config { MajorVersion = 1, MinorVersion = 0 };
            var set = new DLGRCP_Set { ID = 1, Name = "Hourly" };
            set.DLGRCP_VarVA.Add(new DLGRCP_VarVA { Name = "Tank_Level", ISaDataType = "INT" });
            set.DLGRCP_VarVA.Add(new DLGRCP_VarVA { Name = "Flow_Rate", ISaDataType = "REAL", Index = 1 });
            config.DLGRCP_Set.Add(set);
            string file = Path.Combine(Path.GetTempPath(), "ControllerModelTests-DlgCfg.xml");

            Assert.True(new DLG_Manager(config, "Micro850", new CRCModules(), null).SaveToXMLFile(file));
            var loaded = new DLG_Manager(new DLGRCP_Config(), "Micro850", new CRCModules(), null);

            Assert.True(loaded.GetFromXMLFile(file));
            var loadedSet = loaded.DatalogConfig.DLGRCP_Set.Single();
            Assert.Equal("Hourly", loadedSet.Name);
            Assert.Equal(new[] { "Tank_Level INT", "Flow_Rate REAL" }, loadedSet.DLGRCP_VarVA.Select(v => v.Name + " " + v.ISaDataType));
        }
    }
}

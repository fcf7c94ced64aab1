using System.IO;
using System.Linq;
using SELDALOR.CrossReferenceBrowserPackage;
using SELDALOR.Framework.AutoRenamePackage;
using SELDALOR.Micro800CrossReference;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection;
using Workbench.Tests;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.JALRITO.CrossReference;
using ZalveLia.Workbench.Internal.CrossReference;

// These tests and the rename tests share the producers folder, one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ControllerModel.Tests
{
    /// <summary>
    /// Cross references of the controller settings (266): the Modbus map and data protection
    /// list name project variables; the browser lists them and a rename follows into them.
    /// </summary>
    public class ControllerSettingsCrossReferenceTests
    {
        private readonly ControllerProject _project = new ControllerProject();

        private static ModbusServerMapping Mapping(string name, string address)
        {
            return new ModbusServerMapping(name, "Micro850", "INT", new MBVariableInfo("INT", "Int", "Int", "2", "0", null), string.Empty, 0) { ModbusAddress = address };
        }

        /// <summary>
        /// The browser's collector finds the producers in AcpExtensions beside the program; the
        /// settings' producers stay there only for these tests.
        /// </summary>
        private static readonly string Extensions = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "AcpExtensions");

        private static string AddProducers()
        {
            Directory.CreateDirectory(Extensions);
            foreach (var producer in new[] { typeof(WbCrossReferenceAggregator), typeof(ModBusCrossReferenceProducer) })
                File.Copy(producer.Assembly.Location, Path.Combine(Extensions, Path.GetFileName(producer.Assembly.Location)), true);
            return Path.Combine(Extensions, Path.GetFileName(typeof(ModBusCrossReferenceProducer).Assembly.Location));
        }

        // The job: a variable in the Modbus map and in data protection shows in both, and a
        // rename of it is written into both.
        [Fact]
        public void SettingsThatNameAVariableAreListedAndFollowItsRename()
        {
            IAcfVariable tank = _project.Global("Tank_Level");
            _project.Global("Pump_Speed");
            var server = new MB_Server();
            server.MappingTable.Add(Mapping("Tank_Level", "400001"));
            var protection = new DataProtectionConfig();
            protection.VarList.Add(new ProtectedVariable { Name = "Pump_Speed", Index = 1 });
            protection.VarList.Add(new ProtectedVariable { Name = "Tank_Level", Index = 2 });
            var device = (DeviceInfo)DeviceInfo.Instance;
            string settingsProducers = AddProducers();
            device.WorkingConfiguration.Add(server);
            device.WorkingConfiguration.Add(protection);
            try
            {
                var rows = new CrossReferenceCollector().CollectCrossReference(_project.Solution).OfType<Micro800CrossReferenceBase>().Where(r => r.Name == "Tank_Level").ToList();
                Assert.Equal(new[] { "Data Protection Row 2", "Modbus Mapping 400001" }, rows.Select(r => r.Container + " " + r.Location).OrderBy(s => s));

                var service = new VariableRefactorService(new DocumentWindowManager(), new CrossReferenceCollector(), new AutoRenameService());
                service.PreVariableRename(tank, _project.Solution);
                tank.Name = "Tank_Height";
                service.PostVariableRename(tank);

                Assert.Equal("Tank_Height", server.MappingTable[0].VariableName);
                Assert.Equal(new[] { "Pump_Speed", "Tank_Height" }, protection.VarList.Select(v => v.Name));
            }
            finally
            {
                device.WorkingConfiguration.Remove(server);
                device.WorkingConfiguration.Remove(protection);
                File.Delete(settingsProducers);
            }
        }

        // A renamed structure keeps the member and the program a mapping names; a program
        // rename keeps the variable; only a project named Controller has settings.
        [Fact]
        public void RenameKeepsMemberAndProgramOfTheMapping()
        {
            var mapping = Mapping("Drive.Speed@Main", "400010");
            var reference = new Micro800ModBusVariableCrossReference(_project.Resource, mapping.VariableName, mapping);

            reference.OnVariableRenamed(new Fake(typeof(IAcfVariable)).Set("Name", "Pump").As<IAcfVariable>(), "Drive");
            Assert.Equal("Pump.Speed@Main", mapping.VariableName);
            reference.OnPouRenamed(new Fake(typeof(IAcfPou)).Set("Name", "Fast_Scan").As<IAcfPou>());
            Assert.Equal("Pump.Speed@Fast_Scan", mapping.VariableName);

            var other = new Fake(typeof(IAcfProject)).Set("Name", "Panel").As<IAcfProject>();
            Assert.Empty(new ModBusCrossReferenceProducer().CollectCrossReferences(other));
        }
    }
}

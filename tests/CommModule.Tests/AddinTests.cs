using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using AddinHostExample;
using iXC2Addin;
using ixmeRex.DNP3Config;
using ixmeRex.IXMS;
using ixmeRex.WorkBench;
using telvoTor.Utility;
using Xunit;

namespace CommModule.Tests
{
    /// <summary>The add-ins as the example shell loads them, on projects copied to a temporary folder.</summary>
    public class AddinTests
    {
        private static Model Open(string modelFile, Func<string, string> change = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "commmodule-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, modelFile));
            string file = Path.Combine(folder, modelFile);
            File.WriteAllText(file, change == null ? text : change(text));
            return new Model(file);
        }

        private static string PackagesToLoad()
        {
            // The shell's folder holds the DNP3 definitions that the iXMS add-in reads.
            string folder = Path.Combine(System.Windows.Forms.Application.StartupPath, "PackagesToLoad");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DNP3Definition.xml"), Path.Combine(folder, "DNP3Definition.xml"), true);
            return folder;
        }

        // The iXC2 build fails when two Modbus-mapped devices share registers and passes when
        // they do not.
        [Fact]
        public void BuildFailsOnOverlappingRegistersOnly()
        {
            Model clean = Open("Rtu.xml");
            Assert.True(Program.Build(new Shell(clean.Solution), clean));
            Model overlapping = Open("Rtu.xml", t => t.Replace("Name=\"Address\" Value=\"20\"", "Name=\"Address\" Value=\"12\""));
            Assert.False(Program.Build(new Shell(overlapping.Solution), overlapping));
        }

        // A module configuration edited in the add-in's editor (the Ethernet port's address and
        // DNP3, one DNP3 point mapped to TankLevel) is saved, read back and compiled into the
        // module's download file by the post-compile task: a header with the size and CRC of the
        // configuration, which decodes to the edited values.
        [Fact]
        public void ModuleConfigurationIsSavedReloadedAndCompiled()
        {
            PackagesToLoad();
            Model model = Open("Plant.xml");
            Assert.True(Program.Module(new Shell(model.Solution), model));
            string folder = model.Projects[0].ProjectFolder;

            IXMSConfig saved;
            using (Stream file = File.OpenRead(Directory.GetFiles(folder, "IXMSConfiguration.xms", SearchOption.AllDirectories).Single()))
                saved = (IXMSConfig)new XmlSerializer(typeof(IXMSConfig)).Deserialize(file);
            AssertEdited(saved);

            byte[] download = File.ReadAllBytes(Directory.GetFiles(folder, "TELVOTOR.cfg", SearchOption.AllDirectories).Single());
            byte[] configuration = download.Skip(24).ToArray();
            Assert.Equal((uint)configuration.Length, BitConverter.ToUInt32(download, 0));
            Assert.Equal(ArrayHelper.CalculateCRC16ofArray(configuration), BitConverter.ToUInt16(download, 4));
            var general = new IXMSApplicationSegment { RawData = configuration };
            Assert.True(general.Decode());
            var dnp3 = new IXMSApplicationSegment { RawData = configuration.Skip(8 + general.Size).ToArray() };
            Assert.True(dnp3.Decode());
            Assert.Equal(new[] { IXMSApplicationSegmentType.General, IXMSApplicationSegmentType.DNP3 }, new[] { general.SegmentType, dnp3.SegmentType });
            var symbols = new IsaSymbolFile();
            symbols.Load(model.Resources[0], folder);
            symbols.CompileAllTags();
            // The general block holds the Ethernet port after the instance name (17 bytes), the
            // revision (1) and the four serial ports (7 each).
            var compiled = new IXMSConfig();
            compiled.IXMSGeneralConfig.EthenetPort.RawData = general.Data.Skip(46).Take(IXMSEthernetPort.numberOfByte).ToArray();
            compiled.IXMSDNP3OutstationConfig.RawData = dnp3.Data;
            Assert.True(compiled.IXMSGeneralConfig.EthenetPort.Decode() && compiled.IXMSDNP3OutstationConfig.Decode(symbols));
            AssertEdited(compiled);
        }

        private static void AssertEdited(IXMSConfig config)
        {
            IXMSEthernetPort port = config.IXMSGeneralConfig.EthenetPort;
            Assert.Equal("127.0.0.1", port.IpAddress);
            Assert.True(port.Dnp3);
            Assert.Equal(IXMSDNP3Type.EthernetTCP, port.Dnp3Type);
            Assert.True(config.IXMSDNP3OutstationConfig.OutstationEnabled);
            IXMSDNP3OutstationMapItem point = config.IXMSDNP3OutstationConfig.OutstationItems.Single();
            Assert.Equal(new object[] { 30, 2, 0u, "TankLevel" }, new object[] { (int)point.DNPGroup, (int)point.DNPVariation, point.DNPIndexStart, point.Tagname });
        }

        // The custom file port exports the configuration's file and imports it unchanged into
        // another project.
        [Fact]
        public void PortExportsAndImportsTheConfigurationFile()
        {
            Model model = Open("Plant.xml");
            string exchange = Path.Combine(Path.GetTempPath(), "commmodule-" + Guid.NewGuid().ToString("N") + ".xml");
            Assert.True(Program.Port(new Shell(model.Solution), model, exchange));
        }
    }

    /// <summary>The overlap rule of the iXC2 build check.</summary>
    public class OverlapRuleTests
    {
        private static bool Check(params int[][] maps)
        {
            var mapping = new MbMapping();
            foreach (int[] m in maps) mapping.AddMap(1, m[0], m[1], m[2], m[3], m[4]);
            mapping.Sort();
            return mapping.Check();
        }

        // A range covers start to start + count - 1: the next free register does not overlap,
        // the last covered one does, whatever order the devices were added in.
        [Fact]
        public void RangesMeetingEndToEndDoNotOverlap()
        {
            Assert.True(Check(new[] { 1, 1, 3, 10, 4 }, new[] { 2, 1, 3, 14, 2 }));
            Assert.False(Check(new[] { 2, 1, 3, 13, 2 }, new[] { 1, 1, 3, 10, 4 }));
        }

        // Equal registers on another device or in another register table are no overlap.
        [Fact]
        public void OtherDevicesAndTablesAreSeparate()
        {
            Assert.True(Check(new[] { 1, 1, 3, 10, 4 }, new[] { 2, 2, 3, 10, 4 }));
            Assert.True(Check(new[] { 1, 1, 3, 10, 4 }, new[] { 2, 1, 4, 10, 4 }));
        }
    }
}

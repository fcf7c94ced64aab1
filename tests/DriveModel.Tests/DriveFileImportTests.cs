using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using OpenMcdf;
using Xunit;

namespace DriveModel.Tests
{
    /// <summary>
    /// Opening the files of the older drive tools (part 007): a drive tool node file (.dno, a
    /// compound file in the layout that 007's readers take) and a drive explorer configuration
    /// file (.csf). Both are opened as the program does, by the importer that the object catalog
    /// lists for the extension (asked of the catalog here: the program keeps the first list it
    /// reads for the whole process, and the other tests of this project list only their own
    /// importers). The drive is a DSI drive (brand 1, family 0x27, config 1, firmware
    /// 1.1) whose database the .dno import writes from the file's definition streams.
    /// </summary>
    [Collection("DPI offline drive")]
    public class DriveFileImportTests : IDisposable
    {
        private const string Dsi = "LORLEVEX.Model.DSI";
        private const string Connections = "LORLEVEX.Model.StdDrive.Connections";
        private readonly string m_folder;

        public DriveFileImportTests()
        {
            m_folder = Path.Combine(Path.GetTempPath(), "DriveFileImportTests-" + Guid.NewGuid().ToString("N"));
            string brandFolder = Path.Combine(m_folder, "Config4", "T3", "S2", "B1");
            Directory.CreateDirectory(brandFolder);
            File.WriteAllText(Path.Combine(brandFolder, "N_2D3D4B07.iux"), Catalog(
                "<Node Type=\"" + Dsi + ".Node.DsiNode\" Assembly=\"" + Dsi + "\"><Brand>1</Brand>" +
                "<Strings><String For=\"CatalogOrganizationSet\" ID=\"Drives\"><Text LCID=\"1033\">Drives</Text></String></Strings></Node>" +
                "<NodeUtility Type=\"" + Dsi + ".Node.DsiNodeUtility\" Assembly=\"" + Dsi + "\"><Brand>1</Brand></NodeUtility>"));
            var moduleData = new StringBuilder();
            foreach (string entry in new[] { "55F4EA9A-3679-4E79-972E-E193D5C0DC0D|ControlIo.DsiControlIoClass",
                "28b56e22-1679-4f27-807c-65a59dde6a33|DeviceInfo.DsiDeviceInfoClass",
                "56D4ECDB-C73D-493F-9946-0B0F834E4938|DeviceLanguage.DsiDeviceLanguageClass",
                "6f5b71d4-2707-4bb0-b8f4-e34180d2217f|Diagnostics.DsiDiagnosticsClass",
                "6114e665-3bdc-4c0c-b0dc-d6cb5115b81f|DisplayLanguage.DsiDisplayLanguageClass",
                "FB66B1B7-D505-4A62-A8E3-6FD05C118F8A|DpiExtensions.DsiDpiExtensionsClass",
                "ae9f14a7-f0b5-4a65-9c43-edfa9d3c329d|Faults.DsiFaultsClass",
                "46bcb807-5b00-4f0d-9a8c-aec8bebe0bc7|FileGroups.DsiFileGroupsClass",
                "EBB762EF-35D4-41B2-B11F-92401AF34D83|HostInfo.DsiHostInfoClass",
                "e7e0131f-e8b3-45c8-aba4-2882ab5f5650|Parameters.DsiParametersClass" })
            {
                string[] parts = entry.Split('|');
                moduleData.Append("<ModuleData ID=\"" + parts[0] + "\" Type=\"" + Dsi + "." + parts[1] + "\" Assembly=\"" + Dsi + "\" />");
            }
            File.WriteAllText(Path.Combine(brandFolder, "D_2D3D4B07.iux"), Catalog(moduleData.ToString()));
            File.WriteAllText(Path.Combine(m_folder, "Config4", "Import_Files.iux"), Catalog(
                "<ImportDevice Type=\"" + Connections + ".DriveExplorer.ImportCsf\" Assembly=\"" + Connections + "\" />" +
                "<ImportDevice Type=\"" + Connections + ".DriveTools.ImportDno\" Assembly=\"" + Connections + "\" />"));
            typeof(ObjectCatalog).GetProperty("Default").GetSetMethod(true)
                .Invoke(null, new object[] { new ObjectCatalog(Path.Combine(m_folder, "Config4") + Path.DirectorySeparatorChar) });
        }

        public void Dispose()
        {
            try { Directory.Delete(m_folder, true); }
            catch (IOException) { }
        }

        [Fact]
        public void ADriveToolsNodeFileGivesTheDriveItsDefinitionNamesAndValues()
        {
            IDsiParametersClass parameters = OpenParameters(WriteDno());
            Assert.Equal(3, parameters.Items.Count);
            Assert.Equal("Accel Time 1", parameters.Items[1].Name.Data.Value);
            Assert.Equal("15.0", parameters.Items[1].ScaledValue.Data.String);
            Assert.Equal("600.0", parameters.Items[1].MaximumScaledData.Data.String);
            Assert.Equal("20.0", parameters.Items[2].ScaledValue.Data.String);
            Assert.Equal("460", parameters.Items[3].ScaledValue.Data.String);
        }

        [Fact]
        public void ADriveExplorerFileSetsTheValuesOfItsConfigurationBlocks()
        {
            // The drive's database comes from its drive tool file.
            OpenParameters(WriteDno());
            IDsiParametersClass parameters = OpenParameters(WriteCsf(7, 123, 456, 400));
            Assert.Equal("12.3", parameters.Items[1].ScaledValue.Data.String);
            Assert.Equal("45.6", parameters.Items[2].ScaledValue.Data.String);
            Assert.Equal("400", parameters.Items[3].ScaledValue.Data.String);
        }

        [Fact]
        public void AnInstanceAfterDeviceLogixDataIsReadFromItsOwnHeader()
        {
            OpenParameters(WriteDno());
            byte[] single = File.ReadAllBytes(WriteCsf(7, 123, 456, 400));
            var data = new List<byte>(single);
            // two instances; the first carries 4 bytes of DeviceLogix data after its blocks
            data[2] = 2;
            data[38] = 4;
            data.AddRange(new byte[] { 1, 0, 0, 0 });
            // the second is the same port again, which the reader passes over
            var instance = new byte[single.Length - 14];
            Array.Copy(single, 14, instance, 0, instance.Length);
            data.AddRange(instance);
            string path = Path.Combine(m_folder, "drive-logix.csf");
            File.WriteAllBytes(path, data.ToArray());

            IDsiParametersClass parameters = OpenParameters(path);
            Assert.Equal("12.3", parameters.Items[1].ScaledValue.Data.String);
            Assert.Equal("400", parameters.Items[3].ScaledValue.Data.String);
        }

        [Fact]
        public void FilesThatAreNotDriveFilesAreRefused()
        {
            string text = Path.Combine(m_folder, "list.csf");
            File.WriteAllText(text, "Parameter list exported as text, not a configuration file.");
            Result refused = Import(text).Result;
            Assert.False(refused.IsSuccess());
            Assert.Contains("unsupported format version", refused.Message);
            Assert.Contains(text, refused.Message);

            // Format version 3 is older than the header layouts the reader knows.
            Assert.False(Import(WriteCsf(3, 1, 2, 3)).Result.IsSuccess());

            string notCompound = Path.Combine(m_folder, "list.dno");
            File.WriteAllText(notCompound, "not a compound file");
            refused = Import(notCompound).Result;
            Assert.False(refused.IsSuccess());
            Assert.Contains("not a valid device storage file", refused.Message);
        }

        private static Response<INode> Import(string file)
        {
            var importers = ObjectCatalog.Default.GetAllObjects<IFileImport>((name, info) => name.StartsWith("Import_", StringComparison.OrdinalIgnoreCase), "ImportDevice");
            foreach (var importer in importers.Data)
            {
                if (string.Equals(importer.Item.FileExtension, Path.GetExtension(file), StringComparison.OrdinalIgnoreCase))
                    return importer.Item.Import(file, null);
            }
            throw new ArgumentException("no importer for " + file);
        }

        private static IDsiParametersClass OpenParameters(string file)
        {
            Response<INode> opened = Import(file);
            if (!opened.Result.IsSuccess())
            {
                var text = new StringWriter();
                opened.Result.WriteLoggingMessage(text);
                Assert.True(false, "the drive file did not open: " + text);
            }
            return ((IDsiModule)opened.Data.PrimaryModule).Parameters;
        }

        /// <summary>
        /// A .dno for the drive on port 0: storage "Port_0", streams of length-prefixed UTF-16
        /// strings. P1 and P2 are 0.1 s steps up to 600.0 s, P3 volts; the user's values are 15.0 s,
        /// 20.0 s and 460 V.
        /// </summary>
        private string WriteDno()
        {
            string path = Path.Combine(m_folder, "drive.dno");
            using (RootStorage root = RootStorage.Create(path))
            {
                Storage port = root.CreateStorage("Port_0");
                // storage version 2, file version, date, time
                Strings(port, "StorageVersion", "2", "1.0", "12/14/26", "02:00:00");
                // definition block (hex words): structure 1, class 5 (DSI), family 0x27, language 0,
                // config 1, brand 1, customization 0 and 0, charset 1, series 'A', firmware 0x0101,
                // two port types, one instance of revision 1; then the family, config and
                // customization texts, no instance texts, support bits, no ports, extended bits, no
                // access levels, SI driver code, auxiliary bits
                Strings(port, "SchemaLevel", "0001000500270000000100010000000000010041010120200001" + "0001",
                    "Import Test Drive", "480V", "", "0", "0", "@", "0", "0", "0", "0");
                Strings(port, "DataTableStatistics", "3;0;0;3;0;3");
                // number;name;units;default;min;max (hex);type 3 (word);flags 29 (unsigned,
                // stored, writable);access;help;seven scale links;mult;div;base;offset (hex);
                // conversion;decimals
                Strings(port, "BaseParameterData", "3",
                    "1;Accel Time 1;Secs;64;0;1770;3;29;0;0;0;0;0;0;0;0;0;1;1;1;0;0;1",
                    "2;Decel Time 1;Secs;64;0;1770;3;29;0;0;0;0;0;0;0;0;0;1;1;1;0;0;1",
                    "3;Motor NP Volts;VAC;F0;14;258;3;29;0;0;0;0;0;0;0;0;0;1;1;1;0;0;0", "0");
                Strings(port, "FileGroupElementData", "1", "1;5;1;Basic;1;0;0;0;1;0", "1;5;1;1;Ramps;3;0;0;0;1;0", "1,2,3");
                // the user's values: number;source;value (hex);alias;comment
                Strings(port, "UserParameterData", "3", "1;0;96;@;@", "2;0;C8;@;@", "3;0;1CC;@;@");
                Strings(port, "UserProjectData", "0", "@", "@", "Static assembly info:00120001", "User defined text: Conveyor 3", "0", "@", "0");
            }
            return path;
        }

        private static void Strings(Storage storage, string name, params string[] texts)
        {
            using (CfbStream stream = storage.CreateStream(name))
            using (var writer = new BinaryWriter(stream, Encoding.Unicode))
            {
                foreach (string text in texts)
                {
                    writer.Write(text.Length * 2 + 2);
                    writer.Write(text.ToCharArray());
                    writer.Write('\0');
                }
            }
        }

        /// <summary>
        /// A .csf of the given format version with the drive on port 0: file header, instance
        /// header, and three 66-byte blocks (two header blocks, one block of parameter values:
        /// class 3, attribute 9, from instance 1 on).
        /// </summary>
        private string WriteCsf(ushort formatVersion, params ushort[] values)
        {
            var data = new List<byte>();
            void Word(int value) => data.AddRange(BitConverter.GetBytes((ushort)value));
            void Block(int number, List<byte> content)
            {
                Word(number);
                data.AddRange(content);
                data.AddRange(new byte[64 - content.Count]);
            }
            List<byte> Text16(string text) => new List<byte>(Encoding.ASCII.GetBytes(text.PadRight(16)));

            // file header: version, instances, upload of one drive's parameters, DPI protocol
            Word(formatVersion); Word(1); Word(1); data.AddRange(new byte[8]);
            // instance header: port, instance, storage, vendor, family, config, revision, custom code
            // and revision, rating code, not virtual, not dual, no DeviceLogix data, three blocks
            Word(0); Word(1); Word(0); Word(1); Word(0x27); Word(1); Word(1); Word(0); Word(0);
            data.AddRange(new byte[4 + 2 + 4]); Word(3);

            var header1 = new List<byte> { 3, 0, 1, 0, 0x27, 1, (byte)'A', 1, 1, 1, 0, 0, 0, 0, 0, 0 };
            header1.AddRange(new byte[16]);
            header1.AddRange(Text16("Import Test"));
            Block(0, header1);
            var header2 = Text16("Test Drive");
            header2.AddRange(new byte[] { 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
            header2.AddRange(Text16("480V"));
            Block(1, header2);
            var values3 = new List<byte> { 3, 1, 0, 9 };
            foreach (ushort value in values)
            {
                values3.Add(2);
                values3.AddRange(BitConverter.GetBytes(value));
            }
            values3.AddRange(new byte[] { 0, 0 });
            Block(2, values3);

            string path = Path.Combine(m_folder, "drive-v" + formatVersion + ".csf");
            File.WriteAllBytes(path, data.ToArray());
            return path;
        }

        private static string Catalog(string items)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><ParserRev>1</ParserRev>" + items + "</Information>";
        }
    }
}

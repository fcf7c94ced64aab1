using System;
using System.IO;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using Xunit;
using static DriveModel.Tests.DrivePackage;

namespace DriveModel.Tests
{
    /// <summary>
    /// The DPI drive model (125) on an offline drive file (.iuux) written here in the plainest form
    /// its loader reads: the drive's definition (device info, three parameters with their limits,
    /// their English names) and the values of two parameters. The object catalog that says which
    /// node and module data types a DPI id uses is written to a temporary Config4 folder. Loading a
    /// file installs its definition in the model's data folder, as the product does.
    /// </summary>
    [Collection("DPI offline drive")]
    public class DpiOfflineDriveTests : IClassFixture<DpiOfflineDriveTests.DriveFiles>
    {
        private readonly DriveFiles m_files;

        public DpiOfflineDriveTests(DriveFiles files)
        {
            m_files = files;
        }

        [Fact]
        public void TwoParametersChangedInTheFileAreThereWhenItIsLoadedAgain()
        {
            string saved = Path.Combine(m_files.Folder, "drive-saved.iuux");
            using (INode node = Load(m_files.DriveFile))
            {
                IDpiParametersClass parameters = ((IDpiModule)node.PrimaryModule).Parameters;
                Assert.Equal("Demo DPI Drive", ((IDpiModule)node.PrimaryModule).DeviceInfo.FamilyText);
                Assert.Equal("Accel Time 1", parameters.Items[1].Name.Data.Value);
                Assert.Equal("5.0", parameters.Items[1].ScaledValue.Data.String);
                Assert.Equal("20.0", parameters.Items[2].ScaledValue.Data.String);

                Assert.True(Write(parameters.Items[1], "7.5").IsSuccess());
                Assert.True(Write(parameters.Items[2], "12.5").IsSuccess());
                Assert.True(new IuuxExport().Export(node.PrimaryModule, FileCompatibility.Node, saved).IsSuccess());
            }

            using (INode node = Load(saved))
            {
                IDpiParametersClass parameters = ((IDpiModule)node.PrimaryModule).Parameters;
                Assert.Equal("7.5", parameters.Items[1].ScaledValue.Data.String);
                Assert.Equal("12.5", parameters.Items[2].ScaledValue.Data.String);
                Assert.Equal("480", parameters.Items[3].ScaledValue.Data.String);
            }
        }

        [Fact]
        public void AValueOutsideTheParametersLimitsIsRefusedAndTheLimitsThemselvesAreTaken()
        {
            using (INode node = Load(m_files.DriveFile))
            {
                IDpiParameterItem accel = ((IDpiModule)node.PrimaryModule).Parameters.Items[1];
                Assert.Equal("0.1", accel.MinimumScaledData.Data.String);
                Assert.Equal("360.0", accel.MaximumScaledData.Data.String);

                Result above = Write(accel, "360.1");
                Assert.False(above.IsSuccess());
                Result below = Write(accel, "0.0");
                Assert.False(below.IsSuccess());
                Assert.Equal("5.0", accel.ScaledValue.Data.String);

                Assert.True(Write(accel, "360.0").IsSuccess());
                Assert.True(Write(accel, "0.1").IsSuccess());
                Assert.Equal("0.1", accel.ScaledValue.Data.String);
            }
        }

        private static INode Load(string file)
        {
            Response<INode> loaded = new IuuxImport().Import(file, null);
            if (!loaded.Result.IsSuccess())
            {
                var text = new StringWriter();
                loaded.Result.WriteLoggingMessage(text);
                Assert.True(false, "the drive file did not load: " + text);
            }
            return loaded.Data;
        }

        private static Result Write(IDpiParameterItem parameter, string text)
        {
            var parsed = parameter.ScaledValue.TryGetValue(text);
            if (!parsed.Result.IsSuccess())
                return parsed.Result;
            return parameter.ScaledValue.SynchronousWrite(parsed.Data);
        }

        /// <summary>
        /// Writes the catalog and the drive file once for the class, and points the model's object
        /// catalog at the catalog (the product reads it from its install folder).
        /// </summary>
        public sealed class DriveFiles : IDisposable
        {
            // Id parts of the drive: DPI (T3 S1), brand 1, family 0x20, custom 0, config 1,
            // custom revision 0, firmware 1.1; the catalog and database file names carry the hash
            // of those parts (5AA399F7 for T3-S1-B1, 3190501D for the whole id).
            private const string Id = "T3-S1-B1-F20-C0-G1-R0-M1-m1-";
            private const string Dpi = "LORLEVEX.Model.DPI";
            private const string ParametersGuid = "e7e01320-e8b3-45c8-aba4-2882ab5f5650";

            private static readonly string[] s_moduleData =
            {
                "3a46fc56-9e5a-4eb2-a915-a0930252cd3d|CipAccess.DpiCipAccessClass",
                "dab390e8-43f1-4fc2-9118-40c7b66563e0|Config.DpiConfigClass",
                "c452d62c-ac47-4493-bae2-fd4af9eb1e8e|ControlIo.DpiControlIoClass",
                "e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b|DeviceInfo.DpiDeviceInfoClass",
                "dcafe153-943c-4ba9-91c8-52073041f1aa|DeviceLanguage.DpiDeviceLanguageClass",
                "62b92289-ccf6-421f-9cac-aa0c5b54645f|DeviceLogix.DpiDeviceLogixClass",
                "8cc8f8d6-326f-416b-a441-9a1c7454e51a|Diagnostics.DpiDiagnosticsClass",
                "30bc1392-0958-44b5-aec9-cbc0ef416471|DisplayLanguage.DpiDisplayLanguageClass",
                "42f4ec51-7da7-454e-b6c2-b6b047b58657|DynamicPeripheral.DpiDynamicPeripheralClass",
                "30668737-d9d1-45b5-bf19-822a150eccec|File.DpiFileClass",
                "71397785-a327-4e26-b900-e238db0a9297|FileGroups.DpiFileGroupsClass",
                ParametersGuid + "|Parameters.DpiParametersClass",
                "11fedf0b-0704-4c37-aab0-667b17a8c9f5|Password.DpiPasswordClass",
                "de0256a2-451a-42a8-a55c-52613a022258|PeripheralPorts.DpiPeripheralPortsClass",
                "c9ffd24f-4433-428d-b5d7-374892424ada|PortVerification.DpiPortVerificationClass",
                "6385917d-9b57-4cd9-a44b-f1d56c77562a|ProcessDisplay.DpiProcessDisplayClass",
                "e7dde3ac-5a80-4da9-8a9f-5f991f0b81b9|RatingTable.DpiRatingTableClass",
                "87845762-fb32-44dd-8335-dac850329735|Router.DpiRouterClass",
                "f613a62f-ffb9-4c45-9539-399a23b1224c|StatusEvent.DpiAlarmsClass",
                "02fae38c-5b12-4cad-9d10-c11045a23040|StatusEvent.DpiFaultsClass",
                "d4d2f9a8-0e7d-44c0-9ca4-88215eb96a71|StatusEvent.DpiStatusEventClass",
                "0a050c6e-412b-4850-ab04-c6df7713c40a|Time.DpiTimeClass",
            };

            public string Folder { get; }
            public string DriveFile { get; }

            public DriveFiles()
            {
                Folder = Path.Combine(Path.GetTempPath(), "DpiOfflineDriveTests-" + Guid.NewGuid().ToString("N"));
                string brandFolder = Path.Combine(Folder, "Config4", "T3", "S1", "B1");
                Directory.CreateDirectory(brandFolder);
                File.WriteAllText(Path.Combine(brandFolder, "N_5AA399F7.iux"), NodeCatalog());
                File.WriteAllText(Path.Combine(brandFolder, "D_5AA399F7.iux"), ModuleDataCatalog());
                typeof(ObjectCatalog).GetProperty("Default").GetSetMethod(true)
                    .Invoke(null, new object[] { new ObjectCatalog(Path.Combine(Folder, "Config4") + Path.DirectorySeparatorChar) });

                DriveFile = Path.Combine(Folder, "drive.iuux");
                File.WriteAllBytes(DriveFile, Package(
                    ("_Header.xml", Text(Part("LORLEVEX.Model.DPI.Node.DpiNode", Dpi, "_Header", "<FileName>drive.iuux</FileName>",
                        "<Ports><PortX PortNum=\"0\" RealIndex=\"0\" VirtIndex=\"FFFFFFFF\" /></Ports>"))),
                    ("DatabaseData/Database_0/D_3190501D.iudx", Package(
                        ("_Header.xml", Text(Part("LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header", "<FileName>D_3190501D.iudx</FileName>", ""))),
                        ("e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b.xml", Text(Part(Dpi + ".DeviceInfo.DpiDeviceInfoClass", Dpi, "e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b", "",
                            "<FamilyText>Demo DPI Drive</FamilyText><ConfigText>400V</ConfigText><SupportBits>0</SupportBits>"))),
                        // Desc 81103: 2-byte value, one decimal place, writable, editable offline;
                        // MinMaxDflt is min, max, default of the stored (unscaled) value, in hex.
                        (ParametersGuid + ".xml", Text(Part(Dpi + ".Parameters.DpiParametersClass", Dpi, ParametersGuid, "",
                            "<Parameters><ParamX Num=\"1\" Desc=\"81103\" MinMaxDflt=\"1,E10,64\" /><ParamX Num=\"2\" Desc=\"81103\" MinMaxDflt=\"1,E10,64\" />" +
                            "<ParamX Num=\"3\" Desc=\"80103\" MinMaxDflt=\"0,3E8,1E0\" /></Parameters>"))))),
                    // The English names, the display language's custom database (L_0.dlf).
                    ("DatabaseData/Database_0/E_khO8MFgJtUSuycvA70FkcQ==/L_0.dlf", Package(
                        ("_Header.xml", Text(Part(Dpi + ".DisplayLanguage.DpiDisplayLanguageClass", Dpi, "_Header",
                            "<FileName>L_0.dlf</FileName><DataGuid>30bc1392-0958-44b5-aec9-cbc0ef416471</DataGuid>", ""))),
                        (ParametersGuid + ".xml", Text(Part(Dpi + ".Parameters.DpiParametersClass", Dpi, ParametersGuid, "",
                            "<Parameters><ParamX Num=\"1\" Name=\"Accel Time 1\" Units=\"Secs\" /><ParamX Num=\"2\" Name=\"Decel Time 1\" Units=\"Secs\" />" +
                            "<ParamX Num=\"3\" Name=\"Motor NP Volts\" Units=\"VAC\" /></Parameters>"))))),
                    // The drive's values: P1 = 5.0 s (0x32), P2 = 20.0 s (0xC8).
                    ("ModuleConfig/Module_0/D_3190501D.iucx", Package(
                        ("_Header.xml", Text(Part("LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header",
                            "<FileName>D_3190501D.iucx</FileName><ModulePath2>Port_0_Real</ModulePath2>", ""))),
                        (ParametersGuid + ".xml", Text(Part(Dpi + ".Parameters.DpiParametersClass", Dpi, ParametersGuid, "",
                            "<Parameters><ParamX Num=\"1\" Value=\"32\" /><ParamX Num=\"2\" Value=\"C8\" /></Parameters>")))))));
            }

            public void Dispose()
            {
                try { Directory.Delete(Folder, true); }
                catch (IOException) { }
            }

            private static string NodeCatalog()
            {
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><ParserRev>1</ParserRev>" +
                       "<Node Type=\"LORLEVEX.Model.DPI.Node.DpiNode\" Assembly=\"" + Dpi + "\"><Brand>1</Brand>" +
                       "<Strings><String For=\"CatalogOrganizationSet\" ID=\"Drives\"><Text LCID=\"1033\">Drives</Text></String></Strings>" +
                       "<PeripheralIdentitySet /><CatalogOrganizationSet ID=\"Drives\"><ModuleIdentity><FamilyCode>0x20</FamilyCode></ModuleIdentity></CatalogOrganizationSet></Node>" +
                       "<NodeUtility Type=\"LORLEVEX.Model.DPI.Node.DpiNodeUtility\" Assembly=\"" + Dpi + "\"><Brand>1</Brand>" +
                       "<ModulesByConfig><ModuleIdentity><FamilyCode>0x20</FamilyCode></ModuleIdentity></ModulesByConfig></NodeUtility></Information>";
            }

            private static string ModuleDataCatalog()
            {
                var text = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><ParserRev>1</ParserRev>");
                foreach (string entry in s_moduleData)
                {
                    string[] parts = entry.Split('|');
                    text.Append("<ModuleData ID=\"" + parts[0] + "\" Type=\"" + Dpi + "." + parts[1] + "\" Assembly=\"" + Dpi + "\" />");
                }
                text.Append("<ModuleData ID=\"384e105c-288b-4115-bc13-b97927683bc0\" Type=\"LORLEVEX.Model.Core.AddIns.NameDescription.NameDescriptionClass\" Assembly=\"LORLEVEX.Model.Core.AddIns\" />");
                return text.Append("</Information>").ToString();
            }

            private static string Part(string type, string assembly, string partName, string core, string data)
                => DrivePackage.Part(Id, type, assembly, partName, core, data);
        }
    }
}

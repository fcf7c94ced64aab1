using System;
using System.IO;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using Xunit;
using static DriveModel.Tests.DrivePackage;

namespace DriveModel.Tests
{
    /// <summary>
    /// The DSI drive model (277) on an offline drive file (.iuux) written here in the plainest form
    /// its loader reads: device info, four parameters with their limits and scaling, their English
    /// names, and the values of two parameters. Files are opened and saved as the program does, by
    /// the importer or exporter that the object catalog lists for the extension (.iuux, and .pf5
    /// for the USB application files of the 520-series drives). The catalog is written to a
    /// temporary Config4 folder; it shares the collection of the DPI tests because both point the
    /// model's one object catalog at their own folder.
    /// </summary>
    [Collection("DPI offline drive")]
    public class DsiOfflineDriveTests : IClassFixture<DsiOfflineDriveTests.DriveFiles>
    {
        private readonly DriveFiles m_files;

        public DsiOfflineDriveTests(DriveFiles files)
        {
            m_files = files;
        }

        [Fact]
        public void TwoParametersChangedInTheFileAreThereWhenItIsOpenedAgain()
        {
            string saved = Path.Combine(m_files.Folder, "drive-saved.iuux");
            using (INode node = Open(m_files.DriveFile))
            {
                IDsiParametersClass parameters = ((IDsiModule)node.PrimaryModule).Parameters;
                Assert.Equal("Demo DSI Drive", ((IDsiModule)node.PrimaryModule).DeviceInfo.FamilyText);
                Assert.Equal("Accel Time 1", parameters.Items[1].Name.Data.Value);
                Assert.Equal("5.0", parameters.Items[1].ScaledValue.Data.String);
                Assert.Equal("20.0", parameters.Items[2].ScaledValue.Data.String);

                Assert.True(Write(parameters.Items[1], "7.5").IsSuccess());
                Assert.True(Write(parameters.Items[2], "12.5").IsSuccess());
                Assert.True(FileImportExport.ExportNode(saved, node).IsSuccess());
            }

            using (INode node = Open(saved))
            {
                IDsiParametersClass parameters = ((IDsiModule)node.PrimaryModule).Parameters;
                Assert.Equal("7.5", parameters.Items[1].ScaledValue.Data.String);
                Assert.Equal("12.5", parameters.Items[2].ScaledValue.Data.String);
                Assert.Equal("240", parameters.Items[3].ScaledValue.Data.String);
            }
        }

        [Fact]
        public void AStartOfControlThatFailsLeavesTheNodeNotControlling()
        {
            using (INode node = Open(m_files.DriveFile))
            {
                var control = ((LORLEVEX.Model.StdDrive.Node.IStdDriveNode)node).Control;
                Exception thrown;
                using (var token = new TaskToken())
                {
                    thrown = Record.Exception(() => control.StartControl(token));
                }
                Assert.NotNull(thrown);
                Assert.False(control.IsControlling, "the node reports controlling after a failed start: " + thrown.GetType().Name + ": " + thrown.Message);
            }
        }

        [Fact]
        public void AUsbApplicationFileCarriesTheChangedParametersToANewDrive()
        {
            string pf5 = Path.Combine(m_files.Folder, "drive.pf5");
            using (INode node = Open(m_files.DriveFile))
                Assert.True(FileImportExport.ExportNode(pf5, node).IsSuccess());

            // Only values that differ from the default are written, as internal values.
            string text = File.ReadAllText(pf5);
            Assert.Contains("<Drive Brand=\"1\" Family=\"41\" Config=\"1\" MajorRev=\"1\" MinorRev=\"1\">", text);
            Assert.Contains("<Parameter Instance=\"1\">50</Parameter>", text);
            Assert.Contains("<Parameter Instance=\"2\">200</Parameter>", text);
            Assert.DoesNotContain("Instance=\"3\"", text);

            using (INode node = Open(pf5))
            {
                IDsiParametersClass parameters = ((IDsiModule)node.PrimaryModule).Parameters;
                Assert.Equal("5.0", parameters.Items[1].ScaledValue.Data.String);
                Assert.Equal("20.0", parameters.Items[2].ScaledValue.Data.String);
                Assert.Equal("240", parameters.Items[3].ScaledValue.Data.String);
            }
        }

        [Fact]
        public void AValueOutsideTheParametersLimitsIsRefusedAndTheLimitsThemselvesAreTaken()
        {
            using (INode node = Open(m_files.DriveFile))
            {
                IDsiParameterItem accel = ((IDsiModule)node.PrimaryModule).Parameters.Items[1];
                Assert.Equal("0.1", accel.MinimumScaledData.Data.String);
                Assert.Equal("600.0", accel.MaximumScaledData.Data.String);

                Assert.False(Write(accel, "600.1").IsSuccess());
                Assert.False(Write(accel, "0.0").IsSuccess());
                Assert.Equal("5.0", accel.ScaledValue.Data.String);

                Assert.True(Write(accel, "600.0").IsSuccess());
                Assert.True(Write(accel, "0.1").IsSuccess());
                Assert.Equal(1, accel.InternalValue.Data.Value.Value);
            }
        }

        [Fact]
        public void TheScaledValueIsTheInternalValuePlusOffsetTimesBaseAndMultiplierOverDivisor()
        {
            using (INode node = Open(m_files.DriveFile))
            {
                // P4: base 2, multiplier 5, divisor 10, offset 3; internal default 7.
                IDsiParameterItem speed = ((IDsiModule)node.PrimaryModule).Parameters.Items[4];
                Assert.Equal("10.0", speed.ScaledValue.Data.String);
                Assert.Equal("3.0", speed.MinimumScaledData.Data.String);

                Assert.True(Write(speed, "12.0").IsSuccess());
                Assert.Equal(9, speed.InternalValue.Data.Value.Value);
                Assert.Equal("12.0", speed.ScaledValue.Data.String);
            }
        }

        private static INode Open(string file)
        {
            Response<INode> opened = FileImportExport.ImportNode(file, null);
            if (!opened.Result.IsSuccess())
            {
                var text = new StringWriter();
                opened.Result.WriteLoggingMessage(text);
                Assert.True(false, "the drive file did not open: " + text);
            }
            return opened.Data;
        }

        private static Result Write(IDsiParameterItem parameter, string text)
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
            // Id parts of the drive: DSI (T3 S2), brand 1, family 0x29, config 1, firmware 1.1;
            // the catalog files carry the hash of T3-S2-B1 (2D3D4B07), the database files the hash
            // of the whole id (FCB43C8C).
            private const string Id = "T3-S2-B1-F29-G1-M1-m1-";
            private const string Dsi = "LORLEVEX.Model.DSI";
            private const string ParametersGuid = "e7e0131f-e8b3-45c8-aba4-2882ab5f5650";
            private const string DisplayLanguageGuid = "6114e665-3bdc-4c0c-b0dc-d6cb5115b81f";

            private static readonly string[] s_moduleData =
            {
                "55F4EA9A-3679-4E79-972E-E193D5C0DC0D|ControlIo.DsiControlIoClass",
                "28b56e22-1679-4f27-807c-65a59dde6a33|DeviceInfo.DsiDeviceInfoClass",
                "56D4ECDB-C73D-493F-9946-0B0F834E4938|DeviceLanguage.DsiDeviceLanguageClass",
                "6f5b71d4-2707-4bb0-b8f4-e34180d2217f|Diagnostics.DsiDiagnosticsClass",
                DisplayLanguageGuid + "|DisplayLanguage.DsiDisplayLanguageClass",
                "FB66B1B7-D505-4A62-A8E3-6FD05C118F8A|DpiExtensions.DsiDpiExtensionsClass",
                "ae9f14a7-f0b5-4a65-9c43-edfa9d3c329d|Faults.DsiFaultsClass",
                "46bcb807-5b00-4f0d-9a8c-aec8bebe0bc7|FileGroups.DsiFileGroupsClass",
                "EBB762EF-35D4-41B2-B11F-92401AF34D83|HostInfo.DsiHostInfoClass|<IsPf520 />",
                ParametersGuid + "|Parameters.DsiParametersClass",
            };

            public string Folder { get; }
            public string DriveFile { get; }

            public DriveFiles()
            {
                Folder = Path.Combine(Path.GetTempPath(), "DsiOfflineDriveTests-" + Guid.NewGuid().ToString("N"));
                string config4 = Path.Combine(Folder, "Config4");
                string brandFolder = Path.Combine(config4, "T3", "S2", "B1");
                Directory.CreateDirectory(brandFolder);
                File.WriteAllText(Path.Combine(brandFolder, "N_2D3D4B07.iux"), Catalog(
                    "<Node Type=\"" + Dsi + ".Node.DsiNode\" Assembly=\"" + Dsi + "\"><Brand>1</Brand>" +
                    "<Strings><String For=\"CatalogOrganizationSet\" ID=\"Drives\"><Text LCID=\"1033\">Drives</Text></String></Strings></Node>" +
                    "<NodeUtility Type=\"" + Dsi + ".Node.DsiNodeUtility\" Assembly=\"" + Dsi + "\"><Brand>1</Brand></NodeUtility>"));
                var moduleData = new StringBuilder();
                foreach (string entry in s_moduleData)
                {
                    string[] parts = entry.Split('|');
                    moduleData.Append("<ModuleData ID=\"" + parts[0] + "\" Type=\"" + Dsi + "." + parts[1] + "\" Assembly=\"" + Dsi + "\">" +
                                      (parts.Length > 2 ? parts[2] : "") + "</ModuleData>");
                }
                moduleData.Append("<ModuleData ID=\"384e105c-288b-4115-bc13-b97927683bc0\" Type=\"LORLEVEX.Model.Core.AddIns.NameDescription.NameDescriptionClass\" Assembly=\"LORLEVEX.Model.Core.AddIns\" />");
                File.WriteAllText(Path.Combine(brandFolder, "D_2D3D4B07.iux"), Catalog(moduleData.ToString()));
                File.WriteAllText(Path.Combine(config4, "Import_Files.iux"), Catalog(
                    "<ImportDevice Type=\"LORLEVEX.Model.Core.Iuxml.IuuxImport\" Assembly=\"LORLEVEXModelCore\" />" +
                    "<ImportDevice Type=\"" + Dsi + "._520UsbApp.ImportPf5\" Assembly=\"" + Dsi + "\" />"));
                File.WriteAllText(Path.Combine(config4, "Export_Files.iux"), Catalog(
                    "<ExportDevice Type=\"LORLEVEX.Model.Core.Iuxml.IuuxExport\" Assembly=\"LORLEVEXModelCore\" />" +
                    "<ExportDevice Type=\"" + Dsi + "._520UsbApp.ExportPf5\" Assembly=\"" + Dsi + "\" />"));
                typeof(ObjectCatalog).GetProperty("Default").GetSetMethod(true)
                    .Invoke(null, new object[] { new ObjectCatalog(config4 + Path.DirectorySeparatorChar) });

                string language = "E_" + Convert.ToBase64String(new Guid(DisplayLanguageGuid).ToByteArray());
                DriveFile = Path.Combine(Folder, "drive.iuux");
                File.WriteAllBytes(DriveFile, Package(
                    ("_Header.xml", Text(Part(Dsi + ".Node.DsiNode", Dsi, "_Header", "<FileName>drive.iuux</FileName>",
                        "<Ports><PortX PortNum=\"0\" RealIndex=\"0\" /></Ports>"))),
                    ("DatabaseData/Database_0/D_FCB43C8C.iudx", Package(
                        ("_Header.xml", Text(Part("LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header", "<FileName>D_FCB43C8C.iudx</FileName>", ""))),
                        ("28b56e22-1679-4f27-807c-65a59dde6a33.xml", Text(Part(Dsi + ".DeviceInfo.DsiDeviceInfoClass", Dsi, "28b56e22-1679-4f27-807c-65a59dde6a33", "",
                            "<FamilyText>Demo DSI Drive</FamilyText><ConfigText>240V</ConfigText>"))),
                        // ParType 1 is an unsigned 16-bit value; MinMaxDflt is min, max, default of the
                        // stored value and Scale is base, multiplier, divisor, offset, all in hex.
                        (ParametersGuid + ".xml", Text(Part(Dsi + ".Parameters.DsiParametersClass", Dsi, ParametersGuid, "",
                            "<Parameters><ParamX Num=\"1\" ParType=\"1\" MinMaxDflt=\"1,1770,64\" Units=\"Secs\" Scale=\"1,1,A,0\" />" +
                            "<ParamX Num=\"2\" ParType=\"1\" MinMaxDflt=\"1,1770,64\" Units=\"Secs\" Scale=\"1,1,A,0\" />" +
                            "<ParamX Num=\"3\" ParType=\"1\" MinMaxDflt=\"0,1F4,F0\" Units=\"VAC\" />" +
                            "<ParamX Num=\"4\" ParType=\"1\" MinMaxDflt=\"0,64,7\" Units=\"Hz\" Scale=\"2,5,A,3\" /></Parameters>"))))),
                    // The English names, the display language's custom database (L_0.dlf).
                    ("DatabaseData/Database_0/" + language + "/L_0.dlf", Package(
                        ("_Header.xml", Text(Part(Dsi + ".DisplayLanguage.DsiDisplayLanguageClass", Dsi, "_Header",
                            "<FileName>L_0.dlf</FileName><DataGuid>" + DisplayLanguageGuid + "</DataGuid>", ""))),
                        (ParametersGuid + ".xml", Text(Part(Dsi + ".Parameters.DsiParametersClass", Dsi, ParametersGuid, "",
                            "<Parameters><ParamX Num=\"1\" Name=\"Accel Time 1\" /><ParamX Num=\"2\" Name=\"Decel Time 1\" />" +
                            "<ParamX Num=\"3\" Name=\"Motor NP Volts\" /><ParamX Num=\"4\" Name=\"Speed Offset\" /></Parameters>"))))),
                    // The drive's values: P1 = 5.0 s (0x32), P2 = 20.0 s (0xC8).
                    ("ModuleConfig/Module_0/D_FCB43C8C.iucx", Package(
                        ("_Header.xml", Text(Part("LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header",
                            "<FileName>D_FCB43C8C.iucx</FileName><ModulePath2>Port_0</ModulePath2>", ""))),
                        (ParametersGuid + ".xml", Text(Part(Dsi + ".Parameters.DsiParametersClass", Dsi, ParametersGuid, "",
                            "<Parameters><ParamX Num=\"1\" Value=\"32\" /><ParamX Num=\"2\" Value=\"C8\" /></Parameters>")))))));
            }

            public void Dispose()
            {
                try { Directory.Delete(Folder, true); }
                catch (IOException) { }
            }

            private static string Catalog(string items)
            {
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><ParserRev>1</ParserRev>" + items + "</Information>";
            }

            private static string Part(string type, string assembly, string partName, string core, string data)
                => DrivePackage.Part(Id, type, assembly, partName, core, data);
        }
    }
}

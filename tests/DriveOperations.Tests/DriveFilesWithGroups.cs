using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using Xunit;
using static DriveModel.Tests.DrivePackage;

namespace DriveOperations.Tests
{
    [CollectionDefinition("Drive files with groups")]
    public class DriveFilesCollection : ICollectionFixture<DriveFilesWithGroups>
    {
    }

    /// <summary>
    /// Offline drive files in the plainest form the drive models read (as in the drive model tests),
    /// each with a parameter file of groups: a DPI drive (family 0x22) with the fixed groups Ramps
    /// (P1, P2) and Motor Data (P3), and a DSI drive (family 0x2E) with the fixed group Ramps and the
    /// editable custom group User Group 1 (four empty slots). The object catalog for both is written
    /// to a temporary Config4 folder.
    /// </summary>
    public sealed class DriveFilesWithGroups : IDisposable
    {
        private const string Dpi = "LORLEVEX.Model.DPI";
        private const string Dsi = "LORLEVEX.Model.DSI";
        private const string DpiId = "T3-S1-B1-F22-C0-G1-R0-M1-m1-";
        private const string DsiId = "T3-S2-B1-F2E-G1-M1-m1-";
        private const string DpiParameters = "e7e01320-e8b3-45c8-aba4-2882ab5f5650";
        private const string DsiParameters = "e7e0131f-e8b3-45c8-aba4-2882ab5f5650";
        private const string DpiFileGroups = "71397785-a327-4e26-b900-e238db0a9297";
        private const string DsiFileGroups = "46bcb807-5b00-4f0d-9a8c-aec8bebe0bc7";
        private const string DsiDisplayLanguage = "6114e665-3bdc-4c0c-b0dc-d6cb5115b81f";

        private static readonly string[] s_dpiModuleData =
        {
            "3a46fc56-9e5a-4eb2-a915-a0930252cd3d|CipAccess.DpiCipAccessClass", "dab390e8-43f1-4fc2-9118-40c7b66563e0|Config.DpiConfigClass",
            "c452d62c-ac47-4493-bae2-fd4af9eb1e8e|ControlIo.DpiControlIoClass", "e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b|DeviceInfo.DpiDeviceInfoClass",
            "dcafe153-943c-4ba9-91c8-52073041f1aa|DeviceLanguage.DpiDeviceLanguageClass", "62b92289-ccf6-421f-9cac-aa0c5b54645f|DeviceLogix.DpiDeviceLogixClass",
            "8cc8f8d6-326f-416b-a441-9a1c7454e51a|Diagnostics.DpiDiagnosticsClass", "30bc1392-0958-44b5-aec9-cbc0ef416471|DisplayLanguage.DpiDisplayLanguageClass",
            "42f4ec51-7da7-454e-b6c2-b6b047b58657|DynamicPeripheral.DpiDynamicPeripheralClass", "30668737-d9d1-45b5-bf19-822a150eccec|File.DpiFileClass",
            DpiFileGroups + "|FileGroups.DpiFileGroupsClass", DpiParameters + "|Parameters.DpiParametersClass",
            "11fedf0b-0704-4c37-aab0-667b17a8c9f5|Password.DpiPasswordClass", "de0256a2-451a-42a8-a55c-52613a022258|PeripheralPorts.DpiPeripheralPortsClass",
            "c9ffd24f-4433-428d-b5d7-374892424ada|PortVerification.DpiPortVerificationClass", "6385917d-9b57-4cd9-a44b-f1d56c77562a|ProcessDisplay.DpiProcessDisplayClass",
            "e7dde3ac-5a80-4da9-8a9f-5f991f0b81b9|RatingTable.DpiRatingTableClass", "87845762-fb32-44dd-8335-dac850329735|Router.DpiRouterClass",
            "f613a62f-ffb9-4c45-9539-399a23b1224c|StatusEvent.DpiAlarmsClass", "02fae38c-5b12-4cad-9d10-c11045a23040|StatusEvent.DpiFaultsClass",
            "d4d2f9a8-0e7d-44c0-9ca4-88215eb96a71|StatusEvent.DpiStatusEventClass", "0a050c6e-412b-4850-ab04-c6df7713c40a|Time.DpiTimeClass",
        };

        private static readonly string[] s_dsiModuleData =
        {
            "55F4EA9A-3679-4E79-972E-E193D5C0DC0D|ControlIo.DsiControlIoClass", "28b56e22-1679-4f27-807c-65a59dde6a33|DeviceInfo.DsiDeviceInfoClass",
            "56D4ECDB-C73D-493F-9946-0B0F834E4938|DeviceLanguage.DsiDeviceLanguageClass", "6f5b71d4-2707-4bb0-b8f4-e34180d2217f|Diagnostics.DsiDiagnosticsClass",
            DsiDisplayLanguage + "|DisplayLanguage.DsiDisplayLanguageClass", "FB66B1B7-D505-4A62-A8E3-6FD05C118F8A|DpiExtensions.DsiDpiExtensionsClass",
            "ae9f14a7-f0b5-4a65-9c43-edfa9d3c329d|Faults.DsiFaultsClass", DsiFileGroups + "|FileGroups.DsiFileGroupsClass",
            "EBB762EF-35D4-41B2-B11F-92401AF34D83|HostInfo.DsiHostInfoClass|<IsPf520 />", DsiParameters + "|Parameters.DsiParametersClass",
        };

        public string Folder { get; }
        public string DpiFile { get; }
        public string DsiFile { get; }

        public DriveFilesWithGroups()
        {
            Folder = Path.Combine(Path.GetTempPath(), "DriveFilesWithGroups-" + Guid.NewGuid().ToString("N"));
            string config4 = Path.Combine(Folder, "Config4");
            string dpiBrand = Path.Combine(config4, "T3", "S1", "B1");
            string dsiBrand = Path.Combine(config4, "T3", "S2", "B1");
            Directory.CreateDirectory(dpiBrand);
            Directory.CreateDirectory(dsiBrand);
            string drives = "<Strings><String For=\"CatalogOrganizationSet\" ID=\"Drives\"><Text LCID=\"1033\">Drives</Text></String></Strings>";
            File.WriteAllText(Path.Combine(dpiBrand, "N_5AA399F7.iux"), Catalog(
                "<Node Type=\"" + Dpi + ".Node.DpiNode\" Assembly=\"" + Dpi + "\"><Brand>1</Brand>" + drives +
                "<PeripheralIdentitySet /><CatalogOrganizationSet ID=\"Drives\"><ModuleIdentity><FamilyCode>0x22</FamilyCode></ModuleIdentity></CatalogOrganizationSet></Node>" +
                "<NodeUtility Type=\"" + Dpi + ".Node.DpiNodeUtility\" Assembly=\"" + Dpi + "\"><Brand>1</Brand>" +
                "<ModulesByConfig><ModuleIdentity><FamilyCode>0x22</FamilyCode></ModuleIdentity></ModulesByConfig></NodeUtility>"));
            File.WriteAllText(Path.Combine(dpiBrand, "D_5AA399F7.iux"), Catalog(ModuleData(Dpi, s_dpiModuleData)));
            File.WriteAllText(Path.Combine(dsiBrand, "N_2D3D4B07.iux"), Catalog(
                "<Node Type=\"" + Dsi + ".Node.DsiNode\" Assembly=\"" + Dsi + "\"><Brand>1</Brand>" + drives + "</Node>" +
                "<NodeUtility Type=\"" + Dsi + ".Node.DsiNodeUtility\" Assembly=\"" + Dsi + "\"><Brand>1</Brand></NodeUtility>"));
            File.WriteAllText(Path.Combine(dsiBrand, "D_2D3D4B07.iux"), Catalog(ModuleData(Dsi, s_dsiModuleData)));
            File.WriteAllText(Path.Combine(config4, "Import_Files.iux"), Catalog("<ImportDevice Type=\"LORLEVEX.Model.Core.Iuxml.IuuxImport\" Assembly=\"LORLEVEXModelCore\" />"));
            File.WriteAllText(Path.Combine(config4, "Export_Files.iux"), Catalog("<ExportDevice Type=\"LORLEVEX.Model.Core.Iuxml.IuuxExport\" Assembly=\"LORLEVEXModelCore\" />"));
            typeof(ObjectCatalog).GetProperty("Default").GetSetMethod(true)
                .Invoke(null, new object[] { new ObjectCatalog(config4 + Path.DirectorySeparatorChar) });

            string groupNames = "<Files><File Name=\"Motor Control\"><Group Name=\"Ramps\" /><Group Name=\"{0}\" /></File></Files>";
            string names = "<Parameters><ParamX Num=\"1\" Name=\"Accel Time 1\" Units=\"Secs\" /><ParamX Num=\"2\" Name=\"Decel Time 1\" Units=\"Secs\" />" +
                           "<ParamX Num=\"3\" Name=\"Motor NP Volts\" Units=\"VAC\" /></Parameters>";
            // P1 = 5.0 s, P2 = 20.0 s (default 10.0 s).
            string values = "<Parameters><ParamX Num=\"1\" Value=\"32\" /><ParamX Num=\"2\" Value=\"C8\" /></Parameters>";

            DpiFile = Path.Combine(Folder, "dpi.iuux");
            File.WriteAllBytes(DpiFile, Package(
                ("_Header.xml", Text(Part(DpiId, Dpi + ".Node.DpiNode", Dpi, "_Header", "<FileName>dpi.iuux</FileName>",
                    "<Ports><PortX PortNum=\"0\" RealIndex=\"0\" VirtIndex=\"FFFFFFFF\" /></Ports>"))),
                ("DatabaseData/Database_0/D_0000F022.iudx", Package(
                    ("_Header.xml", Text(Part(DpiId, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header", "<FileName>D_0000F022.iudx</FileName>", ""))),
                    ("e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b.xml", Text(Part(DpiId, Dpi + ".DeviceInfo.DpiDeviceInfoClass", Dpi, "e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b", "",
                        "<FamilyText>Demo DPI Drive</FamilyText><ConfigText>400V</ConfigText><SupportBits>20</SupportBits>"))),
                    (DpiParameters + ".xml", Text(Part(DpiId, Dpi + ".Parameters.DpiParametersClass", Dpi, DpiParameters, "",
                        "<Parameters><ParamX Num=\"1\" Desc=\"81103\" MinMaxDflt=\"1,E10,64\" /><ParamX Num=\"2\" Desc=\"81103\" MinMaxDflt=\"1,E10,64\" />" +
                        "<ParamX Num=\"3\" Desc=\"80103\" MinMaxDflt=\"0,3E8,1E0\" /></Parameters>"))),
                    (DpiFileGroups + ".xml", Text(Part(DpiId, Dpi + ".FileGroups.DpiFileGroupsClass", Dpi, DpiFileGroups, "",
                        "<Files><File Desc=\"0\"><Group Desc=\"0\"><Element>1,2</Element></Group><Group Desc=\"0\"><Element>3</Element></Group></File></Files>"))))),
                ("DatabaseData/Database_0/E_khO8MFgJtUSuycvA70FkcQ==/L_0.dlf", Package(
                    ("_Header.xml", Text(Part(DpiId, Dpi + ".DisplayLanguage.DpiDisplayLanguageClass", Dpi, "_Header",
                        "<FileName>L_0.dlf</FileName><DataGuid>30bc1392-0958-44b5-aec9-cbc0ef416471</DataGuid>", ""))),
                    (DpiParameters + ".xml", Text(Part(DpiId, Dpi + ".Parameters.DpiParametersClass", Dpi, DpiParameters, "", names))),
                    (DpiFileGroups + ".xml", Text(Part(DpiId, Dpi + ".FileGroups.DpiFileGroupsClass", Dpi, DpiFileGroups, "", string.Format(groupNames, "Motor Data")))))),
                ("ModuleConfig/Module_0/D_0000F022.iucx", Package(
                    ("_Header.xml", Text(Part(DpiId, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header",
                        "<FileName>D_0000F022.iucx</FileName><ModulePath2>Port_0_Real</ModulePath2>", ""))),
                    (DpiParameters + ".xml", Text(Part(DpiId, Dpi + ".Parameters.DpiParametersClass", Dpi, DpiParameters, "", values)))))));

            string language = "E_" + Convert.ToBase64String(new Guid(DsiDisplayLanguage).ToByteArray());
            DsiFile = Path.Combine(Folder, "dsi.iuux");
            File.WriteAllBytes(DsiFile, Package(
                ("_Header.xml", Text(Part(DsiId, Dsi + ".Node.DsiNode", Dsi, "_Header", "<FileName>dsi.iuux</FileName>",
                    "<Ports><PortX PortNum=\"0\" RealIndex=\"0\" /></Ports>"))),
                ("DatabaseData/Database_0/D_0000F02E.iudx", Package(
                    ("_Header.xml", Text(Part(DsiId, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header", "<FileName>D_0000F02E.iudx</FileName>", ""))),
                    ("28b56e22-1679-4f27-807c-65a59dde6a33.xml", Text(Part(DsiId, Dsi + ".DeviceInfo.DsiDeviceInfoClass", Dsi, "28b56e22-1679-4f27-807c-65a59dde6a33", "",
                        "<FamilyText>Demo DSI Drive</FamilyText><ConfigText>240V</ConfigText>"))),
                    (DsiParameters + ".xml", Text(Part(DsiId, Dsi + ".Parameters.DsiParametersClass", Dsi, DsiParameters, "",
                        "<Parameters><ParamX Num=\"1\" ParType=\"1\" MinMaxDflt=\"1,1770,64\" Units=\"Secs\" Scale=\"1,1,A,0\" />" +
                        "<ParamX Num=\"2\" ParType=\"1\" MinMaxDflt=\"1,1770,64\" Units=\"Secs\" Scale=\"1,1,A,0\" />" +
                        "<ParamX Num=\"3\" ParType=\"1\" MinMaxDflt=\"0,1F4,F0\" Units=\"VAC\" /></Parameters>"))),
                    // The custom group: writable (0x10) and editable (access bit 0x01).
                    (DsiFileGroups + ".xml", Text(Part(DsiId, Dsi + ".FileGroups.DsiFileGroupsClass", Dsi, DsiFileGroups, "",
                        "<Files><File Descriptor=\"0\"><Group Descriptor=\"0\"><Element>1,2</Element></Group>" +
                        "<Group Descriptor=\"11\"><Element>0,0,0,0</Element></Group></File></Files>"))))),
                ("DatabaseData/Database_0/" + language + "/L_0.dlf", Package(
                    ("_Header.xml", Text(Part(DsiId, Dsi + ".DisplayLanguage.DsiDisplayLanguageClass", Dsi, "_Header",
                        "<FileName>L_0.dlf</FileName><DataGuid>" + DsiDisplayLanguage + "</DataGuid>", ""))),
                    (DsiParameters + ".xml", Text(Part(DsiId, Dsi + ".Parameters.DsiParametersClass", Dsi, DsiParameters, "", names))),
                    (DsiFileGroups + ".xml", Text(Part(DsiId, Dsi + ".FileGroups.DsiFileGroupsClass", Dsi, DsiFileGroups, "", string.Format(groupNames, "User Group 1")))))),
                ("ModuleConfig/Module_0/D_0000F02E.iucx", Package(
                    ("_Header.xml", Text(Part(DsiId, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header",
                        "<FileName>D_0000F02E.iucx</FileName><ModulePath2>Port_0</ModulePath2>", ""))),
                    (DsiParameters + ".xml", Text(Part(DsiId, Dsi + ".Parameters.DsiParametersClass", Dsi, DsiParameters, "", values)))))));
        }

        public INode Load(string file)
        {
            Response<INode> loaded = new IuuxImport().Import(file, null);
            Assert.True(loaded.Result.IsSuccess(), "the drive file did not load");
            return loaded.Data;
        }

        /// <summary>
        /// Waits for a task of the models while pumping this thread's messages: offline writes call
        /// back through the thread's WinForms synchronization context, as in the program.
        /// </summary>
        public static T Pump<T>(Task<T> task)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(30);
            while (!task.IsCompleted && DateTime.UtcNow < end)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(5);
            }
            return task.Result;
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); }
            catch (IOException) { }
        }

        private static string ModuleData(string assembly, string[] entries)
        {
            var text = new StringBuilder();
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('|');
                text.Append("<ModuleData ID=\"" + parts[0] + "\" Type=\"" + assembly + "." + parts[1] + "\" Assembly=\"" + assembly + "\">" +
                            (parts.Length > 2 ? parts[2] : "") + "</ModuleData>");
            }
            return text.Append("<ModuleData ID=\"384e105c-288b-4115-bc13-b97927683bc0\" Type=\"LORLEVEX.Model.Core.AddIns.NameDescription.NameDescriptionClass\" Assembly=\"LORLEVEX.Model.Core.AddIns\" />").ToString();
        }

        private static string Catalog(string items)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><ParserRev>1</ParserRev>" + items + "</Information>";
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORLEVEX.Utilities;
using static DriveModel.Tests.DrivePackage;

namespace DriveOperations.Tests
{
    /// <summary>
    /// Writes, for the live DPI drive stand-in, a catalog (the DPI node of one family, its module data and the
    /// entries a test adds) that becomes the default catalog, and the drive's offline definition file (identity,
    /// the given parameters, the status diagnostic item, one language); puts the previous catalog back after.
    /// </summary>
    internal static class DpiStandInDrive
    {
        private const string Dpi = "LORLEVEX.Model.DPI";
        private const string Parameters = "e7e01320-e8b3-45c8-aba4-2882ab5f5650";
        private const string Diagnostics = "8cc8f8d6-326f-416b-a441-9a1c7454e51a";

        // The module data of a DPI drive (as the catalog lists them); the drive definition holds each
        // class, most of them empty, so that the live node reads none of their definitions.
        private static readonly string[] s_moduleData =
        {
            "3a46fc56-9e5a-4eb2-a915-a0930252cd3d|CipAccess.DpiCipAccessClass", "dab390e8-43f1-4fc2-9118-40c7b66563e0|Config.DpiConfigClass",
            "c452d62c-ac47-4493-bae2-fd4af9eb1e8e|ControlIo.DpiControlIoClass", "e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b|DeviceInfo.DpiDeviceInfoClass",
            "dcafe153-943c-4ba9-91c8-52073041f1aa|DeviceLanguage.DpiDeviceLanguageClass", "62b92289-ccf6-421f-9cac-aa0c5b54645f|DeviceLogix.DpiDeviceLogixClass",
            Diagnostics + "|Diagnostics.DpiDiagnosticsClass", "30bc1392-0958-44b5-aec9-cbc0ef416471|DisplayLanguage.DpiDisplayLanguageClass",
            "42f4ec51-7da7-454e-b6c2-b6b047b58657|DynamicPeripheral.DpiDynamicPeripheralClass", "30668737-d9d1-45b5-bf19-822a150eccec|File.DpiFileClass",
            "71397785-a327-4e26-b900-e238db0a9297|FileGroups.DpiFileGroupsClass", Parameters + "|Parameters.DpiParametersClass",
            "11fedf0b-0704-4c37-aab0-667b17a8c9f5|Password.DpiPasswordClass", "de0256a2-451a-42a8-a55c-52613a022258|PeripheralPorts.DpiPeripheralPortsClass",
            "c9ffd24f-4433-428d-b5d7-374892424ada|PortVerification.DpiPortVerificationClass", "6385917d-9b57-4cd9-a44b-f1d56c77562a|ProcessDisplay.DpiProcessDisplayClass",
            "e7dde3ac-5a80-4da9-8a9f-5f991f0b81b9|RatingTable.DpiRatingTableClass", "87845762-fb32-44dd-8335-dac850329735|Router.DpiRouterClass",
            "f613a62f-ffb9-4c45-9539-399a23b1224c|StatusEvent.DpiAlarmsClass", "02fae38c-5b12-4cad-9d10-c11045a23040|StatusEvent.DpiFaultsClass",
            "d4d2f9a8-0e7d-44c0-9ca4-88215eb96a71|StatusEvent.DpiStatusEventClass", "0a050c6e-412b-4850-ab04-c6df7713c40a|Time.DpiTimeClass",
        };

        /// <summary>
        /// Writes the catalog under folder/Config4 (extra entries: a path below Config4 and its items), makes it the
        /// default catalog and returns the drive file. A parameter: number, descriptor, raw minimum, maximum and
        /// default (hex), name, units and the drive's value (hex).
        /// </summary>
        public static string Write(string folder, int family, string familyText,
            (int Number, string Desc, string MinMaxDflt, string Name, string Units, string Value)[] parameters, params (string Path, string Items)[] catalogEntries)
        {
            string Rows(Func<int, string> attributes) =>
                "<Parameters>" + string.Concat(parameters.Select((p, i) => "<ParamX Num=\"" + p.Number + "\" " + attributes(i) + " />")) + "</Parameters>";
            string id = $"T3-S1-B1-F{family:X2}-C0-G1-R0-M1-m1-", store = $"D_0000F{family:X3}";
            string config4 = Path.Combine(folder, "Config4"), brand = Path.Combine(config4, "T3", "S1", "B1");
            Directory.CreateDirectory(brand);
            string identity = $"<ModuleIdentity><FamilyCode>0x{family:X2}</FamilyCode></ModuleIdentity>";
            File.WriteAllText(Path.Combine(brand, "N_5AA399F7.iux"), Catalog(
                "<Node Type=\"" + Dpi + ".Node.DpiNode\" Assembly=\"" + Dpi + "\"><Brand>1</Brand>" +
                "<Strings><String For=\"CatalogOrganizationSet\" ID=\"Drives\"><Text LCID=\"1033\">Drives</Text></String></Strings><PeripheralIdentitySet />" +
                "<CatalogOrganizationSet ID=\"Drives\">" + identity + "</CatalogOrganizationSet></Node>" +
                "<NodeUtility Type=\"" + Dpi + ".Node.DpiNodeUtility\" Assembly=\"" + Dpi + "\"><Brand>1</Brand><ModulesByConfig>" + identity + "</ModulesByConfig></NodeUtility>"));
            File.WriteAllText(Path.Combine(brand, "D_5AA399F7.iux"), Catalog(string.Concat(s_moduleData.Select(m =>
                "<ModuleData ID=\"" + m.Split('|')[0] + "\" Type=\"" + Dpi + "." + m.Split('|')[1] + "\" Assembly=\"" + Dpi + "\" />"))));
            foreach (var entry in catalogEntries)
                File.WriteAllText(Path.Combine(config4, entry.Path), Catalog(entry.Items));
            SetDefault(new ObjectCatalog(config4 + Path.DirectorySeparatorChar));

            // What the definition holds beyond empty classes (support bits 0x40000: the diagnostic object;
            // the device language data at version 1.1 holds the languages).
            var definitions = new Dictionary<string, string>
            {
                ["e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b"] = "<FamilyText>" + familyText + "</FamilyText><ConfigText>400V</ConfigText><SupportBits>40000</SupportBits>",
                [Parameters] = Rows(i => "Desc=\"" + parameters[i].Desc + "\" MinMaxDflt=\"" + parameters[i].MinMaxDflt + "\""),
                [Diagnostics] = "<Diagnostics><DiagX Num=\"4\" Desc=\"1\" MinMaxDflt=\"0,FFFF,0\" /></Diagnostics>",
                ["dcafe153-943c-4ba9-91c8-52073041f1aa"] = "<SupportedLanguages>0</SupportedLanguages>",
            };
            var database = new List<(string, byte[])> { ("_Header.xml", Text(Part(id, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header", "<FileName>" + store + ".iudx</FileName>", ""))) };
            foreach (string[] m in s_moduleData.Select(m => m.Split('|')))
            {
                string part = Part(id, Dpi + "." + m[1], Dpi, m[0], "", definitions.TryGetValue(m[0], out string data) ? data : "");
                database.Add((m[0] + ".xml", Text(m[1].StartsWith("DeviceLanguage", StringComparison.Ordinal) ? part.Replace("<Ver>1.0</Ver>", "<Ver>1.1</Ver>") : part)));
            }
            string file = Path.Combine(folder, "drive.iuux");
            File.WriteAllBytes(file, Package(
                ("_Header.xml", Text(Part(id, Dpi + ".Node.DpiNode", Dpi, "_Header", "<FileName>drive.iuux</FileName>",
                    "<Ports><PortX PortNum=\"0\" RealIndex=\"0\" VirtIndex=\"FFFFFFFF\" /></Ports>"))),
                ("DatabaseData/Database_0/" + store + ".iudx", Package(database.ToArray())),
                ("DatabaseData/Database_0/E_khO8MFgJtUSuycvA70FkcQ==/L_0.dlf", Package(
                    ("_Header.xml", Text(Part(id, Dpi + ".DisplayLanguage.DpiDisplayLanguageClass", Dpi, "_Header",
                        "<FileName>L_0.dlf</FileName><DataGuid>30bc1392-0958-44b5-aec9-cbc0ef416471</DataGuid>", ""))),
                    (Parameters + ".xml", Text(Part(id, Dpi + ".Parameters.DpiParametersClass", Dpi, Parameters, "",
                        Rows(i => "Name=\"" + parameters[i].Name + "\" Units=\"" + parameters[i].Units + "\"")))),
                    (Diagnostics + ".xml", Text(Part(id, Dpi + ".Diagnostics.DpiDiagnosticsClass", Dpi, Diagnostics, "",
                        "<Diagnostics><DiagX Num=\"4\" Name=\"Drive Status 1\" Units=\"\" /></Diagnostics>"))))),
                ("ModuleConfig/Module_0/" + store + ".iucx", Package(
                    ("_Header.xml", Text(Part(id, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header",
                        "<FileName>" + store + ".iucx</FileName><ModulePath2>Port_0_Real</ModulePath2>", ""))),
                    (Parameters + ".xml", Text(Part(id, Dpi + ".Parameters.DpiParametersClass", Dpi, Parameters, "",
                        Rows(i => "Value=\"" + parameters[i].Value + "\""))))))));
            return file;
        }

        /// <summary>Puts the previous catalog back and removes the folder.</summary>
        public static void Restore(ObjectCatalog previous, string folder)
        {
            SetDefault(previous);
            try { Directory.Delete(folder, true); }
            catch (IOException) { }
        }

        private static void SetDefault(ObjectCatalog catalog) =>
            typeof(ObjectCatalog).GetProperty("Default").GetSetMethod(true).Invoke(null, new object[] { catalog });

        private static string Catalog(string items)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><ParserRev>1</ParserRev>" + items + "</Information>";
        }
    }
}

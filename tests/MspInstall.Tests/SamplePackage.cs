using System.IO;
using Microsoft.Win32;
using ModuleProfilePackageOperator;
using SELDALOR.MSP.PackageToolBase;

namespace MspInstall.Tests
{
    /// <summary>
    /// Makes a module support package (.mmsp) the way the package tool does: the files below in a
    /// folder, packed by ModuleProfilePackageBuilder. Also points the product registry values at a
    /// folder, as the workbench's setup would.
    /// </summary>
    public static class SamplePackage
    {
        public const string Vendor = "SampleVendor";
        public const string Name = "SampleIO";

        /// <summary>A user manual in a neutral and a German file (blank placeholders).</summary>
        public const string Manuals = "<UserManual Target=\"SampleIO\" ModuleType=\"PlugIn\">" +
            "<File FileName=\"Manual.pdf\" Title=\"SampleIO user manual\"/>" +
            "<File CultureName=\"de-DE\" FileName=\"Manual_de.pdf\" Title=\"SampleIO Benutzerhandbuch\"/></UserManual>";

        public static string Write(string packagePath, string sdkVersion = null, string manuals = Manuals)
        {
            var source = Path.Combine(Path.GetTempPath(), "msp-src-" + Path.GetFileNameWithoutExtension(packagePath));
            if (Directory.Exists(source)) Directory.Delete(source, true);
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "PackagingConfig.xml"),
                "<PackagingConfig version=\"1.0\">" +
                "<Identifier><Vendor>" + Vendor + "</Vendor><Version>1.0.0</Version><PackageName>" + Name + "</PackageName>" +
                "<ModuleProfile>SampleIO_Profile.xml</ModuleProfile></Identifier>" +
                "<Resources><File FileName=\"SampleIORes.xml\"/></Resources><Helps/><UserManuals>" + manuals + "</UserManuals></PackagingConfig>");
            File.WriteAllText(Path.Combine(source, "Manual.pdf"), string.Empty);
            File.WriteAllText(Path.Combine(source, "Manual_de.pdf"), string.Empty);
            File.WriteAllText(Path.Combine(source, "SampleIO_Profile.xml"),
                "<ModuleTypes CCWProfileVersion=\"2.0\"><ModuleType Version=\"1.0\" MinCCWVersion=\"1.0\" MinFWOSVersion=\"1.0\">" +
                "<Identity><ModuleID>0</ModuleID><ModuleType>1</ModuleType><VendorID>1</VendorID><ProductType>10</ProductType>" +
                "<ProductCode>200</ProductCode><VendorName>" + Vendor + "</VendorName><CatalogNumber>2085-SAMPLE</CatalogNumber></Identity>" +
                "<Instances><Instance Revision=\"1.1\" Default=\"true\"><UDFBLibrary/><HelpTopic/><NumOfUnusedInputs>0</NumOfUnusedInputs>" +
                "<NumOfUnusedOutputs>0</NumOfUnusedOutputs><IconImage/><DeviceDetailImage/>" +
                "<NumOfInputs><NumOfWords>1</NumOfWords><Value>4</Value></NumOfInputs><DefaultConfigData NumOfBytes=\"0\"/>" +
                "</Instance></Instances></ModuleType></ModuleTypes>");
            File.WriteAllText(Path.Combine(source, "SampleIORes.xml"),
                "<MspPkgResource xmlns=\"XamlConfigResourceDef\" Version=\"1.0\"><Strings><String ID=\"Title\">Sample I/O</String></Strings></MspPkgResource>");
            // SDK_INFO.xml as the package tool writes it, or naming another SDK version.
            if (sdkVersion == null) new SDKInfoEditor().CreatInfoFile(source);
            else File.WriteAllText(Path.Combine(source, "SDK_INFO.xml"), "<SDK version=\"" + sdkVersion + "\"/>");
            new ModuleProfilePackageBuilder().BuildModuleProfilePackage(Path.Combine(source, "PackagingConfig.xml"), packagePath);
            return packagePath;
        }

        /// <summary>
        /// PRODUCTPATH (with its ModulesToLoad folder), ADDINSDIR (user manual lists, with the
        /// workbench's own), the help folder, APPDATAFOLDER and LogPath under root.
        /// </summary>
        public static void SetProductFolders(string root)
        {
            Directory.CreateDirectory(Path.Combine(root, "Product", "ModulesToLoad"));
            Directory.CreateDirectory(Path.Combine(root, "AppData"));
            Directory.CreateDirectory(Path.Combine(root, "Product", "AddIns"));
            Directory.CreateDirectory(Path.Combine(root, "Help"));
            File.WriteAllText(Path.Combine(root, "Product", "AddIns", "Manual3-Controllers.xml"), "<ArrayOfManual/>");
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Fenlevio Automation\Common\Help"))
            {
                key.SetValue("CCWINSTALLDIR", Path.Combine(root, "Help"));
            }
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Fenlevio Automation\CCW\ACP\1.1"))
            {
                key.SetValue("PRODUCTPATH", Path.Combine(root, "Product"));
                key.SetValue("ADDINSDIR", Path.Combine(root, "Product", "AddIns"));
                key.SetValue("APPDATAFOLDER", Path.Combine(root, "AppData"));
                key.SetValue("LogPath", root);
            }
        }
    }
}

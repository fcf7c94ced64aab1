extern alias LanguagePack;
extern alias IncompatibleDetection;
extern alias MLConverter;
extern alias SerialNumber;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using IFenlevioSetup;
using Microsoft.Win32;
using Xunit;

namespace InstallPlugins.Tests
{
    /// <summary>The engine's side of a stage call, as a host hands it to a plug-in.</summary>
    internal class Host : IFenlevioSetupStage, IFenlevioSetupCallback, IFenlevioSetupProduct
    {
        public string Stage, Name = "", Edition = "Standard Edition";
        public InstallUIMode Mode = InstallUIMode.Full;
        public bool Selected = true;
        public readonly List<string> Done = new List<string>();

        public bool IsStage_Initialize() => Stage == "Initialize";
        public bool IsStage_ProductSelectedForInstallChanged() => Stage == "ProductSelectedForInstallChanged";
        public bool IsStage_SetupLanguageChanged() => Stage == "SetupLanguageChanged";
        public bool IsStage_PreConfigureFeatures() => Stage == "PreConfigureFeatures";
        public bool IsStage_PreInstall() => Stage == "PreInstall";
        public bool IsStage_PostInstall() => Stage == "PostInstall";
        public void WriteToLog(params object[] message) { }
        public InstallUIMode GetInstallUIMode() => Mode;
        public bool IsContinuing() => false;
        public bool IsPlaybackMode() => false;
        public bool IsInstallMode() => true;
        public string GetSoftwareBundleEdition() => Edition;
        public void ShowExceptionPage(string title, string message, bool showHelp, string helpUrl, string detail, bool exitSetup) => Done.Add("page " + title);
        public void SetRootInstallPath(string path) { }
        public void AddToBackupList(string folder) { }
        public void SetActionText(string text) { }
        public void DisableInstallNow() { }
        public void EnableNextButton(bool enable) { }
        public string GetName() => Name;
        public bool IsInstalled() => false;
        public bool IsUpgrade() => false;
        public bool IsSelectedForInstall() => Selected;
        public void SetSelectedForInstall(bool selected) => Selected = selected;
        public void SetRequired(bool required) { }
        public void SetExtraCommandLineString(string commandLine, bool replace) => Done.Add("command line " + commandLine);
        public void SetMsiProperty(MsiPropertyType type, string property) => Done.Add("property " + property);
        public void OutputStringToConsole(string text, bool newLine) => Done.Add("console");
        public void GetPluginParameter(string name, UnattendedParamType type, ref string value, bool required) { }
        public void SetInvalidParameter(string name) { }
        public void AddPluginPageWithIdentify(IInstallPage page, string identifier) { }
    }

    public class PluginTests
    {
        private const string GeneralKey = @"Software\TorvaZa\CCW\6.0\General";

        [Fact]
        public void LanguagePackWritesTheUILanguageOnlyForThePackOfTheUILanguage()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Registry.CurrentUser.DeleteSubKeyTree(GeneralKey, false);
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                var plugin = new LanguagePack::CommonInstallPlugin.Plugin();
                plugin.PerformFenlevioSetupAction(new Host { Stage = "Initialize" }, new Host(), new Host());

                var host = new Host { Stage = "PostInstall", Name = "German Language Pack" };
                Assert.True(plugin.PerformFenlevioSetupAction(host, host, host));
                Assert.Null(Registry.CurrentUser.OpenSubKey(GeneralKey)?.GetValue("UILanguage"));

                host.Name = "French Language Pack";
                plugin.PerformFenlevioSetupAction(host, host, host);
                Assert.Equal(1036, Registry.CurrentUser.OpenSubKey(GeneralKey).GetValue("UILanguage"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                Registry.CurrentUser.DeleteSubKeyTree(GeneralKey, false);
            }
        }

        [Fact]
        public void MLConverterStripsLaunchConditionsOnlyFromTheInstalledVersion300Package()
        {
            string dir = Path.Combine(Path.GetTempPath(), "InstallPlugins.Tests");
            Directory.CreateDirectory(dir);
            var packages = new Dictionary<string, string>
            {
                { "{00000000-0000-0000-0000-000000000300}", "3.00.00" },
                { "{00000000-0000-0000-0000-000000000301}", "3.00.01" },
            };
            try
            {
                foreach (var product in packages)
                {
                    string package = Path.Combine(dir, product.Value + ".msi");
                    File.WriteAllLines(package, new[] { "LaunchCondition\tVersionNT>=601\tWindows 7", "Feature\tMain" });
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MsiStandIn.Msi.ProductsKey + "\\" + product.Key))
                    {
                        key.SetValue("UpgradeCode", "{2AB35ACF-6453-4089-8C71-51E3D6FA0E21}");
                        key.SetValue("ProductName", "CCW MicroLogix to Micro800 Conversion Tool");
                        key.SetValue("VersionString", product.Value);
                        key.SetValue("LocalPackage", package);
                    }
                }

                var host = new Host { Stage = "Initialize" };
                Assert.True(new MLConverter::CommonInstallPlugin.Plugin().PerformFenlevioSetupAction(host, host, host));

                Assert.Equal(new[] { "Feature\tMain" }, File.ReadAllLines(Path.Combine(dir, "3.00.00.msi")));
                Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "3.00.01.msi")).Length);
            }
            finally
            {
                foreach (string code in packages.Keys)
                    Registry.LocalMachine.DeleteSubKeyTree(MsiStandIn.Msi.ProductsKey + "\\" + code, false);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void IncompatibleDetectionWarnsInteractivelyAndFailsSilently()
        {
            const string rsnw = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{2BF0655E-B036-43F6-9230-BB45CB07F004}";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(rsnw))
                key.SetValue("DisplayVersion", "9.50.00");
            try
            {
                var plugin = new IncompatibleDetection::CommonInstallPlugin.Plugin();
                var interactive = new Host { Stage = "Initialize" };
                Assert.True(plugin.PerformFenlevioSetupAction(interactive, interactive, interactive));
                Assert.Equal(new[] { "page Incompatible software found" }, interactive.Done);

                var silent = new Host { Stage = "Initialize", Mode = InstallUIMode.Silent };
                Assert.False(plugin.PerformFenlevioSetupAction(silent, silent, silent));
                Assert.Empty(silent.Done);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(rsnw, false);
            }
        }

        [Fact]
        public void SerialNumberGoesToTheProductOnlyInTheDeveloperEdition()
        {
            var standard = new Host { Name = "Connected Components Workbench" };
            SerialNumber::CommonInstallPlugin.Plugin.PluginCallback = standard;
            SerialNumber::CommonInstallPlugin.Plugin.AddSerialNumberToProduct("A1B2C3D4E5", standard);
            Assert.Empty(standard.Done);

            var developer = new Host { Name = "Connected Components Workbench", Edition = "Developer Edition" };
            SerialNumber::CommonInstallPlugin.Plugin.PluginCallback = developer;
            SerialNumber::CommonInstallPlugin.Plugin.AddSerialNumberToProduct("A1B2C3D4E5", developer);
            Assert.Equal(new[] { "property PIDKEY=A1B2C3D4E5" }, developer.Done);
        }
    }
}

using System;
using System.IO;
using Microsoft.Win32;
using SELDALOR.AutomationInterface.Safety.Catalog;
using Xunit;

namespace AutomationInterface.Tests
{
    /// <summary>
    /// The installation that AIFactory reads once a process: the install key in the registry and a
    /// PackagesToLoad folder holding the safety and drive plug-ins.
    /// Every test that goes through AIFactory shares it.
    /// </summary>
    public sealed class CcwInstallation : IDisposable
    {
        private readonly string keyName = Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\Fenlevio Automation\CCW" : @"SOFTWARE\Fenlevio Automation\CCW";

        public CcwInstallation()
        {
            var packages = Directory.CreateDirectory(Path.Combine(Root, "CCW", "PackagesToLoad")).FullName;
            var plugIn = typeof(GsrCatalogProvider).Assembly.Location;
            File.Copy(plugIn, Path.Combine(packages, Path.GetFileName(plugIn)));
            // The drive plug-in: its project factory and drive catalog provider.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SELDALOR.AutomationInterface.Drive.dll"), Path.Combine(packages, "SELDALOR.AutomationInterface.Drive.dll"));
            using (var key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                key.SetValue("InstallLocation", Root);
                key.SetValue("Version", "8.0");
            }
        }

        public string Root { get; } = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(keyName, false);
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("AIFactory")]
    public class AIFactoryCollection : ICollectionFixture<CcwInstallation>
    {
    }
}

using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SELDALOR.MSP.PackageInstallMgr;
using SELDALOR.MSP.PackageToolBase;
using Xunit;

namespace MspInstall.Tests
{
    public class PackageInstallRegressionTests
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "msp-install-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly string[] Keys = { @"SOFTWARE\Fenlevio Automation\CCW\ACP\1.1", @"SOFTWARE\Fenlevio Automation\Common\Help" };

        static PackageInstallRegressionTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in files under this folder (the first class to set it wins).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        }

        /// <summary>A fresh install on a machine without the product path fails and takes its temp folder away.</summary>
        [Fact]
        public void Install_WithoutProductPath_FailsAndRemovesTheTempFolder()
        {
            var saved = Keys.ToDictionary(k => k, k => { using (var key = Registry.LocalMachine.CreateSubKey(k)) return key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n)); });
            try
            {
                SamplePackage.SetProductFolders(Root);
                using (var key = Registry.LocalMachine.CreateSubKey(Keys[0])) key.DeleteValue("PRODUCTPATH");
                var name = "NoProductPath-" + Guid.NewGuid().ToString("N");
                var package = SamplePackage.Write(Path.Combine(Root, name + ".mmsp"));

                Assert.Throws<MSPPackageException>(() => new MSPPackageInstaller().Install(package));

                Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), name)));
            }
            finally
            {
                foreach (var pair in saved)
                    using (var key = Registry.LocalMachine.CreateSubKey(pair.Key))
                    {
                        foreach (var value in key.GetValueNames()) key.DeleteValue(value);
                        foreach (var value in pair.Value) key.SetValue(value.Key, value.Value);
                    }
            }
        }

        /// <summary>Windows deletes the folder's files, then fails on the folder that a program holds open.</summary>
        private sealed class HeldFolderFileSystem : MSPFileSystem, IMSPFileSystem
        {
            public new void DirectoryDelete(string dir)
            {
                foreach (var file in Directory.GetFiles(dir)) File.Delete(file);
                if (dir.EndsWith(SamplePackage.Name)) throw new IOException("The folder is in use.");
                base.DirectoryDelete(dir);
            }
        }

        private sealed class HeldFolderFileMgr : PackageFileMgr
        {
            protected override IMSPFileSystem GetFileSystem() { return new HeldFolderFileSystem(); }
        }

        private sealed class HeldFolderUninstaller : MSPPackageUninstaller
        {
            protected override IPackageFileMgr GetPkgFileMgr() { return new HeldFolderFileMgr(); }
        }

        /// <summary>An uninstall whose package folder can't be removed puts the package files back from the backup.</summary>
        [Fact]
        public void Uninstall_WhenThePackageFolderCannotBeRemoved_RestoresItsFiles()
        {
            SamplePackage.SetProductFolders(Root);
            new MSPPackageInstaller().Install(SamplePackage.Write(Path.Combine(Root, "Held.mmsp")));
            var packageDir = Path.Combine(Root, "Product", "ModulesToLoad", SamplePackage.Vendor, SamplePackage.Name);

            Assert.Throws<MSPPackageException>(() => new HeldFolderUninstaller().Uninstall(packageDir));

            Assert.True(File.Exists(Path.Combine(packageDir, "SampleIO_Profile.xml")));
        }
    }
}

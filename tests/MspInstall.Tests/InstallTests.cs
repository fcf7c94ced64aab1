using System;
using System.IO;
using System.Linq;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.PackageInstallMgr;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.UserManualInstallMgr;
using Xunit;

namespace MspInstall.Tests
{
    public class InstallTests
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "msp-tests-" + Guid.NewGuid().ToString("N"));

        static InstallTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in files under this folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            SamplePackage.SetProductFolders(Root);
        }

        [Fact]
        public void Install_CopiesPackageIntoModulesToLoadAndListsIt()
        {
            var package = SamplePackage.Write(Path.Combine(Root, "Good.mmsp"));

            new MSPPackageInstaller().Install(package);

            Assert.True(File.Exists(Path.Combine(Root, "Product", "ModulesToLoad", SamplePackage.Vendor, SamplePackage.Name, "SampleIO_Profile.xml")));
            var listed = new PackageHolder().GetInstalledPackages().Values.Single();
            Assert.Equal(SamplePackage.Name, listed.PackageName);
        }

        [Fact]
        public void Install_RefusesPackageBuiltWithNewerSdk()
        {
            var package = SamplePackage.Write(Path.Combine(Root, "NewerSdk.mmsp"), "99.0");

            var ex = Assert.Throws<MSPPackageException>(() => new MSPPackageInstaller().Install(package));

            Assert.Contains(ex.Issues, i => i.Title == PackageValidatorResource.SDKVersionCCWCompatibilityRuleIssueTile);
        }

        [Fact]
        public void Install_PassesOnUserManualIssues_WhenAManualHasNoNeutralFile()
        {
            var manuals = "<UserManual Target=\"SampleIO\" ModuleType=\"PlugIn\"><File CultureName=\"de-DE\" FileName=\"m.pdf\" Title=\"Handbuch\"/></UserManual>";
            var package = SamplePackage.Write(Path.Combine(Root, "NoNeutralManual.mmsp"), null, manuals);

            var ex = Assert.Throws<MSPPackageException>(() => new MSPPackageInstaller().Install(package));

            Assert.Contains(ex.Issues, i => i.Description == string.Format(PackageValidatorResource.PkgUserManualLackOfNeturalDes, "", "SampleIO"));
        }

        [Fact]
        public void UserManualRegister_NeutralManualRegisteredThenUnregistered_LeavesNoList()
        {
            var source = Path.Combine(Root, "neutral-manual");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "Neutral.pdf"), string.Empty);
            var manuals = new PackageUserManualFileInfoCollection { Target = "SampleIO", ModuleType = ModuleType.PlugIn };
            manuals.UserManualInfoList.Add(new PackageUserManualFileInfo { FileName = "Neutral.pdf", FileTitle = "Neutral guide", CultureName = string.Empty });
            var register = new UserManualRegister(new PackageIdentifyInfo { Vendor = "V", PackageName = "Neutral", PackageVersion = "1.0" }, source);
            var list = Path.Combine(Root, "Product", "AddIns", "Manual2-MSPModules-V_Neutral_1.0.xml");

            register.Register(manuals);
            Assert.True(File.Exists(list));
            register.Unregister(manuals, true);

            Assert.False(File.Exists(list));
        }
    }
}

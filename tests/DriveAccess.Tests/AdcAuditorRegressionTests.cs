using System.Windows.Forms;
using AdcAuditorWizard;
using COMWrapperDT;
using DriveStandIn;
using Microsoft.Win32;
using Xunit;

namespace DriveAccess.Tests
{
    /// <summary>The automatic device configuration auditor, launched for a project of the stand-in
    /// drive's type on a machine where the drive tools have not stored their help folder in the
    /// registry.</summary>
    [Collection("stand-in network")]
    public class AdcAuditorRegressionTests
    {
        [Fact]
        public void SettingsFormOpens_WhenTheHelpFolderIsNotInTheRegistry()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Software\DrivesAOP", true))
                key?.DeleteValue("PeripheralGroupsPath", false);
            // The drive database knows the stand-in's type once such a drive has been online.
            StandInNetwork.Connect("StandIn\\AdcDrive", new StandInDrive { FamilyCode = 6, ConfigCode = 1, ConfigurationText = "480V 14A" });
            StandInNetwork.Disconnect("StandIn\\AdcDrive");
            int offline;
            new DriveDBManager().CreateSchemaInstance(1, 0, 6, 1, 0, 1, 1, out offline);

            bool shown = false;
            Timer script = new Timer { Interval = 200 };
            script.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "AdcSettingsForm" && f.Visible)
                    {
                        shown = true;
                        f.BeginInvoke((MethodInvoker)f.Close);
                    }
                }
            };
            script.Start();
            string adcSettings = "0,1,0,0;";
            int dialogResult;
            new CoCOMAdcAuditLauncher().ShowAuditor(0, offline, offline, 0, ref adcSettings, 0, 0, out dialogResult);
            script.Stop();

            Assert.True(shown);
        }
    }
}

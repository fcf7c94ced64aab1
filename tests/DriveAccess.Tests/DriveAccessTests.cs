using System;
using System.Reflection;
using System.Windows.Forms;
using AdcAuditorWizard;
using COMWrapperDT;
using DriveStandIn;
using PelreVo;
using ZalmeNex;
using ZenmeTro;
using Xunit;

namespace DriveAccess.Tests
{
    /// <summary>The drive accesses over the drive-database servers (PelreVo) and over the native
    /// communication library (ZalmeNex), and the automatic device configuration auditor, each on
    /// a stand-in drive put online; then the limit checks they rest on.</summary>
    [Collection("stand-in network")]
    public class DriveAccessTests : IDisposable
    {
        private const string Path = "StandIn\\TestDrive";
        private readonly StandInDrive drive = new StandInDrive { FamilyCode = 6, ConfigCode = 1, ConfigurationText = "480V 14A" };

        public DriveAccessTests()
        {
            drive.Add(25, "Motor NP Volts", "VAC", 4000, 100, 6900, 1);
            drive.Add(27, "Motor NP Hz", "Hz", 600, 50, 5000, 1);
            drive.Add(535, "Accel Time 1", "Secs", 100, 1, 36000, 2);
            StandInNetwork.Connect(Path, drive);
        }

        public void Dispose()
        {
            StandInNetwork.Disconnect(Path);
        }

        private static string Text(DeviceAccess da, int number)
        {
            string text;
            Assert.Equal(0, da.GetParameterEngineerValueString(0, number, out text));
            return text;
        }

        [Fact]
        public void DriveDatabaseAccessReadsAndWritesTheDrivesParameters()
        {
            using (DeviceAccessDT da = new DeviceAccessDT(Path, 0, eClientApp.DriveTools))
            {
                Assert.Equal("400.0", Text(da, 25));
                Assert.Equal(0, da.SetParameterEngineerValueString(0, 25, "460.0"));
                Assert.Equal(0, da.SetParameterEngineerValueString(0, 535, "12.50"));
                Assert.NotEqual(0, da.SetParameterEngineerValueString(0, 27, "900.0"));
                Assert.Contains("out of range", da.LastError);
            }
            Assert.Equal(new[] { 4600, 1250, 600 }, new[] { drive[25].Value, drive[535].Value, drive[27].Value });
        }

        [Fact]
        public void NativeLibraryAccessReadsAndWritesTheDrivesParameters()
        {
            DeviceAccessDE da = new DeviceAccessDE(0, eClientApp.DriveExplorer);
            Assert.Equal("1.00", Text(da, 535));
            Assert.Equal(0, da.SetParameterEngineerValueString(0, 25, "460.0"));
            Assert.Equal(0, da.SetParameterEngineerValueString(0, 535, "12.50"));
            Assert.NotEqual(0, da.SetParameterEngineerValueString(0, 27, "900.0"));
            Assert.Equal(new[] { 4600, 1250, 600 }, new[] { drive[25].Value, drive[535].Value, drive[27].Value });
            Assert.Equal("12.50", Text(da, 535));
        }

        [Fact]
        public void AuditorWritesTheProjectsChangedValueToTheDrive()
        {
            Assert.Equal("Write completed successfully and verified.", Audit("12.50"));
            Assert.Equal(1250, drive[535].Value);
            Assert.Equal(new[] { "P535 Accel Time 1 = 12.50: written" }, drive.WriteLog.ToArray());
        }

        [Fact]
        public void DriveDatabaseAccessChecksTheLimitsBeforeWriting()
        {
            using (DeviceAccessDT da = new DeviceAccessDT(Path, 0, eClientApp.DriveTools))
            {
                Assert.Equal(0, da.SetParameterValue(0, 27, 5000));
                Assert.Equal(-1, da.SetParameterValue(0, 27, 5001));
                Assert.Equal(-1, da.SetParameterValue(0, 27, 49));
            }
            // Refused before the drive is asked: only the accepted write reached it.
            Assert.Equal(new[] { "P27 Motor NP Hz = 500.0: written" }, drive.WriteLog.ToArray());
        }

        [Fact]
        public void NativeLibraryAccessReportsTheDrivesRefusalAndKeepsTheValue()
        {
            DeviceAccessDE da = new DeviceAccessDE(0, eClientApp.DriveExplorer);
            Assert.Equal(0, da.SetParameterValue(new ParameterID(0, 27, ParameterType.RealParameter), 5000));
            Assert.Equal(-1, da.SetParameterValue(new ParameterID(0, 27, ParameterType.RealParameter), 5001));
            Assert.Equal("The value is outside the parameter's limits.", da.LastError);
            int value;
            Assert.Equal(0, da.GetParameterValue(new ParameterID(0, 27, ParameterType.RealParameter), out value));
            Assert.Equal(5000, value);
        }

        [Fact]
        public void AuditorShowsTheWriteErrorsWhenTheDriveRefusesTheProjectsValue()
        {
            drive[535].Max = 1000;
            Assert.Equal("It appears that the write process has failed.  This may be caused by a failing over current because of long cables or PWM frequency issues.", Audit("12.50"));
            Assert.Equal(100, drive[535].Value);
        }

        /// <summary>Audits the drive against a project of its type whose P535 differs, as the drive
        /// tool launches the auditor; returns the summary's result text.</summary>
        private string Audit(string projectValue)
        {
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fenlevio Software\DrivesAOP", "PeripheralGroupsPath", AppDomain.CurrentDomain.BaseDirectory);
            DriveDBManager db = new DriveDBManager();
            int offline, online;
            string path, aux;
            db.CreateSchemaInstance(1, 0, 6, 1, 0, 1, 1, out offline);
            db.BrowseForDevice(0, false, false, out path, out aux);
            Assert.Equal(Path, path);
            db.CreateOnlineSchema(0, path, aux, out online);
            using (DeviceAccessDT project = new DeviceAccessDT(offline, offline, eClientApp.DriveTools))
                Assert.Equal(0, project.SetParameterEngineerValueString(0, 535, projectValue));

            string result = null;
            int step = 0;
            Timer script = new Timer { Interval = 200 };
            script.Tick += (s, e) =>
            {
                Form settings = null;
                AdcAuditorForm auditor = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "AdcSettingsForm") settings = f;
                    if (f is AdcAuditorForm) auditor = (AdcAuditorForm)f;
                }
                if (step == 0 && settings != null && settings.Visible) { step = 1; Click(settings, "auditorButton"); }
                else if (step == 1 && auditor != null && auditor.Visible) { step = 2; Click(auditor, "nextButton"); }
                else if (step == 2 && auditor != null && auditor.CurrentPage is WriteErrSolPage) { step = 3; Click(auditor.CurrentPage, "finishButton"); }
                else if (step >= 2 && auditor != null && auditor.CurrentPage is SummaryPage)
                {
                    step = 4;
                    result = ((SummaryPage)auditor.CurrentPage).ResultText;
                    auditor.Close();
                }
                else if (step == 4 && auditor == null && settings != null) { step = 5; Click(settings, "cancelButton"); }
            };
            script.Start();
            string adcSettings = "0,1,0,0;";
            int dialogResult;
            new CoCOMAdcAuditLauncher().ShowAuditor(0, offline, offline, online, ref adcSettings, 0, 0, out dialogResult);
            script.Stop();
            return result;
        }

        /// <summary>Presses a button after the script's tick has returned, so that the dialog it
        /// opens runs its loop while the script goes on.</summary>
        private static void Click(Control form, string name)
        {
            FieldInfo field = null;
            for (Type t = form.GetType(); field == null && t != null; t = t.BaseType)
                field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Button button = (Button)field.GetValue(form);
            form.BeginInvoke((Action)(() => button.PerformClick()));
        }
    }
}

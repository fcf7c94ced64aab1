using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DiagramWizard;
using DriveStandIn;
using GalroLia;
using Interop.RADrvDBMgr;
using ValnoZa;
using ZenmeTro;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The wizard browser as a drive tool calls it (list of the wizards for a device's
    /// schema instance), its signature rule, and the diagram wizard that a drive explorer opens
    /// on its connected drive.</summary>
    public class WizardBrowserTests
    {
        private static string[] ListFor(int familyCode)
        {
            StandInDrive drive = new StandInDrive { FamilyCode = familyCode, ConfigCode = 1 };
            int schema = Schemas.Open(drive, false, "").Number;
            string list;
            Assert.Equal(0, new CoWizardBrowseDriveTools().GetListOfWizards(schema, (int)ClientLevelFlags.All, false, out list));
            return list.Split((char)0x1f);
        }

        [Fact]
        public void BrowserListsTheWizardsCompatibleWithTheDevice()
        {
            string[] pf525 = ListFor(9);
            Assert.Equal("1", pf525[0]);
            Assert.Equal("1", pf525[1]);
            Assert.Equal("PF525StartupWizard.dll", Path.GetFileName(pf525[2]));
            Assert.Equal("PF525StartupWizard.PF525StartupWizard", pf525[3]);
            Assert.DoesNotContain("PF525StartupWizard.PF525StartupWizard", ListFor(6));
        }

        [Fact]
        public void BrowserTakesOnlyAssembliesNotSignedWithItsOwnKey()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Assert.True(BrowserForm.IsAssembly(Path.Combine(folder, "PF525StartupWizard.dll")));
            Assert.False(BrowserForm.IsAssembly(typeof(BrowserForm).Assembly.Location));
            string notAnAssembly = Path.Combine(Path.GetTempPath(), "not-a-wizard.dll");
            File.WriteAllText(notAnAssembly, "text");
            Assert.False(BrowserForm.IsAssembly(notAnAssembly));
        }

        private class DiagramHost : CoCOMDiagramWizard
        {
            public DiagramForm Create()
            {
                ICOMCompatibleWizard wizard;
                DeviceAccess clone;
                CreateWizard(out wizard, out clone);
                return (DiagramForm)wizard;
            }
        }

        [Fact]
        public void DiagramWizardShowsTheConnectedDrivesDiagramWithItsValues()
        {
            string diagrams = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../342_ValnoZa/Diagrams"));
            // What the product's setup writes: where the diagrams and the wizards' help files are.
            const string common = @"HKEY_LOCAL_MACHINE\SOFTWARE\Fenlevio Automation\Common";
            Microsoft.Win32.Registry.SetValue(common, "Diagrams Path", diagrams);
            Microsoft.Win32.Registry.SetValue(common, "Wizards Path", AppDomain.CurrentDomain.BaseDirectory);
            StandInDrive drive = new StandInDrive { FamilyCode = 6, ConfigCode = 1 };
            drive.Add(25, "Motor NP Volts", "VAC", 4000, 100, 6900, 1);
            drive.Add(535, "Accel Time 1", "Secs", 100, 1, 36000, 2);
            const string path = "StandIn\\DiagramDrive";
            StandInNetwork.Connect(path, drive);
            try
            {
                DiagramHost host = new DiagramHost();
                Assert.Equal(0, host.Initialize_DE_1(0, false));
                bool hasDiagrams;
                Assert.Equal(0, host.GetPortHasDiagrams(0, out hasDiagrams));
                Assert.True(hasDiagrams);
                host.SetTitleSuffix("Drive 1");
                DiagramForm form = host.Create();
                form.Show();
                Assert.Equal("Diagrams - Drive 1", form.Text);
                DiagramSet set = (DiagramSet)typeof(DiagramForm).GetField("diagramSet1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Stopwatch wait = Stopwatch.StartNew();
                while (set.SelectedDiagram == null && wait.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                IDiagramDoc doc = set.SelectedDiagram;
                Assert.Equal("Acceleration", doc.DiagramName);
                drive.SetParameterValue(0, 535, 1250);
                IParameterDoc accel = (IParameterDoc)doc.LinkParameterDiagramDocs[1];
                while (wait.ElapsedMilliseconds < 15000 && (accel.Active_ParameterValue == null || accel.Active_ParameterValue.EngineeringValue != "12.50"))
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal("12.50", accel.Active_ParameterValue.EngineeringValue);
                form.Hide();
                form.Dispose();
            }
            finally
            {
                StandInNetwork.Disconnect(path);
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Automation\Common", true))
                {
                    key.DeleteValue("Diagrams Path", false);
                    key.DeleteValue("Wizards Path", false);
                }
            }
        }
    }
}

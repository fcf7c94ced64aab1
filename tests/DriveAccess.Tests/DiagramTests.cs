using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DriveStandIn;
using ValnoZa;
using ZenmeTro;
using Xunit;

namespace DriveAccess.Tests
{
    /// <summary>The diagram library of the stand-in drive's type (342_ValnoZa/Diagrams), opened
    /// as the diagram viewer does, its diagram showing the drive's values as they change.</summary>
    [Collection("stand-in network")]
    public class DiagramTests
    {
        [Fact]
        public void DiagramLibraryOpensAndItsDiagramFollowsTheDrivesValues()
        {
            string diagrams = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../342_ValnoZa/Diagrams"));
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fenlevio Automation\Common", "Diagrams Path", diagrams);
            StandInDrive drive = new StandInDrive { FamilyCode = 6, ConfigCode = 1 };
            drive.Add(25, "Motor NP Volts", "VAC", 4000, 100, 6900, 1);
            drive.Add(535, "Accel Time 1", "Secs", 100, 1, 36000, 2);
            using (Form form = new Form())
            using (DiagramSet set = new DiagramSet(new Container()))
            {
                Assert.True(set.DiagramRoots.Add(drive, 0));
                IDiagramDoc doc = set.DiagramRoots.FindDiagram(new DiagramID(drive, 0, 1));
                Assert.Equal("Acceleration", doc.DiagramName);
                Assert.Equal(new[] { 25, 535 }, doc.LinkParameterDiagramDocs.ConvertAll(d => ((IParameterDoc)d).Active_Parameter.Number).ToArray());
                Assert.True(set.SetSelectedDiagramID(doc.DiagramID));
                IParameterDoc accel = (IParameterDoc)doc.LinkParameterDiagramDocs[1];
                Assert.Equal("1.00", ValueShown(accel));
                drive.SetParameterValue(0, 535, 1250);
                Assert.Equal("12.50", ValueShown(accel, "12.50"));
            }
        }

        /// <summary>The value the box shows once the drive's updates have come in.</summary>
        private static string ValueShown(IParameterDoc box, string expected = null)
        {
            Stopwatch wait = Stopwatch.StartNew();
            while (wait.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                ParameterValue_ID value = box.Active_ParameterValue;
                if (value != null && (expected == null || value.EngineeringValue == expected)) return value.EngineeringValue;
                System.Threading.Thread.Sleep(50);
            }
            return box.Active_ParameterValue == null ? null : box.Active_ParameterValue.EngineeringValue;
        }
    }
}

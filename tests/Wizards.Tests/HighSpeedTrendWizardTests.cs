using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DriveStandIn;
using HighSpeedTrendWizard.TrendForm;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The high speed trend wizard through its own form and page.</summary>
    public class HighSpeedTrendWizardTests
    {
        [Fact]
        public void TrendPageDownloadsTheModeIntervalTriggerAndBuffersItShows()
        {
            StandInTrendDrive drive = new StandInTrendDrive { FamilyCode = 150 };
            drive.AddReal(1, "Output Frequency", "Hz", 30.0, -400.0, 400.0, 2);
            drive.AddReal(3, "Output Current", "Amps", 7.5, 0.0, 28.0, 2);
            drive.Modes.Add(new StandInTrendDrive.TrendMode { Buffers = 8, Samples = 1024, TickNanoseconds = 250000 });
            drive.Modes.Add(new StandInTrendDrive.TrendMode { Buffers = 4, Samples = 2048, TickNanoseconds = 125000 });
            drive.PreTriggerSamples = 100;
            drive.TicksPerSample = 4;
            drive.ComparisonA = 1;
            drive.ComparisonValue = StandInDrive.Bits(20.0);
            drive.SetInput(1, 1, false);
            drive.SetInput(2, 3, false);
            using (HighSpeedTrendForm wizard = new HighSpeedTrendForm(drive))
            {
                wizard.Show();
                Control download = wizard.Controls.Find("downloadButton", true).Single();
                // The page polls the trend's state on its own thread; download waits for it.
                Stopwatch wait = Stopwatch.StartNew();
                while (!download.Enabled && wait.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // Mode 1 (125 µs ticks) keeps the 1 ms interval: 8 ticks a sample.
                ((ComboBox)wizard.Controls.Find("trendModeComboBox", true).Single()).SelectedIndex = 1;
                download.GetType().GetMethod("PerformClick").Invoke(download, null);

                Assert.Equal(1, drive.ActiveMode);
                Assert.Equal(8u, drive.TicksPerSample);
                Assert.Equal(100u, drive.PreTriggerSamples);
                Assert.Equal(1, drive.ComparisonA);
                Assert.Equal(StandInDrive.Bits(20.0), drive.ComparisonValue);
                bool bit;
                Assert.Equal(new[] { 1, 3, 0, 0 }, Enumerable.Range(1, 4).Select(b => drive.GetInput(b, out bit)).ToArray());
                wizard.Close();
            }
        }
    }
}

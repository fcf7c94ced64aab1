using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DriveStandIn;
using HighSpeedTrendWizard;
using HighSpeedTrendWizard.TrendForm;
using Xunit;

namespace Wizards.Tests
{
    public class HighSpeedTrendWizardRegressionTests
    {
        /// <summary>Counts how deep its own messages nest, and stops them past a limit rather than overflowing the stack.</summary>
        private sealed class DepthCountingBar : ProgressBarText
        {
            private int depth;
            public int MaxDepth;

            protected override void WndProc(ref Message m)
            {
                if (depth >= 50)
                {
                    MaxDepth = depth + 1;
                    return;
                }
                depth++;
                if (depth > MaxDepth)
                    MaxDepth = depth;
                try
                {
                    base.WndProc(ref m);
                }
                finally
                {
                    depth--;
                }
            }
        }

        [Fact]
        public void TextProgressBarPaintsWithoutRepaintingItselfOverAndOver()
        {
            using (Form form = new Form())
            {
                DepthCountingBar bar = new DepthCountingBar { Maximum = 100, Value = 40 };
                form.Controls.Add(bar);
                form.Show();
                bar.Refresh();

                Assert.True(bar.MaxDepth < 50, "nested messages: " + bar.MaxDepth);
                form.Close();
            }
        }

        [Fact]
        public void StartAnsweredYesToDownloadFirstDownloadsAndStartsTheTrend()
        {
            StandInTrendDrive drive = new StandInTrendDrive { FamilyCode = 150 };
            drive.AddReal(1, "Output Frequency", "Hz", 30.0, -400.0, 400.0, 2);
            drive.Modes.Add(new StandInTrendDrive.TrendMode { Buffers = 8, Samples = 1024, TickNanoseconds = 250000 });
            drive.Modes.Add(new StandInTrendDrive.TrendMode { Buffers = 4, Samples = 2048, TickNanoseconds = 125000 });
            // Trigger when P1 > 100.0 Hz: it does not hold, so a started trend waits for it.
            drive.ComparisonA = 1;
            drive.ComparisonValue = StandInDrive.Bits(100.0);
            drive.SetInput(1, 1, false);
            using (HighSpeedTrendForm wizard = new HighSpeedTrendForm(drive))
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                wizard.Show();
                Control start = wizard.Controls.Find("startButton", true).Single();
                Stopwatch wait = Stopwatch.StartNew();
                while (!start.Enabled && wait.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                ((ComboBox)wizard.Controls.Find("trendModeComboBox", true).Single()).SelectedIndex = 1;
                // Answers Yes to the question whether to download the edits first.
                answer.Tick += (sender, e) =>
                {
                    Form question = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != wizard);
                    Button yes = question == null ? null : question.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                    if (yes != null)
                        yes.PerformClick();
                };
                answer.Start();
                start.GetType().GetMethod("PerformClick").Invoke(start, null);
                answer.Stop();

                Assert.Equal(1, drive.ActiveMode);
                Assert.Equal(2, drive.Status);
                wizard.Close();
            }
        }
    }
}

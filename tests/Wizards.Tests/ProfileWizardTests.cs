using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using RADrvWizardControls.Graph;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The profile and cam wizards (PowerFlex 755 profile and homing, 755 position cam,
    /// 700VC profile) through their own classes, then the rules they share: a step page is legal
    /// only while none of its fields shows an error, and the cam chart's undo reports the moves
    /// back to the page that owns the points.</summary>
    public class ProfileWizardTests
    {
        private static string[] Pages(TreeWizardForm wizard)
        {
            return wizard.Pages.Select(p => p.GetType().Name).ToArray();
        }

        private static IEnumerable<string> Steps(string page)
        {
            return Enumerable.Repeat(page, 16);
        }

        [Fact]
        public void PF755ProfileWizardHasAPagePerStepBetweenHomingAndTheSummary()
        {
            using (var wizard = new PF755ProfileWizard.PF755_ProfileWizard(new StandInDrive()))
            {
                Assert.Equal(new[] { "PF755_Welcome_Page", "PF755_HomeCommon_Page" }.Concat(Steps("PF755_Step_Page"))
                    .Concat(new[] { "PF755_TuneSummary_Page", "PendingChangesPage", "PF755_Monitor_Page" }), Pages(wizard));
                // Step 3's page edits the ten parameters of step 3 (P1250-P1259).
                WizardPage step3 = wizard.Pages[PF755ProfileWizard.PF755_Step_Page.Step1Page + 2];
                Assert.Equal(Enumerable.Range(1250, 10), step3.GetParameterControlsInControl(step3).Select(c => c.ParameterNumber).OrderBy(n => n));
            }
            using (var wizard = new PF755ProfileWizard.PF755_HomingWizard(new StandInDrive()))
                Assert.Equal(new[] { "PF755_HomingWelcome_Page", "PF755_HomeCommon_Page", "PendingChangesPage" }, Pages(wizard));
        }

        [Fact]
        public void PF755CamWizardScalesBothAxesBeforeItsTwoCamTables()
        {
            using (var wizard = new PF755_PCAMWizard.PF755_PCAMWizard(new StandInDrive()))
                Assert.Equal(new[] { "PF755_Welcome_Page", "PF755_HomeCommon_Page", "PF755_ControlSettings_Page", "PF755_XAxisScaling_Page",
                    "PF755_YAxisScaling_Page", "PF755_InfoSummary_Page", "PF755_Cam_Page", "PF755_Cam_Page", "PendingChangesPage" }, Pages(wizard));
        }

        [Fact]
        public void PF700VCProfileWizardPutsStepOneWhereItsStepPagesLookForIt()
        {
            using (var wizard = new PF700VCProfileWizard.PF700VC_ProfileWizard(new StandInDrive()))
            {
                string[] pages = Pages(wizard);
                Assert.Equal(new[] { "PF700VC_Welcome_Page", "PF700VC_HomeCommon_Page" }.Concat(Steps("PF700VC_Step_Page"))
                    .Concat(new[] { "PF700VC_TuneSummary_Page", "PendingChangesPage", "PF700VC_Monitor_Page" }), pages);
                Assert.Equal("Step 1", wizard.GetPage(PF700VCProfileWizard.PF700VC_StepPage.PF700VC_Step_Page.Step1Page).TreeItemText);
            }
        }

        [Fact]
        public void PF700VCPositionStepStopsAtItsValueAndTheEncoderBlendKeepsItsSpeed()
        {
            var drive = new StandInDrive();
            drive.Add(53, "Motor Cntl Sel", "", 4, 0, 5);
            drive.Add(80, "Speed Mode", "", 3, 0, 5);
            drive.AddReal(82, "Maximum Speed", "Hz", 60, 0, 400, 2);
            drive.Add(413, "Encoder PPR", "", 1024, 2, 20000);
            drive.Add(708, "Counts per Unit", "", 4096, 1, 1000000);
            // Step 1: absolute move to 10 at 30 Hz with 2 s ramps and 1 s dwell; step 2: encoder
            // blend of 5 more at 20 Hz with 1 s ramps. Type, velocity, accel, decel, value, dwell, next.
            double[][] steps = { new double[] { 6, 30, 2, 2, 10, 1, 2 }, new double[] { 5, 20, 1, 1, 5, 0, 0 } };
            for (int s = 0; s < 16; s++)
            {
                double[] v = s < steps.Length ? steps[s] : new double[] { 0, 0, 1, 1, 0, 0, 0 };
                int p = 720 + 10 * s;
                drive.Add(p, "Step Type", "", (int)v[0], -1, 8);
                for (int i = 1; i <= 5; i++)
                    drive.AddReal(p + i, "Step Value " + i, "", v[i], -999998.96, 999998.96, 2);
                drive.Add(p + 7, "Next Step", "", (int)v[6], 0, 16);
            }
            using (var wizard = new PF700VCProfileWizard.PF700VC_ProfileWizard(drive))
            {
                var all = new PF700VCProfileWizard.AllStepsInformation(wizard);
                PF700VCProfileWizard.StepInfo move = all.ExecutionOrder[0], blend = all.ExecutionOrder[1];
                // Too short to reach 30 Hz: the move peaks at sqrt(300) Hz, stops at 10 and dwells there.
                Assert.Equal(System.Math.Sqrt(300), move.GetVelocityValues()[2].Last().Y, 3);
                Assert.Equal(new PointF(0.5774f, 0), Round(move.GetVelocityValues()[3].Last()));
                Assert.Equal(new PointF(1, 10), Round(move.GetPositionValues()[4].Last()));
                Assert.Equal(20, blend.EndVelocity);
                Assert.Equal(new PointF(0.0833f, 5), Round(blend.GetPositionValues()[2].Last()));
            }
        }

        private static PointF Round(PointF p)
        {
            return new PointF((float)System.Math.Round(p.X, 4), (float)System.Math.Round(p.Y, 4));
        }

        [Fact]
        public void APageHoldsAnErrorUntilEachOfItsFieldsIsCleared()
        {
            using (var form = new Form())
            using (var errors = new ParameterErrorProvider(new System.ComponentModel.Container()))
            {
                Panel page = new Panel(), other = new Panel();
                TextBox velocity = new TextBox(), dwell = new TextBox(), elsewhere = new TextBox();
                page.Controls.Add(velocity);
                page.Controls.Add(dwell);
                other.Controls.Add(elsewhere);
                form.Controls.Add(page);
                form.Controls.Add(other);

                errors.SetError(velocity, "above the maximum speed");
                errors.SetError(dwell, "out of range");
                errors.SetError(elsewhere, "");
                Assert.Equal(2, errors.TotalErrors);
                Assert.True(errors.DoesPageHaveError(page));
                Assert.False(errors.DoesPageHaveError(other));

                ((ErrorProvider)errors).SetError(velocity, "");
                errors.SetError(dwell, "");
                Assert.Equal(0, errors.TotalErrors);
                Assert.False(errors.DoesPageHaveError(page));
            }
        }

        [Fact]
        public void ChartUndoAndRedoReportTheMovesBackToThePointsOwner()
        {
            using (var chart = new ChartControl())
            {
                PointList points = new PointList("Position", Color.Blue, true);
                chart.AddPointList(points);
                chart.ChangePointList("Position", new List<PointF> { new PointF(0, 0), new PointF(100, 100) });
                var moves = new List<string>();
                points.OnSelectedPointChangeEvent += (s, e) => moves.Add(e.OldPoint.Y + "->" + e.NewPoint.Y);

                chart.ChangePoint("Position", new PointF(100, 100), new PointF(100, 150));
                chart.Undo();
                chart.Redo();
                chart.Undo();
                chart.Undo();

                Assert.Equal(new[] { "150->100", "100->150", "150->100" }, moves);
            }
        }
    }
}

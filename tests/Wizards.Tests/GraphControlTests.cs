using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using Xunit;

namespace Wizards.Tests
{
    public class GraphControlTests
    {
        private class ClickableGraph : GraphControl
        {
            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Drag(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)); }
        }

        // The steps follow each other on the time axis, scaled to the plot's width: step 0 lasts
        // 10 s and step 1 30 s, so step 1 takes the last three quarters of the plot. Dragging in
        // the selected step reads the value back through the same scaling.
        [Fact]
        public void GraphScalesStepsToItsWidthAndHeight()
        {
            using (var graph = new ClickableGraph { Size = new Size(470, 216) })
            {
                graph.SetStepValues(0, new ArrayList { new PointF(2, 20), new PointF(10, 20) });
                graph.SetStepValues(1, new ArrayList { new PointF(5, 40), new PointF(30, 40) });
                int step = -1;
                double y = double.NaN;
                graph.StepChangeEvent += (s, e) => step = e.NewStep;
                graph.Y_ChangeEvent += (s, e) => y = e.Y_Value;

                // Plot: x from 60 to 460 (0 to 40 s), y from 16 to 198 (44 down to 0).
                graph.Press(165, 100);
                Assert.Equal(1, step);
                Assert.Equal(1, graph.CurrentStep);
                graph.Press(155, 100);
                Assert.Equal(0, step);

                graph.Press(155, 100);
                graph.Drag(155, 107);
                Assert.Equal(22.0, y, 1);
            }
        }
    }
}

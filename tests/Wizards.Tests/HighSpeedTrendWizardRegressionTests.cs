using System.Windows.Forms;
using HighSpeedTrendWizard;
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
    }
}

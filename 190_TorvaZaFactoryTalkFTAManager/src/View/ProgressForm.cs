using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// Shows a background operation: a status line, its progress, a Cancel button and the results
    /// it reports. When the operation ends with results, the form stays open until the user has
    /// read them and presses OK.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label labelStatus = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly ListBox listResults = new ListBox();
        private readonly Button buttonCancel = new Button();
        private readonly ManualResetEvent loaded;
        private bool finished;

        public ProgressForm(string caption, string initialStatus, bool indeterminate, ManualResetEvent loaded)
        {
            this.loaded = loaded;
            this.Text = caption;
            this.Size = new Size(520, 300);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = this.MaximizeBox = false;
            this.labelStatus.Dock = DockStyle.Top;
            this.labelStatus.Height = 36;
            this.labelStatus.Text = initialStatus;
            this.progressBar.Dock = DockStyle.Top;
            this.progressBar.Style = indeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            this.listResults.Dock = DockStyle.Fill;
            this.listResults.HorizontalScrollbar = true;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += this.OnButton;
            buttons.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.listResults);
            this.Controls.Add(buttons);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelStatus);
            this.Shown += (sender, e) => this.loaded.Set();
        }

        public bool UserCanceled { get; private set; }

        public int ResultCount { get { return this.listResults.Items.Count; } }

        private void OnButton(object sender, EventArgs e)
        {
            if (this.finished)
            {
                this.Close();
                return;
            }
            this.UserCanceled = true;
            this.buttonCancel.Enabled = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The window closes only once the operation is over.
            if (!this.finished)
            {
                this.UserCanceled = true;
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        public void ReportProgress(string message, int percentDone)
        {
            this.labelStatus.Text = message;
            this.progressBar.Value = Math.Max(0, Math.Min(100, percentDone));
        }

        public void UpdateProgress(string message)
        {
            this.labelStatus.Text = message;
        }

        public void AddResult(string result)
        {
            this.listResults.Items.Add(result);
        }

        /// <summary>
        /// The operation is over: the form closes, or waits for OK when there are results to read.
        /// </summary>
        public void Finish()
        {
            this.finished = true;
            if (this.ResultCount == 0)
            {
                this.Close();
                return;
            }
            this.progressBar.Style = ProgressBarStyle.Continuous;
            this.progressBar.Value = 100;
            this.buttonCancel.Text = "OK";
            this.buttonCancel.Enabled = true;
            this.AcceptButton = this.buttonCancel;
            this.buttonCancel.Focus();
        }
    }
}

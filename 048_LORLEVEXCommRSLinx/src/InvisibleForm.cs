using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace LORLEVEX.Comm.RSLinx
{
    /// <summary>
    /// A form that nobody sees, shown modally on the caller's thread while the browse dialog runs
    /// on its own thread, so the caller's windows stay locked until the dialog is dismissed. It
    /// refuses to close until CanClose is set, and passes activation on to AutoActivateForm.
    /// </summary>
    public class InvisibleForm : Form
    {
        public InvisibleForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(-32000, -32000);
            Size = new Size(1, 1);
            Opacity = 0;
        }

        /// <summary>Set once the form has been shown.</summary>
        public ManualResetEvent DialogShownResetEvent { get; } = new ManualResetEvent(false);

        /// <summary>The form that gets activated in place of this one.</summary>
        public Form AutoActivateForm { get; set; }

        /// <summary>Until set, closing the form is cancelled.</summary>
        public bool CanClose { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            DialogShownResetEvent.Set();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Form target = AutoActivateForm;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke(new Action(() => { if (!target.IsDisposed) target.Activate(); }));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!CanClose) e.Cancel = true;
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) DialogShownResetEvent.Dispose();
            base.Dispose(disposing);
        }
    }
}

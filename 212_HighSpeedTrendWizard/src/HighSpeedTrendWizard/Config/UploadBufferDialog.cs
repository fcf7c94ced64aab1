/*
 * A small progress dialog for a buffer upload that other threads drive through KillMe and
 * SetProgress. Both calls hand their UI work to the invoker captured in the constructor, passing a
 * three-second timeout. Cancel does not stop anything itself. It only raises CancelRequested,
 * which the caller has to poll. A close request that arrives before the form has loaded is stored
 * in cancelLoad and carried out by OnLoad.
 */
namespace HighSpeedTrendWizard.Config
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using DALMELIO.DrvAPI;

    public class UploadBufferDialog : Form
    {
        // Methods
        public UploadBufferDialog()
        {
            this.CancelRequested = false;
            this.InitializeComponent();
            // KillMe and SetProgress route their UI work through this invoker, which is taken from
            // ThreadInvoker.Current on the constructing thread.
            this.m_mainInvoker = ThreadInvoker.Current;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadBufferDialog));
            this.myCancelButton = new System.Windows.Forms.Button();
            this.pageLoadProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // myCancelButton
            // 
            this.myCancelButton.AccessibleDescription = null;
            this.myCancelButton.AccessibleName = null;
            resources.ApplyResources(this.myCancelButton, "myCancelButton");
            this.myCancelButton.BackgroundImage = null;
            this.myCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.myCancelButton.Font = null;
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Click += new System.EventHandler(this.myCancelButton_Click);
            // 
            // pageLoadProgressBar
            // 
            this.pageLoadProgressBar.AccessibleDescription = null;
            this.pageLoadProgressBar.AccessibleName = null;
            resources.ApplyResources(this.pageLoadProgressBar, "pageLoadProgressBar");
            this.pageLoadProgressBar.BackgroundImage = null;
            this.pageLoadProgressBar.Font = null;
            this.pageLoadProgressBar.Maximum = 10000;
            this.pageLoadProgressBar.Name = "pageLoadProgressBar";
            this.pageLoadProgressBar.Step = 1;
            this.pageLoadProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // UploadBufferDialog
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.myCancelButton);
            this.Controls.Add(this.pageLoadProgressBar);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = null;
            this.Name = "UploadBufferDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        private void KillMe2()
        {
            // Before load, Close is skipped; the flag set below makes OnLoad close the form as
            // soon as it loads.
            if (this.loaded)
            {
                this.Close();
            }
            this.cancelLoad = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.loaded = true;
            // Catches a KillMe that ran before the form finished loading.
            if (this.cancelLoad)
            {
                this.Close();
            }
        }

        private void myCancelButton_Click(object sender, System.EventArgs e)
        {
            // The caller must check CancelRequested and end its own work. Disabling the button
            // keeps a second click from changing anything.
            this.CancelRequested = true;
            this.myCancelButton.Enabled = false;
            this.myCancelButton.Text = My.Resources.ConfigResource.Canceling;
        }

        private void SetProgress2(double pctDone)
        {
            // pctDone is a fraction scaled to Maximum 10000, so 0.25 gives 2500. It must stay
            // between 0 and 1, or the Value setter throws.
            this.pageLoadProgressBar.Value = (int) ((pctDone * this.pageLoadProgressBar.Maximum));
        }

        public void KillMe()
        {
            this.m_mainInvoker.TryThreadInvoke(new TimeSpan(0, 0, 3), new ThreadStart(this.KillMe2));
        }

        public void SetProgress(double pctDone)
        {
            this.m_mainInvoker.TryThreadInvoke(new TimeSpan(0, 0, 3), new Action<double>(this.SetProgress2), pctDone);
        }

        // Properties
        public bool CancelRequested { get; private set; }

        // Fields
        private bool cancelLoad;
        private System.ComponentModel.IContainer components;
        private bool loaded;
        private ThreadInvoker m_mainInvoker;
        private Button myCancelButton;
        public ProgressBar pageLoadProgressBar;
    }
}

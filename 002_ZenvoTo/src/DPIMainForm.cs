/*
 * A Windows Forms wizard page built on MainForm, whose Next button asks for a text file path,
 * opens a StreamWriter on it and starts a background thread running UploadThread.DPIUpload with
 * this form and the device access. The nextBtn property override is what wires the click handler,
 * since InitializeComponent does not. The writer, file name, worker thread and device access are
 * fields of the base form that this page fills in.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ZenmeTro;
using System.Threading;
using System.Runtime.CompilerServices;

namespace ZenvoTo
{
    using My.Resources;

    [SupportedClientVersion("5.02,-1,-1,1.00"), SupportedProtocols(ProtocolFlags.DPI), SupportedClientLevels(ClientLevelFlags.All), WizardType(WizardTypes.Diagnostic), WizardDescTip("ZenvoTo.DPIMainForm2", typeof(DPIMainForm))]
    public class DPIMainForm : MainForm
    {

        private System.ComponentModel.IContainer components;

        public string WizardDescription
        {
            get { return My.Resources.DPIMainForm2.WizardDescription; }
        }
        public string WizardToolTips
        {
            get { return My.Resources.DPIMainForm2.WizardToolTips; }
        }

        #region Constructors
        public DPIMainForm() : base()
        {
            this.InitializeComponent();
        }
        
        public DPIMainForm(DeviceAccess da) : base(da)
        {
            this.InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Contained components are released only on an explicit Dispose, not when called from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPIMainForm));
            ((System.ComponentModel.ISupportInitialize)(this.drivePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // DPIMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "DPIMainForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.drivePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void nextBtn_Click(object sender, EventArgs e)
        {
            // The dialog opens at the previous fileName, so a repeat run offers the last chosen
            // path.
            SaveFileDialog myFileSaveDialog = new SaveFileDialog();
            myFileSaveDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            myFileSaveDialog.FilterIndex = 1;
            myFileSaveDialog.RestoreDirectory = true;
            myFileSaveDialog.OverwritePrompt = true;
            myFileSaveDialog.ValidateNames = true;
            myFileSaveDialog.FileName = fileName;
            if (myFileSaveDialog.ShowDialog() == DialogResult.OK)
            {
                // The button is disabled before the worker starts so a second click cannot start
                // another upload; it is turned back on only if the file cannot be opened.
                this.nextBtn.Enabled = false;
                UploadStatusTextBox.Clear();
                UploadStatusTextBox.Show();
                UploadSplashTextBox.Hide();
                fileName = myFileSaveDialog.FileName;
                // Both failure branches show the error, re-enable Next and return without starting
                // a thread.
                try
                {
                    myStreamWriter = new StreamWriter(fileName);
                }
                catch (IOException ex)
                {
                    MessageBox.Show(ex.Message);
                    this.nextBtn.Enabled = true;
                    return;
                }
                catch (UnauthorizedAccessException ex)
                {
                    MessageBox.Show(ex.Message);
                    this.nextBtn.Enabled = true;
                    return;
                }
                myStreamWriter.AutoFlush = true;
                UploadThread MyUpload = new UploadThread();
                // A ref argument needs a variable, so this is copied into a local first.
                MainForm form = this;
                MyUpload.Init(ref myDeviceAccess, ref form);
                myWorkerThread = new System.Threading.Thread(MyUpload.DPIUpload);
                myWorkerThread.Name = "DPI Upload Worker Thread";
                // The worker takes the UI thread's culture so resource strings it looks up match
                // the UI language.
                myWorkerThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                myWorkerThread.Start();
            }
        }
        #endregion

        #region Properties
        protected override System.Windows.Forms.Button nextBtn
        {
            get
            {
                return base.nextBtn;
            }
            // Synchronized makes the setter lock on this instance, so two assignments cannot
            // interleave.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate still removes the old subscription, because delegates with the
                // same target and method compare equal.
                System.EventHandler eventHandler = new System.EventHandler(nextBtn_Click);
                if (base.nextBtn != null)
                    base.nextBtn.Click -= eventHandler;
                base.nextBtn = value;
                if (base.nextBtn != null)
                    base.nextBtn.Click += eventHandler;
            }
        }
        #endregion
    }
}

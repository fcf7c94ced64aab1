using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using global::PF700HStartupWizard.My.Resources;
using System.Drawing;

namespace PF700HStartupWizard
{
    public class PF700H_Welcome_Page : RADrvWizardControls.WizardPage
    {
        public PF700H_Welcome_Page()
        {
            InitializeComponent();
        }

        //Reminder: Keep the procedure "Dispose" on top of  "Initialize Components"
        protected override void Dispose(bool disposing)  //Form overrides dispose to clean up the component list.
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;



        internal virtual System.Windows.Forms.RichTextBox welcomeTipRichTextBox
        {
            get
            {
                return _welcomeTipRichTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]    //Thread Safe 
            set
            {
                _welcomeTipRichTextBox = value;
            }
        }
        private System.Windows.Forms.RichTextBox _welcomeTipRichTextBox;

        internal virtual System.Windows.Forms.Label HeaderLabel
        {
            get
            {
                return _HeaderLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]    //Thread Safe 
            set
            {
                _HeaderLabel = value;
            }
        }
        private System.Windows.Forms.Label _HeaderLabel;

        internal virtual System.Windows.Forms.Label linkLabel
        {
            get
            {
                return _linkLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]    //Thread Safe 
            set
            {
                _linkLabel = value;
            }
        }
        private System.Windows.Forms.Label _linkLabel;

        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]    //Thread Safe 
            set
            {
                _Label1 = value;
            }
        }
        private System.Windows.Forms.Label _Label1;

        internal virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]    //Thread Safe 
            set
            {
                _Label2 = value;
            }
        }
        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.PictureBox PF700VCpicBox
        {
            get
            {
                return _PF700VCpicBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]    //Thread Safe 
            set
            {
                _PF700VCpicBox = value;
            }
        }
        private System.Windows.Forms.PictureBox _PF700VCpicBox;


        //NOTE: The following procedure is required by the Windows Form Designer.
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700H_Welcome_Page));
            this.welcomeTipRichTextBox = new System.Windows.Forms.RichTextBox();
            this.PF700VCpicBox = new System.Windows.Forms.PictureBox();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.linkLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PF700VCpicBox)).BeginInit();
            this.SuspendLayout();
            //
            //welcomeTipRichTextBox
            //
            resources.ApplyResources(this.welcomeTipRichTextBox, "welcomeTipRichTextBox");
            this.welcomeTipRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.welcomeTipRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.welcomeTipRichTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.welcomeTipRichTextBox.Name = "welcomeTipRichTextBox";
            this.welcomeTipRichTextBox.ReadOnly = true;
            this.welcomeTipRichTextBox.TabStop = false;
            //
            //PF700VCpicBox
            //
            resources.ApplyResources(this.PF700VCpicBox, "PF700VCpicBox");
            this.PF700VCpicBox.Name = "PF700VCpicBox";
            this.PF700VCpicBox.TabStop = false;
            //
            //HeaderLabel
            //
            resources.ApplyResources(this.HeaderLabel, "HeaderLabel");
            this.HeaderLabel.Name = "HeaderLabel";
            //
            //linkLabel
            //
            resources.ApplyResources(this.linkLabel, "linkLabel");
            this.linkLabel.Name = "linkLabel";
            //
            //Label1
            //
            this.Label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            //
            //Label2
            //
            this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            //
            //PF700H_Welcome_Page
            //
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.welcomeTipRichTextBox);
            this.Controls.Add(this.PF700VCpicBox);
            this.Controls.Add(this.HeaderLabel);
            this.Name = "PF700H_Welcome_Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.PF700VCpicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            if ((this.DesignMode))
            {
                base.OnLoad(e);
                return;
            }
            System.Reflection.Assembly MyAssembly = default(System.Reflection.Assembly);
            MyAssembly = System.Reflection.Assembly.GetAssembly(this.Wizard.GetType());
            System.Version AssemblyVersion = new System.Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(MyAssembly.Location).ProductVersion);
            this.Label1.Text = AssemblyVersion.Major + "." + AssemblyVersion.Minor + "." + AssemblyVersion.Build;

            this.linkLabel.Visible = true;

            this.welcomeTipRichTextBox.Rtf = global::PF700HStartupWizard.My.Resources.PF700H_Welcome_Page2.Welcome;

            //Drive Running?

            int status, feedback;
            this.DeviceAccessObj.GetLogicStatusAndFeedBack(out status, out feedback);
            if ((status & 2) != 0)
            {
                throw new Exception(global::PF700HStartupWizard.My.Resources.PF700H_Welcome_Page2.DriveIsRunning) { HelpLink = global::PF700HStartupWizard.My.Resources.PF700H_Welcome_Page2.DriveRunning };
            }

            Dirty = false;

            base.OnLoad(e);
        }


        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }
    }
}

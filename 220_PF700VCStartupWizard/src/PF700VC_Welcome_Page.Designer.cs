using System;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace PF700VCStartupWizard
{
    public class PF700VC_Welcome_Page : global::RADrvWizardControls.WizardPage
    {

        // Instance variable
        //Component overrides dispose to clean-up the component list.

        private System.ComponentModel.IContainer components;

        public PF700VC_Welcome_Page()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.RichTextBox _welcomeTipRichTextBox;

        internal virtual System.Windows.Forms.RichTextBox welcomeTipRichTextBox
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _welcomeTipRichTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerStepThrough()]
            set { _welcomeTipRichTextBox = value; }
        }

        private System.Windows.Forms.Label _HeaderLabel;

        internal virtual System.Windows.Forms.Label HeaderLabel
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _HeaderLabel; }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerStepThrough()]
            set { _HeaderLabel = value; }
        }

        private System.Windows.Forms.Label _linkLabel;

        internal virtual System.Windows.Forms.Label linkLabel
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _linkLabel; }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerStepThrough()]
            set { _linkLabel = value; }
        }

        private System.Windows.Forms.Label _Label1;

        internal virtual System.Windows.Forms.Label Label1
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _Label1; }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerStepThrough()]
            set { _Label1 = value; }
        }

        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _Label2; }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerStepThrough()]
            set { _Label2 = value; }
        }

        private System.Windows.Forms.PictureBox _PF700VCpicBox;

        internal virtual System.Windows.Forms.PictureBox PF700VCpicBox
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _PF700VCpicBox; }
            [MethodImpl(MethodImplOptions.Synchronized), System.Diagnostics.DebuggerStepThrough()]
            set { _PF700VCpicBox = value; }
        }
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_Welcome_Page));
            this.welcomeTipRichTextBox = new System.Windows.Forms.RichTextBox();
            this.PF700VCpicBox = new System.Windows.Forms.PictureBox();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.linkLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PF700VCpicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // welcomeTipRichTextBox
            // 
            this.welcomeTipRichTextBox.AccessibleDescription = null;
            this.welcomeTipRichTextBox.AccessibleName = null;
            resources.ApplyResources(this.welcomeTipRichTextBox, "welcomeTipRichTextBox");
            this.welcomeTipRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.welcomeTipRichTextBox.BackgroundImage = null;
            this.welcomeTipRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.welcomeTipRichTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.welcomeTipRichTextBox.Font = null;
            this.welcomeTipRichTextBox.Name = "welcomeTipRichTextBox";          
            this.welcomeTipRichTextBox.ReadOnly = true;
            this.welcomeTipRichTextBox.TabStop = false;
            // 
            // PF700VCpicBox
            // 
            this.PF700VCpicBox.AccessibleDescription = null;
            this.PF700VCpicBox.AccessibleName = null;
            resources.ApplyResources(this.PF700VCpicBox, "PF700VCpicBox");
            this.PF700VCpicBox.BackgroundImage = null;
            this.PF700VCpicBox.Font = null;
            this.PF700VCpicBox.ImageLocation = null;
            this.PF700VCpicBox.Name = "PF700VCpicBox";
            this.PF700VCpicBox.TabStop = false;
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.AccessibleDescription = null;
            this.HeaderLabel.AccessibleName = null;       
            resources.ApplyResources(this.HeaderLabel, "HeaderLabel");
            this.HeaderLabel.Name = "HeaderLabel";
            // 
            // linkLabel
            // 
            this.linkLabel.AccessibleDescription = null;
            this.linkLabel.AccessibleName = null;
            resources.ApplyResources(this.linkLabel, "linkLabel");
            this.linkLabel.Name = "linkLabel";
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Font = null;
            this.Label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.Label1.Name = "Label1";
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.Label2.Name = "Label2";
            // 
            // PF700VC_Welcome_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.welcomeTipRichTextBox);
            this.Controls.Add(this.PF700VCpicBox);
            this.Controls.Add(this.HeaderLabel);
            this.Font = null;      
            this.Name = "PF700VC_Welcome_Page";
            ((System.ComponentModel.ISupportInitialize)(this.PF700VCpicBox)).EndInit();
            this.ResumeLayout(false);

        }
        protected override void OnLoad(EventArgs e)
        {

            // Get the version of this assembly file
            if (this.DesignMode == true)
            {
                base.OnLoad(e);
                return;
            }
            Assembly fileNameAssembly = Assembly.GetAssembly(this.Wizard.GetType());

            //get the product version of this assembly file
            Version threeDecimalPlaces = new Version(FileVersionInfo.GetVersionInfo(fileNameAssembly.Location).ProductVersion);
            Label1.Text = threeDecimalPlaces.Major.ToString() + "." + threeDecimalPlaces.Minor.ToString() + "." + threeDecimalPlaces.Build.ToString();

            int familyCode;
            DeviceAccessObj.GetFamilyCode(portNumber, out familyCode);
            //if we are dealing with a Vector Control drive, update the welcome message
            if (familyCode == 104 | familyCode == 105 | familyCode == 106)
            {
                linkLabel.Visible = true;
                welcomeTipRichTextBox.Rtf = global::PF700VCStartupWizard.My.Resources.PF700VC_Welcome_Page2.PowerFlex700VC;
            }
            else if (familyCode == 103 | familyCode == 111)
            {
                linkLabel.Visible = true;
                welcomeTipRichTextBox.Rtf = global::PF700VCStartupWizard.My.Resources.PF700VC_Welcome_Page2.PowerFlex700PC;
            }
            else
            {
                linkLabel.Visible = false;
                welcomeTipRichTextBox.Rtf = global::PF700VCStartupWizard.My.Resources.PF700VC_Welcome_Page2.PowerFlex700;
            }

            bool onLineStatus;
            DeviceAccessObj.IsDeviceOnline(out onLineStatus);
            if (onLineStatus == true)
            {
                //check if he drive is running, if it is; cant run wizard; prompt a message
                int drvStatus, drvStatus_FB;
                DeviceAccessObj.GetLogicStatusAndFeedBack(out drvStatus, out drvStatus_FB);
                if ((drvStatus & 0x02) != 0)
                {
                    Exception runWizard;
                    runWizard = new Exception(global::PF700VCStartupWizard.My.Resources.PF700VC_Welcome_Page2.DriveIsRunning);
                    runWizard.HelpLink = global::PF700VCStartupWizard.My.Resources.PF700VC_Welcome_Page2.DriveRunning;
                    throw runWizard;
                }
            }
            Dirty = false;
            base.OnLoad(e);
        }
        public override void InitializePageParameters()
        {
            //Initialize any page parameters that are used evaluate Back, Cancel, Next, Finish and Help events

            //This here is the base class
            base.InitializePageParameters();
        }
    }
}//Namespace PF700VCStartupWizard

/*
 * Shows the wizard's opening page: a picture, a rich-text description and explanation loaded from
 * resources, and the wizard's version in Major.Minor.Build form. On load it reads drive parameter
 * 6 on the wizard's port. If bit 0 of that value is set, it throws an exception with a localized
 * message and help link, and the rest of the load does not run. Otherwise it clears Dirty and
 * completes the base load. The page binds no parameter controls and adds nothing to parameter
 * initialization.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PF4StartupWizard.My;
using global::PF4StartupWizard.My.Resources;
using ZenmeTro;
namespace PF4StartupWizard
{
    [DesignerGenerated()]
    public class PF4_Welcome_Page : WizardPage
    {

        //Component overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer

        private IContainer components;

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF4_Welcome_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.PF4picBox = new System.Windows.Forms.PictureBox();
            this.descriptionLabel = new System.Windows.Forms.RichTextBox();
            this.explanationLabel = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.revLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PF4picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // PF4picBox
            // 
            resources.ApplyResources(this.PF4picBox, "PF4picBox");
            this.PF4picBox.Name = "PF4picBox";
            this.PF4picBox.TabStop = false;
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.ReadOnly = true;
            // 
            // explanationLabel
            // 
            resources.ApplyResources(this.explanationLabel, "explanationLabel");
            this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.explanationLabel.Name = "explanationLabel";
            this.explanationLabel.ReadOnly = true;
            // 
            // Label2
            // 
            this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // revLabel
            // 
            this.revLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.revLabel, "revLabel");
            this.revLabel.Name = "revLabel";
            // 
            // PF4_Welcome_Page
            // 
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.revLabel);
            this.Controls.Add(this.explanationLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.PF4picBox);
            this.Controls.Add(this.Label1);
            this.Name = "PF4_Welcome_Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.PF4picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Does not set portNumber.
        /// </summary>
        public PF4_Welcome_Page()
        {

            // This call is required by the Windows Form Designer.
            InitializeComponent();

        }

        /// <summary>
        /// portNumber is assigned before InitializeComponent here; the order does not matter
        /// because InitializeComponent does not read it.
        /// </summary>
        public PF4_Welcome_Page(TreeWizardForm parent)
        {
            portNumber = ((PF4StartupWizard)parent).m_Port;
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            //Add any initialization after the InitializeComponent() call


        }

        //Attention: The following code block is required by the Windows Form Designer. It may be modified using the Windows Form Designer. Do not modify it using the code editor.
        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }
            // Synchronized locks on the page instance for the setter only.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private Label _Label1;
        internal virtual PictureBox PF4picBox
        {
            get
            {
                return _PF4picBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PF4picBox = value;
            }
        }

        private PictureBox _PF4picBox;
        internal virtual RichTextBox descriptionLabel
        {
            get
            {
                return _descriptionLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _descriptionLabel = value;
            }
        }

        private RichTextBox _descriptionLabel;
        internal virtual RichTextBox explanationLabel
        {
            get
            {
                return _explanationLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _explanationLabel = value;
            }
        }

        private RichTextBox _explanationLabel;
        internal virtual Label Label2
        {
            get
            {
                return _Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private Label _Label2;
        internal virtual Label revLabel
        {
            get
            {
                return _revLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _revLabel = value;
            }
        }

        private Label _revLabel;

        //End of Windows Form Designer block




        protected override void OnLoad(EventArgs e)
        {

            // In design mode the assembly, drive and resource lookups below are skipped.
            if (this.DesignMode) { base.OnLoad(e); return; }
            //Place init functions below
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetAssembly(Wizard.GetType());
            // The version comes from the ProductVersion of the file holding the wizard object's
            // runtime type. new Version throws if that string is not two to four numeric
            // components.
            Version wizvers = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(assem.Location).ProductVersion);
            this.revLabel.Text = wizvers.Major.ToString()
            + "." + wizvers.Minor.ToString()
            + "." + wizvers.Build.ToString();
            int bitValue;
            this.DeviceAccessObj.GetParameterValue(portNumber, 6, out bitValue);
            // When bit 0 is set, the exception message is DriveIsRunning and HelpLink holds
            // DriveRunning. The throw leaves OnLoad before the RTF texts are set, Dirty is reset
            // and base.OnLoad runs, so the caller must handle it.
            if ((bitValue & 1) != 0)
            {
                Exception e_running = new Exception(PF4_Welcome_Page2.DriveIsRunning);
                e_running.HelpLink = PF4_Welcome_Page2.DriveRunning;
                throw e_running;
            }
            // Both boxes receive RTF from the page's resource class, replacing whatever the
            // designer resources placed in them.
            descriptionLabel.Rtf = PF4_Welcome_Page2.DescriptionRTF;
            explanationLabel.Rtf = PF4_Welcome_Page2.ExplanationRTF;


            //any dirtying done during load should have been undone by now.
            Dirty = false;
            base.OnLoad(e);
        }


        /// <summary>
        /// Adds nothing to the base initialization; this page has no parameter controls of its own.
        /// </summary>
        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }
    }
}

using System;
using System.Runtime.CompilerServices;
namespace PF400StartupWizard
{
    public class PF400_Welcome_Page : RADrvWizardControls.WizardPage
    {
        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.

        private System.Windows.Forms.Label _Label1;

        private System.Windows.Forms.PictureBox _PF400picBox;

        private System.Windows.Forms.RichTextBox _descriptionLabel;

        private System.Windows.Forms.RichTextBox _explanationLabel;

        private System.Windows.Forms.Label _Label2;

        private System.Windows.Forms.Label _revLabel;
        public PF400_Welcome_Page() : base()
        {
            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call
        }
        public PF400_Welcome_Page(RADrvWizardControls.TreeWizardForm parent) : base()
        {

            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call

            portNumber = ((PF400StartupWizard)parent).m_Port;
        }
        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if ((disposing))
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }
        internal virtual System.Windows.Forms.PictureBox PF400picBox
        {
            get
            {
                return _PF400picBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PF400picBox = value;
            }
        }
        internal virtual System.Windows.Forms.RichTextBox descriptionLabel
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
        internal virtual System.Windows.Forms.RichTextBox explanationLabel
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
        internal virtual System.Windows.Forms.Label Label2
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
        internal virtual System.Windows.Forms.Label revLabel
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
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF400_Welcome_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.PF400picBox = new System.Windows.Forms.PictureBox();
            this.descriptionLabel = new System.Windows.Forms.RichTextBox();
            this.explanationLabel = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.revLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)this.PF400picBox).BeginInit();
            this.SuspendLayout();
            //
            //Label1
            //
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            //
            //PF400picBox
            //
            this.PF400picBox.AccessibleDescription = null;
            this.PF400picBox.AccessibleName = null;
            resources.ApplyResources(this.PF400picBox, "PF400picBox");
            this.PF400picBox.BackgroundImage = null;
            this.PF400picBox.Font = null;
            this.PF400picBox.ImageLocation = null;
            this.PF400picBox.Name = "PF400picBox";
            this.PF400picBox.TabStop = false;
            //
            //descriptionLabel
            //
            this.descriptionLabel.AccessibleDescription = null;
            this.descriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.descriptionLabel.BackgroundImage = null;
            this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.descriptionLabel.Font = null;
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.ReadOnly = true;
            //
            //explanationLabel
            //
            this.explanationLabel.AccessibleDescription = null;
            this.explanationLabel.AccessibleName = null;
            resources.ApplyResources(this.explanationLabel, "explanationLabel");
            this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            this.explanationLabel.BackgroundImage = null;
            this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.explanationLabel.Font = null;
            this.explanationLabel.Name = "explanationLabel";
            this.explanationLabel.ReadOnly = true;
            //
            //Label2
            //
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.Label2.Name = "Label2";
            //
            //revLabel
            //
            this.revLabel.AccessibleDescription = null;
            this.revLabel.AccessibleName = null;
            resources.ApplyResources(this.revLabel, "revLabel");
            this.revLabel.Font = null;
            this.revLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.revLabel.Name = "revLabel";
            //
            //PF400_Welcome_Page
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.revLabel);
            this.Controls.Add(this.explanationLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.PF400picBox);
            this.Controls.Add(this.Label1);
            this.Font = null;
            this.Name = "PF400_Welcome_Page";
            ((System.ComponentModel.ISupportInitialize)this.PF400picBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            //exctract the version number from the this assembly and display it on the welcome page
            var Asm = System.Reflection.Assembly.GetAssembly(Wizard.GetType());
            System.Version Ver = new System.Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(Asm.Location).ProductVersion);
            revLabel.Text = Ver.Major.ToString() + "." + Ver.Minor.ToString() + "." + Ver.Build.ToString();

            //prevent the wizard from starting if the motor is enabled or running.
            int nCode = 0;
            DeviceAccessObj.GetParameterValue(portNumber, 6, out nCode);
            if ((nCode & 1) != 0)
            {
                throw new Exception(global::PF400StartupWizard.My.Resources.PF400_Welcome_Page2.DriveIsRunning) { HelpLink = global::PF400StartupWizard.My.Resources.PF400_Welcome_Page2.DriveRunning };
            }

            //create the welcome page word-doc style text
            descriptionLabel.Rtf = global::PF400StartupWizard.My.Resources.PF400_Welcome_Page2.DescriptionRTF;
            explanationLabel.Rtf = global::PF400StartupWizard.My.Resources.PF400_Welcome_Page2.ExplanationRTF;

            Dirty = false;
            base.OnLoad(e);
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }
    }
}

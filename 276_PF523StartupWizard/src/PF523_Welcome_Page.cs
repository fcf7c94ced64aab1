/*
 * Shows the opening page of the wizard: a version label, two read-only rich-text panels and a
 * title that also becomes the tree item text. On load, outside the designer, it reads parameter 6
 * from the device. If bit 0 of that value is set, it throws before filling the panels or calling
 * the base load.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF523StartupWizard
{
    public class PF523_Welcome_Page : WizardPage
    {
        private System.ComponentModel.IContainer components;
        internal Label Label2;
        internal Label revLabel;
        internal RichTextBox explanationLabel;
        internal RichTextBox descriptionLabel;
        internal PictureBox PF523picBox;
        internal Label Label1;

        public PF523_Welcome_Page(TreeWizardForm parent)
        {
            InitializeComponent();
            portNumber = ((RADrvAPIForm)parent).PortNumber;
            // Label1's text comes from ApplyResources inside InitializeComponent, so this line
            // must run after that call.
            TreeItemText = Label1.Text;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF523_Welcome_Page));
            Label2 = new Label();
            revLabel = new Label();
            explanationLabel = new RichTextBox();
            descriptionLabel = new RichTextBox();
            PF523picBox = new PictureBox();
            Label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)PF523picBox).BeginInit();
            SuspendLayout();
            // 
            // Label2
            // 
            Label2.AccessibleDescription = null;
            Label2.AccessibleName = null;
            resources.ApplyResources(Label2, "Label2");
            Label2.Font = null;
            Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            Label2.Name = "Label2";
            // 
            // revLabel
            // 
            revLabel.AccessibleDescription = null;
            revLabel.AccessibleName = null;
            resources.ApplyResources(revLabel, "revLabel");
            revLabel.Font = null;
            revLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            revLabel.Name = "revLabel";
            // 
            // explanationLabel
            // 
            explanationLabel.AccessibleDescription = null;
            explanationLabel.AccessibleName = null;
            resources.ApplyResources(explanationLabel, "explanationLabel");
            explanationLabel.BackColor = System.Drawing.SystemColors.Control;
            explanationLabel.BackgroundImage = null;
            explanationLabel.BorderStyle = BorderStyle.None;
            explanationLabel.Font = null;
            explanationLabel.Name = "explanationLabel";
            explanationLabel.ReadOnly = true;
            // 
            // descriptionLabel
            // 
            descriptionLabel.AccessibleDescription = null;
            descriptionLabel.AccessibleName = null;
            resources.ApplyResources(descriptionLabel, "descriptionLabel");
            descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
            descriptionLabel.BackgroundImage = null;
            descriptionLabel.BorderStyle = BorderStyle.None;
            descriptionLabel.Font = null;
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.ReadOnly = true;
            // 
            // PF523picBox
            // 
            PF523picBox.AccessibleDescription = null;
            PF523picBox.AccessibleName = null;
            resources.ApplyResources(PF523picBox, "PF523picBox");
            PF523picBox.BackgroundImage = null;
            PF523picBox.Font = null;
            PF523picBox.ImageLocation = null;
            PF523picBox.Name = "PF523picBox";
            PF523picBox.TabStop = false;
            // 
            // Label1
            // 
            Label1.AccessibleDescription = null;
            Label1.AccessibleName = null;
            resources.ApplyResources(Label1, "Label1");
            Label1.Name = "Label1";
            // 
            // PF523_Welcome_Page
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = null;
            Controls.Add(Label2);
            Controls.Add(revLabel);
            Controls.Add(explanationLabel);
            Controls.Add(descriptionLabel);
            Controls.Add(PF523picBox);
            Controls.Add(Label1);
            Font = null;
            Name = "PF523_Welcome_Page";
            ((System.ComponentModel.ISupportInitialize)PF523picBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(Wizard.GetType());
            // The version is parsed from the product version of the wizard assembly's file. The
            // Version constructor throws on text it cannot parse.
            System.Version version = new System.Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion);
            revLabel.Text = version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString();
            int drivveStatusValue = 0;
            DeviceAccessObj.GetParameterValue(portNumber, 6, out drivveStatusValue);
            // Only bit 0 is tested: a value of 5 (binary 101) throws, while 4 (binary 100) does
            // not.
            if ((drivveStatusValue & 1) != 0)
            {
                // The throw skips the RTF text, the Dirty reset and the base OnLoad. Both the
                // message and the HelpLink come from resources.
                throw new Exception(PF523StartupWizard.My.Resources.Resources.DriveIsRunning)
                {
                    HelpLink = PF523StartupWizard.My.Resources.Resources.DriveRunning
                };
            }
            descriptionLabel.Rtf = PF523StartupWizard.My.Resources.Resources.DescriptionRTF;
            explanationLabel.Rtf = PF523StartupWizard.My.Resources.Resources.ExplanationRTF;
            Dirty = false;
            base.OnLoad(e);
        }
    }
}

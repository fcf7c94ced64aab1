/*
 * Shows a wizard page that edits two drive parameters: an analog output selection (parameter 65)
 * in a drop-down list and an output high value (parameter 66) in a text box. InitializeComponent
 * builds and localizes the controls with both editors on port 0, and the constructor that takes
 * the parent wizard then points them at the wizard's port. At run time, loading the page thins the
 * divider line, clears the Dirty flag and gives the two labels tooltips holding each parameter's
 * cached name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VB = Microsoft.VisualBasic;
using RADrvWizardControls;
using ZenmeTro;
using System.Runtime.CompilerServices;
using System.IO.Ports;
using System.ComponentModel.Design.Serialization;

namespace PF40PStartupWizard
{
    public class PF40P_AnalogOut_Page : WizardPage
    {

        //UserControl overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only when called from Dispose rather than from a finalizer,
            // and only when a container exists; the base call then releases the controls
            // themselves.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        protected virtual System.Windows.Forms.Label titleLabel { get { return _titleLabel; } [MethodImpl(MethodImplOptions.Synchronized)] set { _titleLabel = value; } }
        private System.Windows.Forms.Label _titleLabel;
        /// <summary>
        /// Each control is reached through a protected virtual property whose setter is
        /// Synchronized, so an assignment locks on the page instance; the designer code assigns
        /// through these properties.
        /// </summary>
        protected virtual ParameterTextBox analogout1hiTextBox { get { return _analogout1hiTextBox; } [MethodImpl(MethodImplOptions.Synchronized)] set { _analogout1hiTextBox = value; } }
        private ParameterTextBox _analogout1hiTextBox;
        protected virtual ParameterComboBox analogout1selectComboBox { get { return _analogout1selectComboBox; } [MethodImpl(MethodImplOptions.Synchronized)] set { _analogout1selectComboBox = value; } }
        private ParameterComboBox _analogout1selectComboBox;
        protected virtual System.Windows.Forms.Label analogout1selectLabel { get { return _analogout1selectLabel; } [MethodImpl(MethodImplOptions.Synchronized)] set { _analogout1selectLabel = value; } }
        private System.Windows.Forms.Label _analogout1selectLabel;
        protected virtual System.Windows.Forms.Label Label2 { get { return _Label2; } [MethodImpl(MethodImplOptions.Synchronized)] set { _Label2 = value; } }
        private System.Windows.Forms.Label _Label2;
        protected virtual System.Windows.Forms.GroupBox GroupBox2 { get { return _GroupBox2; } [MethodImpl(MethodImplOptions.Synchronized)] set { _GroupBox2 = value; } }
        private System.Windows.Forms.GroupBox _GroupBox2;
        protected virtual System.Windows.Forms.PictureBox line1 { get { return _line1; } [MethodImpl(MethodImplOptions.Synchronized)] set { _line1 = value; } }
        private System.Windows.Forms.PictureBox _line1;
        protected virtual System.Windows.Forms.Label analog1outhiLabel { get { return _analog1outhiLabel; } [MethodImpl(MethodImplOptions.Synchronized)] set { _analog1outhiLabel = value; } }
        private System.Windows.Forms.Label _analog1outhiLabel;
        protected virtual System.Windows.Forms.Label analog1outhiLabel2 { get { return _analog1outhiLabel2; } [MethodImpl(MethodImplOptions.Synchronized)] set { _analog1outhiLabel2 = value; } }
        private System.Windows.Forms.Label _analog1outhiLabel2;
        protected virtual System.Windows.Forms.Label Anlg1num { get { return _Anlg1num; } [MethodImpl(MethodImplOptions.Synchronized)] set { _Anlg1num = value; } }
        private System.Windows.Forms.Label _Anlg1num;
        protected virtual System.Windows.Forms.PictureBox PictureBox2 { get { return _PictureBox2; } [MethodImpl(MethodImplOptions.Synchronized)] set { _PictureBox2 = value; } }
        private System.Windows.Forms.PictureBox _PictureBox2;
        /// <summary>
        /// Every control takes its text, position and size from the page's resources under its own
        /// name, so wording and layout change there, not here. Layout stays suspended until all
        /// controls are added. Controls added later sit lower in the z-order, so GroupBox2, added
        /// last, is drawn behind the others.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40P_AnalogOut_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.analogout1hiTextBox = new RADrvWizardControls.ParameterTextBox();
            this.analogout1selectComboBox = new RADrvWizardControls.ParameterComboBox();
            this.analog1outhiLabel = new System.Windows.Forms.Label();
            this.analogout1selectLabel = new System.Windows.Forms.Label();
            this.Anlg1num = new System.Windows.Forms.Label();
            this.line1 = new System.Windows.Forms.PictureBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.analog1outhiLabel2 = new System.Windows.Forms.Label();
            this.PictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.line1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox2).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // analogout1hiTextBox
            // 
            this.analogout1hiTextBox.AccessibleDescription = null;
            this.analogout1hiTextBox.AccessibleName = null;
            resources.ApplyResources(this.analogout1hiTextBox, "analogout1hiTextBox");
            this.analogout1hiTextBox.BackgroundImage = null;
            this.analogout1hiTextBox.Font = null;
            this.analogout1hiTextBox.KeepFocusWhenInvalid = false;
            this.analogout1hiTextBox.Name = "analogout1hiTextBox";
            this.analogout1hiTextBox.OverrideParameterBounds = false;
            this.analogout1hiTextBox.ParameterNumber = ((short)(66));
            this.analogout1hiTextBox.PortNumber = ((byte)(0));
            this.analogout1hiTextBox.UserEngMaxValue = "0";
            this.analogout1hiTextBox.UserEngMinValue = "0";
            this.analogout1hiTextBox.UserInternalMaxValue = 0;
            this.analogout1hiTextBox.UserInternalMinValue = 0;
            // 
            // analogout1selectComboBox
            // 
            this.analogout1selectComboBox.AccessibleDescription = null;
            this.analogout1selectComboBox.AccessibleName = null;
            this.analogout1selectComboBox.AllowReserved = false;
            resources.ApplyResources(this.analogout1selectComboBox, "analogout1selectComboBox");
            this.analogout1selectComboBox.BackgroundImage = null;
            this.analogout1selectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.analogout1selectComboBox.Font = null;
            this.analogout1selectComboBox.HideReserved = true;
            this.analogout1selectComboBox.KeepFocusWhenInvalid = false;
            this.analogout1selectComboBox.Name = "analogout1selectComboBox";
            this.analogout1selectComboBox.ParameterNumber = ((short)(65));
            this.analogout1selectComboBox.PortNumber = ((byte)(0));
            this.analogout1selectComboBox.SelectedEnum = -1;
            // 
            // analog1outhiLabel
            // 
            this.analog1outhiLabel.AccessibleDescription = null;
            this.analog1outhiLabel.AccessibleName = null;
            resources.ApplyResources(this.analog1outhiLabel, "analog1outhiLabel");
            this.analog1outhiLabel.Font = null;
            this.analog1outhiLabel.Name = "analog1outhiLabel";
            // 
            // analogout1selectLabel
            // 
            this.analogout1selectLabel.AccessibleDescription = null;
            this.analogout1selectLabel.AccessibleName = null;
            resources.ApplyResources(this.analogout1selectLabel, "analogout1selectLabel");
            this.analogout1selectLabel.Font = null;
            this.analogout1selectLabel.Name = "analogout1selectLabel";
            // 
            // Anlg1num
            // 
            this.Anlg1num.AccessibleDescription = null;
            this.Anlg1num.AccessibleName = null;
            resources.ApplyResources(this.Anlg1num, "Anlg1num");
            this.Anlg1num.Name = "Anlg1num";
            // 
            // line1
            // 
            this.line1.AccessibleDescription = null;
            this.line1.AccessibleName = null;
            resources.ApplyResources(this.line1, "line1");
            this.line1.BackgroundImage = null;
            this.line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.line1.Font = null;
            this.line1.ImageLocation = null;
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // GroupBox2
            // 
            this.GroupBox2.AccessibleDescription = null;
            this.GroupBox2.AccessibleName = null;
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.BackgroundImage = null;
            this.GroupBox2.Font = null;
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            // 
            // analog1outhiLabel2
            // 
            this.analog1outhiLabel2.AccessibleDescription = null;
            this.analog1outhiLabel2.AccessibleName = null;
            resources.ApplyResources(this.analog1outhiLabel2, "analog1outhiLabel2");
            this.analog1outhiLabel2.Font = null;
            this.analog1outhiLabel2.Name = "analog1outhiLabel2";
            // 
            // PictureBox2
            // 
            this.PictureBox2.AccessibleDescription = null;
            this.PictureBox2.AccessibleName = null;
            resources.ApplyResources(this.PictureBox2, "PictureBox2");
            this.PictureBox2.BackgroundImage = null;
            this.PictureBox2.Font = null;
            this.PictureBox2.ImageLocation = null;
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.TabStop = false;
            // 
            // PF40P_AnalogOut_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.PictureBox2);
            this.Controls.Add(this.analog1outhiLabel2);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.Anlg1num);
            this.Controls.Add(this.analogout1hiTextBox);
            this.Controls.Add(this.analogout1selectComboBox);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.analog1outhiLabel);
            this.Controls.Add(this.analogout1selectLabel);
            this.Controls.Add(this.GroupBox2);
            this.Font = null;
            this.Name = "PF40P_AnalogOut_Page";
            ((System.ComponentModel.ISupportInitialize)this.line1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox2).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Leaves both editors on the designer's port 0; this is the constructor used when no
        /// parent wizard is given.
        /// </summary>
        public PF40P_AnalogOut_Page()
        {
            InitializeComponent();
        }
        public PF40P_AnalogOut_Page(TreeWizardForm parent)
        {
            // The controls must exist before the port is copied onto them, and the cast throws if
            // the parent is not a PF40PStartupWizard.
            InitializeComponent();

            // Set the port number
            this.portNumber = ((PF40PStartupWizard)parent).m_Port;


            // Set the current port for the TextBoxes
            this.analogout1hiTextBox.PortNumber = this.portNumber;
            this.analogout1selectComboBox.PortNumber = this.portNumber;

        }

        protected override void OnLoad(System.EventArgs e)
        {
            // Do nothing at design time
            if (this.DesignMode)
            {
                // In the designer the page only raises Load, skipping the height change, the Dirty
                // reset and the parameter lookups.
                base.OnLoad(e);
                return;
            }

            // Adjust the line height
            line1.Height = 2;

            // Clear the dirty variable.
            Dirty = false;

            // Set the tooltip for the controls to display the Parameter Name
            Wizard.WizardToolTip.SetToolTip(this.analogout1selectLabel, "[P65 - " + Wizard.GetCachedParameter(this.portNumber, 65).pi.strName + "]");
            // The tooltip wraps the parameter number and its cached name, so a cached name N gives
            // "[P66 - N]".
            Wizard.WizardToolTip.SetToolTip(this.analog1outhiLabel, "[P66 - " + Wizard.GetCachedParameter(this.portNumber, 66).pi.strName + "]");
            // The base load runs last, after Dirty has been cleared and the tooltips are set.
            base.OnLoad(e);

        }
    }
}

/*
 * Shows the settings page for four drive parameters: a drop-down for parameter 76 and text boxes
 * for parameters 77, 79 and 80. The constructor builds the controls, then points each one at the
 * parent form's port. In OnLoad, outside the designer, the page marks itself not dirty. It then
 * gives each label a tooltip with its parameter number and the cached parameter name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF523StartupWizard
{
    public class PF523_RelayOut_Page : WizardPage
    {
        private System.ComponentModel.IContainer components;
        protected Label titleLabel;
        internal Label lblOffTime;
        internal Label lblOnTime;
        internal Label lblLevel;
        internal Label lblFunction;
        internal ParameterTextBox txtOffTime;
        internal ParameterTextBox txtOnTime;
        internal ParameterTextBox txtLevel;
        internal ParameterComboBox cmbFunction;
        internal PictureBox PictureBox1;
        internal Label R1;
        internal Label Label1;
        internal Label Label2;

        public PF523_RelayOut_Page(TreeWizardForm parent)
        {
            InitializeComponent();
            // The cast throws unless the parent is a RADrvAPIForm. This must follow
            // InitializeComponent, because the designer code sets every control's PortNumber to 0.
            portNumber = ((RADrvAPIForm)parent).PortNumber;
            cmbFunction.PortNumber = portNumber;
            txtLevel.PortNumber = portNumber;
            txtOnTime.PortNumber = portNumber;
            txtOffTime.PortNumber = portNumber;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF523_RelayOut_Page));
            titleLabel = new Label();
            lblOffTime = new Label();
            lblOnTime = new Label();
            lblLevel = new Label();
            lblFunction = new Label();
            txtOffTime = new ParameterTextBox();
            txtOnTime = new ParameterTextBox();
            txtLevel = new ParameterTextBox();
            cmbFunction = new ParameterComboBox();
            PictureBox1 = new PictureBox();
            R1 = new Label();
            Label1 = new Label();
            Label2 = new Label();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // lblOffTime
            // 
            resources.ApplyResources(lblOffTime, "lblOffTime");
            lblOffTime.Name = "lblOffTime";
            // 
            // lblOnTime
            // 
            resources.ApplyResources(lblOnTime, "lblOnTime");
            lblOnTime.Name = "lblOnTime";
            // 
            // lblLevel
            // 
            resources.ApplyResources(lblLevel, "lblLevel");
            lblLevel.Name = "lblLevel";
            // 
            // lblFunction
            // 
            resources.ApplyResources(lblFunction, "lblFunction");
            lblFunction.Name = "lblFunction";
            // 
            // txtOffTime
            // 
            txtOffTime.KeepFocusWhenInvalid = false;
            resources.ApplyResources(txtOffTime, "txtOffTime");
            txtOffTime.Name = "txtOffTime";
            txtOffTime.OverrideParameterBounds = false;
            txtOffTime.ParameterID = new ParameterID(0, 80, ParameterType.RealParameter);
            txtOffTime.ParameterNumber = 80;
            txtOffTime.PortNumber = 0;
            txtOffTime.UserEngMaxValue = "0";
            txtOffTime.UserEngMinValue = "0";
            txtOffTime.UserInternalMaxValue = 0;
            txtOffTime.UserInternalMinValue = 0;
            // 
            // txtOnTime
            // 
            txtOnTime.KeepFocusWhenInvalid = false;
            resources.ApplyResources(txtOnTime, "txtOnTime");
            txtOnTime.Name = "txtOnTime";
            txtOnTime.OverrideParameterBounds = false;
            txtOnTime.ParameterID = new ParameterID(0, 79, ParameterType.RealParameter);
            txtOnTime.ParameterNumber = 79;
            txtOnTime.PortNumber = 0;
            txtOnTime.UserEngMaxValue = "0";
            txtOnTime.UserEngMinValue = "0";
            txtOnTime.UserInternalMaxValue = 0;
            txtOnTime.UserInternalMinValue = 0;
            // 
            // txtLevel
            // 
            txtLevel.KeepFocusWhenInvalid = false;
            resources.ApplyResources(txtLevel, "txtLevel");
            txtLevel.Name = "txtLevel";
            txtLevel.OverrideParameterBounds = false;
            txtLevel.ParameterID = new ParameterID(0, 77, ParameterType.RealParameter);
            txtLevel.ParameterNumber = 77;
            txtLevel.PortNumber = 0;
            txtLevel.UserEngMaxValue = "0";
            txtLevel.UserEngMinValue = "0";
            txtLevel.UserInternalMaxValue = 0;
            txtLevel.UserInternalMinValue = 0;
            // 
            // cmbFunction
            // 
            cmbFunction.AllowReserved = false;
            cmbFunction.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFunction.FormattingEnabled = true;
            cmbFunction.HideReserved = true;
            cmbFunction.KeepFocusWhenInvalid = false;
            resources.ApplyResources(cmbFunction, "cmbFunction");
            cmbFunction.Name = "cmbFunction";
            cmbFunction.ParameterID = new ParameterID(0, 76, ParameterType.RealParameter);
            cmbFunction.ParameterNumber = 76;
            cmbFunction.PortNumber = 0;
            cmbFunction.SelectedEnum = -1;
            // 
            // PictureBox1
            // 
            PictureBox1.Image = PF523StartupWizard.My.Resources.Resources.RelayTerminalO_C;
            resources.ApplyResources(PictureBox1, "PictureBox1");
            PictureBox1.Name = "PictureBox1";
            PictureBox1.TabStop = false;
            // 
            // R1
            // 
            resources.ApplyResources(R1, "R1");
            R1.Name = "R1";
            // 
            // Label1
            // 
            resources.ApplyResources(Label1, "Label1");
            Label1.Name = "Label1";
            // 
            // Label2
            // 
            resources.ApplyResources(Label2, "Label2");
            Label2.Name = "Label2";
            // 
            // PF523_RelayOut_Page
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(R1);
            Controls.Add(PictureBox1);
            Controls.Add(lblOffTime);
            Controls.Add(lblOnTime);
            Controls.Add(lblLevel);
            Controls.Add(lblFunction);
            Controls.Add(txtOffTime);
            Controls.Add(txtOnTime);
            Controls.Add(txtLevel);
            Controls.Add(cmbFunction);
            Controls.Add(titleLabel);
            Name = "PF523_RelayOut_Page";
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            // In the designer there is no wizard to cast or cache to query, so only the base load
            // runs.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            // Each tooltip text is built from the cached parameter info. For example, lblLevel
            // shows "[P77 - " + name + "]".
            Dirty = false;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblFunction, "[P76 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 76).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblLevel, "[P77 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 77).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblOnTime, "[P79 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 79).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblOffTime, "[P80 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 80).pi.strName + "]");
            // Base load runs last, so Load handlers already see the tooltips in place and Dirty
            // false.
            base.OnLoad(e);
        }
    }
}

using System;
using System.Data.OleDb;
using System.ComponentModel;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;


namespace PF525StepLogicWizard
{
    public class CommonSettings2 : WizardPage
    {

        public CommonSettings2(TreeWizardForm parent)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // store the parent
            m_Wizard = (PF525StepLogicWizard)parent;

            // Set the port number to use.
            portNumber = m_Wizard.m_Port;

            // Configure the Portnumber for all Parameter controls to use the wizards port for monitoring.
            foreach (System.Windows.Forms.Control ct in this.Controls)
            {
                if (ct.GetType() == typeof(ParameterCheckBox))
                    ((ParameterCheckBox)ct).PortNumber = m_Wizard.m_Port;
                else if (ct.GetType() == typeof(ParameterComboBox))                    
                    ((ParameterComboBox)ct).PortNumber = m_Wizard.m_Port;                
                else if (ct.GetType() == typeof(ParameterRadioButton))                    
                    ((ParameterRadioButton)ct).PortNumber = m_Wizard.m_Port;                
                else if (ct.GetType() == typeof(ParameterTextBox))                    
                    ((ParameterTextBox)ct).PortNumber = m_Wizard.m_Port;                
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonSettings2));
            this.txtEncoderPPR = new RADrvWizardControls.ParameterTextBox();
            this.txtMotorNPPoles = new RADrvWizardControls.ParameterTextBox();
            this.lblMotorNPPoles = new System.Windows.Forms.Label();
            this.lblEncoderPPR = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPosMode = new System.Windows.Forms.Label();
            this.lblFindHomeFreq = new System.Windows.Forms.Label();
            this.txtFindHomeFreq = new RADrvWizardControls.ParameterTextBox();
            this.lblFindHomeDir = new System.Windows.Forms.Label();
            this.lblCountsPerUnit = new System.Windows.Forms.Label();
            this.txtCountsPerUnit = new RADrvWizardControls.ParameterTextBox();
            this.m_PosModeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.cmbFindHomeDir = new RADrvWizardControls.ParameterComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_GainTextBox = new RADrvWizardControls.ParameterTextBox();
            this.lblPosRegGain = new System.Windows.Forms.Label();
            this.lblPosRegFilter = new System.Windows.Forms.Label();
            this.m_FilterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblKiSpeedLoop = new System.Windows.Forms.Label();
            this.m_KiTextBox = new RADrvWizardControls.ParameterTextBox();
            this.lblKpSpeedLoop = new System.Windows.Forms.Label();
            this.m_KpTextBox = new RADrvWizardControls.ParameterTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtEncoderPPR
            // 
            this.txtEncoderPPR.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtEncoderPPR, "txtEncoderPPR");
            this.txtEncoderPPR.Name = "txtEncoderPPR";
            this.txtEncoderPPR.OverrideParameterBounds = false;
            this.txtEncoderPPR.ParameterID = new ParameterID((ushort)(0U), (ushort)(536U), ParameterType.RealParameter);
            this.txtEncoderPPR.ParameterNumber = ((System.UInt16)(536));
            this.txtEncoderPPR.PortNumber = ((ushort)(0));
            this.txtEncoderPPR.UserEngMaxValue = "0";
            this.txtEncoderPPR.UserEngMinValue = "0";
            this.txtEncoderPPR.UserInternalMaxValue = 0;
            this.txtEncoderPPR.UserInternalMinValue = 0;
            // 
            // txtMotorNPPoles
            // 
            this.txtMotorNPPoles.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtMotorNPPoles, "txtMotorNPPoles");
            this.txtMotorNPPoles.Name = "txtMotorNPPoles";
            this.txtMotorNPPoles.OverrideParameterBounds = false;
            this.txtMotorNPPoles.ParameterID = new ParameterID((ushort)(0U), (ushort)(35U), ParameterType.RealParameter);
            this.txtMotorNPPoles.ParameterNumber = ((System.UInt16)(35));
            this.txtMotorNPPoles.PortNumber = ((ushort)(0));
            this.txtMotorNPPoles.UserEngMaxValue = "0";
            this.txtMotorNPPoles.UserEngMinValue = "0";
            this.txtMotorNPPoles.UserInternalMaxValue = 0;
            this.txtMotorNPPoles.UserInternalMinValue = 0;
            // 
            // lblMotorNPPoles
            // 
            resources.ApplyResources(this.lblMotorNPPoles, "lblMotorNPPoles");
            this.lblMotorNPPoles.Name = "lblMotorNPPoles";
            // 
            // lblEncoderPPR
            // 
            resources.ApplyResources(this.lblEncoderPPR, "lblEncoderPPR");
            this.lblEncoderPPR.Name = "lblEncoderPPR";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblPosMode
            // 
            resources.ApplyResources(this.lblPosMode, "lblPosMode");
            this.lblPosMode.Name = "lblPosMode";
            // 
            // lblFindHomeFreq
            // 
            resources.ApplyResources(this.lblFindHomeFreq, "lblFindHomeFreq");
            this.lblFindHomeFreq.Name = "lblFindHomeFreq";
            // 
            // txtFindHomeFreq
            // 
            this.txtFindHomeFreq.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtFindHomeFreq, "txtFindHomeFreq");
            this.txtFindHomeFreq.Name = "txtFindHomeFreq";
            this.txtFindHomeFreq.OverrideParameterBounds = false;
            this.txtFindHomeFreq.ParameterID = new ParameterID((ushort)(0U), (ushort)(562U), ParameterType.RealParameter);
            this.txtFindHomeFreq.ParameterNumber = ((System.UInt16)(562));
            this.txtFindHomeFreq.PortNumber = ((ushort)(0));
            this.txtFindHomeFreq.UserEngMaxValue = "0";
            this.txtFindHomeFreq.UserEngMinValue = "0";
            this.txtFindHomeFreq.UserInternalMaxValue = 0;
            this.txtFindHomeFreq.UserInternalMinValue = 0;
            // 
            // lblFindHomeDir
            // 
            resources.ApplyResources(this.lblFindHomeDir, "lblFindHomeDir");
            this.lblFindHomeDir.Name = "lblFindHomeDir";
            // 
            // lblCountsPerUnit
            // 
            resources.ApplyResources(this.lblCountsPerUnit, "lblCountsPerUnit");
            this.lblCountsPerUnit.Name = "lblCountsPerUnit";
            // 
            // txtCountsPerUnit
            // 
            this.txtCountsPerUnit.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtCountsPerUnit, "txtCountsPerUnit");
            this.txtCountsPerUnit.Name = "txtCountsPerUnit";
            this.txtCountsPerUnit.OverrideParameterBounds = false;
            this.txtCountsPerUnit.ParameterID = new ParameterID((ushort)(0U), (ushort)(559U), ParameterType.RealParameter);
            this.txtCountsPerUnit.ParameterNumber = ((System.UInt16)(559));
            this.txtCountsPerUnit.PortNumber = ((ushort)(0));
            this.txtCountsPerUnit.UserEngMaxValue = "0";
            this.txtCountsPerUnit.UserEngMinValue = "0";
            this.txtCountsPerUnit.UserInternalMaxValue = 0;
            this.txtCountsPerUnit.UserInternalMinValue = 0;
            // 
            // m_PosModeComboBox
            // 
            this.m_PosModeComboBox.AllowReserved = false;
            this.m_PosModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PosModeComboBox.HideReserved = true;
            this.m_PosModeComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.m_PosModeComboBox, "m_PosModeComboBox");
            this.m_PosModeComboBox.Name = "m_PosModeComboBox";
            this.m_PosModeComboBox.ParameterID = new ParameterID((ushort)(0U), (ushort)(558U), ParameterType.RealParameter);
            this.m_PosModeComboBox.ParameterNumber = ((System.UInt16)(558));
            this.m_PosModeComboBox.PortNumber = ((ushort)(0));
            this.m_PosModeComboBox.SelectedEnum = -1;
            // 
            // cmbFindHomeDir
            // 
            this.cmbFindHomeDir.AllowReserved = false;
            this.cmbFindHomeDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFindHomeDir.HideReserved = true;
            this.cmbFindHomeDir.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.cmbFindHomeDir, "cmbFindHomeDir");
            this.cmbFindHomeDir.Name = "cmbFindHomeDir";
            this.cmbFindHomeDir.ParameterID = new ParameterID((ushort)(0U), (ushort)(563U), ParameterType.RealParameter);
            this.cmbFindHomeDir.ParameterNumber = ((System.UInt16)(563));
            this.cmbFindHomeDir.PortNumber = ((ushort)(0));
            this.cmbFindHomeDir.SelectedEnum = -1;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // m_GainTextBox
            // 
            this.m_GainTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.m_GainTextBox, "m_GainTextBox");
            this.m_GainTextBox.Name = "m_GainTextBox";
            this.m_GainTextBox.OverrideParameterBounds = false;
            this.m_GainTextBox.ParameterID = new ParameterID((ushort)(0U), (ushort)(566U), ParameterType.RealParameter);
            this.m_GainTextBox.ParameterNumber = ((System.UInt16)(566));
            this.m_GainTextBox.PortNumber = ((ushort)(0));
            this.m_GainTextBox.UserEngMaxValue = "0";
            this.m_GainTextBox.UserEngMinValue = "0";
            this.m_GainTextBox.UserInternalMaxValue = 0;
            this.m_GainTextBox.UserInternalMinValue = 0;
            // 
            // lblPosRegGain
            // 
            resources.ApplyResources(this.lblPosRegGain, "lblPosRegGain");
            this.lblPosRegGain.Name = "lblPosRegGain";
            // 
            // lblPosRegFilter
            // 
            resources.ApplyResources(this.lblPosRegFilter, "lblPosRegFilter");
            this.lblPosRegFilter.Name = "lblPosRegFilter";
            // 
            // m_FilterTextBox
            // 
            this.m_FilterTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.m_FilterTextBox, "m_FilterTextBox");
            this.m_FilterTextBox.Name = "m_FilterTextBox";
            this.m_FilterTextBox.OverrideParameterBounds = false;
            this.m_FilterTextBox.ParameterID = new ParameterID((ushort)(0U), (ushort)(565U), ParameterType.RealParameter);
            this.m_FilterTextBox.ParameterNumber = ((System.UInt16)(565));
            this.m_FilterTextBox.PortNumber = ((ushort)(0));
            this.m_FilterTextBox.UserEngMaxValue = "0";
            this.m_FilterTextBox.UserEngMinValue = "0";
            this.m_FilterTextBox.UserInternalMaxValue = 0;
            this.m_FilterTextBox.UserInternalMinValue = 0;
            // 
            // PageDescriptionLabel
            // 
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // lblKiSpeedLoop
            // 
            resources.ApplyResources(this.lblKiSpeedLoop, "lblKiSpeedLoop");
            this.lblKiSpeedLoop.Name = "lblKiSpeedLoop";
            // 
            // m_KiTextBox
            // 
            this.m_KiTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.m_KiTextBox, "m_KiTextBox");
            this.m_KiTextBox.Name = "m_KiTextBox";
            this.m_KiTextBox.OverrideParameterBounds = false;
            this.m_KiTextBox.ParameterID = new ParameterID((ushort)(0U), (ushort)(538U), ParameterType.RealParameter);
            this.m_KiTextBox.ParameterNumber = ((System.UInt16)(538));
            this.m_KiTextBox.PortNumber = ((ushort)(0));
            this.m_KiTextBox.UserEngMaxValue = "0";
            this.m_KiTextBox.UserEngMinValue = "0";
            this.m_KiTextBox.UserInternalMaxValue = 0;
            this.m_KiTextBox.UserInternalMinValue = 0;
            // 
            // lblKpSpeedLoop
            // 
            resources.ApplyResources(this.lblKpSpeedLoop, "lblKpSpeedLoop");
            this.lblKpSpeedLoop.Name = "lblKpSpeedLoop";
            // 
            // m_KpTextBox
            // 
            this.m_KpTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.m_KpTextBox, "m_KpTextBox");
            this.m_KpTextBox.Name = "m_KpTextBox";
            this.m_KpTextBox.OverrideParameterBounds = false;
            this.m_KpTextBox.ParameterID = new ParameterID((ushort)(0U), (ushort)(539U), ParameterType.RealParameter);
            this.m_KpTextBox.ParameterNumber = ((System.UInt16)(539));
            this.m_KpTextBox.PortNumber = ((ushort)(0));
            this.m_KpTextBox.UserEngMaxValue = "0";
            this.m_KpTextBox.UserEngMinValue = "0";
            this.m_KpTextBox.UserInternalMaxValue = 0;
            this.m_KpTextBox.UserInternalMinValue = 0;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.TabStop = false;
            // 
            // CommonSettings2
            // 
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.m_KpTextBox);
            this.Controls.Add(this.m_KiTextBox);
            this.Controls.Add(this.m_FilterTextBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.cmbFindHomeDir);
            this.Controls.Add(this.m_PosModeComboBox);
            this.Controls.Add(this.txtEncoderPPR);
            this.Controls.Add(this.txtCountsPerUnit);
            this.Controls.Add(this.lblCountsPerUnit);
            this.Controls.Add(this.txtFindHomeFreq);
            this.Controls.Add(this.lblFindHomeDir);
            this.Controls.Add(this.txtMotorNPPoles);
            this.Controls.Add(this.lblFindHomeFreq);
            this.Controls.Add(this.lblPosMode);
            this.Controls.Add(this.lblMotorNPPoles);
            this.Controls.Add(this.lblEncoderPPR);
            this.Controls.Add(this.m_GainTextBox);
            this.Controls.Add(this.lblPosRegGain);
            this.Controls.Add(this.lblPosRegFilter);
            this.Controls.Add(this.lblKiSpeedLoop);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblKpSpeedLoop);
            this.Controls.Add(this.groupBox2);
            this.Name = "CommonSettings2";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ParameterTextBox txtEncoderPPR;
        private ParameterTextBox txtMotorNPPoles;
        private System.Windows.Forms.Label lblMotorNPPoles;
        private System.Windows.Forms.Label lblEncoderPPR;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPosMode;
        private System.Windows.Forms.Label lblFindHomeFreq;
        private ParameterTextBox txtFindHomeFreq;
        private System.Windows.Forms.Label lblFindHomeDir;
        private System.Windows.Forms.Label lblCountsPerUnit;
        private ParameterTextBox txtCountsPerUnit;
        private ParameterComboBox cmbFindHomeDir;
        private ParameterComboBox m_PosModeComboBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblPosRegGain;
        private System.Windows.Forms.Label lblPosRegFilter;
        protected System.Windows.Forms.Label PageDescriptionLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblKiSpeedLoop;
        private ParameterTextBox m_GainTextBox;
        private ParameterTextBox m_FilterTextBox;
        private ParameterTextBox m_KiTextBox;
        private System.Windows.Forms.Label lblKpSpeedLoop;
        private ParameterTextBox m_KpTextBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox1;

        #endregion

        private PF525StepLogicWizard m_Wizard;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string parameterName31;
            if (m_Wizard.DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, m_PosModeComboBox.ParameterNumber, 2, out parameterName31) != 0)
            {
                throw new System.Exception(m_Wizard.DeviceAccessObj.LastError);
            }

            string parameterName45;
            if (m_Wizard.DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, m_PosModeComboBox.ParameterNumber, 3, out parameterName45) != 0)
            {
                throw new System.Exception(m_Wizard.DeviceAccessObj.LastError);
            }

            string parameterName44;
            if (m_Wizard.DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, m_PosModeComboBox.ParameterNumber, 4, out parameterName44) != 0)
            {
                throw new System.Exception(m_Wizard.DeviceAccessObj.LastError);
            }


            textBox1.Text = string.Format(My.Resources.CommonSettings2_2.common2_title_1A + Environment.NewLine
                                            + My.Resources.CommonSettings2_2.common2_title_1B + Environment.NewLine + My.Resources.CommonSettings2_2.common2_title_1C
                                            + Environment.NewLine + My.Resources.CommonSettings2_2.common2_title_1D,
                                            parameterName31, parameterName45, parameterName44);

            ParameterID paramID;
            paramID = this.m_PosModeComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblPosMode, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.txtEncoderPPR.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblEncoderPPR, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.txtMotorNPPoles.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblMotorNPPoles, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.txtCountsPerUnit.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblCountsPerUnit, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.cmbFindHomeDir.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblFindHomeDir, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.txtFindHomeFreq.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblFindHomeFreq, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.m_FilterTextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblPosRegFilter, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.m_GainTextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblPosRegGain, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.m_KiTextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblKiSpeedLoop, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = this.m_KpTextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(this.lblKpSpeedLoop, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");

        }
    }
}

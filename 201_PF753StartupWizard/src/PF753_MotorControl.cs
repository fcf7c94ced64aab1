/*
 * A drive setup wizard page for the motor control mode parameter and the voltage and frequency
 * parameters that depend on it. OnLoad puts parameter tooltips on the labels, saves the links of
 * the two feedback selectors and subscribes to their value changes, and from then on the parent
 * wizard's encoder pages are swapped whenever a link changes. The three radio buttons and the mode
 * combo box mirror each other through the cached mode value. PageLoaded blocks radio-driven writes
 * until loading ends. ModifyEnabled reads the cached mode and curve values to decide which fields
 * can be edited.
 */
using System;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;
using PF755_StartupWizard;

namespace PF753_StartupWizard
{
	public class PF753_MotorControl : WizardPage
	{
		protected System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label motorControlModeLabel;
		private System.Windows.Forms.Label breakFrequencyLabel;
		private System.Windows.Forms.Label spdTrqPosModeLabel;
		private System.Windows.Forms.Label maxVoltageLabel;
		private System.Windows.Forms.Label startAccelBoostLabel;
		private System.Windows.Forms.Label feedbackLabel;
		private System.Windows.Forms.Label runBoostLabel;
		private System.Windows.Forms.Label breakVoltageLabel;
		protected System.Windows.Forms.GroupBox GroupBox1;
		private RADrvWizardControls.ParameterComboBox spdTrqPosModeCB;
		private RADrvWizardControls.ParameterComboBox motorControlModeParamCB;
		private RADrvWizardControls.ParameterTextBox runBoostTB;
		private RADrvWizardControls.ParameterTextBox startAccelBoostTB;
		private RADrvWizardControls.ParameterTextBox breakVoltageTB;
		private RADrvWizardControls.ParameterTextBox breakFrequencyTB;
		private RADrvWizardControls.ParameterTextBox maxVoltageTB;
		private ParameterIndirectControl primarySpeedFeedbackIC;
		private ParameterIndirectControl positionFeedbackIC;
		protected System.Windows.Forms.Label runboostLabel2;
		protected System.Windows.Forms.Label startAccelBoostLabel2;
		protected System.Windows.Forms.Label maxVoltageLabel2;
		protected System.Windows.Forms.Label breakvoltageLabel2;
		protected System.Windows.Forms.Label breakfrequencyLabel2;
		private PopupParameterHolder positionFeedbackHolder;
		private PopupParameterHolder primarySpeedFeedbackHolder;
		private ParameterDescUnits parameterDescUnits1;
		private ParameterDescUnits parameterDescUnits2;
		private ParameterComboBox VHzCurveCB;
		private System.Windows.Forms.Label VHzCurveLabel;
		private System.Windows.Forms.RadioButton motorControlModeRadio1;
		private System.Windows.Forms.RadioButton motorControlModeRadio2;
		private System.Windows.Forms.RadioButton motorControlModeRadio3;
		/// <summary>
		/// Set only by the constructor that takes the wizard, and only outside design mode. The
		/// feedback handlers call through it, so a page that reaches OnLoad needs that constructor.
		/// </summary>
		protected PF753_StartupWizard myparent;
        private ParameterDescUnits P_1SpeedUnitsDU;
        private ParameterComboBox P_1SpeedUnitsCB;

		//added for dynamic page model
        protected ParameterID m_pidOldPrimarySpeedFdbkLinked;
        protected ParameterID m_pidOldPositionFdbkkLinked;
		/// <summary>
		/// False until OnLoad finishes. UpdateMotorControlModeParamCB checks it, so radio events
		/// raised during construction or loading cannot change the mode combo box.
		/// </summary>
		protected bool PageLoaded;

		public PF753_MotorControl()
		{
			InitializeComponent();

            // Points each description and units panel at the same parameter as the indirect
            // control it holds, so the two always agree.
            this.parameterDescUnits2.ParameterID = this.primarySpeedFeedbackIC.ParameterID;
            this.parameterDescUnits1.ParameterID = this.positionFeedbackIC.ParameterID;
		}

		public PF753_MotorControl(PF753_StartupWizard mywizard)
		{
			InitializeComponent();

			if (!DesignMode)
			{
				this.myparent = mywizard;
			}

            this.parameterDescUnits2.ParameterID = this.primarySpeedFeedbackIC.ParameterID;
            this.parameterDescUnits1.ParameterID = this.positionFeedbackIC.ParameterID;
		}

		protected override void OnLoad(EventArgs e)
		{
			// At design time there is no wizard or parameter cache, so no lookups are done.
			if (DesignMode)
				return;

			ParameterID pid;

			// Each tooltip is built from the control's parameter number and the cached parameter
			// name. For example, the mode combo uses parameter 35, so its label shows "[P35 - "
			// followed by that name and "]".
			pid = this.motorControlModeParamCB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.motorControlModeLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

			pid = this.spdTrqPosModeCB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.spdTrqPosModeLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

			pid = this.VHzCurveCB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.VHzCurveLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

			pid = this.runBoostTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.runBoostLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

			pid = this.startAccelBoostTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.startAccelBoostLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

			pid = this.breakVoltageTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.breakVoltageLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

			pid = this.breakFrequencyTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.breakFrequencyLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

			pid = this.maxVoltageTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.maxVoltageLabel,
				"[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");

            //Start Add For Dynamic Page Support
            
            //Just save the linked IDs.
            m_pidOldPrimarySpeedFdbkLinked = primarySpeedFeedbackIC.ParameterLinkID;
            // The links are saved before base.OnLoad runs, so the handler calls below act only if
            // loading changed a link.
            m_pidOldPositionFdbkkLinked = positionFeedbackIC.ParameterLinkID;

            // The handlers subscribe to value changes of the selector parameters themselves,
            // parameters 125 and 135, and read the controls' current link when they run.
            Wizard.GetCachedParameter(primarySpeedFeedbackIC.ParameterID).ParameterValueChangeEvent += new ParameterValueEventHandler(primarySpeedFeedbackIC_ParameterLinkIDChange);
            Wizard.GetCachedParameter(positionFeedbackIC.ParameterID).ParameterValueChangeEvent += new ParameterValueEventHandler(positionFeedbackIC_ParameterLinkIDChange);

			base.OnLoad(e);

            // The handlers ignore their arguments, so empty ones are enough to force one sync
            // right after base loading.
            ParameterValueEventArgs pve = new ParameterValueEventArgs("",0,0,0);            
            primarySpeedFeedbackIC_ParameterLinkIDChange(this, pve);
            positionFeedbackIC_ParameterLinkIDChange(this, pve);
            //End Add For Dynamic Page Support

            motorControlModeParamCB.LoadParameterComboBox();

			// Set last, after the combo box loads, so radio updates caused by that load are not
			// written back to the combo box.
			this.PageLoaded = true;
		}

		public override void OnPageShow()
		{
			// The radio buttons can be used only while the page is shown. OnPageUnshow disables
			// them again.
			bool miscChecked = true;

			this.motorControlModeRadio1.Enabled = miscChecked;
			this.motorControlModeRadio2.Enabled = miscChecked;
			this.motorControlModeRadio3.Enabled = miscChecked;

			base.OnPageShow();
		}

		public override void OnPageUnshow()
		{
			bool miscChecked = false;

			this.motorControlModeRadio1.Enabled = miscChecked;
			this.motorControlModeRadio2.Enabled = miscChecked;
			this.motorControlModeRadio3.Enabled = miscChecked;

			base.OnPageUnshow();
		}

		/// <summary>
		/// Radio 1 maps to mode value 0, radio 2 to value 1 and radio 3 to value 3. Value 2 has no
		/// radio.
		/// </summary>
		private void motorControlModeRadio1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.motorControlModeRadio1.Checked)
                UpdateMotorControlModeParamCB(0);
		}

		private void motorControlModeRadio2_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.motorControlModeRadio2.Checked)
				UpdateMotorControlModeParamCB(1);
		}

		private void motorControlModeRadio3_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.motorControlModeRadio3.Checked)
				UpdateMotorControlModeParamCB(3);
		}

		/// <summary>
		/// A mode change from either the user or a radio button brings the radios and the enabled
		/// fields in line with the new cached value.
		/// </summary>
		private void motorControlModeCB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateMotorControlModeRadio();
			this.ModifyEnabled();
		}

		protected void UpdateMotorControlModeRadio()
		{
			// Reads the cached parameter value, not the combo box index. Checked is set only when
			// it differs, which stops extra CheckedChanged events. For example, value 4 leaves all
			// three radios unchecked.
			int index = this.Wizard.GetCachedParameter(this.motorControlModeParamCB.ParameterID).pi.nValue;

			if (this.motorControlModeRadio1.Checked != (index == 0))
				this.motorControlModeRadio1.Checked = (index == 0);
			if (this.motorControlModeRadio2.Checked != (index == 1))
				this.motorControlModeRadio2.Checked = (index == 1);
			if (this.motorControlModeRadio3.Checked != (index == 3))
				this.motorControlModeRadio3.Checked = (index == 3);
		}

		protected void UpdateMotorControlModeParamCB(int index)
		{
			// The equality check breaks the loop from radio to combo box to
			// UpdateMotorControlModeRadio and back to radio.
			if (PageLoaded && this.motorControlModeParamCB.SelectedIndex != index)
				this.motorControlModeParamCB.SelectedIndex = index;
		}

		private void VHzCurveCB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ModifyEnabled();
		}

		protected void ModifyEnabled()
		{
			int info;
			int index = this.Wizard.GetCachedParameter(this.motorControlModeParamCB.ParameterID).pi.nValue;

			// Values 3 and 6 enable only the speed/torque/position combo. Values 0, 4 and 7 enable
			// the curve combo, and its value decides whether the five text boxes are editable.
			// Values 1, 2, 5 and 8 disable all of them.
			switch (index)
			{
				// FV or SV
				case 3: // FV
				case 6: // SV
					this.spdTrqPosModeCB.Enabled = true;
					this.VHzCurveCB.Enabled = false;
					this.runBoostTB.Enabled = false;
					this.startAccelBoostTB.Enabled = false;
					this.breakVoltageTB.Enabled = false;
					this.breakFrequencyTB.Enabled = false;
					this.maxVoltageTB.Enabled = false;
					break;

				// SVC or VV
				case 0: // VC or SVC
				case 4: // VV
				case 7: // ENC SVC
					this.spdTrqPosModeCB.Enabled = false;
					this.VHzCurveCB.Enabled = true;
					// Only curve value 0 enables the five text boxes. For example, mode 4 with
					// curve 1 leaves all five disabled.
					info = this.Wizard.GetCachedParameter(this.VHzCurveCB.ParameterID).pi.nValue;
					if (info == 0)
					{
						this.runBoostTB.Enabled = true;
						this.startAccelBoostTB.Enabled = true;
						this.breakVoltageTB.Enabled = true;
						this.breakFrequencyTB.Enabled = true;
						this.maxVoltageTB.Enabled = true;
					}
					else
					{
						this.runBoostTB.Enabled = false;
						this.startAccelBoostTB.Enabled = false;
						this.breakVoltageTB.Enabled = false;
						this.breakFrequencyTB.Enabled = false;
						this.maxVoltageTB.Enabled = false;
					}

					break;

				//Other
				case 1: // ENC VC
				case 2:
				case 5:
				case 8:
					this.spdTrqPosModeCB.Enabled = false;
					this.VHzCurveCB.Enabled = false;
					this.runBoostTB.Enabled = false;
					this.startAccelBoostTB.Enabled = false;
					this.breakVoltageTB.Enabled = false;
					this.breakFrequencyTB.Enabled = false;
					this.maxVoltageTB.Enabled = false;
					break;

				// Any other mode value leaves every control as it was.
				default:
					break;
			}
		}

		private void primarySpeedFeedbackIC_ParameterLinkIDChange(object sender, ParameterValueEventArgs e)
		{
            // The old page is removed using the saved link. Then the saved link is updated and a
            // page for the new link is added with this page as the anchor. Reversing this order
            // would lose the old link before it could be removed.
            if (m_pidOldPrimarySpeedFdbkLinked != this.primarySpeedFeedbackIC.ParameterLinkID)
            {
                myparent.RemoveEncoderPage(this.primarySpeedFeedbackIC.ParameterID, m_pidOldPrimarySpeedFdbkLinked);
                m_pidOldPrimarySpeedFdbkLinked = this.primarySpeedFeedbackIC.ParameterLinkID;
                myparent.AddEncoderPage(this.primarySpeedFeedbackIC.ParameterID, this.primarySpeedFeedbackIC.ParameterLinkID, this);
            }
		}

        private void positionFeedbackIC_ParameterLinkIDChange(object sender, ParameterValueEventArgs e)
		{
            // Follows the same remove, save, add order as the speed feedback handler, using its
            // own saved link.
            if (m_pidOldPositionFdbkkLinked != this.positionFeedbackIC.ParameterLinkID)
            {
                myparent.RemoveEncoderPage(this.positionFeedbackIC.ParameterID, m_pidOldPositionFdbkkLinked);
                m_pidOldPositionFdbkkLinked = this.positionFeedbackIC.ParameterLinkID;
                myparent.AddEncoderPage(this.positionFeedbackIC.ParameterID, this.positionFeedbackIC.ParameterLinkID, this);
            }
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF753_MotorControl));
            this.titleLabel = new System.Windows.Forms.Label();
            this.motorControlModeLabel = new System.Windows.Forms.Label();
            this.breakFrequencyLabel = new System.Windows.Forms.Label();
            this.spdTrqPosModeLabel = new System.Windows.Forms.Label();
            this.maxVoltageLabel = new System.Windows.Forms.Label();
            this.startAccelBoostLabel = new System.Windows.Forms.Label();
            this.feedbackLabel = new System.Windows.Forms.Label();
            this.runBoostLabel = new System.Windows.Forms.Label();
            this.breakVoltageLabel = new System.Windows.Forms.Label();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.spdTrqPosModeCB = new RADrvWizardControls.ParameterComboBox();
            this.motorControlModeParamCB = new RADrvWizardControls.ParameterComboBox();
            this.runBoostTB = new RADrvWizardControls.ParameterTextBox();
            this.startAccelBoostTB = new RADrvWizardControls.ParameterTextBox();
            this.breakVoltageTB = new RADrvWizardControls.ParameterTextBox();
            this.breakFrequencyTB = new RADrvWizardControls.ParameterTextBox();
            this.maxVoltageTB = new RADrvWizardControls.ParameterTextBox();
            this.runboostLabel2 = new System.Windows.Forms.Label();
            this.startAccelBoostLabel2 = new System.Windows.Forms.Label();
            this.maxVoltageLabel2 = new System.Windows.Forms.Label();
            this.breakvoltageLabel2 = new System.Windows.Forms.Label();
            this.breakfrequencyLabel2 = new System.Windows.Forms.Label();
            this.primarySpeedFeedbackIC = new RADrvWizardControls.ParameterIndirectControl();
            this.positionFeedbackIC = new RADrvWizardControls.ParameterIndirectControl();
            this.positionFeedbackHolder = new RADrvWizardControls.PopupParameterHolder();
            this.primarySpeedFeedbackHolder = new RADrvWizardControls.PopupParameterHolder();
            this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
            this.parameterDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
            this.VHzCurveCB = new RADrvWizardControls.ParameterComboBox();
            this.VHzCurveLabel = new System.Windows.Forms.Label();
            this.motorControlModeRadio1 = new System.Windows.Forms.RadioButton();
            this.motorControlModeRadio2 = new System.Windows.Forms.RadioButton();
            this.motorControlModeRadio3 = new System.Windows.Forms.RadioButton();
            this.P_1SpeedUnitsDU = new RADrvWizardControls.ParameterDescUnits();
            this.P_1SpeedUnitsCB = new RADrvWizardControls.ParameterComboBox();
            this.parameterDescUnits1.SuspendLayout();
            this.parameterDescUnits2.SuspendLayout();
            this.P_1SpeedUnitsDU.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // motorControlModeLabel
            // 
            resources.ApplyResources(this.motorControlModeLabel, "motorControlModeLabel");
            this.motorControlModeLabel.Name = "motorControlModeLabel";
            // 
            // breakFrequencyLabel
            // 
            resources.ApplyResources(this.breakFrequencyLabel, "breakFrequencyLabel");
            this.breakFrequencyLabel.Name = "breakFrequencyLabel";
            // 
            // spdTrqPosModeLabel
            // 
            resources.ApplyResources(this.spdTrqPosModeLabel, "spdTrqPosModeLabel");
            this.spdTrqPosModeLabel.Name = "spdTrqPosModeLabel";
            // 
            // maxVoltageLabel
            // 
            resources.ApplyResources(this.maxVoltageLabel, "maxVoltageLabel");
            this.maxVoltageLabel.Name = "maxVoltageLabel";
            // 
            // startAccelBoostLabel
            // 
            resources.ApplyResources(this.startAccelBoostLabel, "startAccelBoostLabel");
            this.startAccelBoostLabel.Name = "startAccelBoostLabel";
            // 
            // feedbackLabel
            // 
            resources.ApplyResources(this.feedbackLabel, "feedbackLabel");
            this.feedbackLabel.Name = "feedbackLabel";
            // 
            // runBoostLabel
            // 
            resources.ApplyResources(this.runBoostLabel, "runBoostLabel");
            this.runBoostLabel.Name = "runBoostLabel";
            // 
            // breakVoltageLabel
            // 
            resources.ApplyResources(this.breakVoltageLabel, "breakVoltageLabel");
            this.breakVoltageLabel.Name = "breakVoltageLabel";
            // 
            // GroupBox1
            // 
            resources.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            // 
            // spdTrqPosModeCB
            // 
            this.spdTrqPosModeCB.AllowReserved = false;
            this.spdTrqPosModeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spdTrqPosModeCB.FormattingEnabled = true;
            this.spdTrqPosModeCB.HideReserved = true;
            this.spdTrqPosModeCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.spdTrqPosModeCB, "spdTrqPosModeCB");
            this.spdTrqPosModeCB.Name = "spdTrqPosModeCB";
            this.spdTrqPosModeCB.ParameterID = new ZenmeTro.ParameterID(0, 309, ZenmeTro.ParameterType.RealParameter);
            this.spdTrqPosModeCB.ParameterNumber = ((short)(309));
            this.spdTrqPosModeCB.PortNumber = ((short)(0));
            this.spdTrqPosModeCB.SelectedEnum = -1;
            // 
            // motorControlModeParamCB
            // 
            this.motorControlModeParamCB.AllowReserved = false;
            this.motorControlModeParamCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.motorControlModeParamCB.FormattingEnabled = true;
            this.motorControlModeParamCB.HideReserved = true;
            this.motorControlModeParamCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorControlModeParamCB, "motorControlModeParamCB");
            this.motorControlModeParamCB.Name = "motorControlModeParamCB";
            this.motorControlModeParamCB.ParameterID = new ZenmeTro.ParameterID(0, 35, ZenmeTro.ParameterType.RealParameter);
            this.motorControlModeParamCB.ParameterNumber = ((short)(35));
            this.motorControlModeParamCB.PortNumber = ((short)(0));
            this.motorControlModeParamCB.SelectedEnum = -1;
            this.motorControlModeParamCB.TabStop = false;
            this.motorControlModeParamCB.SelectedIndexChanged += new System.EventHandler(this.motorControlModeCB_SelectedIndexChanged);
            // 
            // runBoostTB
            // 
            this.runBoostTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.runBoostTB, "runBoostTB");
            this.runBoostTB.Name = "runBoostTB";
            this.runBoostTB.OverrideParameterBounds = false;
            this.runBoostTB.ParameterID = new ZenmeTro.ParameterID(0, 61, ZenmeTro.ParameterType.RealParameter);
            this.runBoostTB.ParameterNumber = ((short)(61));
            this.runBoostTB.PortNumber = ((short)(0));
            this.runBoostTB.UserEngMaxValue = "0";
            this.runBoostTB.UserEngMinValue = "0";
            this.runBoostTB.UserInternalMaxValue = 0;
            this.runBoostTB.UserInternalMinValue = 0;
            // 
            // startAccelBoostTB
            // 
            this.startAccelBoostTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.startAccelBoostTB, "startAccelBoostTB");
            this.startAccelBoostTB.Name = "startAccelBoostTB";
            this.startAccelBoostTB.OverrideParameterBounds = false;
            this.startAccelBoostTB.ParameterID = new ZenmeTro.ParameterID(0, 60, ZenmeTro.ParameterType.RealParameter);
            this.startAccelBoostTB.ParameterNumber = ((short)(60));
            this.startAccelBoostTB.PortNumber = ((short)(0));
            this.startAccelBoostTB.UserEngMaxValue = "0";
            this.startAccelBoostTB.UserEngMinValue = "0";
            this.startAccelBoostTB.UserInternalMaxValue = 0;
            this.startAccelBoostTB.UserInternalMinValue = 0;
            // 
            // breakVoltageTB
            // 
            this.breakVoltageTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.breakVoltageTB, "breakVoltageTB");
            this.breakVoltageTB.Name = "breakVoltageTB";
            this.breakVoltageTB.OverrideParameterBounds = false;
            this.breakVoltageTB.ParameterID = new ZenmeTro.ParameterID(0, 62, ZenmeTro.ParameterType.RealParameter);
            this.breakVoltageTB.ParameterNumber = ((short)(62));
            this.breakVoltageTB.PortNumber = ((short)(0));
            this.breakVoltageTB.UserEngMaxValue = "0";
            this.breakVoltageTB.UserEngMinValue = "0";
            this.breakVoltageTB.UserInternalMaxValue = 0;
            this.breakVoltageTB.UserInternalMinValue = 0;
            // 
            // breakFrequencyTB
            // 
            this.breakFrequencyTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.breakFrequencyTB, "breakFrequencyTB");
            this.breakFrequencyTB.Name = "breakFrequencyTB";
            this.breakFrequencyTB.OverrideParameterBounds = false;
            this.breakFrequencyTB.ParameterID = new ZenmeTro.ParameterID(0, 63, ZenmeTro.ParameterType.RealParameter);
            this.breakFrequencyTB.ParameterNumber = ((short)(63));
            this.breakFrequencyTB.PortNumber = ((short)(0));
            this.breakFrequencyTB.UserEngMaxValue = "0";
            this.breakFrequencyTB.UserEngMinValue = "0";
            this.breakFrequencyTB.UserInternalMaxValue = 0;
            this.breakFrequencyTB.UserInternalMinValue = 0;
            // 
            // maxVoltageTB
            // 
            this.maxVoltageTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.maxVoltageTB, "maxVoltageTB");
            this.maxVoltageTB.Name = "maxVoltageTB";
            this.maxVoltageTB.OverrideParameterBounds = false;
            this.maxVoltageTB.ParameterID = new ZenmeTro.ParameterID(0, 36, ZenmeTro.ParameterType.RealParameter);
            this.maxVoltageTB.ParameterNumber = ((short)(36));
            this.maxVoltageTB.PortNumber = ((short)(0));
            this.maxVoltageTB.UserEngMaxValue = "0";
            this.maxVoltageTB.UserEngMinValue = "0";
            this.maxVoltageTB.UserInternalMaxValue = 0;
            this.maxVoltageTB.UserInternalMinValue = 0;
            // 
            // runboostLabel2
            // 
            resources.ApplyResources(this.runboostLabel2, "runboostLabel2");
            this.runboostLabel2.Name = "runboostLabel2";
            // 
            // startAccelBoostLabel2
            // 
            resources.ApplyResources(this.startAccelBoostLabel2, "startAccelBoostLabel2");
            this.startAccelBoostLabel2.Name = "startAccelBoostLabel2";
            // 
            // maxVoltageLabel2
            // 
            resources.ApplyResources(this.maxVoltageLabel2, "maxVoltageLabel2");
            this.maxVoltageLabel2.Name = "maxVoltageLabel2";
            // 
            // breakvoltageLabel2
            // 
            resources.ApplyResources(this.breakvoltageLabel2, "breakvoltageLabel2");
            this.breakvoltageLabel2.Name = "breakvoltageLabel2";
            // 
            // breakfrequencyLabel2
            // 
            resources.ApplyResources(this.breakfrequencyLabel2, "breakfrequencyLabel2");
            this.breakfrequencyLabel2.Name = "breakfrequencyLabel2";
            // 
            // primarySpeedFeedbackIC
            // 
            this.primarySpeedFeedbackIC.HideReserved = true;
            this.primarySpeedFeedbackIC.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.primarySpeedFeedbackIC, "primarySpeedFeedbackIC");
            this.primarySpeedFeedbackIC.Name = "primarySpeedFeedbackIC";
            this.primarySpeedFeedbackIC.ParameterID = new ZenmeTro.ParameterID(0, 125, ZenmeTro.ParameterType.RealParameter);
            // 
            // positionFeedbackIC
            // 
            this.positionFeedbackIC.HideReserved = true;
            this.positionFeedbackIC.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.positionFeedbackIC, "positionFeedbackIC");
            this.positionFeedbackIC.Name = "positionFeedbackIC";
            this.positionFeedbackIC.ParameterID = new ZenmeTro.ParameterID(0, 135, ZenmeTro.ParameterType.RealParameter);
            // 
            // positionFeedbackHolder
            // 
            this.positionFeedbackHolder.CollapsibleControl = this.positionFeedbackIC;
            resources.ApplyResources(this.positionFeedbackHolder, "positionFeedbackHolder");
            this.positionFeedbackHolder.Name = "positionFeedbackHolder";
            // 
            // primarySpeedFeedbackHolder
            // 
            this.primarySpeedFeedbackHolder.CollapsibleControl = this.primarySpeedFeedbackIC;
            resources.ApplyResources(this.primarySpeedFeedbackHolder, "primarySpeedFeedbackHolder");
            this.primarySpeedFeedbackHolder.Name = "primarySpeedFeedbackHolder";
            // 
            // parameterDescUnits1
            // 
            this.parameterDescUnits1.Controls.Add(this.positionFeedbackHolder);
            resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
            this.parameterDescUnits1.Name = "parameterDescUnits1";
            this.parameterDescUnits1.ParameterID = new ZenmeTro.ParameterID(0, 135, ZenmeTro.ParameterType.RealParameter);
            // 
            // parameterDescUnits2
            // 
            this.parameterDescUnits2.Controls.Add(this.primarySpeedFeedbackHolder);
            resources.ApplyResources(this.parameterDescUnits2, "parameterDescUnits2");
            this.parameterDescUnits2.Name = "parameterDescUnits2";
            this.parameterDescUnits2.ParameterID = new ZenmeTro.ParameterID(0, 125, ZenmeTro.ParameterType.RealParameter);
            // 
            // VHzCurveCB
            // 
            this.VHzCurveCB.AllowReserved = false;
            this.VHzCurveCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VHzCurveCB.FormattingEnabled = true;
            this.VHzCurveCB.HideReserved = true;
            this.VHzCurveCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.VHzCurveCB, "VHzCurveCB");
            this.VHzCurveCB.Name = "VHzCurveCB";
            this.VHzCurveCB.ParameterID = new ZenmeTro.ParameterID(0, 65, ZenmeTro.ParameterType.RealParameter);
            this.VHzCurveCB.ParameterNumber = ((short)(65));
            this.VHzCurveCB.PortNumber = ((short)(0));
            this.VHzCurveCB.SelectedEnum = -1;
            this.VHzCurveCB.SelectedIndexChanged += new System.EventHandler(this.VHzCurveCB_SelectedIndexChanged);
            // 
            // VHzCurveLabel
            // 
            resources.ApplyResources(this.VHzCurveLabel, "VHzCurveLabel");
            this.VHzCurveLabel.Name = "VHzCurveLabel";
            // 
            // motorControlModeRadio1
            // 
            resources.ApplyResources(this.motorControlModeRadio1, "motorControlModeRadio1");
            this.motorControlModeRadio1.Name = "motorControlModeRadio1";
            this.motorControlModeRadio1.TabStop = true;
            this.motorControlModeRadio1.UseVisualStyleBackColor = true;
            this.motorControlModeRadio1.CheckedChanged += new System.EventHandler(this.motorControlModeRadio1_CheckedChanged);
            // 
            // motorControlModeRadio2
            // 
            resources.ApplyResources(this.motorControlModeRadio2, "motorControlModeRadio2");
            this.motorControlModeRadio2.Name = "motorControlModeRadio2";
            this.motorControlModeRadio2.TabStop = true;
            this.motorControlModeRadio2.UseVisualStyleBackColor = true;
            this.motorControlModeRadio2.CheckedChanged += new System.EventHandler(this.motorControlModeRadio2_CheckedChanged);
            // 
            // motorControlModeRadio3
            // 
            resources.ApplyResources(this.motorControlModeRadio3, "motorControlModeRadio3");
            this.motorControlModeRadio3.Name = "motorControlModeRadio3";
            this.motorControlModeRadio3.TabStop = true;
            this.motorControlModeRadio3.UseVisualStyleBackColor = true;
            this.motorControlModeRadio3.CheckedChanged += new System.EventHandler(this.motorControlModeRadio3_CheckedChanged);
            // 
            // P_1SpeedUnitsDU
            // 
            this.P_1SpeedUnitsDU.Controls.Add(this.P_1SpeedUnitsCB);
            resources.ApplyResources(this.P_1SpeedUnitsDU, "P_1SpeedUnitsDU");
            this.P_1SpeedUnitsDU.Name = "P_1SpeedUnitsDU";
            // 
            // P_1SpeedUnitsCB
            // 
            this.P_1SpeedUnitsCB.AllowReserved = false;
            this.P_1SpeedUnitsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.P_1SpeedUnitsCB.FormattingEnabled = true;
            this.P_1SpeedUnitsCB.HideReserved = true;
            this.P_1SpeedUnitsCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P_1SpeedUnitsCB, "P_1SpeedUnitsCB");
            this.P_1SpeedUnitsCB.Name = "P_1SpeedUnitsCB";
            this.P_1SpeedUnitsCB.ParameterID = new ZenmeTro.ParameterID(0, 300, ZenmeTro.ParameterType.RealParameter);
            this.P_1SpeedUnitsCB.ParameterNumber = ((short)(300));
            this.P_1SpeedUnitsCB.PortNumber = ((short)(0));
            this.P_1SpeedUnitsCB.SelectedEnum = -1;
            // 
            // PF753_MotorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.P_1SpeedUnitsDU);
            this.Controls.Add(this.feedbackLabel);
            this.Controls.Add(this.motorControlModeRadio3);
            this.Controls.Add(this.motorControlModeRadio2);
            this.Controls.Add(this.motorControlModeRadio1);
            this.Controls.Add(this.VHzCurveLabel);
            this.Controls.Add(this.VHzCurveCB);
            this.Controls.Add(this.parameterDescUnits2);
            this.Controls.Add(this.parameterDescUnits1);
            this.Controls.Add(this.runboostLabel2);
            this.Controls.Add(this.startAccelBoostLabel2);
            this.Controls.Add(this.maxVoltageLabel2);
            this.Controls.Add(this.breakvoltageLabel2);
            this.Controls.Add(this.breakfrequencyLabel2);
            this.Controls.Add(this.maxVoltageTB);
            this.Controls.Add(this.breakFrequencyTB);
            this.Controls.Add(this.breakVoltageTB);
            this.Controls.Add(this.startAccelBoostTB);
            this.Controls.Add(this.runBoostTB);
            this.Controls.Add(this.motorControlModeParamCB);
            this.Controls.Add(this.spdTrqPosModeCB);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.breakVoltageLabel);
            this.Controls.Add(this.runBoostLabel);
            this.Controls.Add(this.startAccelBoostLabel);
            this.Controls.Add(this.maxVoltageLabel);
            this.Controls.Add(this.spdTrqPosModeLabel);
            this.Controls.Add(this.breakFrequencyLabel);
            this.Controls.Add(this.motorControlModeLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF753_MotorControl";
            this.parameterDescUnits1.ResumeLayout(false);
            this.parameterDescUnits2.ResumeLayout(false);
            this.P_1SpeedUnitsDU.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}

/*
 * Configures speed feedback on a drive by binding combo and text boxes to drive parameters 414,
 * 562, 563, 169, 457 and 652. On load it fills a read-only rich-text note with the position of the
 * motor data page, gives each label a tooltip naming its parameter, and subscribes to changes of
 * parameters 414 and 469. The device type box's selected enum controls which inputs are enabled,
 * the info message beside that box, and the wiring text that GetCircuitBoardWiring returns. An
 * auxiliary error is recomputed from parameters 414 and 469 each time either one changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using System.Collections;
using ZenmeTro;

namespace PFDCStartupWizard.PFDC_SpeedFeedback_Page
{

    public class PFDC_SpeedFeedback_Page
        : PFDC_WizardPage
    {

        // required for Windows Form Designer support
        private IContainer components;
        internal Label Label1;
        protected Label DeviceTypeLabel;
        private ParameterTextBox TachTextBox;
        protected Label TachLabel;
        private ParameterTextBox EncoderPPRTextBox;
        protected Label EncoderPPRUnitsLabel;
        protected Label EncoderPPRLabel;
        protected Label SpeedFeedbackLabel;
        private ParameterComboBox SpeedFeedbackComboBox;
        protected Label EncoderLabel;
        private ParameterComboBox EncoderComboBox;
        internal RichTextBox EnablingNoteLabel;
        protected Label ZeroLabel;
        protected Label ZeroUnitsLabel;
        private ParameterTextBox ZeroTextBox;
        public ParameterComboBox DeviceTypeComboBox;

        public PFDC_SpeedFeedback_Page()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Holds the motor data page so its position in the wizard can be inserted into the
            // note text.
            WizardPage ArmLoop;

            //This prevents the custom user control from crashing
            if (DesignMode)
            {
                // Base loading still runs in design mode, so the designer can render the page.
                base.OnLoad(e);
                return;
            }

            //Initialize the rich text control
            ArmLoop = Wizard.GetPage("PFDC_MotorData_Page");
            // IndexOf is zero-based, so one is added. For example, if the motor data page is at
            // index 2, the note shows 3.
            EnablingNoteLabel.Rtf = string.Format(My.Resources.PFDC_SpeedFeedback_Page2.ConfigureStepFour, Wizard.Pages.IndexOf(ArmLoop) + 1);

            // Each tooltip has the form "[P414 - name]", where the name comes from the cached
            // parameter on port 0.
            int paramNumber = DeviceTypeComboBox.ParameterNumber;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(DeviceTypeLabel, "[P" + paramNumber + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, paramNumber).pi.strName + "]");

            paramNumber = TachTextBox.ParameterNumber;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(TachLabel, "[P" + paramNumber + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, paramNumber).pi.strName + "]");

            paramNumber = ZeroTextBox.ParameterNumber;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ZeroLabel, "[P" + paramNumber + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, paramNumber).pi.strName + "]");

            paramNumber = EncoderPPRTextBox.ParameterNumber;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(EncoderPPRLabel, "[P" + paramNumber + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, paramNumber).pi.strName + "]");

            paramNumber = SpeedFeedbackComboBox.ParameterNumber;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(SpeedFeedbackLabel, "[P" + paramNumber + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, paramNumber).pi.strName + "]");

            paramNumber = EncoderComboBox.ParameterNumber;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(EncoderLabel, "[P" + paramNumber + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, paramNumber).pi.strName + "]");

            // Called after the tooltips are set and before the error check and subscriptions.
            base.OnLoad(e);

            // Runs once now so the error matches the current values before any change event
            // arrives. The subscriptions use the inherited portNumber, while UpdateArmError reads
            // parameter 469 from port 0.
            UpdateArmError();
            ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 414).ParameterValueChangeEvent += FdbkDeviceType_ValueChage;
            ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 469).ParameterValueChangeEvent += FdbkDeviceType_ValueChage;
        }

        private void FdbkDeviceType_ValueChage(object sender, ParameterValueEventArgs e)
        {
            UpdateArmError();
        }

        /// <summary>
        /// Sets the error only when the device type enum is 3 and parameter 469's internal value is
        /// 1. In every other case the error is cleared with an empty string.
        /// </summary>
        private void UpdateArmError()
        {
            if (DeviceTypeComboBox.SelectedEnum == 3 && ((RADrvAPIForm)Wizard).GetCachedParameter(0, 469).InternalValue == 1)
            {
                DeviceTypeComboBox.AuxiliaryError = My.Resources.PFDC_SpeedFeedback_Page2.Arm_FldWeaken_Error;
            }
            else
            {
                DeviceTypeComboBox.AuxiliaryError = "";
            }
        }

        public override void InitializePageParameters()
        {
            // Runs first so the controls hold their parameter values before the enable state is
            // worked out from them.
            base.InitializePageParameters();

            UpdateControlsEnableState();

        }

        private void DeviceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlsEnableState();
        }

        /// <summary>
        /// The three checks are independent. Enum 1 enables the encoder PPR and encoder boxes, and
        /// 2 enables the tach and zero boxes; any other value disables them. Enum 3 clears the info
        /// message, while values such as -1 leave the last message in place.
        /// </summary>
        private void UpdateControlsEnableState()
        {
            //Update flags based on device type.
            if (DeviceTypeComboBox.SelectedEnum == 1)
            {
                WizardInfoProvider.SetError(DeviceTypeComboBox, string.Format(My.Resources.PFDC_SpeedFeedback_Page2.EncoderVoltage, Environment.NewLine));
                EncoderPPRTextBox.Enabled = true;
                EncoderComboBox.Enabled = true;
            }
            else
            {
                EncoderPPRTextBox.Enabled = false;
                EncoderComboBox.Enabled = false;
            }

            if (DeviceTypeComboBox.SelectedEnum == 2)
            {
                WizardInfoProvider.SetError(DeviceTypeComboBox, My.Resources.PFDC_SpeedFeedback_Page2.DCTachConfig);
                TachTextBox.Enabled = true;
                ZeroTextBox.Enabled = true;
            }
            else
            {
                TachTextBox.Enabled = false;
                ZeroTextBox.Enabled = false;
            }

            if (DeviceTypeComboBox.SelectedEnum == 3)
            {
                WizardInfoProvider.SetError(DeviceTypeComboBox, "");
            }
        }

        public override void GetCircuitBoardWiring(ref Dictionary<CircuitBoardChanges, string> Wirings)
        {
            // Both keys are always written through the indexer, so existing entries are replaced
            // rather than added. For example, enum 2 yields the no-encoder-voltage text and the DC
            // tach config text.
            if (DeviceTypeComboBox.SelectedEnum == 1)
            {
                Wirings[CircuitBoardChanges.EncoderSwitch] = string.Format(My.Resources.PFDC_SpeedFeedback_Page2.EncoderVoltage, Environment.NewLine);
            }
            else
            {
                Wirings[CircuitBoardChanges.EncoderSwitch] = My.Resources.PFDC_SpeedFeedback_Page2.NoEncoderVoltage;
            }

            if (DeviceTypeComboBox.SelectedEnum == 2)
            {
                Wirings[CircuitBoardChanges.DC_TachSwitch] = My.Resources.PFDC_SpeedFeedback_Page2.DCTachConfig;
            }
            else
            {
                Wirings[CircuitBoardChanges.DC_TachSwitch] = My.Resources.PFDC_SpeedFeedback_Page2.NoDCTachConfig;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that binds each control to a parameter number on port 0. Only
        /// DeviceTypeComboBox has a SelectedIndexChanged handler. The text boxes keep zero user
        /// bounds with OverrideParameterBounds false.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_SpeedFeedback_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.DeviceTypeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.DeviceTypeLabel = new System.Windows.Forms.Label();
            this.TachTextBox = new RADrvWizardControls.ParameterTextBox();
            this.TachLabel = new System.Windows.Forms.Label();
            this.EncoderPPRTextBox = new RADrvWizardControls.ParameterTextBox();
            this.EncoderPPRUnitsLabel = new System.Windows.Forms.Label();
            this.EncoderPPRLabel = new System.Windows.Forms.Label();
            this.SpeedFeedbackLabel = new System.Windows.Forms.Label();
            this.SpeedFeedbackComboBox = new RADrvWizardControls.ParameterComboBox();
            this.EncoderLabel = new System.Windows.Forms.Label();
            this.EncoderComboBox = new RADrvWizardControls.ParameterComboBox();
            this.EnablingNoteLabel = new System.Windows.Forms.RichTextBox();
            this.ZeroLabel = new System.Windows.Forms.Label();
            this.ZeroUnitsLabel = new System.Windows.Forms.Label();
            this.ZeroTextBox = new RADrvWizardControls.ParameterTextBox();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // DeviceTypeComboBox
            // 
            this.DeviceTypeComboBox.AccessibleDescription = null;
            this.DeviceTypeComboBox.AccessibleName = null;
            this.DeviceTypeComboBox.AllowReserved = false;
            resources.ApplyResources(this.DeviceTypeComboBox, "DeviceTypeComboBox");
            this.DeviceTypeComboBox.BackgroundImage = null;
            this.DeviceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceTypeComboBox.Font = null;
            this.DeviceTypeComboBox.FormattingEnabled = true;
            this.DeviceTypeComboBox.HideReserved = true;
            this.DeviceTypeComboBox.KeepFocusWhenInvalid = false;
            this.DeviceTypeComboBox.Name = "DeviceTypeComboBox";
            this.DeviceTypeComboBox.ParameterNumber = 414;
            this.DeviceTypeComboBox.PortNumber = 0;
            this.DeviceTypeComboBox.SelectedEnum = -1;
            this.DeviceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.DeviceTypeComboBox_SelectedIndexChanged);
            // 
            // DeviceTypeLabel
            // 
            this.DeviceTypeLabel.AccessibleDescription = null;
            this.DeviceTypeLabel.AccessibleName = null;
            resources.ApplyResources(this.DeviceTypeLabel, "DeviceTypeLabel");
            this.DeviceTypeLabel.Font = null;
            this.DeviceTypeLabel.Name = "DeviceTypeLabel";
            // 
            // TachTextBox
            // 
            this.TachTextBox.AccessibleDescription = null;
            this.TachTextBox.AccessibleName = null;
            resources.ApplyResources(this.TachTextBox, "TachTextBox");
            this.TachTextBox.BackgroundImage = null;
            this.TachTextBox.Font = null;
            this.TachTextBox.KeepFocusWhenInvalid = false;
            this.TachTextBox.Name = "TachTextBox";
            this.TachTextBox.OverrideParameterBounds = false;
            this.TachTextBox.ParameterNumber = 562;
            this.TachTextBox.PortNumber = 0;
            this.TachTextBox.UserEngMaxValue = "0";
            this.TachTextBox.UserEngMinValue = "0";
            this.TachTextBox.UserInternalMaxValue = 0;
            this.TachTextBox.UserInternalMinValue = 0;
            // 
            // TachLabel
            // 
            this.TachLabel.AccessibleDescription = null;
            this.TachLabel.AccessibleName = null;
            resources.ApplyResources(this.TachLabel, "TachLabel");
            this.TachLabel.Font = null;
            this.TachLabel.Name = "TachLabel";
            // 
            // EncoderPPRTextBox
            // 
            this.EncoderPPRTextBox.AccessibleDescription = null;
            this.EncoderPPRTextBox.AccessibleName = null;
            resources.ApplyResources(this.EncoderPPRTextBox, "EncoderPPRTextBox");
            this.EncoderPPRTextBox.BackgroundImage = null;
            this.EncoderPPRTextBox.Font = null;
            this.EncoderPPRTextBox.KeepFocusWhenInvalid = false;
            this.EncoderPPRTextBox.Name = "EncoderPPRTextBox";
            this.EncoderPPRTextBox.OverrideParameterBounds = false;
            this.EncoderPPRTextBox.ParameterNumber = 169;
            this.EncoderPPRTextBox.PortNumber = 0;
            this.EncoderPPRTextBox.UserEngMaxValue = "0";
            this.EncoderPPRTextBox.UserEngMinValue = "0";
            this.EncoderPPRTextBox.UserInternalMaxValue = 0;
            this.EncoderPPRTextBox.UserInternalMinValue = 0;
            // 
            // EncoderPPRUnitsLabel
            // 
            this.EncoderPPRUnitsLabel.AccessibleDescription = null;
            this.EncoderPPRUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.EncoderPPRUnitsLabel, "EncoderPPRUnitsLabel");
            this.EncoderPPRUnitsLabel.Font = null;
            this.EncoderPPRUnitsLabel.Name = "EncoderPPRUnitsLabel";
            // 
            // EncoderPPRLabel
            // 
            this.EncoderPPRLabel.AccessibleDescription = null;
            this.EncoderPPRLabel.AccessibleName = null;
            resources.ApplyResources(this.EncoderPPRLabel, "EncoderPPRLabel");
            this.EncoderPPRLabel.Font = null;
            this.EncoderPPRLabel.Name = "EncoderPPRLabel";
            // 
            // SpeedFeedbackLabel
            // 
            this.SpeedFeedbackLabel.AccessibleDescription = null;
            this.SpeedFeedbackLabel.AccessibleName = null;
            resources.ApplyResources(this.SpeedFeedbackLabel, "SpeedFeedbackLabel");
            this.SpeedFeedbackLabel.Font = null;
            this.SpeedFeedbackLabel.Name = "SpeedFeedbackLabel";
            // 
            // SpeedFeedbackComboBox
            // 
            this.SpeedFeedbackComboBox.AccessibleDescription = null;
            this.SpeedFeedbackComboBox.AccessibleName = null;
            this.SpeedFeedbackComboBox.AllowReserved = false;
            resources.ApplyResources(this.SpeedFeedbackComboBox, "SpeedFeedbackComboBox");
            this.SpeedFeedbackComboBox.BackgroundImage = null;
            this.SpeedFeedbackComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedFeedbackComboBox.Font = null;
            this.SpeedFeedbackComboBox.FormattingEnabled = true;
            this.SpeedFeedbackComboBox.HideReserved = true;
            this.SpeedFeedbackComboBox.KeepFocusWhenInvalid = false;
            this.SpeedFeedbackComboBox.Name = "SpeedFeedbackComboBox";
            this.SpeedFeedbackComboBox.ParameterNumber = 457;
            this.SpeedFeedbackComboBox.PortNumber = 0;
            this.SpeedFeedbackComboBox.SelectedEnum = -1;
            // 
            // EncoderLabel
            // 
            this.EncoderLabel.AccessibleDescription = null;
            this.EncoderLabel.AccessibleName = null;
            resources.ApplyResources(this.EncoderLabel, "EncoderLabel");
            this.EncoderLabel.Font = null;
            this.EncoderLabel.Name = "EncoderLabel";
            // 
            // EncoderComboBox
            // 
            this.EncoderComboBox.AccessibleDescription = null;
            this.EncoderComboBox.AccessibleName = null;
            this.EncoderComboBox.AllowReserved = false;
            resources.ApplyResources(this.EncoderComboBox, "EncoderComboBox");
            this.EncoderComboBox.BackgroundImage = null;
            this.EncoderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderComboBox.Font = null;
            this.EncoderComboBox.FormattingEnabled = true;
            this.EncoderComboBox.HideReserved = true;
            this.EncoderComboBox.KeepFocusWhenInvalid = false;
            this.EncoderComboBox.Name = "EncoderComboBox";
            this.EncoderComboBox.ParameterNumber = 652;
            this.EncoderComboBox.PortNumber = 0;
            this.EncoderComboBox.SelectedEnum = -1;
            // 
            // EnablingNoteLabel
            // 
            this.EnablingNoteLabel.AccessibleDescription = null;
            this.EnablingNoteLabel.AccessibleName = null;
            resources.ApplyResources(this.EnablingNoteLabel, "EnablingNoteLabel");
            this.EnablingNoteLabel.BackColor = System.Drawing.SystemColors.Control;
            this.EnablingNoteLabel.BackgroundImage = null;
            this.EnablingNoteLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.EnablingNoteLabel.Font = null;
            this.EnablingNoteLabel.Name = "EnablingNoteLabel";
            this.EnablingNoteLabel.ReadOnly = true;
            // 
            // ZeroLabel
            // 
            this.ZeroLabel.AccessibleDescription = null;
            this.ZeroLabel.AccessibleName = null;
            resources.ApplyResources(this.ZeroLabel, "ZeroLabel");
            this.ZeroLabel.Font = null;
            this.ZeroLabel.Name = "ZeroLabel";
            // 
            // ZeroUnitsLabel
            // 
            this.ZeroUnitsLabel.AccessibleDescription = null;
            this.ZeroUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.ZeroUnitsLabel, "ZeroUnitsLabel");
            this.ZeroUnitsLabel.Font = null;
            this.ZeroUnitsLabel.Name = "ZeroUnitsLabel";
            // 
            // ZeroTextBox
            // 
            this.ZeroTextBox.AccessibleDescription = null;
            this.ZeroTextBox.AccessibleName = null;
            resources.ApplyResources(this.ZeroTextBox, "ZeroTextBox");
            this.ZeroTextBox.BackgroundImage = null;
            this.ZeroTextBox.Font = null;
            this.ZeroTextBox.KeepFocusWhenInvalid = false;
            this.ZeroTextBox.Name = "ZeroTextBox";
            this.ZeroTextBox.OverrideParameterBounds = false;
            this.ZeroTextBox.ParameterNumber = 563;
            this.ZeroTextBox.PortNumber = 0;
            this.ZeroTextBox.UserEngMaxValue = "0";
            this.ZeroTextBox.UserEngMinValue = "0";
            this.ZeroTextBox.UserInternalMaxValue = 0;
            this.ZeroTextBox.UserInternalMinValue = 0;
            // 
            // PFDC_SpeedFeedback_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.EnablingNoteLabel);
            this.Controls.Add(this.ZeroTextBox);
            this.Controls.Add(this.ZeroUnitsLabel);
            this.Controls.Add(this.EncoderPPRTextBox);
            this.Controls.Add(this.ZeroLabel);
            this.Controls.Add(this.EncoderPPRUnitsLabel);
            this.Controls.Add(this.EncoderPPRLabel);
            this.Controls.Add(this.TachTextBox);
            this.Controls.Add(this.TachLabel);
            this.Controls.Add(this.EncoderComboBox);
            this.Controls.Add(this.EncoderLabel);
            this.Controls.Add(this.SpeedFeedbackComboBox);
            this.Controls.Add(this.SpeedFeedbackLabel);
            this.Controls.Add(this.DeviceTypeComboBox);
            this.Controls.Add(this.DeviceTypeLabel);
            this.Controls.Add(this.Label1);
            this.Font = null;
            this.Name = "PFDC_SpeedFeedback_Page";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

/*
 * A wizard page for four motor parameters (33, 31, 32 and 126), each edited through a
 * ParameterTextBox bound to the wizard's port. On load it builds label tooltips from the cached
 * parameter names and turns on bound overriding for the current and voltage boxes. It then calls
 * ModifyMinMax, which IsPageLegal calls again before the base check. ModifyMinMax reads numbers
 * from the device configuration text, and SetMinMax uses them as limits: the voltage box gets the
 * rated voltage and the current box gets twice the amperage, with out-of-range cached values
 * clamped and flagged. Editing the current or voltage text clears that flag through the
 * TextChanged handler wired in their property setters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;

using RADrvWizardControls;    // for common controls/forms
using ZenmeTro;    // drive info/protocol stuff, etc

namespace PF40PStartupWizard
{
    public partial class PF40P_MotorData_Page : WizardPage
    {        

        /// <summary>
        /// Parameterless constructor; nothing here overrides the port 0 that InitializeComponent
        /// gives every box, so cached reads from this instance use port 0.
        /// </summary>
        public PF40P_MotorData_Page()
            : base()
        {
            InitializeComponent();
        }        

        public PF40P_MotorData_Page(TreeWizardForm parent)
            : base()
        {
            // This call is required by the Windows Form Designer
            InitializeComponent();

            // The parent must be a PF40PStartupWizard; any other TreeWizardForm makes this cast
            // throw InvalidCastException.
            portNumber = ((PF40PStartupWizard)parent).m_Port;

            // The port is set after InitializeComponent, which sets it to 0.
            motorolcurrentTextBox.PortNumber = this.portNumber;
            motornpvoltsTextBox.PortNumber = this.portNumber;
            motornphertzTextBox.PortNumber = this.portNumber;
            motorNPFLATextBox.PortNumber = this.portNumber;
        }       
    }
    #region HELPER CODE - REGION CAN BE COLLAPSED
    partial class PF40P_MotorData_Page
    {
        #region Member Variables
        /// <summary>
        /// Disposes the components container only on an explicit dispose; base.Dispose still runs
        /// in both cases and handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        //required by the Form Designer
        //Modifiable using the Windows Form Designer.  
        //Do not modify it using the code editor.

        protected virtual RADrvWizardControls.ParameterTextBox motorolcurrentTextBox
        {
            get
            {
                return withEventsField_motorolcurrentTextBox;
            }
            // Each assignment detaches the handler from the previous box and attaches it to the
            // new one. Assigning the same box back, as ModifyMinMax does, therefore leaves a
            // single subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler TextChangedEventHandler = default(EventHandler);
                // A fresh delegate still removes the earlier one, because delegates with the same
                // target and method compare equal.
                TextChangedEventHandler = new EventHandler(UnsetInfoDueToTextChanged);
                if (withEventsField_motorolcurrentTextBox != null)
                {
                    withEventsField_motorolcurrentTextBox.TextChanged -= TextChangedEventHandler;
                }
                withEventsField_motorolcurrentTextBox = value;
                if (withEventsField_motorolcurrentTextBox != null)
                {
                    withEventsField_motorolcurrentTextBox.TextChanged += TextChangedEventHandler;
                }
            }
        }
        private RADrvWizardControls.ParameterTextBox withEventsField_motorolcurrentTextBox;
        protected virtual RADrvWizardControls.ParameterTextBox motornpvoltsTextBox
        {
            get
            {
                return withEventsField_motornpvoltsTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler TextChangedEventHandler = default(EventHandler);
                TextChangedEventHandler = new EventHandler(UnsetInfoDueToTextChanged);
                if (withEventsField_motornpvoltsTextBox != null)
                {
                    withEventsField_motornpvoltsTextBox.TextChanged -= TextChangedEventHandler;
                }
                withEventsField_motornpvoltsTextBox = value;
                if (withEventsField_motornpvoltsTextBox != null)
                {
                    withEventsField_motornpvoltsTextBox.TextChanged += TextChangedEventHandler;
                }
            }
        }
        private RADrvWizardControls.ParameterTextBox withEventsField_motornpvoltsTextBox;
        /// <summary>
        /// Unlike the current and voltage boxes, this setter wires no TextChanged handler.
        /// ModifyMinMax never sets an error on this box, so there is none to clear.
        /// </summary>
        protected virtual RADrvWizardControls.ParameterTextBox motornphertzTextBox
        {
            get
            {
                return withEventsField_motornphertzTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motornphertzTextBox = value;
            }
        }
        private RADrvWizardControls.ParameterTextBox withEventsField_motornphertzTextBox;

        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Plain setters with no event wiring; OnLoad gives motorolcurrentLabel, motornpvoltsLabel
        /// and motornphertzLabel their tooltips.
        /// </summary>
        protected virtual System.Windows.Forms.Label motorolcurrentLabel
        {
            get
            {
                return withEventsField_motorolcurrentLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motorolcurrentLabel = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motorolcurrentLabel;
        protected virtual System.Windows.Forms.Label motornpvoltsLabel
        {
            get
            {
                return withEventsField_motornpvoltsLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motornpvoltsLabel = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motornpvoltsLabel;
        protected virtual System.Windows.Forms.Label motornphertzLabel
        {
            get
            {
                return withEventsField_motornphertzLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motornphertzLabel = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motornphertzLabel;
        protected virtual System.Windows.Forms.Label motorolcurrentLabel2
        {
            get
            {
                return withEventsField_motorolcurrentLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motorolcurrentLabel2 = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motorolcurrentLabel2;
        protected virtual System.Windows.Forms.Label motornpvoltsLabel2
        {
            get
            {
                return withEventsField_motornpvoltsLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motornpvoltsLabel2 = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motornpvoltsLabel2;
        protected virtual System.Windows.Forms.Label motornphertzLabel2
        {
            get
            {
                return withEventsField_motornphertzLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motornphertzLabel2 = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motornphertzLabel2;

        protected virtual System.Windows.Forms.Label titleLabel
        {
            get
            {
                return withEventsField_titleLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_titleLabel = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_titleLabel;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40P_MotorData_Page));
            this.motorolcurrentTextBox = new RADrvWizardControls.ParameterTextBox();
            this.motornpvoltsTextBox = new RADrvWizardControls.ParameterTextBox();
            this.motornphertzTextBox = new RADrvWizardControls.ParameterTextBox();
            this.motorolcurrentLabel = new System.Windows.Forms.Label();
            this.motornpvoltsLabel = new System.Windows.Forms.Label();
            this.motornphertzLabel = new System.Windows.Forms.Label();
            this.motorolcurrentLabel2 = new System.Windows.Forms.Label();
            this.motornpvoltsLabel2 = new System.Windows.Forms.Label();
            this.motornphertzLabel2 = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.motorNPFLALabel2 = new System.Windows.Forms.Label();
            this.motorNPFLALabel = new System.Windows.Forms.Label();
            this.motorNPFLATextBox = new RADrvWizardControls.ParameterTextBox();
            this.SuspendLayout();
            // 
            // motorolcurrentTextBox
            // 
            this.motorolcurrentTextBox.AccessibleDescription = null;
            this.motorolcurrentTextBox.AccessibleName = null;
            resources.ApplyResources(this.motorolcurrentTextBox, "motorolcurrentTextBox");
            this.motorolcurrentTextBox.BackgroundImage = null;
            this.motorolcurrentTextBox.Font = null;
            this.motorolcurrentTextBox.KeepFocusWhenInvalid = false;
            this.motorolcurrentTextBox.Name = "motorolcurrentTextBox";
            this.motorolcurrentTextBox.OverrideParameterBounds = false;
            this.motorolcurrentTextBox.ParameterNumber = 33;
            this.motorolcurrentTextBox.PortNumber = ((byte)(0));
            this.motorolcurrentTextBox.UserEngMaxValue = "0";
            this.motorolcurrentTextBox.UserEngMinValue = "0";
            this.motorolcurrentTextBox.UserInternalMaxValue = 0;
            this.motorolcurrentTextBox.UserInternalMinValue = 0;
            // 
            // motornpvoltsTextBox
            // 
            this.motornpvoltsTextBox.AccessibleDescription = null;
            this.motornpvoltsTextBox.AccessibleName = null;
            resources.ApplyResources(this.motornpvoltsTextBox, "motornpvoltsTextBox");
            this.motornpvoltsTextBox.BackgroundImage = null;
            this.motornpvoltsTextBox.Font = null;
            this.motornpvoltsTextBox.KeepFocusWhenInvalid = false;
            this.motornpvoltsTextBox.Name = "motornpvoltsTextBox";
            this.motornpvoltsTextBox.OverrideParameterBounds = false;
            this.motornpvoltsTextBox.ParameterNumber = 31;
            this.motornpvoltsTextBox.PortNumber = ((byte)(0));
            this.motornpvoltsTextBox.UserEngMaxValue = "0";
            this.motornpvoltsTextBox.UserEngMinValue = "0";
            this.motornpvoltsTextBox.UserInternalMaxValue = 0;
            this.motornpvoltsTextBox.UserInternalMinValue = 0;
            // 
            // motornphertzTextBox
            // 
            this.motornphertzTextBox.AccessibleDescription = null;
            this.motornphertzTextBox.AccessibleName = null;
            resources.ApplyResources(this.motornphertzTextBox, "motornphertzTextBox");
            this.motornphertzTextBox.BackgroundImage = null;
            this.motornphertzTextBox.Font = null;
            this.motornphertzTextBox.KeepFocusWhenInvalid = false;
            this.motornphertzTextBox.Name = "motornphertzTextBox";
            this.motornphertzTextBox.OverrideParameterBounds = false;
            this.motornphertzTextBox.ParameterNumber = 32;
            this.motornphertzTextBox.PortNumber = ((byte)(0));
            this.motornphertzTextBox.UserEngMaxValue = "0";
            this.motornphertzTextBox.UserEngMinValue = "0";
            this.motornphertzTextBox.UserInternalMaxValue = 0;
            this.motornphertzTextBox.UserInternalMinValue = 0;
            // 
            // motorolcurrentLabel
            // 
            this.motorolcurrentLabel.AccessibleDescription = null;
            this.motorolcurrentLabel.AccessibleName = null;
            resources.ApplyResources(this.motorolcurrentLabel, "motorolcurrentLabel");
            this.motorolcurrentLabel.Font = null;
            this.motorolcurrentLabel.Name = "motorolcurrentLabel";
            // 
            // motornpvoltsLabel
            // 
            this.motornpvoltsLabel.AccessibleDescription = null;
            this.motornpvoltsLabel.AccessibleName = null;
            resources.ApplyResources(this.motornpvoltsLabel, "motornpvoltsLabel");
            this.motornpvoltsLabel.Font = null;
            this.motornpvoltsLabel.Name = "motornpvoltsLabel";
            // 
            // motornphertzLabel
            // 
            this.motornphertzLabel.AccessibleDescription = null;
            this.motornphertzLabel.AccessibleName = null;
            resources.ApplyResources(this.motornphertzLabel, "motornphertzLabel");
            this.motornphertzLabel.Font = null;
            this.motornphertzLabel.Name = "motornphertzLabel";
            // 
            // motorolcurrentLabel2
            // 
            this.motorolcurrentLabel2.AccessibleDescription = null;
            this.motorolcurrentLabel2.AccessibleName = null;
            resources.ApplyResources(this.motorolcurrentLabel2, "motorolcurrentLabel2");
            this.motorolcurrentLabel2.Font = null;
            this.motorolcurrentLabel2.Name = "motorolcurrentLabel2";
            // 
            // motornpvoltsLabel2
            // 
            this.motornpvoltsLabel2.AccessibleDescription = null;
            this.motornpvoltsLabel2.AccessibleName = null;
            resources.ApplyResources(this.motornpvoltsLabel2, "motornpvoltsLabel2");
            this.motornpvoltsLabel2.Font = null;
            this.motornpvoltsLabel2.Name = "motornpvoltsLabel2";
            // 
            // motornphertzLabel2
            // 
            this.motornphertzLabel2.AccessibleDescription = null;
            this.motornphertzLabel2.AccessibleName = null;
            resources.ApplyResources(this.motornphertzLabel2, "motornphertzLabel2");
            this.motornphertzLabel2.Font = null;
            this.motornphertzLabel2.Name = "motornphertzLabel2";            
            //
            //titleLabel
            //
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // motorNPFLALabel2
            // 
            this.motorNPFLALabel2.AccessibleDescription = null;
            this.motorNPFLALabel2.AccessibleName = null;
            resources.ApplyResources(this.motorNPFLALabel2, "motorNPFLALabel2");
            this.motorNPFLALabel2.Font = null;
            this.motorNPFLALabel2.Name = "motorNPFLALabel2";
            // 
            // motorNPFLALabel
            // 
            this.motorNPFLALabel.AccessibleDescription = null;
            this.motorNPFLALabel.AccessibleName = null;
            resources.ApplyResources(this.motorNPFLALabel, "motorNPFLALabel");
            this.motorNPFLALabel.Font = null;
            this.motorNPFLALabel.Name = "motorNPFLALabel";
            // 
            // motorNPFLATextBox
            // 
            this.motorNPFLATextBox.AccessibleDescription = null;
            this.motorNPFLATextBox.AccessibleName = null;
            resources.ApplyResources(this.motorNPFLATextBox, "motorNPFLATextBox");
            this.motorNPFLATextBox.BackgroundImage = null;
            this.motorNPFLATextBox.Font = null;
            this.motorNPFLATextBox.KeepFocusWhenInvalid = false;
            this.motorNPFLATextBox.Name = "motorNPFLATextBox";
            this.motorNPFLATextBox.OverrideParameterBounds = false;
            this.motorNPFLATextBox.ParameterNumber = 126;
            this.motorNPFLATextBox.PortNumber = ((byte)(0));
            this.motorNPFLATextBox.UserEngMaxValue = "0";
            this.motorNPFLATextBox.UserEngMinValue = "0";
            this.motorNPFLATextBox.UserInternalMaxValue = 0;
            this.motorNPFLATextBox.UserInternalMinValue = 0;
            //
            // PF40P_MotorData_Page
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(motorNPFLALabel2);
            this.Controls.Add(motorNPFLALabel);
            this.Controls.Add(this.motorNPFLATextBox);
            this.Controls.Add(this.motornphertzLabel2);
            this.Controls.Add(this.motornpvoltsLabel2);
            this.Controls.Add(this.motorolcurrentLabel2);
            this.Controls.Add(this.motornphertzLabel);
            this.Controls.Add(this.motornpvoltsLabel);
            this.Controls.Add(this.motorolcurrentLabel);
            this.Controls.Add(this.motornphertzTextBox);
            this.Controls.Add(this.motornpvoltsTextBox);
            this.Controls.Add(this.motorolcurrentTextBox);
            this.Controls.Add(this.titleLabel);
            this.Font = null;
            this.Name = "PF40P_MotorData_Page";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        protected virtual System.Windows.Forms.Label motorNPFLALabel2
        {
            get
            {
                return withEventsField_motorNPFLALabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motorNPFLALabel2 = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motorNPFLALabel2;

        protected virtual System.Windows.Forms.Label motorNPFLALabel
        {
            get
            {
                return withEventsField_motorNPFLALabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motorNPFLALabel = value;
            }
        }
        private System.Windows.Forms.Label withEventsField_motorNPFLALabel;
        /// <summary>
        /// No handler and no bounds change anywhere on this page; OverrideParameterBounds stays
        /// false as InitializeComponent leaves it.
        /// </summary>
        protected virtual RADrvWizardControls.ParameterTextBox motorNPFLATextBox
        {
            get
            {
                return withEventsField_motorNPFLATextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                withEventsField_motorNPFLATextBox = value;
            }
        }
        private RADrvWizardControls.ParameterTextBox withEventsField_motorNPFLATextBox;

        #endregion

        #region Overrides of base class functions
                
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Skipped in the designer, so the Wizard casts and cached parameter reads only run in
            // the live wizard. Tooltips read like "[P33 - name]", using the cached parameter's
            // pi.strName.
            if (!this.DesignMode)
            {
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.motorolcurrentLabel, "[P33 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 33).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.motornpvoltsLabel, "[P31 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 31).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.motornphertzLabel, "[P32 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 32).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.motorNPFLALabel, "[P126 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 126).pi.strName + "]");

                // Dirty is cleared before the bounds pass below, which may rewrite text and cached
                // values.
                this.Dirty = false;
                // Overriding lets the user bounds set by SetMinMax take effect. ModifyMinMax turns
                // it off again for any box whose rating cannot be read from the device text.
                this.motorolcurrentTextBox.OverrideParameterBounds = true;
                this.motornpvoltsTextBox.OverrideParameterBounds = true; 
                this.ModifyMinMax();
            }
        }

        /// <summary>
        /// Reapplies the device limits first, so an out-of-range cached value is clamped and
        /// flagged before the base validation runs.
        /// </summary>
        public override bool IsPageLegal()
        {
            ModifyMinMax();
            return base.IsPageLegal();
        }

        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterNumber > 0)
            {
                if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF40PStartupWizard.My.Resources.PF40P_MotorData_Page2.NewMaxChange, ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    // The text and the cached parameter are set together so the display and the
                    // cache hold the same clamped value.
                    myTextBox.Text = newMax;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF40PStartupWizard.My.Resources.PF40P_MotorData_Page2.NewMinChange, ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The user bounds are stored whether or not a clamp happened, so later edits are
                // checked against the device limits.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        protected void ModifyMinMax()
        {
            // Starts empty so a device text that comes back empty fails both the "V" and "A"
            // searches and turns off both overrides.
            string strDevice = "";

            DeviceAccessObj.GetDeviceConfigurationText(this.portNumber, out strDevice);

            string strVoltage = "0";
            string strAmperage = "0";
            ParameterTextBox textBox;

            // Greater than zero, not -1, so "V" must have at least one character before it.
            // Example: "460V 2.3A" gives an index of 3 and a voltage of "460".
            if (strDevice.IndexOf("V") > 0)
            {
                strVoltage = strDevice.Substring(0, strDevice.IndexOf("V"));
                if (Microsoft.VisualBasic.Information.IsNumeric(strVoltage))
                {
                    // Properties cannot be passed by ref, so the box goes through a local and is
                    // assigned back afterward, which runs the setter's handler re-wiring.
                    textBox = this.motornpvoltsTextBox;
                    SetMinMax(ref textBox, strVoltage, "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
                    this.motornpvoltsTextBox = textBox;
                }
                else
                {
                    // Without a numeric voltage the box stops applying user bounds instead of
                    // keeping stale ones.
                    this.motornpvoltsTextBox.OverrideParameterBounds = false;
                }
            }
            else
            {
                this.motornpvoltsTextBox.OverrideParameterBounds = false;
            }
            // Amperage needs an "A" that is not the first character of the whole device text.
            if (strDevice.IndexOf("A") > 0)
            {
                if (strDevice.IndexOf("V") > 0)
                {
                    // The substring starts at the "V" itself, so the loop below has at least that
                    // character to strip.
                    strAmperage = strDevice.Substring(strDevice.IndexOf("V"));
                }
                else
                {
                    strAmperage = strDevice;
                }
                // Drops leading characters until one is numeric: "V 2.3A" becomes "2.3A". If no
                // character qualifies, the string empties and the "A" test below fails.
                while (strAmperage.Length > 0)
                {
                    if (Microsoft.VisualBasic.Information.IsNumeric(strAmperage.Substring(0, 1)))
                    {
                        break;
                    }
                    else
                    {
                        strAmperage = strAmperage.Substring(1);
                    }
                }
                // Same "not first" rule after trimming: "2.3A" has "A" at 3, leaving "2.3".
                if (strAmperage.IndexOf("A") > 0)
                {
                    strAmperage = strAmperage.Substring(0, strAmperage.IndexOf("A"));
                    if (Microsoft.VisualBasic.Information.IsNumeric(strAmperage))
                    {
                        textBox = this.motorolcurrentTextBox;
                        // The maximum is twice the parsed amperage, formatted in the current
                        // culture: "2.3" gives "4.6", with a "0.0" minimum.
                        SetMinMax(ref textBox, (Convert.ToDouble(strAmperage) * 2).ToString(), "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
                        this.motorolcurrentTextBox = textBox;
                    }
                    else
                    {
                        // A non-numeric amperage, like a missing "A", turns off user bounds for
                        // the current box.
                        this.motorolcurrentTextBox.OverrideParameterBounds = false;
                    }
                }
                else
                {
                    this.motorolcurrentTextBox.OverrideParameterBounds = false;
                }
            }
            else
            {
                this.motorolcurrentTextBox.OverrideParameterBounds = false;
            }
        }

        /// <summary>
        /// Wired only to the current and voltage boxes, the two that SetMinMax can flag. Editing
        /// either one removes its error marker at once.
        /// </summary>
        private void UnsetInfoDueToTextChanged(System.Object sender,
            System.EventArgs e)
        {
            // clear the error info when a user starts editing the text box
            ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError((Control)sender, "");
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Scales the cached internal value before the device converts it to engineering text.
        /// Math.Round uses banker's rounding by default: an nValue of 25 with factor 1.5 gives
        /// 37.5, which rounds to 38, while 24.5 would round to 24. Convert.ToInt32 then makes it
        /// the int passed to ConvertParameterInternalValueToEngineer.
        /// </summary>
        protected string MultInternaltoEng(int Parameter, double MultFactor)
        {
            // Starts empty and is replaced through the out parameter of the conversion call.
            string strEngValue = "";
            int intInternalValue = System.Convert.ToInt32(Math.Round(((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, Parameter).pi.nValue * MultFactor));
            DeviceAccessObj.ConvertParameterInternalValueToEngineer(this.portNumber, Parameter, intInternalValue, out strEngValue);
            return strEngValue;
        }
        #endregion
    }
    #endregion

}

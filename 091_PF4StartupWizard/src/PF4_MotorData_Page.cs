/*
 * Wizard page that shows and edits three cached drive parameters (33, 31 and 32) on the port taken
 * from the parent wizard. On load it sets tooltips from the cached parameter names and clears
 * Dirty. It then calls ModifyMinMax, which parses a voltage and a current out of the device
 * configuration text. SetMinMax uses them as upper bounds for parameters 31 and 33, pulling any
 * cached value outside the new range back inside it and showing a message. IsPageLegal runs the
 * same clamping again before the base validation. Editing either bounded box clears its message
 * through UnsetInfoDueToTextChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PF4StartupWizard
{
    /// <summary>
    /// Only the constructor that takes the parent wizard gives the text boxes a real port; the
    /// parameterless one leaves them at the port 0 set in InitializeComponent.
    /// </summary>
    public class PF4_MotorData_Page : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Not assigned in this class, so Dispose only frees it if it has been set elsewhere.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Constructors and Destructors

        public PF4_MotorData_Page()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public PF4_MotorData_Page(RADrvWizardControls.TreeWizardForm parent)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // The parent must be a PF4StartupWizard, or the cast throws InvalidCastException.
            this.portNumber = ((PF4StartupWizard)(parent)).m_Port;

            // These assignments must follow InitializeComponent, which resets each box's
            // PortNumber to 0.
            this.motorolcurrentTextBox.PortNumber = this.portNumber;
            this.motornpvoltsTextBox.PortNumber = this.portNumber;
            this.motornphertzTextBox.PortNumber = this.portNumber;
        }

        #endregion Constructors and Destructors
        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if ((components != null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual RADrvWizardControls.ParameterTextBox motorolcurrentTextBox
        {
            get
            {
                return _motorolcurrentTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate still removes the old subscription, because delegate equality
                // compares target and method. The handler moves from the previous box to the new
                // one, and reassigning the same box leaves exactly one subscription.
                EventHandler add_TextChanged = new EventHandler(UnsetInfoDueToTextChanged);
                RADrvWizardControls.ParameterTextBox this_motorolcurrentTextBox = this._motorolcurrentTextBox;
                if (this_motorolcurrentTextBox != null)
                {
                    this_motorolcurrentTextBox.TextChanged -= add_TextChanged;
                }
                this._motorolcurrentTextBox = value;
                this_motorolcurrentTextBox = this._motorolcurrentTextBox;
                if (this_motorolcurrentTextBox != null)
                {
                    this_motorolcurrentTextBox.TextChanged += add_TextChanged;
                }
            }
        }
        [AccessedThroughProperty("motorolcurrentTextBox")]
        private RADrvWizardControls.ParameterTextBox _motorolcurrentTextBox;

        protected virtual RADrvWizardControls.ParameterTextBox motornpvoltsTextBox
        {
            get
            {
                return _motornpvoltsTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach wiring as the current box, so replacing this control
                // never leaves two handlers.
                EventHandler add_TextChanged = new EventHandler(UnsetInfoDueToTextChanged);
                RADrvWizardControls.ParameterTextBox this_motornpvoltsTextBox = this._motornpvoltsTextBox;
                if (this_motornpvoltsTextBox != null)
                {
                    this_motornpvoltsTextBox.TextChanged -= add_TextChanged;
                }
                this._motornpvoltsTextBox = value;
                this_motornpvoltsTextBox = this._motornpvoltsTextBox;
                if (this_motornpvoltsTextBox != null)
                {
                    this_motornpvoltsTextBox.TextChanged += add_TextChanged;
                }
            }
        }
        [AccessedThroughProperty("motornpvoltsTextBox")]
        private RADrvWizardControls.ParameterTextBox _motornpvoltsTextBox;

        protected virtual RADrvWizardControls.ParameterTextBox motornphertzTextBox
        {
            get
            {
                return _motornphertzTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Unlike the voltage and current boxes, no TextChanged handler is attached here,
                // so typing in this box does not clear an info-provider message.
                this._motornphertzTextBox = value;
            }
        }
        [AccessedThroughProperty("motornphertzTextBox")]
        private RADrvWizardControls.ParameterTextBox _motornphertzTextBox;

        /// <summary>
        /// Label properties only store the control and carry no event wiring.
        /// </summary>
        protected virtual Label motorolcurrentLabel
        {
            get
            {
                return _motorolcurrentLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motorolcurrentLabel = value;
            }
        }
        [AccessedThroughProperty("motorolcurrentLabel")]
        private Label _motorolcurrentLabel;

        protected virtual Label motornpvoltsLabel
        {
            get
            {
                return _motornpvoltsLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motornpvoltsLabel = value;
            }
        }
        [AccessedThroughProperty("motornpvoltsLabel")]
        private Label _motornpvoltsLabel;

        protected virtual Label motornphertzLabel
        {
            get
            {
                return _motornphertzLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motornphertzLabel = value;
            }
        }
        [AccessedThroughProperty("motornphertzLabel")]
        private Label _motornphertzLabel;

        protected virtual Label motorolcurrentLabel2
        {
            get
            {
                return _motorolcurrentLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motorolcurrentLabel2 = value;
            }
        }
        [AccessedThroughProperty("motorolcurrentLabel2")]
        private Label _motorolcurrentLabel2;

        protected virtual Label motornpvoltsLabel2
        {
            get
            {
                return _motornpvoltsLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motornpvoltsLabel2 = value;
            }
        }
        [AccessedThroughProperty("motornpvoltsLabel2")]
        private Label _motornpvoltsLabel2;

        protected virtual Label motornphertzLabel2
        {
            get
            {
                return _motornphertzLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motornphertzLabel2 = value;
            }
        }
        [AccessedThroughProperty("motornphertzLabel2")]
        private Label _motornphertzLabel2;

        protected virtual Label titleLabel
        {
            get
            {
                return _titleLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._titleLabel = value;
            }
        }
        [AccessedThroughProperty("titleLabel")]
        private Label _titleLabel;

        #endregion Protected Methods
        #region Private Methods

        /// <summary>
        /// ParameterNumber ties each box to drive parameter 33, 31 or 32. Text, size and placement
        /// come from the page's resources through ApplyResources, and layout stays suspended until
        /// all controls are added.
        /// </summary>
        [DebuggerStepThrough()]
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF4_MotorData_Page));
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
            this.SuspendLayout();
            // 
            // motorolcurrentTextBox
            // 
            this.motorolcurrentTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorolcurrentTextBox, "motorolcurrentTextBox");
            this.motorolcurrentTextBox.Name = "motorolcurrentTextBox";
            this.motorolcurrentTextBox.OverrideParameterBounds = false;
            this.motorolcurrentTextBox.ParameterNumber = 33;
            this.motorolcurrentTextBox.PortNumber = 0;
            this.motorolcurrentTextBox.UserEngMaxValue = "0";
            this.motorolcurrentTextBox.UserEngMinValue = "0";
            this.motorolcurrentTextBox.UserInternalMaxValue = 0;
            this.motorolcurrentTextBox.UserInternalMinValue = 0;
            // 
            // motornpvoltsTextBox
            // 
            this.motornpvoltsTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motornpvoltsTextBox, "motornpvoltsTextBox");
            this.motornpvoltsTextBox.Name = "motornpvoltsTextBox";
            this.motornpvoltsTextBox.OverrideParameterBounds = false;
            this.motornpvoltsTextBox.ParameterNumber = 31;
            this.motornpvoltsTextBox.PortNumber = 0;
            this.motornpvoltsTextBox.UserEngMaxValue = "0";
            this.motornpvoltsTextBox.UserEngMinValue = "0";
            this.motornpvoltsTextBox.UserInternalMaxValue = 0;
            this.motornpvoltsTextBox.UserInternalMinValue = 0;
            // 
            // motornphertzTextBox
            // 
            this.motornphertzTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motornphertzTextBox, "motornphertzTextBox");
            this.motornphertzTextBox.Name = "motornphertzTextBox";
            this.motornphertzTextBox.OverrideParameterBounds = false;
            this.motornphertzTextBox.ParameterNumber = 32;
            this.motornphertzTextBox.PortNumber = 0;
            this.motornphertzTextBox.UserEngMaxValue = "0";
            this.motornphertzTextBox.UserEngMinValue = "0";
            this.motornphertzTextBox.UserInternalMaxValue = 0;
            this.motornphertzTextBox.UserInternalMinValue = 0;
            // 
            // motorolcurrentLabel
            // 
            resources.ApplyResources(this.motorolcurrentLabel, "motorolcurrentLabel");
            this.motorolcurrentLabel.Name = "motorolcurrentLabel";
            // 
            // motornpvoltsLabel
            // 
            resources.ApplyResources(this.motornpvoltsLabel, "motornpvoltsLabel");
            this.motornpvoltsLabel.Name = "motornpvoltsLabel";
            // 
            // motornphertzLabel
            // 
            resources.ApplyResources(this.motornphertzLabel, "motornphertzLabel");
            this.motornphertzLabel.Name = "motornphertzLabel";
            // 
            // motorolcurrentLabel2
            // 
            resources.ApplyResources(this.motorolcurrentLabel2, "motorolcurrentLabel2");
            this.motorolcurrentLabel2.Name = "motorolcurrentLabel2";
            // 
            // motornpvoltsLabel2
            // 
            resources.ApplyResources(this.motornpvoltsLabel2, "motornpvoltsLabel2");
            this.motornpvoltsLabel2.Name = "motornpvoltsLabel2";
            // 
            // motornphertzLabel2
            // 
            resources.ApplyResources(this.motornphertzLabel2, "motornphertzLabel2");
            this.motornphertzLabel2.Name = "motornphertzLabel2";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // PF4_MotorData_Page
            // 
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
            this.Name = "PF4_MotorData_Page";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skipped in the designer so that design-time rendering never calls into the wizard or
            // the device.
            if (!this.DesignMode)
            {
                // Tooltips that contain the Parameter Names and numbers
                this.Wizard.WizardToolTip.SetToolTip(this.motorolcurrentLabel, "[P33 - " + (this.Wizard.GetCachedParameter(this.portNumber, 33)).pi.strName + "]");
                // Each tooltip combines a fixed parameter number with the name read from the
                // cached parameter on this port.
                this.Wizard.WizardToolTip.SetToolTip(this.motornpvoltsLabel, "[P31 - " + (this.Wizard.GetCachedParameter(this.portNumber, 31)).pi.strName + "]");
                this.Wizard.WizardToolTip.SetToolTip(this.motornphertzLabel, "[P32 - " + (this.Wizard.GetCachedParameter(this.portNumber, 32)).pi.strName + "]");

                // Cleared before the bounds are applied below.
                this.Dirty = false;

                //Modify Min and Max values depending on PF4 drive type
                this.motorolcurrentTextBox.OverrideParameterBounds = true;
                // Both overrides start on; ModifyMinMax turns either one off again when the
                // configuration text cannot be parsed for it.
                this.motornpvoltsTextBox.OverrideParameterBounds = true;
                ModifyMinMax();
            }
        }

        public override bool IsPageLegal()
        {
            // Bounds are recomputed first, so out-of-range cached values are already clamped when
            // the base legality check runs.
            ModifyMinMax();
            return base.IsPageLegal();
        }
        #endregion Private Methods
        #region Protected Methods


        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterNumber > 0)
            {
                // value of parameter is greater than new maximum
                if ((Convert.ToDouble((this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber)).piEng.strEngValue) > Convert.ToDouble(newMax)))
                {
                    // For example, cached value 460 with newMax 230 shows a message naming both,
                    // then writes 230 to the box and to the cache.
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF4StartupWizard.My.Resources.PF4_MotorData_Page2.NewMaxChange, (this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber)).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    this.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                }
                // value of parameter is less than new minimum
                else if (Convert.ToDouble((this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber)).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF4StartupWizard.My.Resources.PF4_MotorData_Page2.NewMinChange, (this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber)).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    this.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The user bounds are set whether or not a value was clamped.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        protected void ModifyMinMax()
        {
            string drivecurrent = "";
            string drivevoltage = "0";
            string motorcurrent = "0";
            // Built with the current culture's decimal separator (for example 0.0 or 0,0), so it
            // parses under the same culture as the other values in SetMinMax.
            string zeroValue = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
            RADrvWizardControls.ParameterTextBox textBox;
            // The out parameter replaces the initial empty string.
            this.DeviceAccessObj.GetDeviceConfigurationText(this.portNumber, out drivecurrent);
            // Voltage
            if (drivecurrent.IndexOf("V") > 0)
            {
                // Requiring IndexOf greater than 0 ensures at least one character precedes "V".
                // For example, text such as 240V 4.2A gives drivevoltage 240, so the voltage box
                // gets a maximum of 240 and a minimum of zero.
                drivevoltage = drivecurrent.Substring(0, drivecurrent.IndexOf("V"));
                if (Microsoft.VisualBasic.Information.IsNumeric(drivevoltage))
                {
                    textBox = this.motornpvoltsTextBox;
                    SetMinMax(ref textBox, drivevoltage, zeroValue);
                    // The box goes through a ref local and is written back through the property
                    // setter, which re-runs the TextChanged wiring.
                    this.motornpvoltsTextBox = textBox;
                }
                else
                {
                    this.motornpvoltsTextBox.OverrideParameterBounds = false;
                }
            }
            else
            {
                this.motornpvoltsTextBox.OverrideParameterBounds = false;
            }
            // Drive current
            if (drivecurrent.IndexOf("A") > 0)
            {
                if (drivecurrent.IndexOf("V") > 0)
                {
                    // Starting at the "V" skips the voltage digits, so the scan below finds the
                    // first digit after it. In 240V 4.2A this leaves "V 4.2A".
                    motorcurrent = drivecurrent.Substring(drivecurrent.IndexOf("V"));
                }
                else
                {
                    motorcurrent = drivecurrent;
                }
                // Characters are dropped until the first one that IsNumeric accepts. If none is
                // found, the string ends empty and the "A" test below fails.
                while (motorcurrent.Length > 0)
                {
                    // Find first numeric digit in string
                    if (Microsoft.VisualBasic.Information.IsNumeric(motorcurrent.Substring(0, 1)))
                        break;
                    // If not, throwaway 1st character and keep cutting down string
                    motorcurrent = motorcurrent.Substring(1);
                }
                if (motorcurrent.IndexOf("A") > 0)
                {
                    // Continuing the example, "4.2A" becomes "4.2".
                    motorcurrent = motorcurrent.Substring(0, motorcurrent.IndexOf("A"));
                    if (Microsoft.VisualBasic.Information.IsNumeric(motorcurrent))
                    {
                        textBox = this.motorolcurrentTextBox;
                        // The current maximum is twice the parsed value, so 4.2 gives 8.4,
                        // converted back with the current culture.
                        SetMinMax(ref textBox, Convert.ToString(Convert.ToDouble(motorcurrent) * 2.0), zeroValue);
                        this.motorolcurrentTextBox = textBox;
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
            else
            {
                this.motorolcurrentTextBox.OverrideParameterBounds = false;
            }
        }

        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            // The sender is the box whose text changed; an empty message removes its error
            // indicator.
            this.Wizard.WizardInfoProvider.SetError((Control) sender, "");
        }

        /// <summary>
        /// Used in Wizard Pages to convert Internal parameter value to an Engineer Value
        /// </summary>
        /// <param name="Parameter">Parameter Number for conversion</param>
        /// <param name="MultFactor">Alters Internal Value when converting 1.0 for no change</param>
        protected string MultInternaltoEng(int Parameter, double MultFactor)
        {
            var retVal = "";
            // The cached internal value is scaled and rounded with Math.Round's default
            // midpoint-to-even rule, so 2.5 becomes 2. The checked cast throws OverflowException
            // outside the int range. For example, internal 50 with factor 2.0 gives 100 before the
            // device converts it to engineering text.
            var InternalValue = checked((int)(Math.Round(this.Wizard.GetCachedParameter(this.portNumber, Parameter).pi.nValue * MultFactor)));
            this.DeviceAccessObj.ConvertParameterInternalValueToEngineer(this.portNumber, Parameter, InternalValue, out retVal);

            return retVal;
        }
        #endregion Private Methods
    }
}

/*
 * Presents the drive's stop mode (P37), DC brake time (P80), DC brake level (P81) and braking
 * resistor selection (P82) as one wizard page, with each value bound to a parameter control on the
 * wizard's port. The selected stop mode enables or disables the DC brake level and time controls
 * through StopModeChoice. This runs when the selection changes and when the page parameters are
 * initialized. The upper limit for the DC brake level comes from the amp rating in the device
 * configuration text and is recomputed on load and before every legality check. A cached level
 * outside the new range is clamped and an error is shown on the box.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PF4StartupWizard.My;
using global::PF4StartupWizard.My.Resources;
using ZenmeTro;
namespace PF4StartupWizard
{
    /// <summary>
    /// Beyond its controls, the page's only working value is portNumber, which the parameterized
    /// constructor sets and every cached-parameter lookup and device call reads.
    /// </summary>
    [DesignerGenerated()]
    public class PF4_StopBrakeModes_Page : WizardPage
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

        /// <summary>
        /// Every control's ParameterID and PortNumber are created here with port 0, and the
        /// parameterized constructor then replaces each PortNumber. The user min and max values all
        /// start at 0, and only the level box later gets real limits, from ModifyMinMax.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF4_StopBrakeModes_Page));
            titleLabel = new System.Windows.Forms.Label();
            dcbraketimeLabel2 = new System.Windows.Forms.Label();
            dcbrakelevelLabel2 = new System.Windows.Forms.Label();
            dbresistorSelLabel = new System.Windows.Forms.Label();
            dcbraketimeLabel = new System.Windows.Forms.Label();
            dcbrakelevelLabel = new System.Windows.Forms.Label();
            dcbraketimeTextBox = new RADrvWizardControls.ParameterTextBox();
            dbresistorSelComboBox = new RADrvWizardControls.ParameterComboBox();
            dcbrakelevelTextBox = new RADrvWizardControls.ParameterTextBox();
            stopmodeComboBox = new RADrvWizardControls.ParameterComboBox();
            stopmodeLabel = new System.Windows.Forms.Label();
            SuspendLayout();
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            resources.ApplyResources(dcbraketimeLabel2, "dcbraketimeLabel2");
            dcbraketimeLabel2.Name = "dcbraketimeLabel2";
            resources.ApplyResources(dcbrakelevelLabel2, "dcbrakelevelLabel2");
            dcbrakelevelLabel2.Name = "dcbrakelevelLabel2";
            resources.ApplyResources(dbresistorSelLabel, "dbresistorSelLabel");
            dbresistorSelLabel.Name = "dbresistorSelLabel";
            resources.ApplyResources(dcbraketimeLabel, "dcbraketimeLabel");
            dcbraketimeLabel.Name = "dcbraketimeLabel";
            resources.ApplyResources(dcbrakelevelLabel, "dcbrakelevelLabel");
            dcbrakelevelLabel.Name = "dcbrakelevelLabel";
            dcbraketimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(dcbraketimeTextBox, "dcbraketimeTextBox");
            dcbraketimeTextBox.Name = "dcbraketimeTextBox";
            dcbraketimeTextBox.OverrideParameterBounds = false;
            dcbraketimeTextBox.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
            dcbraketimeTextBox.ParameterNumber = 80;
            dcbraketimeTextBox.PortNumber = 0;
            dcbraketimeTextBox.UserEngMaxValue = "0";
            dcbraketimeTextBox.UserEngMinValue = "0";
            dcbraketimeTextBox.UserInternalMaxValue = 0;
            dcbraketimeTextBox.UserInternalMinValue = 0;
            dbresistorSelComboBox.AllowReserved = false;
            dbresistorSelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            dbresistorSelComboBox.HideReserved = true;
            dbresistorSelComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(dbresistorSelComboBox, "dbresistorSelComboBox");
            dbresistorSelComboBox.Name = "dbresistorSelComboBox";
            dbresistorSelComboBox.ParameterID = new ZenmeTro.ParameterID(0, 82, ZenmeTro.ParameterType.RealParameter);
            dbresistorSelComboBox.ParameterNumber = 82;
            dbresistorSelComboBox.PortNumber = 0;
            dbresistorSelComboBox.SelectedEnum = -1;
            dcbrakelevelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(dcbrakelevelTextBox, "dcbrakelevelTextBox");
            dcbrakelevelTextBox.Name = "dcbrakelevelTextBox";
            dcbrakelevelTextBox.OverrideParameterBounds = false;
            dcbrakelevelTextBox.ParameterID = new ZenmeTro.ParameterID(0, 81, ZenmeTro.ParameterType.RealParameter);
            dcbrakelevelTextBox.ParameterNumber = 81;
            dcbrakelevelTextBox.PortNumber = 0;
            dcbrakelevelTextBox.UserEngMaxValue = "0";
            dcbrakelevelTextBox.UserEngMinValue = "0";
            dcbrakelevelTextBox.UserInternalMaxValue = 0;
            dcbrakelevelTextBox.UserInternalMinValue = 0;
            stopmodeComboBox.AllowReserved = false;
            stopmodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            stopmodeComboBox.HideReserved = true;
            stopmodeComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(stopmodeComboBox, "stopmodeComboBox");
            stopmodeComboBox.Name = "stopmodeComboBox";
            stopmodeComboBox.ParameterID = new ZenmeTro.ParameterID(0, 37, ZenmeTro.ParameterType.RealParameter);
            stopmodeComboBox.ParameterNumber = 37;
            stopmodeComboBox.PortNumber = 0;
            stopmodeComboBox.SelectedEnum = -1;
            resources.ApplyResources(stopmodeLabel, "stopmodeLabel");
            stopmodeLabel.Name = "stopmodeLabel";
            Controls.Add(dcbraketimeLabel2);
            Controls.Add(dcbrakelevelLabel2);
            Controls.Add(dbresistorSelLabel);
            Controls.Add(dcbraketimeLabel);
            Controls.Add(dcbrakelevelLabel);
            Controls.Add(dcbraketimeTextBox);
            Controls.Add(dbresistorSelComboBox);
            Controls.Add(dcbrakelevelTextBox);
            Controls.Add(stopmodeLabel);
            Controls.Add(stopmodeComboBox);
            Controls.Add(titleLabel);
            Name = "PF4_StopBrakeModes_Page";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Does not set portNumber, so the controls stay on the port 0 that InitializeComponent
        /// gave them.
        /// </summary>
        public PF4_StopBrakeModes_Page()
        {

            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first because the lines below write PortNumber into the
        /// controls it creates, which would otherwise still be null.
        /// </summary>
        public PF4_StopBrakeModes_Page(TreeWizardForm parent)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // The parent must actually be a PF4StartupWizard, or this cast throws
            // InvalidCastException.
            portNumber = ((PF4StartupWizard)parent).m_Port;



            //Add any initialization after the InitializeComponent() call
            dcbraketimeTextBox.PortNumber = portNumber;
            dbresistorSelComboBox.PortNumber = portNumber;
            dcbrakelevelTextBox.PortNumber = portNumber;
            stopmodeComboBox.PortNumber = portNumber;
        }

        //Attention: The following code block is required by the Windows Form Designer. It may be modified using the Windows Form Designer. Do not modify it using the code editor.
        protected virtual Label titleLabel
        {
            get
            {
                return _titleLabel;
            }
            // Synchronized locks on the page instance for the setter only; the getter takes no
            // lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }

        private Label _titleLabel;
        protected virtual Label dcbraketimeLabel2
        {
            get
            {
                return _dcbraketimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbraketimeLabel2 = value;
            }
        }

        private Label _dcbraketimeLabel2;
        protected virtual Label dcbrakelevelLabel2
        {
            get
            {
                return _dcbrakelevelLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbrakelevelLabel2 = value;
            }
        }

        private Label _dcbrakelevelLabel2;
        protected virtual Label dbresistorSelLabel
        {
            get
            {
                return _dbresistorSelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dbresistorSelLabel = value;
            }
        }

        private Label _dbresistorSelLabel;
        protected virtual Label dcbraketimeLabel
        {
            get
            {
                return _dcbraketimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbraketimeLabel = value;
            }
        }

        private Label _dcbraketimeLabel;
        protected virtual Label dcbrakelevelLabel
        {
            get
            {
                return _dcbrakelevelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbrakelevelLabel = value;
            }
        }

        private Label _dcbrakelevelLabel;
        protected virtual ParameterTextBox dcbraketimeTextBox
        {
            get
            {
                return _dcbraketimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbraketimeTextBox = value;
            }
        }

        private ParameterTextBox _dcbraketimeTextBox;
        protected virtual ParameterComboBox dbresistorSelComboBox
        {
            get
            {
                return _dbresistorSelComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dbresistorSelComboBox = value;
            }
        }

        private ParameterComboBox _dbresistorSelComboBox;
        protected virtual ParameterTextBox dcbrakelevelTextBox
        {
            get
            {
                return _dcbrakelevelTextBox;
            }

            // Replacing the level box moves the TextChanged handler from the old instance to the
            // new one, so there is exactly one subscription. ModifyMinMax writes the same box back
            // after SetMinMax, and this setter detaches and reattaches the handler without
            // duplicating it.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_dcbrakelevelTextBox != null)
                {
                    _dcbrakelevelTextBox.TextChanged -= UnsetInfoDueToTextChanged;
                }

                _dcbrakelevelTextBox = value;
                if (_dcbrakelevelTextBox != null)
                {
                    _dcbrakelevelTextBox.TextChanged += UnsetInfoDueToTextChanged;
                }
            }
        }

        private ParameterTextBox _dcbrakelevelTextBox;
        protected virtual ParameterComboBox stopmodeComboBox
        {
            get
            {
                return _stopmodeComboBox;
            }

            // Each assigned stop mode combo box gets a single SelectedIndexChanged handler that
            // drives StopModeChoice. InitializeComponent assigns this property, so the handler is
            // wired from construction.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_stopmodeComboBox != null)
                {
                    _stopmodeComboBox.SelectedIndexChanged -= stopmodeComboBox_SelectedIndexChanged;
                }

                _stopmodeComboBox = value;
                if (_stopmodeComboBox != null)
                {
                    _stopmodeComboBox.SelectedIndexChanged += stopmodeComboBox_SelectedIndexChanged;
                }
            }
        }

        private ParameterComboBox _stopmodeComboBox;
        protected virtual Label stopmodeLabel
        {
            get
            {
                return _stopmodeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _stopmodeLabel = value;
            }
        }

        private Label _stopmodeLabel;

        //End of Windows Form Designer block




        protected override void OnLoad(EventArgs e)
        {

            // In design mode the cache and device lookups below are skipped and only base.OnLoad
            // runs.
            if (this.DesignMode) { base.OnLoad(e); return; }
            //Place init functions below

            //add help texts
            Wizard.WizardToolTip.SetToolTip(dbresistorSelLabel, "[P82 - " + Wizard.GetCachedParameter(portNumber, 82).pi.strName + "]");
            // Each tooltip shows the parameter number followed by its name from the wizard's
            // parameter cache, in the form "[P37 - name]".
            Wizard.WizardToolTip.SetToolTip(stopmodeLabel, "[P37 - " + Wizard.GetCachedParameter(portNumber, 37).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(dcbrakelevelLabel, "[P81 - " + Wizard.GetCachedParameter(portNumber, 81).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(dcbraketimeLabel, "[P80 - " + Wizard.GetCachedParameter(portNumber, 80).pi.strName + "]");
            //any dirtying done during load should have been undone by now.
            Dirty = false;
            // The bounds override is switched on here, before ModifyMinMax. ModifyMinMax switches
            // it back off whenever it cannot extract an amp rating, so it stays on only when a
            // computed maximum was applied.
            dcbrakelevelTextBox.OverrideParameterBounds = true;
            this.ModifyMinMax();
            base.OnLoad(e);
        }



        public override bool IsPageLegal()
        {
            //limits must be up to date in order to check legality
            this.ModifyMinMax();
            // Because ModifyMinMax runs first, base.IsPageLegal sees the level box's current
            // limits, and any out-of-range cached level has already been clamped.
            return base.IsPageLegal();
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
            // Runs after the base initialization, so the enable state follows the combo box
            // selection as it stands afterwards.
            StopModeChoice();
        }

        /// <summary>
        /// Clamps the cached engineering value of the box's parameter into newMin to newMax, then
        /// stores those limits as the box's user bounds. myTextBox is passed by ref, so a caller
        /// holding a property must copy it to a local first. Example: cached "9", newMax "6" and
        /// newMin "0" set both the text and the cache to "6".
        /// </summary>
        protected void SetMinMax(
        ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            // A ParameterNumber of 0 or less clamps nothing and leaves the limits unchanged.
            if (myTextBox.ParameterNumber > 0)
            {
                if (Convert.ToDouble(this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF4_StopBrakeModes_Page2.NewMaxChange,
                    this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    // Setting both the text and the cache makes the box and the cached parameter
                    // agree on the clamped value; the error message quotes the old value and the
                    // new limit.
                    this.Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF4_StopBrakeModes_Page2.NewMinChange,
                    this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    this.Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The limits are stored whether or not clamping happened.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }
        /// <summary>
        /// Sets the DC brake level maximum to 1.5 times the amp rating parsed from the device
        /// configuration text, with a minimum of 0. Example: "400V4A" becomes "V4A", then "4A",
        /// then "4", giving a maximum of "6". Any parse failure leaves OverrideParameterBounds
        /// false.
        /// </summary>
        protected void ModifyMinMax()
        {
            string deviceCodeText = "";
            this.DeviceAccessObj.GetDeviceConfigurationText(portNumber, out deviceCodeText);
            //The maximum brake limits are hard - coded to 1.5 times the nominal ones
            //Determine the amp rating and update the maximum amount accordingly
            string sSub = "0";
            // An "A" must appear after the first character. If it does not, no rating is parsed.
            if (deviceCodeText.IndexOf("A") > 0)
            { // This unit has a current spec
                if (deviceCodeText.IndexOf("V") > 0)
                { //This unit has a valtage spec
                    // If the "V" comes after the "A", this cut starts past the amps and the later
                    // "A" test fails, so no maximum is set.
                    sSub = deviceCodeText.Substring(deviceCodeText.IndexOf("V"));
                }
                else
                {
                    sSub = deviceCodeText;
                }
                // A remainder with no digits is consumed down to the empty string, which then
                // fails the "A" test below.
                while (sSub.Length > 0)
                {
                    if (Versioned.IsNumeric(sSub.Substring(0, 1)))
                    {
                        break;
                    }
                    else
                    {
                        sSub = sSub.Substring(1);
                    }
                }
                if (sSub.IndexOf("A") > 0)
                {
                    sSub = sSub.Substring(0, sSub.IndexOf("A"));
                    // A prefix that is not numeric leaves the level box without a computed
                    // maximum.
                    if (Versioned.IsNumeric(sSub))
                    {
                        // A property cannot be passed by ref, so the box is copied into a local
                        // and written back through the setter afterwards.
                        ParameterTextBox levelTextBox = dcbrakelevelTextBox;
                        this.SetMinMax(ref levelTextBox,
                        (Convert.ToDouble(sSub) * 1.5).ToString(),
                        Conversions.ToString(0));
                        dcbrakelevelTextBox = levelTextBox;
                    }
                    else
                    {
                        //no max defined
                        dcbrakelevelTextBox.OverrideParameterBounds = false;
                    }
                }
                else
                {
                    //no max defined
                    dcbrakelevelTextBox.OverrideParameterBounds = false;
                }
            }
            else
            {
                //no max defined
                dcbrakelevelTextBox.OverrideParameterBounds = false;
            }
        }

        /// <summary>
        /// Clears the error on the control that raised TextChanged. Only the DC brake level box is
        /// wired to this handler, through its property setter.
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            //Ensure that if we have been set into an error state, that the error state is cleared if the value is changed
            base.Wizard.WizardInfoProvider.SetError((Control)sender, "");
        }
        /// <summary>
        /// Multiplies the parameter's cached internal value by MultFactor and rounds it with
        /// Math.Round's default round-to-even rule. The device access object then converts that
        /// integer to engineering text. Example: 15 times 1.5 is 22.5, which rounds to 22.
        /// Convert.ToInt32 throws OverflowException outside the Int32 range.
        /// </summary>
        protected string MultInternaltoEng(int Parameter, double MultFactor)
        {
            string result = "";
            int calcvalue = Convert.ToInt32(Math.Round(Wizard.GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));
            this.DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, calcvalue, out result);
            return result;
        }


        /// <summary>
        /// Enables the DC brake level and time boxes and their four labels only for the modes in
        /// StopModes; any other selected mode disables all six. With no selection (index -1) the
        /// controls keep their current state.
        /// </summary>
        protected void StopModeChoice()
        {
            // State of page is defined by the stop mode 
            if (stopmodeComboBox.SelectedIndex >= 0)
            {
                // The non-short-circuit | evaluates all three comparisons; the result is the same
                // as it would be with ||.
                if (stopmodeComboBox.SelectedEnum == (int)StopModes.DCBrakeWithLimitedTime | stopmodeComboBox.SelectedEnum == (int)StopModes.DCBrakeContinuous | stopmodeComboBox.SelectedEnum == (int)StopModes.DCBrakeWithTime)
                {
                    dcbrakelevelTextBox.Enabled = true;
                    dcbrakelevelLabel.Enabled = true;
                    dcbrakelevelLabel2.Enabled = true;
                    dcbraketimeTextBox.Enabled = true;
                    dcbraketimeLabel.Enabled = true;
                    dcbraketimeLabel2.Enabled = true;
                }
                else
                {
                    dcbrakelevelTextBox.Enabled = false;
                    dcbrakelevelLabel.Enabled = false;
                    dcbrakelevelLabel2.Enabled = false;
                    dcbraketimeTextBox.Enabled = false;
                    dcbraketimeLabel.Enabled = false;
                    dcbraketimeLabel2.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Being virtual, a derived page can replace this reaction; here it reruns StopModeChoice
        /// on every selection change.
        /// </summary>
        protected virtual void stopmodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            StopModeChoice();
        }
    }
}

namespace PF4StartupWizard
{
    /// <summary>The DC-brake choices of P37 [Stop Mode] that use the DC brake level and time.</summary>
    public enum StopModes
    {
        /// <summary>
        /// Only these three SelectedEnum values enable the DC brake controls in StopModeChoice.
        /// </summary>
        DCBrakeWithTime = 2,
        DCBrakeWithLimitedTime = 3,
        DCBrakeContinuous = 6
    }
}

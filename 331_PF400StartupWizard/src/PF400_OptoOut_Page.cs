/*
 * Configures one opto output on a wizard page. A combo box bound to parameter 65 selects the
 * output's function, a text box bound to parameter 66 holds its level, and a second combo box
 * bound to parameter 68 sets the output logic. Whenever the P65 selection changes, and once during
 * page initialization, digout1ComboBox_SelectedIndexChanged asks EnumValues for that selection's
 * units and range. It then either disables the level entry or passes the range to SetMinMax, which
 * pulls the cached P66 value into the range. The port number comes from the owning wizard and is
 * pushed into each parameter control after designer setup.
 */
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PF400StartupWizard
{
    public class PF400_OptoOut_Page : WizardPage
    {
        /// <summary>
        /// The parameterless form leaves every parameter control on port 0, the value
        /// InitializeComponent assigns.
        /// </summary>
        public PF400_OptoOut_Page()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws InvalidCastException if parent is a TreeWizardForm other than PF400StartupWizard.
        /// </summary>
        public PF400_OptoOut_Page(TreeWizardForm parent)
            : base()
        {
            // Must come first, because the controls that receive the port are created here.
            InitializeComponent();
            this.portNumber = ((PF400StartupWizard)parent).m_Port;
            optoout1levelTextBox.PortNumber = portNumber;
            optoout1ComboBox.PortNumber = portNumber;
            optooutLogicComboBox.PortNumber = portNumber;
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        protected virtual System.Windows.Forms.Label titleLabel
        {
            get
            {
                return _titleLabel;
            }
            // Synchronized makes the setter lock on the page instance while it runs; every control
            // property below uses the same pattern.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }
        private System.Windows.Forms.Label _titleLabel;
        protected virtual RADrvWizardControls.ParameterTextBox optoout1levelTextBox
        {
            get
            {
                return _optoout1levelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optoout1levelTextBox = value;
            }
        }
        private RADrvWizardControls.ParameterTextBox _optoout1levelTextBox;
        protected virtual RADrvWizardControls.ParameterComboBox optoout1ComboBox
        {
            get
            {
                return _optoout1ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Delegates compare equal by target and method, so this fresh handler still
                // removes the one attached earlier, and swapping boxes keeps exactly one
                // subscription.
                EventHandler eventHandler = new EventHandler(this.digout1ComboBox_SelectedIndexChanged);
                if (_optoout1ComboBox != null)
                {
                    _optoout1ComboBox.SelectedIndexChanged -= eventHandler;
                }
                _optoout1ComboBox = value;
                if (_optoout1ComboBox != null)
                {
                    _optoout1ComboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }
        private RADrvWizardControls.ParameterComboBox _optoout1ComboBox;
        protected virtual System.Windows.Forms.Label optoout1levelLabel
        {
            get
            {
                return _optoout1levelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optoout1levelLabel = value;
            }
        }
        private System.Windows.Forms.Label _optoout1levelLabel;
        protected virtual System.Windows.Forms.GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }
        private System.Windows.Forms.GroupBox _GroupBox2;
        protected virtual System.Windows.Forms.Label optooutlevel1Label
        {
            get
            {
                return _optooutlevel1Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optooutlevel1Label = value;
            }
        }
        private System.Windows.Forms.Label _optooutlevel1Label;
        protected virtual System.Windows.Forms.Label optoout1Label
        {
            get
            {
                return _optoout1Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optoout1Label = value;
            }
        }
        private System.Windows.Forms.Label _optoout1Label;
        protected virtual RADrvWizardControls.ParameterComboBox optooutLogicComboBox
        {
            get
            {
                return _optooutLogicComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optooutLogicComboBox = value;
            }
        }
        private RADrvWizardControls.ParameterComboBox _optooutLogicComboBox;
        protected virtual System.Windows.Forms.Label optooutLogicLabel
        {
            get
            {
                return _optooutLogicLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optooutLogicLabel = value;
            }
        }
        private System.Windows.Forms.Label _optooutLogicLabel;
        protected virtual System.Windows.Forms.Panel opto1Panel
        {
            get
            {
                return _opto1Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _opto1Panel = value;
            }
        }
        private System.Windows.Forms.Panel _opto1Panel;

        /// <summary>
        /// Binds the controls to parameters 66, 65 and 68 on port 0, and starts the level box's
        /// engineering bounds at "0"; the constructor and SetMinMax replace these values later.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF400_OptoOut_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.optoout1levelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.optoout1ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optoout1levelLabel = new System.Windows.Forms.Label();
            this.optoout1Label = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.optooutlevel1Label = new System.Windows.Forms.Label();
            this.opto1Panel = new System.Windows.Forms.Panel();
            this.optooutLogicComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optooutLogicLabel = new System.Windows.Forms.Label();
            this.opto1Panel.SuspendLayout();
            this.SuspendLayout();
            //
            //titleLabel
            //
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            //
            //optoout1levelTextBox
            //
            this.optoout1levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optoout1levelTextBox, "optoout1levelTextBox");
            this.optoout1levelTextBox.Name = "optoout1levelTextBox";
            this.optoout1levelTextBox.OverrideParameterBounds = false;
            this.optoout1levelTextBox.ParameterNumber = 66;
            this.optoout1levelTextBox.PortNumber = 0;
            this.optoout1levelTextBox.UserEngMaxValue = "0";
            this.optoout1levelTextBox.UserEngMinValue = "0";
            this.optoout1levelTextBox.UserInternalMaxValue = 0;
            this.optoout1levelTextBox.UserInternalMinValue = 0;
            //
            //optoout1ComboBox
            //
            this.optoout1ComboBox.AllowReserved = false;
            this.optoout1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optoout1ComboBox.HideReserved = true;
            this.optoout1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optoout1ComboBox, "optoout1ComboBox");
            this.optoout1ComboBox.Name = "optoout1ComboBox";
            this.optoout1ComboBox.ParameterNumber = 65;
            this.optoout1ComboBox.PortNumber = 0;
            this.optoout1ComboBox.SelectedEnum = -1;
            //
            //optoout1levelLabel
            //
            resources.ApplyResources(this.optoout1levelLabel, "optoout1levelLabel");
            this.optoout1levelLabel.Name = "optoout1levelLabel";
            //
            //optoout1Label
            //
            resources.ApplyResources(this.optoout1Label, "optoout1Label");
            this.optoout1Label.Name = "optoout1Label";
            //
            //GroupBox2
            //
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            //
            //optooutlevel1Label
            //
            resources.ApplyResources(this.optooutlevel1Label, "optooutlevel1Label");
            this.optooutlevel1Label.Name = "optooutlevel1Label";
            //
            //opto1Panel
            //
            resources.ApplyResources(this.opto1Panel, "opto1Panel");
            this.opto1Panel.Controls.Add(this.optoout1levelLabel);
            this.opto1Panel.Controls.Add(this.optoout1ComboBox);
            this.opto1Panel.Controls.Add(this.optoout1levelTextBox);
            this.opto1Panel.Controls.Add(this.optooutlevel1Label);
            this.opto1Panel.Controls.Add(this.optoout1Label);
            this.opto1Panel.Controls.Add(this.GroupBox2);
            this.opto1Panel.Name = "opto1Panel";
            //
            //optooutLogicComboBox
            //
            this.optooutLogicComboBox.AllowReserved = false;
            this.optooutLogicComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optooutLogicComboBox.HideReserved = true;
            this.optooutLogicComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.optooutLogicComboBox, "optooutLogicComboBox");
            this.optooutLogicComboBox.Name = "optooutLogicComboBox";
            this.optooutLogicComboBox.ParameterNumber = 68;
            this.optooutLogicComboBox.PortNumber = 0;
            this.optooutLogicComboBox.SelectedEnum = -1;
            //
            //optooutLogicLabel
            //
            resources.ApplyResources(this.optooutLogicLabel, "optooutLogicLabel");
            this.optooutLogicLabel.Name = "optooutLogicLabel";
            //
            //PF400_OptoOut_Page
            //
            this.Controls.Add(this.optooutLogicLabel);
            this.Controls.Add(this.optooutLogicComboBox);
            this.Controls.Add(this.opto1Panel);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF400_OptoOut_Page";
            resources.ApplyResources(this, "$this");
            this.opto1Panel.ResumeLayout(false);
            this.opto1Panel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// In design mode no wizard or cached parameters are available, so only the base load runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            // Tooltips show the parameter number and the name read from the wizard's parameter
            // cache.
            Wizard.WizardToolTip.SetToolTip(optooutLogicLabel, "[P68 - " + Wizard.GetCachedParameter(this.portNumber, 68).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(optoout1Label, "[P65 - " + Wizard.GetCachedParameter(this.portNumber, 65).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(optoout1levelLabel, "[P66 - " + Wizard.GetCachedParameter(this.portNumber, 66).pi.strName + "]");
            // Cleared here because setup before load can change controls and the cache without any
            // user edit.
            base.Dirty = false;
            // InitializeComponent set this to false; it is switched on only once the page loads at
            // run time.
            optoout1levelTextBox.OverrideParameterBounds = true;
            base.OnLoad(e);
        }

        /// <summary>
        /// Runs the selection handler before the base initialization, so the unit label, enabled
        /// state and limits already match the current P65 value.
        /// </summary>
        public override void InitializePageParameters()
        {
            this.digout1ComboBox_SelectedIndexChanged(this, null);
            base.InitializePageParameters();
        }

        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            // Controls with a parameter number of 0 or less get neither clamping nor new bounds.
            if (myTextBox.ParameterNumber > 0)
            {
                // Example: a cached value of "500" with newMax "400" shows the NewMaxChange
                // message, and both the text and the cache become "400".
                if (Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF400StartupWizard.My.Resources.PF400_OptoOut_Page2.NewMaxChange, this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    this.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF400StartupWizard.My.Resources.PF400_OptoOut_Page2.NewMinChange, this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    this.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The bounds are stored even when the value was already in range.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        /// <summary>
        /// P65 selection 6 gives Hz units with 0 to 400, so the level box is enabled and clamped to
        /// that range; selection 3 falls to the default branch, its label text becomes "", and the
        /// level entry is disabled.
        /// </summary>
        protected void digout1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nMaxValue = 0;
            int nMinValue = 0;

            // Seeds the ref argument only; EnumValues overwrites it on every branch.
            string levelUnits = optooutlevel1Label.Text;
            EnumValues(optoout1ComboBox.SelectedEnum, ref levelUnits, ref nMinValue, ref nMaxValue);
            optooutlevel1Label.Text = levelUnits;
            // Only an empty unit string disables the entry; selection 12 yields a single space, so
            // its level stays enabled with range 0 to 1.
            if (optooutlevel1Label.Text == "")
            {
                optoout1levelTextBox.Enabled = false;
                optoout1levelLabel.Enabled = false;
            }
            else
            {
                optoout1levelTextBox.Enabled = true;
                optoout1levelLabel.Enabled = true;
                // A property cannot be passed by ref, so the box goes through a local and is
                // written back afterwards.
                ParameterTextBox levelTextBox = this.optoout1levelTextBox;
                SetMinMax(ref levelTextBox, Conversions.ToString(nMaxValue), Conversions.ToString(nMinValue));
                this.optoout1levelTextBox = levelTextBox;
            }
        }

        /// <summary>
        /// Maps a P65 selection to a unit string and an integer range. Only 6, 7, 8, 9, 10 and 12
        /// are recognised; any other value, including the designer's -1, gives "" with range 0 to
        /// 0.
        /// </summary>
        protected void EnumValues(int enumval, ref string sEnum, ref int nMinValue, ref int nMaxValue)
        {
            string strHzUnits = global::PF400StartupWizard.My.Resources.PF400_OptoOut_Page2.Hz;
            string strPercentUnits = global::PF400StartupWizard.My.Resources.PF400_OptoOut_Page2.Percent;
            string strVoltsUnits = global::PF400StartupWizard.My.Resources.PF400_OptoOut_Page2.Volts;
            string strPuPercentUnits = global::PF400StartupWizard.My.Resources.PF400_OptoOut_Page2.Percent;
            string strDegUnits = global::PF400StartupWizard.My.Resources.PF400_OptoOut_Page2.Degrees;
            // A single space rather than "", so the caller treats this selection as having a
            // level.
            string strNoneUnits = " ";
            if (enumval == 6)
            {
                sEnum = strHzUnits;
                nMinValue = 0;
                nMaxValue = 400;
            }
            else if (enumval == 7)
            {
                sEnum = strPercentUnits;
                nMinValue = 0;
                nMaxValue = 180;
            }
            else if (enumval == 8)
            {
                sEnum = strVoltsUnits;
                nMinValue = 0;
                nMaxValue = 815;
            }
            else if (enumval == 9)
            {
                sEnum = strPuPercentUnits;
                nMinValue = 0;
                nMaxValue = 100;
            }
            else if (enumval == 10)
            {
                // This is the only selection whose minimum is 1 rather than 0.
                sEnum = strDegUnits;
                nMinValue = 1;
                nMaxValue = 180;
            }
            else if (enumval == 12)
            {
                sEnum = strNoneUnits;
                nMinValue = 0;
                nMaxValue = 1;
            }
            else
            {
                // The empty string is the signal the caller uses to disable the level box and
                // label.
                sEnum = "";
                nMinValue = 0;
                nMaxValue = 0;
            }
        }
    }
}

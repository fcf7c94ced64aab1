using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;


namespace PF525StartupWizard
{
    /// <summary>
    /// Represents a Wizard page that is used to configure drive Stop Brake Modes.
    /// </summary>

    public class PF525_StopBrakeModes_Page : WizardPage
    {
        private Label _titleLabel;
        private Label _dcbraketimeLabel2;
        private Label _dcbrakelevelLabel2;
        private Label _dbresistorSelLabel;
        private Label _dcbraketimeLabel;
        private Label _dcbrakelevelLabel;
        private ParameterTextBox _dcbraketimeTextBox;
        private ParameterComboBox _dbresistorSelComboBox;
        private ParameterTextBox _dcbrakelevelTextBox;
        private ParameterComboBox _stopmodeComboBox;
        private Label _EMBrakeOnDelayLabel2;
        private Label _EMBrakeOnDelayLabel;
        private ParameterTextBox _EMBrakeOnDelayTextBox;
        private Label _EMBrakeOffDelayLabel2;
        private Label _EMBrakeOffDelayLabel;
        private ParameterTextBox _EMBrakeOffDelayTextBox;
        private Label _stopmodeLabel;

        public PF525_StopBrakeModes_Page()
        {
            //This call is required by the Windows Form Designer.
            this.InitializeComponent();
        }

        public PF525_StopBrakeModes_Page(TreeWizardForm parent)
        {
            //This call is required by the Windows Form Designer.
            this.InitializeComponent();

            portNumber = ((RADrvAPIForm)parent).PortNumber;

            dcbraketimeTextBox.PortNumber = portNumber;
            dbresistorSelComboBox.PortNumber = portNumber;
            dcbrakelevelTextBox.PortNumber = portNumber;
            stopmodeComboBox.PortNumber = portNumber;
            EMBrakeOnDelayTextBox.PortNumber = portNumber;
            EMBrakeOffDelayTextBox.PortNumber = portNumber;
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        ///  Component initialization.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_StopBrakeModes_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.dcbraketimeLabel2 = new System.Windows.Forms.Label();
            this.dcbrakelevelLabel2 = new System.Windows.Forms.Label();
            this.dbresistorSelLabel = new System.Windows.Forms.Label();
            this.dcbraketimeLabel = new System.Windows.Forms.Label();
            this.dcbrakelevelLabel = new System.Windows.Forms.Label();
            this.dcbraketimeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.dbresistorSelComboBox = new RADrvWizardControls.ParameterComboBox();
            this.dcbrakelevelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.stopmodeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.stopmodeLabel = new System.Windows.Forms.Label();
            this.EMBrakeOnDelayLabel2 = new System.Windows.Forms.Label();
            this.EMBrakeOnDelayLabel = new System.Windows.Forms.Label();
            this.EMBrakeOnDelayTextBox = new RADrvWizardControls.ParameterTextBox();
            this.EMBrakeOffDelayLabel2 = new System.Windows.Forms.Label();
            this.EMBrakeOffDelayLabel = new System.Windows.Forms.Label();
            this.EMBrakeOffDelayTextBox = new RADrvWizardControls.ParameterTextBox();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // dcbraketimeLabel2
            // 
            resources.ApplyResources(this.dcbraketimeLabel2, "dcbraketimeLabel2");
            this.dcbraketimeLabel2.Name = "dcbraketimeLabel2";
            // 
            // dcbrakelevelLabel2
            // 
            resources.ApplyResources(this.dcbrakelevelLabel2, "dcbrakelevelLabel2");
            this.dcbrakelevelLabel2.Name = "dcbrakelevelLabel2";
            // 
            // dbresistorSelLabel
            // 
            resources.ApplyResources(this.dbresistorSelLabel, "dbresistorSelLabel");
            this.dbresistorSelLabel.Name = "dbresistorSelLabel";
            // 
            // dcbraketimeLabel
            // 
            resources.ApplyResources(this.dcbraketimeLabel, "dcbraketimeLabel");
            this.dcbraketimeLabel.Name = "dcbraketimeLabel";
            // 
            // dcbrakelevelLabel
            // 
            resources.ApplyResources(this.dcbrakelevelLabel, "dcbrakelevelLabel");
            this.dcbrakelevelLabel.Name = "dcbrakelevelLabel";
            // 
            // dcbraketimeTextBox
            // 
            this.dcbraketimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dcbraketimeTextBox, "dcbraketimeTextBox");
            this.dcbraketimeTextBox.Name = "dcbraketimeTextBox";
            this.dcbraketimeTextBox.OverrideParameterBounds = false;
            this.dcbraketimeTextBox.ParameterID = new ZenmeTro.ParameterID(0, 434, ZenmeTro.ParameterType.RealParameter);
            this.dcbraketimeTextBox.ParameterNumber = 434;
            this.dcbraketimeTextBox.PortNumber = 0;
            this.dcbraketimeTextBox.UserEngMaxValue = "0";
            this.dcbraketimeTextBox.UserEngMinValue = "0";
            this.dcbraketimeTextBox.UserInternalMaxValue = 0;
            this.dcbraketimeTextBox.UserInternalMinValue = 0;
            // 
            // dbresistorSelComboBox
            // 
            this.dbresistorSelComboBox.AllowReserved = false;
            this.dbresistorSelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dbresistorSelComboBox.HideReserved = true;
            this.dbresistorSelComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dbresistorSelComboBox, "dbresistorSelComboBox");
            this.dbresistorSelComboBox.Name = "dbresistorSelComboBox";
            this.dbresistorSelComboBox.ParameterID = new ZenmeTro.ParameterID(0, 437, ZenmeTro.ParameterType.RealParameter);
            this.dbresistorSelComboBox.ParameterNumber = 437;
            this.dbresistorSelComboBox.PortNumber = 0;
            this.dbresistorSelComboBox.SelectedEnum = -1;
            // 
            // dcbrakelevelTextBox
            // 
            this.dcbrakelevelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dcbrakelevelTextBox, "dcbrakelevelTextBox");
            this.dcbrakelevelTextBox.Name = "dcbrakelevelTextBox";
            this.dcbrakelevelTextBox.OverrideParameterBounds = false;
            this.dcbrakelevelTextBox.ParameterID = new ZenmeTro.ParameterID(0, 435, ZenmeTro.ParameterType.RealParameter);
            this.dcbrakelevelTextBox.ParameterNumber = 435;
            this.dcbrakelevelTextBox.PortNumber = 0;
            this.dcbrakelevelTextBox.UserEngMaxValue = "0";
            this.dcbrakelevelTextBox.UserEngMinValue = "0";
            this.dcbrakelevelTextBox.UserInternalMaxValue = 0;
            this.dcbrakelevelTextBox.UserInternalMinValue = 0;
            // 
            // stopmodeComboBox
            // 
            this.stopmodeComboBox.AllowReserved = false;
            this.stopmodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopmodeComboBox.HideReserved = true;
            this.stopmodeComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.stopmodeComboBox, "stopmodeComboBox");
            this.stopmodeComboBox.Name = "stopmodeComboBox";
            this.stopmodeComboBox.ParameterID = new ZenmeTro.ParameterID(0, 45, ZenmeTro.ParameterType.RealParameter);
            this.stopmodeComboBox.ParameterNumber = 45;
            this.stopmodeComboBox.PortNumber = 0;
            this.stopmodeComboBox.SelectedEnum = -1;
            // 
            // stopmodeLabel
            // 
            resources.ApplyResources(this.stopmodeLabel, "stopmodeLabel");
            this.stopmodeLabel.Name = "stopmodeLabel";
            // 
            // EMBrakeOnDelayLabel2
            // 
            resources.ApplyResources(this.EMBrakeOnDelayLabel2, "EMBrakeOnDelayLabel2");
            this.EMBrakeOnDelayLabel2.Name = "EMBrakeOnDelayLabel2";
            // 
            // EMBrakeOnDelayLabel
            // 
            resources.ApplyResources(this.EMBrakeOnDelayLabel, "EMBrakeOnDelayLabel");
            this.EMBrakeOnDelayLabel.Name = "EMBrakeOnDelayLabel";
            // 
            // EMBrakeOnDelayTextBox
            // 
            this.EMBrakeOnDelayTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.EMBrakeOnDelayTextBox, "EMBrakeOnDelayTextBox");
            this.EMBrakeOnDelayTextBox.Name = "EMBrakeOnDelayTextBox";
            this.EMBrakeOnDelayTextBox.OverrideParameterBounds = false;
            this.EMBrakeOnDelayTextBox.ParameterID = new ZenmeTro.ParameterID(0, 87, ZenmeTro.ParameterType.RealParameter);
            this.EMBrakeOnDelayTextBox.ParameterNumber = 87;
            this.EMBrakeOnDelayTextBox.PortNumber = 0;
            this.EMBrakeOnDelayTextBox.UserEngMaxValue = "0";
            this.EMBrakeOnDelayTextBox.UserEngMinValue = "0";
            this.EMBrakeOnDelayTextBox.UserInternalMaxValue = 0;
            this.EMBrakeOnDelayTextBox.UserInternalMinValue = 0;
            // 
            // EMBrakeOffDelayLabel2
            // 
            resources.ApplyResources(this.EMBrakeOffDelayLabel2, "EMBrakeOffDelayLabel2");
            this.EMBrakeOffDelayLabel2.Name = "EMBrakeOffDelayLabel2";
            // 
            // EMBrakeOffDelayLabel
            // 
            resources.ApplyResources(this.EMBrakeOffDelayLabel, "EMBrakeOffDelayLabel");
            this.EMBrakeOffDelayLabel.Name = "EMBrakeOffDelayLabel";
            // 
            // EMBrakeOffDelayTextBox
            // 
            this.EMBrakeOffDelayTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.EMBrakeOffDelayTextBox, "EMBrakeOffDelayTextBox");
            this.EMBrakeOffDelayTextBox.Name = "EMBrakeOffDelayTextBox";
            this.EMBrakeOffDelayTextBox.OverrideParameterBounds = false;
            this.EMBrakeOffDelayTextBox.ParameterID = new ZenmeTro.ParameterID(0, 86, ZenmeTro.ParameterType.RealParameter);
            this.EMBrakeOffDelayTextBox.ParameterNumber = 86;
            this.EMBrakeOffDelayTextBox.PortNumber = 0;
            this.EMBrakeOffDelayTextBox.UserEngMaxValue = "0";
            this.EMBrakeOffDelayTextBox.UserEngMinValue = "0";
            this.EMBrakeOffDelayTextBox.UserInternalMaxValue = 0;
            this.EMBrakeOffDelayTextBox.UserInternalMinValue = 0;
            // 
            // PF525_StopBrakeModes_Page
            // 
            this.Controls.Add(this.EMBrakeOffDelayLabel2);
            this.Controls.Add(this.EMBrakeOffDelayLabel);
            this.Controls.Add(this.EMBrakeOffDelayTextBox);
            this.Controls.Add(this.EMBrakeOnDelayLabel2);
            this.Controls.Add(this.EMBrakeOnDelayLabel);
            this.Controls.Add(this.EMBrakeOnDelayTextBox);
            this.Controls.Add(this.dcbraketimeLabel2);
            this.Controls.Add(this.dcbrakelevelLabel2);
            this.Controls.Add(this.dbresistorSelLabel);
            this.Controls.Add(this.dcbraketimeLabel);
            this.Controls.Add(this.dcbrakelevelLabel);
            this.Controls.Add(this.dcbraketimeTextBox);
            this.Controls.Add(this.dbresistorSelComboBox);
            this.Controls.Add(this.dcbrakelevelTextBox);
            this.Controls.Add(this.stopmodeLabel);
            this.Controls.Add(this.stopmodeComboBox);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF525_StopBrakeModes_Page";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected virtual Label titleLabel
        {
            get
            {
                return _titleLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }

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

        protected virtual ParameterTextBox dcbrakelevelTextBox
        {
            get
            {
                return _dcbrakelevelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = this.UnsetInfoDueToTextChanged;
                var dcbrakelevelTextBoxVB = _dcbrakelevelTextBox;
                if (dcbrakelevelTextBoxVB != null)
                {
                    dcbrakelevelTextBoxVB.TextChanged -= handler;
                }

                _dcbrakelevelTextBox = value;
                dcbrakelevelTextBoxVB = _dcbrakelevelTextBox;
                if (dcbrakelevelTextBoxVB != null)
                {
                    dcbrakelevelTextBoxVB.TextChanged += handler;
                }
            }
        }

        protected virtual ParameterComboBox stopmodeComboBox
        {
            get
            {
                return _stopmodeComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = this.stopmodeComboBox_SelectedIndexChanged;
                var stopmodeComboBoxVB = _stopmodeComboBox;
                if (stopmodeComboBoxVB != null)
                {
                    stopmodeComboBoxVB.SelectedIndexChanged -= handler;
                }

                _stopmodeComboBox = value;
                stopmodeComboBoxVB = _stopmodeComboBox;
                if (stopmodeComboBoxVB != null)
                {
                    stopmodeComboBoxVB.SelectedIndexChanged += handler;
                }
            }
        }

        protected virtual Label EMBrakeOnDelayLabel2
        {
            get
            {
                return _EMBrakeOnDelayLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EMBrakeOnDelayLabel2 = value;
            }
        }

        protected virtual Label EMBrakeOnDelayLabel
        {
            get
            {
                return _EMBrakeOnDelayLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EMBrakeOnDelayLabel = value;
            }
        }

        protected virtual ParameterTextBox EMBrakeOnDelayTextBox
        {
            get
            {
                return _EMBrakeOnDelayTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EMBrakeOnDelayTextBox = value;
            }
        }

        protected virtual Label EMBrakeOffDelayLabel2
        {
            get
            {
                return _EMBrakeOffDelayLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EMBrakeOffDelayLabel2 = value;
            }
        }

        protected virtual Label EMBrakeOffDelayLabel
        {
            get
            {
                return _EMBrakeOffDelayLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EMBrakeOffDelayLabel = value;
            }
        }

        protected virtual ParameterTextBox EMBrakeOffDelayTextBox
        {
            get
            {
                return _EMBrakeOffDelayTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EMBrakeOffDelayTextBox = value;
            }
        }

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

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Set the TIP label with the proper parameter number/name
            var tempWizard = (RADrvAPIForm)Wizard;
            tempWizard.WizardToolTip.SetToolTip(((Control)dbresistorSelLabel), "[P437 - " + tempWizard.GetCachedParameter(portNumber, 437).pi.strName + "]");
            tempWizard.WizardToolTip.SetToolTip(((Control)stopmodeLabel), "[P45 - " + tempWizard.GetCachedParameter(portNumber, 45).pi.strName + "]");
            tempWizard.WizardToolTip.SetToolTip(((Control)dcbrakelevelLabel), "[P435 - " + tempWizard.GetCachedParameter(portNumber, 435).pi.strName + "]");
            tempWizard.WizardToolTip.SetToolTip(((Control)dcbraketimeLabel), "[P434 - " + tempWizard.GetCachedParameter(portNumber, 434).pi.strName + "]");
            tempWizard.WizardToolTip.SetToolTip(((Control)EMBrakeOnDelayLabel), "[P87 - " + tempWizard.GetCachedParameter(portNumber, 87).pi.strName + "]");
            tempWizard.WizardToolTip.SetToolTip(((Control)EMBrakeOffDelayLabel), "[P86 - " + tempWizard.GetCachedParameter(portNumber, 86).pi.strName + "]");

            this.Dirty = false;
            base.OnLoad(e);
        }

        /// <summary>
        /// Initialize the page.  This is the place to do any work necessary to 
        /// configure the wizard page each time it is displayed.
        /// </summary>
        public override void InitializePageParameters()
        {
            base.InitializePageParameters();

            StopModeChoice();
        }

        /// <summary>
        /// Event handler for when the "Text" of the "dcbrakelevelTextBox" is changed.
        /// This clears any error information shown for the control.
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(((Control)sender), "");
        }

        protected string MultInternaltoEng(int Parameter, double MultFactor)
        {
            int my_int = 0;
            string Temp;

            my_int = checked((int)Math.Round(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));

            DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, my_int, out Temp);
            return Temp;
        }
        protected void StopModeChoice() {
            if (stopmodeComboBox.SelectedIndex >= 0)
            {
                disableAll();
                if (stopmodeComboBox.SelectedEnum == 2 | stopmodeComboBox.SelectedEnum == 3 | stopmodeComboBox.SelectedEnum == 6 | stopmodeComboBox.SelectedEnum == 7)
                {
                    dcbrakelevelTextBox.Enabled = true;
                    dcbrakelevelLabel.Enabled = true;
                    dcbrakelevelLabel2.Enabled = true;
                    dcbraketimeTextBox.Enabled = true;
                    dcbraketimeLabel.Enabled = true;
                    dcbraketimeLabel2.Enabled = true;
                }
                else if (stopmodeComboBox.SelectedEnum == 8 | stopmodeComboBox.SelectedEnum == 9)
                {
                    EMBrakeOffDelayLabel.Enabled = true;
                    EMBrakeOffDelayLabel2.Enabled = true;
                    EMBrakeOffDelayTextBox.Enabled = true;
                    EMBrakeOnDelayLabel.Enabled = true;
                    EMBrakeOnDelayLabel2.Enabled = true;
                    EMBrakeOnDelayTextBox.Enabled = true;
                }
            }
        }
        private void disableAll() 
        {
            dcbrakelevelTextBox.Enabled = false;
            dcbrakelevelLabel.Enabled = false;
            dcbrakelevelLabel2.Enabled = false;
            dcbraketimeTextBox.Enabled = false;
            dcbraketimeLabel.Enabled = false;
            dcbraketimeLabel2.Enabled = false;
            EMBrakeOffDelayLabel.Enabled = false;
            EMBrakeOffDelayLabel2.Enabled = false;
            EMBrakeOffDelayTextBox.Enabled = false;
            EMBrakeOnDelayLabel.Enabled = false;
            EMBrakeOnDelayLabel2.Enabled = false;
            EMBrakeOnDelayTextBox.Enabled = false; 
        }
        private void stopmodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            StopModeChoice();
        }



    }
}

using System.ComponentModel;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace PF70ECStartupWizard
{
	public partial class PF70_PF70EC_StopBrakeModes_Page
    {
        //Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        private Label _titleLabel;

        protected virtual Label titleLabel {
            get { return _titleLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _titleLabel = value; }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_StopBrakeModes_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.dcbraketimeLabel2 = new System.Windows.Forms.Label();
            this.dcbrakelevelLabel2 = new System.Windows.Forms.Label();
            this.dbresistortypeLabel = new System.Windows.Forms.Label();
            this.dcbraketimeLabel = new System.Windows.Forms.Label();
            this.dcbrakelevelLabel = new System.Windows.Forms.Label();
            this.dcbraketimeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.dbresistortypeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.dcbrakelevelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.stopmodeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.stopmodeLabel = new System.Windows.Forms.Label();
            this.regenPowerLimitLabel2 = new System.Windows.Forms.Label();
            this.busRegModeLabel = new System.Windows.Forms.Label();
            this.regenPowerLimitLabel = new System.Windows.Forms.Label();
            this.busRegModeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.regenPowerLimitTextBox = new RADrvWizardControls.ParameterTextBox();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // dcbraketimeLabel2
            // 
            this.dcbraketimeLabel2.AccessibleDescription = null;
            this.dcbraketimeLabel2.AccessibleName = null;
            resources.ApplyResources(this.dcbraketimeLabel2, "dcbraketimeLabel2");
            this.dcbraketimeLabel2.Font = null;
            this.dcbraketimeLabel2.Name = "dcbraketimeLabel2";
            // 
            // dcbrakelevelLabel2
            // 
            this.dcbrakelevelLabel2.AccessibleDescription = null;
            this.dcbrakelevelLabel2.AccessibleName = null;
            resources.ApplyResources(this.dcbrakelevelLabel2, "dcbrakelevelLabel2");
            this.dcbrakelevelLabel2.Font = null;
            this.dcbrakelevelLabel2.Name = "dcbrakelevelLabel2";
            // 
            // dbresistortypeLabel
            // 
            this.dbresistortypeLabel.AccessibleDescription = null;
            this.dbresistortypeLabel.AccessibleName = null;
            resources.ApplyResources(this.dbresistortypeLabel, "dbresistortypeLabel");
            this.dbresistortypeLabel.Font = null;
            this.dbresistortypeLabel.Name = "dbresistortypeLabel";
            // 
            // dcbraketimeLabel
            // 
            this.dcbraketimeLabel.AccessibleDescription = null;
            this.dcbraketimeLabel.AccessibleName = null;
            resources.ApplyResources(this.dcbraketimeLabel, "dcbraketimeLabel");
            this.dcbraketimeLabel.Font = null;
            this.dcbraketimeLabel.Name = "dcbraketimeLabel";
            // 
            // dcbrakelevelLabel
            // 
            this.dcbrakelevelLabel.AccessibleDescription = null;
            this.dcbrakelevelLabel.AccessibleName = null;
            resources.ApplyResources(this.dcbrakelevelLabel, "dcbrakelevelLabel");
            this.dcbrakelevelLabel.Font = null;
            this.dcbrakelevelLabel.Name = "dcbrakelevelLabel";
            // 
            // dcbraketimeTextBox
            // 
            this.dcbraketimeTextBox.AccessibleDescription = null;
            this.dcbraketimeTextBox.AccessibleName = null;
            resources.ApplyResources(this.dcbraketimeTextBox, "dcbraketimeTextBox");
            this.dcbraketimeTextBox.BackgroundImage = null;
            this.dcbraketimeTextBox.Font = null;
            this.dcbraketimeTextBox.KeepFocusWhenInvalid = false;
            this.dcbraketimeTextBox.Name = "dcbraketimeTextBox";
            this.dcbraketimeTextBox.OverrideParameterBounds = false;
            this.dcbraketimeTextBox.ParameterNumber = 159;
            this.dcbraketimeTextBox.PortNumber = 0;
            this.dcbraketimeTextBox.UserEngMaxValue = "0";
            this.dcbraketimeTextBox.UserEngMinValue = "0";
            this.dcbraketimeTextBox.UserInternalMaxValue = 0;
            this.dcbraketimeTextBox.UserInternalMinValue = 0;
            // 
            // dbresistortypeComboBox
            // 
            this.dbresistortypeComboBox.AccessibleDescription = null;
            this.dbresistortypeComboBox.AccessibleName = null;
            this.dbresistortypeComboBox.AllowReserved = false;
            resources.ApplyResources(this.dbresistortypeComboBox, "dbresistortypeComboBox");
            this.dbresistortypeComboBox.BackgroundImage = null;
            this.dbresistortypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dbresistortypeComboBox.Font = null;
            this.dbresistortypeComboBox.HideReserved = true;
            this.dbresistortypeComboBox.KeepFocusWhenInvalid = false;
            this.dbresistortypeComboBox.Name = "dbresistortypeComboBox";
            this.dbresistortypeComboBox.ParameterNumber = 163;
            this.dbresistortypeComboBox.PortNumber = 0;
            this.dbresistortypeComboBox.SelectedEnum = -1;
            // 
            // dcbrakelevelTextBox
            // 
            this.dcbrakelevelTextBox.AccessibleDescription = null;
            this.dcbrakelevelTextBox.AccessibleName = null;
            resources.ApplyResources(this.dcbrakelevelTextBox, "dcbrakelevelTextBox");
            this.dcbrakelevelTextBox.BackgroundImage = null;
            this.dcbrakelevelTextBox.Font = null;
            this.dcbrakelevelTextBox.KeepFocusWhenInvalid = false;
            this.dcbrakelevelTextBox.Name = "dcbrakelevelTextBox";
            this.dcbrakelevelTextBox.OverrideParameterBounds = false;
            this.dcbrakelevelTextBox.ParameterNumber = 158;
            this.dcbrakelevelTextBox.PortNumber = 0;
            this.dcbrakelevelTextBox.UserEngMaxValue = "0";
            this.dcbrakelevelTextBox.UserEngMinValue = "0";
            this.dcbrakelevelTextBox.UserInternalMaxValue = 0;
            this.dcbrakelevelTextBox.UserInternalMinValue = 0;
            // 
            // stopmodeComboBox
            // 
            this.stopmodeComboBox.AccessibleDescription = null;
            this.stopmodeComboBox.AccessibleName = null;
            this.stopmodeComboBox.AllowReserved = false;
            resources.ApplyResources(this.stopmodeComboBox, "stopmodeComboBox");
            this.stopmodeComboBox.BackgroundImage = null;
            this.stopmodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopmodeComboBox.Font = null;
            this.stopmodeComboBox.HideReserved = true;
            this.stopmodeComboBox.KeepFocusWhenInvalid = false;
            this.stopmodeComboBox.Name = "stopmodeComboBox";
            this.stopmodeComboBox.ParameterNumber = 155;
            this.stopmodeComboBox.PortNumber = 0;
            this.stopmodeComboBox.SelectedEnum = -1;
            // 
            // stopmodeLabel
            // 
            this.stopmodeLabel.AccessibleDescription = null;
            this.stopmodeLabel.AccessibleName = null;
            resources.ApplyResources(this.stopmodeLabel, "stopmodeLabel");
            this.stopmodeLabel.Font = null;
            this.stopmodeLabel.Name = "stopmodeLabel";
            // 
            // regenPowerLimitLabel2
            // 
            this.regenPowerLimitLabel2.AccessibleDescription = null;
            this.regenPowerLimitLabel2.AccessibleName = null;
            resources.ApplyResources(this.regenPowerLimitLabel2, "regenPowerLimitLabel2");
            this.regenPowerLimitLabel2.Font = null;
            this.regenPowerLimitLabel2.Name = "regenPowerLimitLabel2";
            // 
            // busRegModeLabel
            // 
            this.busRegModeLabel.AccessibleDescription = null;
            this.busRegModeLabel.AccessibleName = null;
            resources.ApplyResources(this.busRegModeLabel, "busRegModeLabel");
            this.busRegModeLabel.Font = null;
            this.busRegModeLabel.Name = "busRegModeLabel";
            // 
            // regenPowerLimitLabel
            // 
            this.regenPowerLimitLabel.AccessibleDescription = null;
            this.regenPowerLimitLabel.AccessibleName = null;
            resources.ApplyResources(this.regenPowerLimitLabel, "regenPowerLimitLabel");
            this.regenPowerLimitLabel.Font = null;
            this.regenPowerLimitLabel.Name = "regenPowerLimitLabel";
            // 
            // busRegModeComboBox
            // 
            this.busRegModeComboBox.AccessibleDescription = null;
            this.busRegModeComboBox.AccessibleName = null;
            this.busRegModeComboBox.AllowReserved = false;
            resources.ApplyResources(this.busRegModeComboBox, "busRegModeComboBox");
            this.busRegModeComboBox.BackgroundImage = null;
            this.busRegModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.busRegModeComboBox.Font = null;
            this.busRegModeComboBox.HideReserved = true;
            this.busRegModeComboBox.KeepFocusWhenInvalid = false;
            this.busRegModeComboBox.Name = "busRegModeComboBox";
            this.busRegModeComboBox.ParameterNumber = 161;
            this.busRegModeComboBox.PortNumber = 0;
            this.busRegModeComboBox.SelectedEnum = -1;
            // 
            // regenPowerLimitTextBox
            // 
            this.regenPowerLimitTextBox.AccessibleDescription = null;
            this.regenPowerLimitTextBox.AccessibleName = null;
            resources.ApplyResources(this.regenPowerLimitTextBox, "regenPowerLimitTextBox");
            this.regenPowerLimitTextBox.BackgroundImage = null;
            this.regenPowerLimitTextBox.Font = null;
            this.regenPowerLimitTextBox.KeepFocusWhenInvalid = false;
            this.regenPowerLimitTextBox.Name = "regenPowerLimitTextBox";
            this.regenPowerLimitTextBox.OverrideParameterBounds = false;
            this.regenPowerLimitTextBox.PortNumber = 0;
            this.regenPowerLimitTextBox.UserEngMaxValue = "0";
            this.regenPowerLimitTextBox.UserEngMinValue = "0";
            this.regenPowerLimitTextBox.UserInternalMaxValue = 0;
            this.regenPowerLimitTextBox.UserInternalMinValue = 0;
            // 
            // PF70_PF70EC_StopBrakeModes_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.regenPowerLimitLabel2);
            this.Controls.Add(this.busRegModeLabel);
            this.Controls.Add(this.regenPowerLimitLabel);
            this.Controls.Add(this.busRegModeComboBox);
            this.Controls.Add(this.regenPowerLimitTextBox);
            this.Controls.Add(this.dcbraketimeLabel2);
            this.Controls.Add(this.dcbrakelevelLabel2);
            this.Controls.Add(this.dbresistortypeLabel);
            this.Controls.Add(this.dcbraketimeLabel);
            this.Controls.Add(this.dcbrakelevelLabel);
            this.Controls.Add(this.dcbraketimeTextBox);
            this.Controls.Add(this.dbresistortypeComboBox);
            this.Controls.Add(this.dcbrakelevelTextBox);
            this.Controls.Add(this.stopmodeLabel);
            this.Controls.Add(this.stopmodeComboBox);
            this.Controls.Add(this.titleLabel);
            this.Font = null;
            this.Name = "PF70_PF70EC_StopBrakeModes_Page";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            this.Wizard.WizardToolTip.SetToolTip(dbresistortypeLabel, "[P163 - " + this.Wizard.GetCachedParameter(portNumber, 163).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(stopmodeLabel, "[P155 - " + this.Wizard.GetCachedParameter(portNumber, 155).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(dcbrakelevelLabel, "[P158 - " + this.Wizard.GetCachedParameter(portNumber, 158).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(dcbraketimeLabel, "[P159 - " + this.Wizard.GetCachedParameter(portNumber, 159).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(busRegModeLabel, "[P161 - " + this.Wizard.GetCachedParameter(portNumber, 161).pi.strName + "]");
            int familyCode;
            this.DeviceAccessObj.GetFamilyCode(portNumber, out familyCode);
            int nVersion, nRevision;
            string strRadrivePlus;
            strRadrivePlus = "";
            this.DeviceAccessObj.GetProductRev(portNumber, out nVersion, out nRevision, out strRadrivePlus);
            if (familyCode == 0x30 | ((familyCode == 0x32) & nVersion == 1))
            {
                this.regenPowerLimitLabel.Visible = false;
                this.regenPowerLimitTextBox.Visible = false;
                this.regenPowerLimitTextBox.Enabled = false;
                this.regenPowerLimitLabel2.Visible = false;
            }
            else if (familyCode == 0x32)
            {
                this.regenPowerLimitLabel.Visible = true;
                this.regenPowerLimitTextBox.Visible = true;
                this.regenPowerLimitTextBox.Enabled = true;
                this.regenPowerLimitLabel2.Visible = true;
                this.regenPowerLimitTextBox.ParameterNumber = 153;
                this.regenPowerLimitTextBox.Initialize();
                this.Wizard.WizardToolTip.SetToolTip(this.regenPowerLimitLabel, "[P153 - " + this.Wizard.GetCachedParameter(portNumber, 153).pi.strName + "]");
            }

            this.Dirty = false;
            this.dcbrakelevelTextBox.OverrideParameterBounds = true;
            this.ModifyMinMax();
            base.OnLoad(e);
        }

		#region Overrides

		public override bool IsPageLegal()
		{
			this.ModifyMinMax();
			return base.IsPageLegal();
		}

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
            this.StopModeChoice();
        }

        #endregion
		#region Methods

        /// <summary>
        /// Sets Max and Min correctly
        /// </summary>
        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
        {
            // Check limits
            if (myTextBox.ParameterNumber > 0)
            {
                if (System.Convert.ToDouble(this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
                {
                    // Current value more than max, change
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_StopBrakeModes_Page2.NewMaxChange, this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    this.Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (System.Convert.ToDouble(this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
                {
                    // Current value less than min, change
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_StopBrakeModes_Page2.NewMinChange, this.Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    this.Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }
                // Change Min and Max.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }
        /// <summary>
        /// Modify Min/Max on applicable parameters
        /// </summary>
        protected void ModifyMinMax()
        {
            //Check to see if online
            bool busOnline;
            this.DeviceAccessObj.IsDeviceOnline(out busOnline);
            RADrvWizardControls.ParameterTextBox passTextBox;
            if (busOnline)
            {
                //Online
                passTextBox = this.dcbrakelevelTextBox;
                this.SetMinMax(ref passTextBox, MultInternaltoEng(28, 1.5), Microsoft.VisualBasic.CompilerServices.Conversions.ToString(0));
                dcbrakelevelTextBox = passTextBox;
            }
            else
            {
                //Offline
                //Find rated current from configured type
                string HardwareName;
                this.DeviceAccessObj.GetDeviceConfigurationText(portNumber, out HardwareName);
                string sRatedC = "0";
                if (HardwareName.IndexOf("A") > 0)
                {
                    if (HardwareName.IndexOf("V") > 0)
                        sRatedC = HardwareName.Substring(HardwareName.IndexOf("V"));
                    else
                        sRatedC = HardwareName;
                    while (sRatedC.Length > 0 && !Microsoft.VisualBasic.Information.IsNumeric(sRatedC.Substring(0,1)))
                        sRatedC = sRatedC.Substring(1);
                    if (sRatedC.IndexOf("A") > 0)
                    {
                        sRatedC = sRatedC.Substring(0, sRatedC.IndexOf("A"));
                        if (Microsoft.VisualBasic.Information.IsNumeric(sRatedC))
                        {
                            passTextBox = this.dcbrakelevelTextBox;
                            this.SetMinMax(ref passTextBox, System.Convert.ToString(System.Convert.ToDouble(sRatedC) * 1.5), Microsoft.VisualBasic.CompilerServices.Conversions.ToString(0));
                            dcbrakelevelTextBox = passTextBox;
                        }
                        else
                        {
                            // Range invalid
                            this.dcbrakelevelTextBox.OverrideParameterBounds = false;
                        }
                    }
                    else
                    {
                        // Range invalid
                        this.dcbrakelevelTextBox.OverrideParameterBounds = false;
                    }
                }
                else
                {
                    // Range invalid
                    this.dcbrakelevelTextBox.OverrideParameterBounds = false;
                }
            }
        }

        /// <summary>
        /// Unsets ErrorProvider message when text is edited
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            this.Wizard.WizardInfoProvider.SetError((Control)sender, "");
        }
		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
			string MultValue = "";
			int NewValue = Convert.ToInt32(Math.Round(this.Wizard.GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));
			this.DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, NewValue, out MultValue);
			return MultValue;
		}

        #endregion
		#region Events

        protected virtual RADrvWizardControls.ParameterTextBox dcbraketimeTextBox {
            get { return _dcbraketimeTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _dcbraketimeTextBox = value; }
        }
        private RADrvWizardControls.ParameterTextBox _dcbraketimeTextBox;

        private Label _dcbraketimeLabel2;

        protected virtual Label dcbraketimeLabel2 {
            get { return _dcbraketimeLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _dcbraketimeLabel2 = value; }
        }

        private Label _dcbrakelevelLabel2;

        protected virtual Label dcbrakelevelLabel2 {
            get { return _dcbrakelevelLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _dcbrakelevelLabel2 = value; }
        }

        private Label _dbresistortypeLabel;

        protected virtual Label dbresistortypeLabel {
            get { return _dbresistortypeLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _dbresistortypeLabel = value; }
        }

        private Label _dcbraketimeLabel;

        protected virtual Label dcbraketimeLabel {
            get { return _dcbraketimeLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _dcbraketimeLabel = value; }
        }

        protected virtual RADrvWizardControls.ParameterComboBox dbresistortypeComboBox
        {
            get { return _dbresistortypeComboBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _dbresistortypeComboBox = value; }
        }
        private RADrvWizardControls.ParameterComboBox _dbresistortypeComboBox;
        private Label _dcbrakelevelLabel;

        protected virtual Label dcbrakelevelLabel {
            get { return _dcbrakelevelLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _dcbrakelevelLabel = value; }
        }

        protected virtual RADrvWizardControls.ParameterTextBox dcbrakelevelTextBox {
            get { return _dcbrakelevelTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { if (_dcbrakelevelTextBox != null) _dcbrakelevelTextBox.TextChanged -= UnsetInfoDueToTextChanged;
                _dcbrakelevelTextBox = value;
                if (_dcbrakelevelTextBox != null) _dcbrakelevelTextBox.TextChanged += UnsetInfoDueToTextChanged; }
        }
        private RADrvWizardControls.ParameterTextBox _dcbrakelevelTextBox;

        protected virtual RADrvWizardControls.ParameterComboBox stopmodeComboBox {
            get { return _stopmodeComboBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { if (_stopmodeComboBox != null) _stopmodeComboBox.SelectedIndexChanged -= stopmodeComboBox_SelectedIndexChanged;
                _stopmodeComboBox = value;
                if (_stopmodeComboBox != null) _stopmodeComboBox.SelectedIndexChanged += stopmodeComboBox_SelectedIndexChanged; }
        }
        private RADrvWizardControls.ParameterComboBox _stopmodeComboBox;
        private Label _regenPowerLimitLabel2;

        protected virtual Label regenPowerLimitLabel2 {
            get { return _regenPowerLimitLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _regenPowerLimitLabel2 = value; }
        }

        private Label _busRegModeLabel;

        protected virtual Label busRegModeLabel {
            get { return _busRegModeLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _busRegModeLabel = value; }
        }

        private Label _regenPowerLimitLabel;

        protected virtual Label regenPowerLimitLabel {
            get { return _regenPowerLimitLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _regenPowerLimitLabel = value; }
        }

        protected virtual RADrvWizardControls.ParameterComboBox busRegModeComboBox {
            get { return _busRegModeComboBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _busRegModeComboBox = value; }
        }
        private RADrvWizardControls.ParameterComboBox _busRegModeComboBox;

        protected virtual RADrvWizardControls.ParameterTextBox regenPowerLimitTextBox {
            get { return _regenPowerLimitTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _regenPowerLimitTextBox = value; }
        }
        private RADrvWizardControls.ParameterTextBox _regenPowerLimitTextBox;
        private Label _stopmodeLabel;

        protected virtual Label stopmodeLabel {
            get { return _stopmodeLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _stopmodeLabel = value; }
        }

#endregion
	}
}

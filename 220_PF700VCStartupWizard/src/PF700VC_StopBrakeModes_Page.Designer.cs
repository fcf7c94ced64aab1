using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;

namespace PF700VCStartupWizard
{
	public class PF700VC_StopBrakeModes_Page :RADrvWizardControls.WizardPage
	{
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
		private IContainer components;

		public PF700VC_StopBrakeModes_Page()
		{
			VisibleChanged += PF700VC_StopBrakeModes_Page_VisibleChanged;

			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		private System.Windows.Forms.Label _titleLabel;

		protected virtual System.Windows.Forms.Label titleLabel
		{
			get { return _titleLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _titleLabel = value; }
		}
		private System.Windows.Forms.Label _dcbraketimeLabel2;

		protected virtual System.Windows.Forms.Label dcbraketimeLabel2
		{
			get { return _dcbraketimeLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _dcbraketimeLabel2 = value; }
		}
		private System.Windows.Forms.Label _dcbrakelevelLabel2;

		protected virtual System.Windows.Forms.Label dcbrakelevelLabel2
		{
			get { return _dcbrakelevelLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _dcbrakelevelLabel2 = value; }
		}
		private System.Windows.Forms.Label _dbresistortypeLabel;

		protected virtual System.Windows.Forms.Label dbresistortypeLabel
		{
			get { return _dbresistortypeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _dbresistortypeLabel = value; }
		}
		private System.Windows.Forms.Label _dcbraketimeLabel;

		protected virtual System.Windows.Forms.Label dcbraketimeLabel
		{
			get { return _dcbraketimeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _dcbraketimeLabel = value; }
		}
		private System.Windows.Forms.Label _dcbrakelevelLabel;

		protected virtual System.Windows.Forms.Label dcbrakelevelLabel
		{
			get { return _dcbrakelevelLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _dcbrakelevelLabel = value; }
		}
		private RADrvWizardControls.ParameterTextBox _dcbraketimeTextBox;

		protected virtual RADrvWizardControls.ParameterTextBox dcbraketimeTextBox
		{
			get { return _dcbraketimeTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _dcbraketimeTextBox = value; }
		}
		private RADrvWizardControls.ParameterComboBox _dbresistortypeComboBox;

		protected virtual RADrvWizardControls.ParameterComboBox dbresistortypeComboBox
		{
			get { return _dbresistortypeComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _dbresistortypeComboBox = value; }
		}
		private RADrvWizardControls.ParameterTextBox _dcbrakelevelTextBox;

		protected virtual RADrvWizardControls.ParameterTextBox dcbrakelevelTextBox
		{
			get { return _dcbrakelevelTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = UnsetInfoDueToTextChanged;
				if (_dcbrakelevelTextBox != null)
				{
					_dcbrakelevelTextBox.TextChanged -= eventHandler;
				}
				_dcbrakelevelTextBox = value;
				if (_dcbrakelevelTextBox != null)
				{
					_dcbrakelevelTextBox.TextChanged += eventHandler;
				}
			}
		}
		private RADrvWizardControls.ParameterComboBox _stopmodeComboBox;

		protected virtual RADrvWizardControls.ParameterComboBox stopmodeComboBox
		{
			get { return _stopmodeComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = StopModeChanged;
				if (_stopmodeComboBox != null)
				{
					_stopmodeComboBox.SelectedIndexChanged -= eventHandler;
				}
				_stopmodeComboBox = value;
				if (_stopmodeComboBox != null)
				{
					_stopmodeComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}
		private System.Windows.Forms.Label _regenPowerLimitLabel2;

		protected virtual System.Windows.Forms.Label regenPowerLimitLabel2
		{
			get { return _regenPowerLimitLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _regenPowerLimitLabel2 = value; }
		}
		private System.Windows.Forms.Label _busRegModeLabel;

		protected virtual System.Windows.Forms.Label busRegModeLabel
		{
			get { return _busRegModeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _busRegModeLabel = value; }
		}
		private System.Windows.Forms.Label _regenPowerLimitLabel;

		protected virtual System.Windows.Forms.Label regenPowerLimitLabel
		{
			get { return _regenPowerLimitLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _regenPowerLimitLabel = value; }
		}
		private RADrvWizardControls.ParameterComboBox _busRegModeComboBox;

		protected virtual RADrvWizardControls.ParameterComboBox busRegModeComboBox
		{
			get { return _busRegModeComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _busRegModeComboBox = value; }
		}
		private RADrvWizardControls.ParameterTextBox _regenPowerLimitTextBox;

		protected virtual RADrvWizardControls.ParameterTextBox regenPowerLimitTextBox
		{
			get { return _regenPowerLimitTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _regenPowerLimitTextBox = value; }
		}
		private System.Windows.Forms.Label _stopmodeLabel;

		protected virtual System.Windows.Forms.Label stopmodeLabel
		{
			get { return _stopmodeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _stopmodeLabel = value; }
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_StopBrakeModes_Page));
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
			//titleLabel
			//
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//dcbraketimeLabel2
			//
			this.dcbraketimeLabel2.AccessibleDescription = null;
			this.dcbraketimeLabel2.AccessibleName = null;
			resources.ApplyResources(this.dcbraketimeLabel2, "dcbraketimeLabel2");
			this.dcbraketimeLabel2.Font = null;
			this.dcbraketimeLabel2.Name = "dcbraketimeLabel2";
			//
			//dcbrakelevelLabel2
			//
			this.dcbrakelevelLabel2.AccessibleDescription = null;
			this.dcbrakelevelLabel2.AccessibleName = null;
			resources.ApplyResources(this.dcbrakelevelLabel2, "dcbrakelevelLabel2");
			this.dcbrakelevelLabel2.Font = null;
			this.dcbrakelevelLabel2.Name = "dcbrakelevelLabel2";
			//
			//dbresistortypeLabel
			//
			this.dbresistortypeLabel.AccessibleDescription = null;
			this.dbresistortypeLabel.AccessibleName = null;
			resources.ApplyResources(this.dbresistortypeLabel, "dbresistortypeLabel");
			this.dbresistortypeLabel.Font = null;
			this.dbresistortypeLabel.Name = "dbresistortypeLabel";
			//
			//dcbraketimeLabel
			//
			this.dcbraketimeLabel.AccessibleDescription = null;
			this.dcbraketimeLabel.AccessibleName = null;
			resources.ApplyResources(this.dcbraketimeLabel, "dcbraketimeLabel");
			this.dcbraketimeLabel.Font = null;
			this.dcbraketimeLabel.Name = "dcbraketimeLabel";
			//
			//dcbrakelevelLabel
			//
			this.dcbrakelevelLabel.AccessibleDescription = null;
			this.dcbrakelevelLabel.AccessibleName = null;
			resources.ApplyResources(this.dcbrakelevelLabel, "dcbrakelevelLabel");
			this.dcbrakelevelLabel.Font = null;
			this.dcbrakelevelLabel.Name = "dcbrakelevelLabel";
			//
			//dcbraketimeTextBox
			//
			this.dcbraketimeTextBox.AccessibleDescription = null;
			this.dcbraketimeTextBox.AccessibleName = null;
			resources.ApplyResources(this.dcbraketimeTextBox, "dcbraketimeTextBox");
			this.dcbraketimeTextBox.BackgroundImage = null;
			this.dcbraketimeTextBox.Font = null;
			this.dcbraketimeTextBox.KeepFocusWhenInvalid = false;
			this.dcbraketimeTextBox.Name = "dcbraketimeTextBox";
			this.dcbraketimeTextBox.OverrideParameterBounds = false;
			this.dcbraketimeTextBox.ParameterID = new ParameterID(0, 159, ParameterType.RealParameter);
			this.dcbraketimeTextBox.ParameterNumber = 159;
			this.dcbraketimeTextBox.PortNumber = 0;
			this.dcbraketimeTextBox.UserEngMaxValue = "0";
			this.dcbraketimeTextBox.UserEngMinValue = "0";
			this.dcbraketimeTextBox.UserInternalMaxValue = 0;
			this.dcbraketimeTextBox.UserInternalMinValue = 0;
			//
			//dbresistortypeComboBox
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
			this.dbresistortypeComboBox.ParameterID = new ParameterID(0, 163, ParameterType.RealParameter);
			this.dbresistortypeComboBox.ParameterNumber = 163;
			this.dbresistortypeComboBox.PortNumber = 0;
			this.dbresistortypeComboBox.SelectedEnum = -1;
			//
			//dcbrakelevelTextBox
			//
			this.dcbrakelevelTextBox.AccessibleDescription = null;
			this.dcbrakelevelTextBox.AccessibleName = null;
			resources.ApplyResources(this.dcbrakelevelTextBox, "dcbrakelevelTextBox");
			this.dcbrakelevelTextBox.BackgroundImage = null;
			this.dcbrakelevelTextBox.Font = null;
			this.dcbrakelevelTextBox.KeepFocusWhenInvalid = false;
			this.dcbrakelevelTextBox.Name = "dcbrakelevelTextBox";
			this.dcbrakelevelTextBox.OverrideParameterBounds = false;
			this.dcbrakelevelTextBox.ParameterID = new ParameterID(0, 158, ParameterType.RealParameter);
			this.dcbrakelevelTextBox.ParameterNumber = 158;
			this.dcbrakelevelTextBox.PortNumber = 0;
			this.dcbrakelevelTextBox.UserEngMaxValue = "0";
			this.dcbrakelevelTextBox.UserEngMinValue = "0";
			this.dcbrakelevelTextBox.UserInternalMaxValue = 0;
			this.dcbrakelevelTextBox.UserInternalMinValue = 0;
			//
			//stopmodeComboBox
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
			this.stopmodeComboBox.ParameterID = new ParameterID(0, 155, ParameterType.RealParameter);
			this.stopmodeComboBox.ParameterNumber = 155;
			this.stopmodeComboBox.PortNumber = 0;
			this.stopmodeComboBox.SelectedEnum = -1;
			//
			//stopmodeLabel
			//
			this.stopmodeLabel.AccessibleDescription = null;
			this.stopmodeLabel.AccessibleName = null;
			resources.ApplyResources(this.stopmodeLabel, "stopmodeLabel");
			this.stopmodeLabel.Font = null;
			this.stopmodeLabel.Name = "stopmodeLabel";
			//
			//regenPowerLimitLabel2
			//
			this.regenPowerLimitLabel2.AccessibleDescription = null;
			this.regenPowerLimitLabel2.AccessibleName = null;
			resources.ApplyResources(this.regenPowerLimitLabel2, "regenPowerLimitLabel2");
			this.regenPowerLimitLabel2.Font = null;
			this.regenPowerLimitLabel2.Name = "regenPowerLimitLabel2";
			//
			//busRegModeLabel
			//
			this.busRegModeLabel.AccessibleDescription = null;
			this.busRegModeLabel.AccessibleName = null;
			resources.ApplyResources(this.busRegModeLabel, "busRegModeLabel");
			this.busRegModeLabel.Font = null;
			this.busRegModeLabel.Name = "busRegModeLabel";
			//
			//regenPowerLimitLabel
			//
			this.regenPowerLimitLabel.AccessibleDescription = null;
			this.regenPowerLimitLabel.AccessibleName = null;
			resources.ApplyResources(this.regenPowerLimitLabel, "regenPowerLimitLabel");
			this.regenPowerLimitLabel.Font = null;
			this.regenPowerLimitLabel.Name = "regenPowerLimitLabel";
			//
			//busRegModeComboBox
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
			this.busRegModeComboBox.ParameterID = new ParameterID(0, 161, ParameterType.RealParameter);
			this.busRegModeComboBox.ParameterNumber = 161;
			this.busRegModeComboBox.PortNumber = 0;
			this.busRegModeComboBox.SelectedEnum = -1;
			//
			//regenPowerLimitTextBox
			//
			this.regenPowerLimitTextBox.AccessibleDescription = null;
			this.regenPowerLimitTextBox.AccessibleName = null;
			resources.ApplyResources(this.regenPowerLimitTextBox, "regenPowerLimitTextBox");
			this.regenPowerLimitTextBox.BackgroundImage = null;
			this.regenPowerLimitTextBox.Font = null;
			this.regenPowerLimitTextBox.KeepFocusWhenInvalid = false;
			this.regenPowerLimitTextBox.Name = "regenPowerLimitTextBox";
			this.regenPowerLimitTextBox.OverrideParameterBounds = false;
			this.regenPowerLimitTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.regenPowerLimitTextBox.PortNumber = 0;
			this.regenPowerLimitTextBox.UserEngMaxValue = "0";
			this.regenPowerLimitTextBox.UserEngMinValue = "0";
			this.regenPowerLimitTextBox.UserInternalMaxValue = 0;
			this.regenPowerLimitTextBox.UserInternalMinValue = 0;
			//
			//PF700VC_StopBrakeModes_Page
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
			this.Name = "PF700VC_StopBrakeModes_Page";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#region "Form-Load"
		protected override void OnLoad(System.EventArgs e)
		{
			if (DesignMode)
			{
				base.OnLoad(e);
				return;
			}

			Wizard.WizardToolTip.SetToolTip(dbresistortypeLabel, "[P163 - " + Wizard.GetCachedParameter(portNumber, 163).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(stopmodeLabel, "[P155 - " + Wizard.GetCachedParameter(portNumber, 155).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(dcbrakelevelLabel, "[P158 - " + Wizard.GetCachedParameter(portNumber, 158).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(dcbraketimeLabel, "[P159 - " + Wizard.GetCachedParameter(portNumber, 159).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(busRegModeLabel, "[P161 - " + Wizard.GetCachedParameter(portNumber, 161).pi.strName + "]");

			int familyCode;
			DeviceAccessObj.GetFamilyCode(portNumber, out familyCode);

			if(familyCode ==56 | familyCode == 57 | familyCode == 58) {   // Brake PF755
				regenPowerLimitLabel.Visible = false;
				regenPowerLimitTextBox.Visible = false;
				regenPowerLimitTextBox.Enabled = false;
				regenPowerLimitLabel2.Visible = false;
			} else if (familyCode == 104 | familyCode ==105 | familyCode==106 | familyCode == 103 | familyCode == 111) {  // DC-In PF755
				regenPowerLimitLabel.Visible = true;
				regenPowerLimitTextBox.Visible = true;
				regenPowerLimitTextBox.Enabled = true;
				regenPowerLimitLabel2.Visible = true;
				regenPowerLimitTextBox.ParameterNumber = 153;
				regenPowerLimitTextBox.Initialize();
				Wizard.WizardToolTip.SetToolTip(regenPowerLimitLabel, "[P153 - " + Wizard.GetCachedParameter(portNumber, 153).pi.strName + "]");
			}
			Dirty = false;
			dcbrakelevelTextBox.OverrideParameterBounds = true;
			ModifyMinMax();
			base.OnLoad(e);
		}
		#endregion

		#region "PageEntry/Exit"
		public override bool IsPageLegal()
		{
			bool retVal;
			if ((!WizardPageLoaded))
			{
				retVal = false;
				return retVal;
			}
			ModifyMinMax();
			return base.IsPageLegal();
		}

		public override System.Collections.ArrayList GetPendingChanges()
		{
			System.Collections.ArrayList pendingChanges = new System.Collections.ArrayList();
			pendingChanges.AddRange(base.GetPendingChanges());
			return pendingChanges;
		}
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			StopModeChoice();
		}
		#endregion
		protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0) {
				if (System.Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax)) {
					Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF700VC_StopBrakeModes_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
				} else if (System.Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin)) {
					Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF700VC_StopBrakeModes_Page2.NewMinChange,  Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
				}
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}
		protected void ModifyMinMax()
		{
			bool isDeviceOnline;
			DeviceAccessObj.IsDeviceOnline(out isDeviceOnline);
			RADrvWizardControls.ParameterTextBox levelTextBox;
			if (isDeviceOnline) {
				levelTextBox = dcbrakelevelTextBox;
				SetMinMax(ref levelTextBox, MultInternaltoEng(28, 1.5), 0.ToString());
				dcbrakelevelTextBox = levelTextBox;
			} else {
				string tempStr = "";
				DeviceAccessObj.GetDeviceConfigurationText(portNumber, out tempStr);
				string contentstring = "0";

				if (tempStr.IndexOf("A") > 0) {
					if (tempStr.IndexOf("V") > 0) {
						contentstring = tempStr.Substring(tempStr.IndexOf("V"));
					} else {
						contentstring = tempStr;
					}
					while (contentstring.Length > 0) {
						if (Information.IsNumeric(contentstring.Substring(0, 1))) {
							break;
						}
						contentstring = contentstring.Substring(1);
					}
					if (contentstring.IndexOf("A") > 0) {
						contentstring = contentstring.Substring(0, contentstring.IndexOf("A"));
						if (Information.IsNumeric(contentstring)) {
							levelTextBox = dcbrakelevelTextBox;
							SetMinMax(ref levelTextBox, (System.Convert.ToDouble(contentstring) * 1.5).ToString(), 0.ToString());
							dcbrakelevelTextBox = levelTextBox;
						} else {
							dcbrakelevelTextBox.OverrideParameterBounds = false;
						}
					} else {
						dcbrakelevelTextBox.OverrideParameterBounds = false;
					}
				} else {
					dcbrakelevelTextBox.OverrideParameterBounds = false;
				}

			}

		}

		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			Wizard.WizardInfoProvider.SetError((Control)sender, "");
		}

		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
			string retstr = "";
			int tempval;

			tempval = checked((int)(Math.Round(Wizard.GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor)));
			DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, tempval, out retstr);
			return retstr;
		}

		private int SelectedStopModeEnumValue()
		{
			return Convert.ToInt32(NewLateBinding.LateGet(stopmodeComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null));
		}

		protected void StopModeChoice()
		{
			if (stopmodeComboBox.SelectedIndex >= 0 && (SelectedStopModeEnumValue() >= 0 && SelectedStopModeEnumValue() <= 3)) {
				if (SelectedStopModeEnumValue() == 2 || SelectedStopModeEnumValue() == 3) {
					dcbrakelevelTextBox.Enabled = true;
					dcbrakelevelLabel.Enabled = true;
					dcbrakelevelLabel2.Enabled = true;
					if (stopmodeComboBox.SelectedEnum == 3) {
						dcbraketimeTextBox.Enabled = true;
						dcbraketimeLabel.Enabled = true;
						dcbraketimeLabel2.Enabled = true;
					} else {
						dcbraketimeTextBox.Enabled = false;
						dcbraketimeLabel.Enabled = false;
						dcbraketimeLabel2.Enabled = false;
					}
				} else {
					dcbrakelevelTextBox.Enabled = false;
					dcbrakelevelLabel.Enabled = false;
					dcbrakelevelLabel2.Enabled = false;
					dcbraketimeTextBox.Enabled = false;
					dcbraketimeLabel.Enabled = false;
					dcbraketimeLabel2.Enabled = false;
				}
			}
			if (stopmodeComboBox.SelectedIndex >= 0 && (SelectedStopModeEnumValue() == 4)) {
				dcbrakelevelTextBox.Enabled = true;
				dcbrakelevelLabel.Enabled = true;
				dcbrakelevelLabel2.Enabled = true;
				dcbraketimeTextBox.Enabled = false;
				dcbraketimeLabel.Enabled = false;
				dcbraketimeLabel2.Enabled = false;
			}
		}

		private void PF700VC_StopBrakeModes_Page_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible) {
				if (Wizard.GetCachedParameter(portNumber, 53).pi.nValue == 4) {
					if (regenPowerLimitTextBox.Visible) {
						regenPowerLimitTextBox.Enabled = true;
						regenPowerLimitLabel.Enabled = true;
						regenPowerLimitLabel2.Enabled = true;
					}
				} else {
					if (regenPowerLimitTextBox.Visible) {
						regenPowerLimitTextBox.Enabled = false;
						regenPowerLimitLabel.Enabled = false;
						regenPowerLimitLabel2.Enabled = false;
					}
				}
			}
		}

		private void StopModeChanged(object sender, EventArgs e)
		{
			StopModeChoice();
		}
	}
}

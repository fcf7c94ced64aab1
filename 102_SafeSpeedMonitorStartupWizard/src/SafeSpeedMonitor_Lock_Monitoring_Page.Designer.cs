using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using ZenmeTro;
using RADrvWizardControls;
namespace SafeSpeedMonitorStartupWizard
{

	public class SafeSpeedMonitor_Lock_Monitoring_Page : WizardPage
	{

		private const int Param_CascadedConfig = 20;
		private const int Param_LockMonitoringEnabled = 59;
		private const int Param_SafetyMode = 21;

		private System.Windows.Forms.Label _Label2;

		internal virtual System.Windows.Forms.Label Label2 {
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}

		private const int Param_LockMonitorInput = 60;

		public SafeSpeedMonitor_Lock_Monitoring_Page() : base()
		{
			InitializeComponent();
		}

		public SafeSpeedMonitor_Lock_Monitoring_Page(TreeWizardForm parent) : base()
		{
			InitializeComponent();

			portNumber = ((RADrvAPIForm)(SafeSpeedMonitorStartupWizard)parent).PortNumber;

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.GroupBox _LockMonitoringGroupBox;
		private System.Windows.Forms.Label _LockMonitorInputLabel;
		private System.Windows.Forms.CheckBox _LockMonitoringCheckBox;
		private System.Windows.Forms.RadioButton _LMRadioButton_7;

		private System.Windows.Forms.RadioButton _LMRadioButton_6;

		private System.Windows.Forms.RadioButton _LMRadioButton_5;

		private System.Windows.Forms.RadioButton _LMRadioButton_4;

		private System.Windows.Forms.RadioButton _LMRadioButton_3;

		private System.Windows.Forms.RadioButton _LMRadioButton_2;

		private System.Windows.Forms.RadioButton _LMRadioButton_1;

		internal virtual System.Windows.Forms.GroupBox LockMonitoringGroupBox {
			get { return _LockMonitoringGroupBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LockMonitoringGroupBox = value; }
		}
		internal virtual System.Windows.Forms.Label LockMonitorInputLabel {
			get { return _LockMonitorInputLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LockMonitorInputLabel = value; }
		}
		internal virtual System.Windows.Forms.CheckBox LockMonitoringCheckBox {
			get { return _LockMonitoringCheckBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LockMonitoringCheckBox_CheckedChanged;
				CheckBox temp = _LockMonitoringCheckBox;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LockMonitoringCheckBox = value;
				temp = _LockMonitoringCheckBox;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		internal virtual System.Windows.Forms.RadioButton LMRadioButton_7 {
			get { return _LMRadioButton_7; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LMRadioButton_7_CheckedChanged;
				RadioButton temp = _LMRadioButton_7;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LMRadioButton_7 = value;
				temp = _LMRadioButton_7;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		internal virtual System.Windows.Forms.RadioButton LMRadioButton_6 {
			get { return _LMRadioButton_6; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LMRadioButton_6_CheckedChanged;
				RadioButton temp = _LMRadioButton_6;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LMRadioButton_6 = value;
				temp = _LMRadioButton_6;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		internal virtual System.Windows.Forms.RadioButton LMRadioButton_5 {
			get { return _LMRadioButton_5; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LMRadioButton_5_CheckedChanged;
				RadioButton temp = _LMRadioButton_5;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LMRadioButton_5 = value;
				temp = _LMRadioButton_5;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		internal virtual System.Windows.Forms.RadioButton LMRadioButton_4 {
			get { return _LMRadioButton_4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LMRadioButton_4_CheckedChanged;
				RadioButton temp = _LMRadioButton_4;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LMRadioButton_4 = value;
				temp = _LMRadioButton_4;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		internal virtual System.Windows.Forms.RadioButton LMRadioButton_3 {
			get { return _LMRadioButton_3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LMRadioButton_3_CheckedChanged;
				RadioButton temp = _LMRadioButton_3;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LMRadioButton_3 = value;
				temp = _LMRadioButton_3;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		internal virtual System.Windows.Forms.RadioButton LMRadioButton_2 {
			get { return _LMRadioButton_2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LMRadioButton_2_CheckedChanged;
				RadioButton temp = _LMRadioButton_2;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LMRadioButton_2 = value;
				temp = _LMRadioButton_2;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		internal virtual System.Windows.Forms.RadioButton LMRadioButton_1 {
			get { return _LMRadioButton_1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = this.LMRadioButton_1_CheckedChanged;
				RadioButton temp = _LMRadioButton_1;
				if (temp != null) {
					temp.CheckedChanged -= obj;
				}
				_LMRadioButton_1 = value;
				temp = _LMRadioButton_1;
				if (temp != null) {
					temp.CheckedChanged += obj;
				}
			}
		}
		private System.Windows.Forms.Label _Label1;
		internal virtual System.Windows.Forms.Label Label1 {
			get { return _Label1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label1 = value; }
		}
		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Lock_Monitoring_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.LockMonitoringGroupBox = new System.Windows.Forms.GroupBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.LMRadioButton_7 = new System.Windows.Forms.RadioButton();
			this.LMRadioButton_6 = new System.Windows.Forms.RadioButton();
			this.LMRadioButton_5 = new System.Windows.Forms.RadioButton();
			this.LMRadioButton_4 = new System.Windows.Forms.RadioButton();
			this.LMRadioButton_3 = new System.Windows.Forms.RadioButton();
			this.LMRadioButton_2 = new System.Windows.Forms.RadioButton();
			this.LMRadioButton_1 = new System.Windows.Forms.RadioButton();
			this.LockMonitorInputLabel = new System.Windows.Forms.Label();
			this.LockMonitoringCheckBox = new System.Windows.Forms.CheckBox();
			this.LockMonitoringGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// Label1
			// 
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// LockMonitoringGroupBox
			// 
			this.LockMonitoringGroupBox.AccessibleDescription = null;
			this.LockMonitoringGroupBox.AccessibleName = null;
			resources.ApplyResources(this.LockMonitoringGroupBox, "LockMonitoringGroupBox");
			this.LockMonitoringGroupBox.BackgroundImage = null;
			this.LockMonitoringGroupBox.Controls.Add(this.Label2);
			this.LockMonitoringGroupBox.Controls.Add(this.LMRadioButton_7);
			this.LockMonitoringGroupBox.Controls.Add(this.LMRadioButton_6);
			this.LockMonitoringGroupBox.Controls.Add(this.LMRadioButton_5);
			this.LockMonitoringGroupBox.Controls.Add(this.LMRadioButton_4);
			this.LockMonitoringGroupBox.Controls.Add(this.LMRadioButton_3);
			this.LockMonitoringGroupBox.Controls.Add(this.LMRadioButton_2);
			this.LockMonitoringGroupBox.Controls.Add(this.LMRadioButton_1);
			this.LockMonitoringGroupBox.Controls.Add(this.LockMonitorInputLabel);
			this.LockMonitoringGroupBox.Font = null;
			this.LockMonitoringGroupBox.Name = "LockMonitoringGroupBox";
			this.LockMonitoringGroupBox.TabStop = false;
			// 
			// Label2
			// 
			this.Label2.AccessibleDescription = null;
			this.Label2.AccessibleName = null;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Font = null;
			this.Label2.Name = "Label2";
			// 
			// LMRadioButton_7
			// 
			this.LMRadioButton_7.AccessibleDescription = null;
			this.LMRadioButton_7.AccessibleName = null;
			resources.ApplyResources(this.LMRadioButton_7, "LMRadioButton_7");
			this.LMRadioButton_7.BackgroundImage = null;
			this.LMRadioButton_7.Font = null;
			this.LMRadioButton_7.Name = "LMRadioButton_7";
			this.LMRadioButton_7.TabStop = true;
			this.LMRadioButton_7.UseVisualStyleBackColor = true;
			// 
			// LMRadioButton_6
			// 
			this.LMRadioButton_6.AccessibleDescription = null;
			this.LMRadioButton_6.AccessibleName = null;
			resources.ApplyResources(this.LMRadioButton_6, "LMRadioButton_6");
			this.LMRadioButton_6.BackgroundImage = null;
			this.LMRadioButton_6.Font = null;
			this.LMRadioButton_6.Name = "LMRadioButton_6";
			this.LMRadioButton_6.TabStop = true;
			this.LMRadioButton_6.UseVisualStyleBackColor = true;
			// 
			// LMRadioButton_5
			// 
			this.LMRadioButton_5.AccessibleDescription = null;
			this.LMRadioButton_5.AccessibleName = null;
			resources.ApplyResources(this.LMRadioButton_5, "LMRadioButton_5");
			this.LMRadioButton_5.BackgroundImage = null;
			this.LMRadioButton_5.Font = null;
			this.LMRadioButton_5.Name = "LMRadioButton_5";
			this.LMRadioButton_5.TabStop = true;
			this.LMRadioButton_5.UseVisualStyleBackColor = true;
			// 
			// LMRadioButton_4
			// 
			this.LMRadioButton_4.AccessibleDescription = null;
			this.LMRadioButton_4.AccessibleName = null;
			resources.ApplyResources(this.LMRadioButton_4, "LMRadioButton_4");
			this.LMRadioButton_4.BackgroundImage = null;
			this.LMRadioButton_4.Font = null;
			this.LMRadioButton_4.Name = "LMRadioButton_4";
			this.LMRadioButton_4.TabStop = true;
			this.LMRadioButton_4.UseVisualStyleBackColor = true;
			// 
			// LMRadioButton_3
			// 
			this.LMRadioButton_3.AccessibleDescription = null;
			this.LMRadioButton_3.AccessibleName = null;
			resources.ApplyResources(this.LMRadioButton_3, "LMRadioButton_3");
			this.LMRadioButton_3.BackgroundImage = null;
			this.LMRadioButton_3.Font = null;
			this.LMRadioButton_3.Name = "LMRadioButton_3";
			this.LMRadioButton_3.TabStop = true;
			this.LMRadioButton_3.UseVisualStyleBackColor = true;
			// 
			// LMRadioButton_2
			// 
			this.LMRadioButton_2.AccessibleDescription = null;
			this.LMRadioButton_2.AccessibleName = null;
			resources.ApplyResources(this.LMRadioButton_2, "LMRadioButton_2");
			this.LMRadioButton_2.BackgroundImage = null;
			this.LMRadioButton_2.Font = null;
			this.LMRadioButton_2.Name = "LMRadioButton_2";
			this.LMRadioButton_2.TabStop = true;
			this.LMRadioButton_2.UseVisualStyleBackColor = true;
			// 
			// LMRadioButton_1
			// 
			this.LMRadioButton_1.AccessibleDescription = null;
			this.LMRadioButton_1.AccessibleName = null;
			resources.ApplyResources(this.LMRadioButton_1, "LMRadioButton_1");
			this.LMRadioButton_1.BackgroundImage = null;
			this.LMRadioButton_1.Font = null;
			this.LMRadioButton_1.Name = "LMRadioButton_1";
			this.LMRadioButton_1.TabStop = true;
			this.LMRadioButton_1.UseVisualStyleBackColor = true;
			// 
			// LockMonitorInputLabel
			// 
			this.LockMonitorInputLabel.AccessibleDescription = null;
			this.LockMonitorInputLabel.AccessibleName = null;
			resources.ApplyResources(this.LockMonitorInputLabel, "LockMonitorInputLabel");
			this.LockMonitorInputLabel.Font = null;
			this.LockMonitorInputLabel.Name = "LockMonitorInputLabel";
			// 
			// LockMonitoringCheckBox
			// 
			this.LockMonitoringCheckBox.AccessibleDescription = null;
			this.LockMonitoringCheckBox.AccessibleName = null;
			resources.ApplyResources(this.LockMonitoringCheckBox, "LockMonitoringCheckBox");
			this.LockMonitoringCheckBox.BackgroundImage = null;
			this.LockMonitoringCheckBox.Font = null;
			this.LockMonitoringCheckBox.Name = "LockMonitoringCheckBox";
			this.LockMonitoringCheckBox.UseVisualStyleBackColor = true;
			// 
			// SafeSpeedMonitor_Lock_Monitoring_Page
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.LockMonitoringCheckBox);
			this.Controls.Add(this.LockMonitoringGroupBox);
			this.Controls.Add(this.Label1);
			this.Font = null;
			this.Name = "SafeSpeedMonitor_Lock_Monitoring_Page";
			this.LockMonitoringGroupBox.ResumeLayout(false);
			this.LockMonitoringGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		protected override void OnLoad(EventArgs e)
		{
			if (DesignMode) {
				base.OnLoad(e);
				return;
			}

			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LockMonitoringCheckBox, "[" + Param_LockMonitoringEnabled.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LockMonitorInputLabel, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");

			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LMRadioButton_1, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LMRadioButton_2, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LMRadioButton_3, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LMRadioButton_4, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LMRadioButton_5, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LMRadioButton_6, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(LMRadioButton_7, "[" + Param_LockMonitorInput.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).pi.strName + "]");

			// hook up events
			((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).ParameterValueChangeEvent +=
				new RADrvWizardControls.ParameterValueEventHandler(ChangeEventSafetyMode);
			((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).ParameterValueChangeEvent +=
				new RADrvWizardControls.ParameterValueEventHandler(ChangeEventCascadedConfig);

			int SafetyModeValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue;
			int CascadedConfigValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue;
			SetupLockMonitor(SafetyModeValue, CascadedConfigValue);

			base.OnLoad(e);
		}
		public override WriteResult ApplyChanges()
		{
			if (!WizardPageLoaded) {
				return new WriteResult();
			}
			WriteResult result;

			result = base.ApplyChanges();
			if (result.HasMajorErrors) {
				return result;
			}

			String Temp_LockMonitorInput = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue);
			result += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(Temp_LockMonitorInput), Param_LockMonitorInput);
			if (result.HasMajorErrors) {
				return result;
			}
			String Temp_LockMonitoringEnabled = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).InternalValue);
			result += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(Temp_LockMonitoringEnabled), Param_LockMonitoringEnabled);
			if (result.HasMajorErrors) {
				return result;
			}
			if (!result.HasAnyErrors) {
				Dirty = false;
			}
			return result;
		}
		public override ArrayList GetPendingChanges()
		{
			ArrayList arrPendingChanges = new ArrayList();
			arrPendingChanges.AddRange(base.GetPendingChanges());
			arrPendingChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_LockMonitorInput, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).piEng.strEngValue));
			arrPendingChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_LockMonitoringEnabled, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).piEng.strEngValue));
			return arrPendingChanges;
		}
		private void ChangeEventSafetyMode(System.Object sender, RADrvWizardControls.ParameterValueEventArgs e)
		{
			int SafetyModeValue = e.InternalValue;
			int CascadedConfigValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue;
			SetupLockMonitor(SafetyModeValue, CascadedConfigValue);
		}
		private void ChangeEventCascadedConfig(System.Object sender, RADrvWizardControls.ParameterValueEventArgs e)
		{
			int SafetyModeValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue;
			int CascadedConfigValue = e.InternalValue;
			SetupLockMonitor(SafetyModeValue, CascadedConfigValue);

		}

		private void SetupLockMonitor(int SafetyModeValue, int CascadedConfigValue)
		{
			if ((SafetyModeValue == 8 | SafetyModeValue == 9 | SafetyModeValue == 10) | (CascadedConfigValue == 2 | CascadedConfigValue == 3)) {
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).SetInternalValue(0);
					Dirty = true;
				}
				LockMonitoringCheckBox.Enabled = false;

			} else {
				LockMonitoringCheckBox.Enabled = true;
			}

			if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).InternalValue == 0) {
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(0);
					Dirty = true;
				}
				LockMonitoringCheckBox.Checked = false;
				LockMonitoringGroupBox.Enabled = false;
				LMRadioButton_1.Checked = true;
			} else {
				LockMonitoringCheckBox.Checked = true;
				LockMonitoringGroupBox.Enabled = true;

				if (SafetyModeValue == 0) {
					LMRadioButton_1.Enabled = true;
				} else {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue == 0) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(1);
						Dirty = true;
					}
					LMRadioButton_1.Enabled = false;
				}
				LMRadioButton_2.Enabled = true;
				LMRadioButton_3.Enabled = true;
				LMRadioButton_4.Enabled = true;
				LMRadioButton_5.Enabled = true;
				LMRadioButton_6.Enabled = true;
				LMRadioButton_7.Enabled = true;

				switch (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue) {
					case 0:
						LMRadioButton_1.Checked = true;
						break;
					case 1:
						LMRadioButton_2.Checked = true;
						break;
					case 2:
						LMRadioButton_3.Checked = true;
						break;
					case 3:
						LMRadioButton_4.Checked = true;
						break;
					case 4:
						LMRadioButton_5.Checked = true;
						break;
					case 5:
						LMRadioButton_6.Checked = true;
						break;
					case 6:
						LMRadioButton_7.Checked = true;
						break;
					default:
						if (LMRadioButton_1.Enabled) {
							if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 0) {
								((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(0);
								Dirty = true;
							}
							LMRadioButton_1.Checked = true;
						} else {
							if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 1) {
								((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(1);
								Dirty = true;
							}
							LMRadioButton_2.Checked = true;
						}
						break;
				}
			}
		}

		private void LockMonitoringCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LockMonitoringCheckBox.Checked) {
					LockMonitoringGroupBox.Enabled = true;
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).InternalValue != 1) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).SetInternalValue(1);
						Dirty = true;
					}
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue > 0) {
						if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue == 0) {
							((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(1);
							Dirty = true;
							LMRadioButton_2.Checked = true;
							LMRadioButton_1.Enabled = false;
						}
					} else {
						LMRadioButton_1.Enabled = true;
					}
				} else {
					LockMonitoringGroupBox.Enabled = false;
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).InternalValue != 0) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitoringEnabled).SetInternalValue(0);
						Dirty = true;
					}
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 0) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(0);
						Dirty = true;
						LMRadioButton_1.Checked = true;
						LMRadioButton_1.Enabled = false;
					}
				}
			}
		}

		private void LMRadioButton_1_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LMRadioButton_1.Checked) {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 0) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(0);
						Dirty = true;
					}
				}
			}
		}
		private void LMRadioButton_2_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LMRadioButton_2.Checked) {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 1) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(1);
						Dirty = true;
					}
				}
			}
		}
		private void LMRadioButton_3_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LMRadioButton_3.Checked) {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 2) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(2);
						Dirty = true;
					}
				}
			}

		}
		private void LMRadioButton_4_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LMRadioButton_4.Checked) {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 3) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(3);
						Dirty = true;
					}
				}
			}
		}
		private void LMRadioButton_5_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LMRadioButton_5.Checked) {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 4) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(4);
						Dirty = true;
					}
				}
			}
		}
		private void LMRadioButton_6_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LMRadioButton_6.Checked) {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 5) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(5);
						Dirty = true;
					}
				}
			}
		}
		private void LMRadioButton_7_CheckedChanged(object sender, EventArgs e)
		{
			if (Wizard == null) {
			} else {
				if (LMRadioButton_7.Checked) {
					if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).InternalValue != 6) {
						((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_LockMonitorInput).SetInternalValue(6);
						Dirty = true;
					}
				}
			}
		}
	}
}

using ZenmeTro;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SafeSpeedMonitorStartupWizard
{
	public class SafeSpeedMonitor_Speed_Acceleration_Page : WizardPage
	{
		private const int Param_MaxSpeedEnabled = 61;

		private const int Param_SafeMaxSpeed = 62;

		private const int Param_MaxSpeedStopType = 63;

		private const int Param_MaxAccelEnabled = 64;

		private const int Param_SafeAccelLimit = 65;

		private const int Param_MaxAccelStopType = 66;

		private const int Param_SafeStopType = 45;

		private const int Param_FeedbackUnits = 29;

		//Required by the Windows Form Designer
		private IContainer components;

		private Label _MaxSpeedEnabledLabel;

		private GroupBox _MaxSpeedGroupBox;

		private GroupBox _MaxAccelerationGroupBox;

		private Label _MaxAccelerationEnabledLabel;

		private RadioButton _MaxSpeedStopTypeRadioButton2;

		private RadioButton _MaxSpeedStopTypeRadioButton1;

		private Label _MaxSpeedStopTypeLabel;

		private ParameterDescUnits _SafeMaxSpeedParameterDescUnits;

		private ParameterTextBox _SafeMaxSpeedParameterTextBox;

		private CheckBox _MaxSpeedCheckBox;

		private ParameterDescUnits _SafeAccelLimitParameterDescUnits;

		private ParameterTextBox _SafeAccelLimitParameterTextBox;

		private CheckBox _MaxAccelerationCheckBox;

		private Label _MaxAccelerationStopTypeLabel;

		private RadioButton _MaxAccelerationStopTypeRadioButton2;

		private RadioButton _MaxAccelerationStopTypeRadioButton1;

		private Label _Label1;

		public SafeSpeedMonitor_Speed_Acceleration_Page() {
			InitializeComponent();
		}

		public SafeSpeedMonitor_Speed_Acceleration_Page(TreeWizardForm parent) {
			InitializeComponent();
			portNumber = ((RADrvAPIForm)(object)parent).PortNumber;
			SafeMaxSpeedParameterDescUnits.ParameterID = new ParameterID(portNumber, SafeMaxSpeedParameterDescUnits.ParameterID.Number, SafeMaxSpeedParameterDescUnits.ParameterID.Type);
			SafeMaxSpeedParameterTextBox.PortNumber = portNumber;
			SafeAccelLimitParameterDescUnits.ParameterID = new ParameterID(portNumber, SafeAccelLimitParameterDescUnits.ParameterID.Number, SafeAccelLimitParameterDescUnits.ParameterID.Type);
			SafeAccelLimitParameterTextBox.PortNumber = portNumber;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		internal virtual Label MaxSpeedEnabledLabel {
			get {
				return _MaxSpeedEnabledLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_MaxSpeedEnabledLabel = value;
			}
		}

		internal virtual GroupBox MaxSpeedGroupBox {
			get {
				return _MaxSpeedGroupBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_MaxSpeedGroupBox = value;
			}
		}

		internal virtual GroupBox MaxAccelerationGroupBox {
			get {
				return _MaxAccelerationGroupBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_MaxAccelerationGroupBox = value;
			}
		}

		internal virtual Label MaxAccelerationEnabledLabel {
			get {
				return _MaxAccelerationEnabledLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_MaxAccelerationEnabledLabel = value;
			}
		}

		internal virtual RadioButton MaxSpeedStopTypeRadioButton2 {
			get {
				return _MaxSpeedStopTypeRadioButton2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = MaxSpeedStopTypeRadioButton2_CheckedChanged;
				RadioButton maxSpeedStopTypeRadioButton = _MaxSpeedStopTypeRadioButton2;
				if (maxSpeedStopTypeRadioButton != null) {
					maxSpeedStopTypeRadioButton.CheckedChanged -= handler;
				}
				_MaxSpeedStopTypeRadioButton2 = value;
				maxSpeedStopTypeRadioButton = _MaxSpeedStopTypeRadioButton2;
				if (maxSpeedStopTypeRadioButton != null) {
					maxSpeedStopTypeRadioButton.CheckedChanged += handler;
				}
			}
		}

		internal virtual RadioButton MaxSpeedStopTypeRadioButton1 {
			get {
				return _MaxSpeedStopTypeRadioButton1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = MaxSpeedStopTypeRadioButton1_CheckedChanged;
				RadioButton maxSpeedStopTypeRadioButton = _MaxSpeedStopTypeRadioButton1;
				if (maxSpeedStopTypeRadioButton != null) {
					maxSpeedStopTypeRadioButton.CheckedChanged -= handler;
				}
				_MaxSpeedStopTypeRadioButton1 = value;
				maxSpeedStopTypeRadioButton = _MaxSpeedStopTypeRadioButton1;
				if (maxSpeedStopTypeRadioButton != null) {
					maxSpeedStopTypeRadioButton.CheckedChanged += handler;
				}
			}
		}

		internal virtual Label MaxSpeedStopTypeLabel {
			get {
				return _MaxSpeedStopTypeLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_MaxSpeedStopTypeLabel = value;
			}
		}

		internal virtual ParameterDescUnits SafeMaxSpeedParameterDescUnits {
			get {
				return _SafeMaxSpeedParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_SafeMaxSpeedParameterDescUnits = value;
			}
		}

		internal virtual ParameterTextBox SafeMaxSpeedParameterTextBox {
			get {
				return _SafeMaxSpeedParameterTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_SafeMaxSpeedParameterTextBox = value;
			}
		}

		internal virtual CheckBox MaxSpeedCheckBox {
			get {
				return _MaxSpeedCheckBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = MaxSpeedCheckBox_CheckedChanged;
				CheckBox maxSpeedCheckBox = _MaxSpeedCheckBox;
				if (maxSpeedCheckBox != null) {
					maxSpeedCheckBox.CheckedChanged -= handler;
				}
				_MaxSpeedCheckBox = value;
				maxSpeedCheckBox = _MaxSpeedCheckBox;
				if (maxSpeedCheckBox != null) {
					maxSpeedCheckBox.CheckedChanged += handler;
				}
			}
		}

		internal virtual ParameterDescUnits SafeAccelLimitParameterDescUnits {
			get {
				return _SafeAccelLimitParameterDescUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_SafeAccelLimitParameterDescUnits = value;
			}
		}

		internal virtual ParameterTextBox SafeAccelLimitParameterTextBox {
			get {
				return _SafeAccelLimitParameterTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_SafeAccelLimitParameterTextBox = value;
			}
		}

		internal virtual CheckBox MaxAccelerationCheckBox {
			get {
				return _MaxAccelerationCheckBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = MaxAccelerationCheckBox_CheckedChanged;
				CheckBox maxAccelerationCheckBox = _MaxAccelerationCheckBox;
				if (maxAccelerationCheckBox != null) {
					maxAccelerationCheckBox.CheckedChanged -= handler;
				}
				_MaxAccelerationCheckBox = value;
				maxAccelerationCheckBox = _MaxAccelerationCheckBox;
				if (maxAccelerationCheckBox != null) {
					maxAccelerationCheckBox.CheckedChanged += handler;
				}
			}
		}

		internal virtual Label MaxAccelerationStopTypeLabel {
			get {
				return _MaxAccelerationStopTypeLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_MaxAccelerationStopTypeLabel = value;
			}
		}

		internal virtual RadioButton MaxAccelerationStopTypeRadioButton2 {
			get {
				return _MaxAccelerationStopTypeRadioButton2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = MaxAccelerationStopTypeRadioButton2_CheckedChanged;
				RadioButton maxAccelerationStopTypeRadioButton = _MaxAccelerationStopTypeRadioButton2;
				if (maxAccelerationStopTypeRadioButton != null) {
					maxAccelerationStopTypeRadioButton.CheckedChanged -= handler;
				}
				_MaxAccelerationStopTypeRadioButton2 = value;
				maxAccelerationStopTypeRadioButton = _MaxAccelerationStopTypeRadioButton2;
				if (maxAccelerationStopTypeRadioButton != null) {
					maxAccelerationStopTypeRadioButton.CheckedChanged += handler;
				}
			}
		}

		internal virtual RadioButton MaxAccelerationStopTypeRadioButton1 {
			get {
				return _MaxAccelerationStopTypeRadioButton1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = MaxAccelerationStopTypeRadioButton1_CheckedChanged;
				RadioButton maxAccelerationStopTypeRadioButton = _MaxAccelerationStopTypeRadioButton1;
				if (maxAccelerationStopTypeRadioButton != null) {
					maxAccelerationStopTypeRadioButton.CheckedChanged -= handler;
				}
				_MaxAccelerationStopTypeRadioButton1 = value;
				maxAccelerationStopTypeRadioButton = _MaxAccelerationStopTypeRadioButton1;
				if (maxAccelerationStopTypeRadioButton != null) {
					maxAccelerationStopTypeRadioButton.CheckedChanged += handler;
				}
			}
		}

		internal virtual Label Label1 {
			get {
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_Label1 = value;
			}
		}

		//Required by the Windows Form Designer
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent() {
			var resources = new ComponentResourceManager(typeof(SafeSpeedMonitor_Speed_Acceleration_Page));
			this.Label1 = new Label();
			this.MaxSpeedEnabledLabel = new Label();
			this.MaxSpeedGroupBox = new GroupBox();
			this.MaxSpeedStopTypeRadioButton2 = new RadioButton();
			this.MaxSpeedStopTypeRadioButton1 = new RadioButton();
			this.MaxSpeedStopTypeLabel = new Label();
			this.SafeMaxSpeedParameterDescUnits = new ParameterDescUnits();
			this.SafeMaxSpeedParameterTextBox = new ParameterTextBox();
			this.MaxSpeedCheckBox = new CheckBox();
			this.MaxAccelerationGroupBox = new GroupBox();
			this.MaxAccelerationStopTypeLabel = new Label();
			this.MaxAccelerationStopTypeRadioButton2 = new RadioButton();
			this.SafeAccelLimitParameterDescUnits = new ParameterDescUnits();
			this.SafeAccelLimitParameterTextBox = new ParameterTextBox();
			this.MaxAccelerationStopTypeRadioButton1 = new RadioButton();
			this.MaxAccelerationCheckBox = new CheckBox();
			this.MaxAccelerationEnabledLabel = new Label();
			this.MaxSpeedGroupBox.SuspendLayout();
			this.SafeMaxSpeedParameterDescUnits.SuspendLayout();
			this.MaxAccelerationGroupBox.SuspendLayout();
			this.SafeAccelLimitParameterDescUnits.SuspendLayout();
			this.SuspendLayout();
			//
			//Label1
			//
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			//
			//MaxSpeedEnabledLabel
			//
			this.MaxSpeedEnabledLabel.AccessibleDescription = null;
			this.MaxSpeedEnabledLabel.AccessibleName = null;
			resources.ApplyResources(this.MaxSpeedEnabledLabel, "MaxSpeedEnabledLabel");
			this.MaxSpeedEnabledLabel.Font = null;
			this.MaxSpeedEnabledLabel.Name = "MaxSpeedEnabledLabel";
			//
			//MaxSpeedGroupBox
			//
			this.MaxSpeedGroupBox.AccessibleDescription = null;
			this.MaxSpeedGroupBox.AccessibleName = null;
			resources.ApplyResources(this.MaxSpeedGroupBox, "MaxSpeedGroupBox");
			this.MaxSpeedGroupBox.BackgroundImage = null;
			this.MaxSpeedGroupBox.Controls.Add(this.MaxSpeedStopTypeRadioButton2);
			this.MaxSpeedGroupBox.Controls.Add(this.MaxSpeedStopTypeRadioButton1);
			this.MaxSpeedGroupBox.Controls.Add(this.MaxSpeedStopTypeLabel);
			this.MaxSpeedGroupBox.Controls.Add(this.SafeMaxSpeedParameterDescUnits);
			this.MaxSpeedGroupBox.Font = null;
			this.MaxSpeedGroupBox.Name = "MaxSpeedGroupBox";
			this.MaxSpeedGroupBox.TabStop = false;
			//
			//MaxSpeedStopTypeRadioButton2
			//
			this.MaxSpeedStopTypeRadioButton2.AccessibleDescription = null;
			this.MaxSpeedStopTypeRadioButton2.AccessibleName = null;
			resources.ApplyResources(this.MaxSpeedStopTypeRadioButton2, "MaxSpeedStopTypeRadioButton2");
			this.MaxSpeedStopTypeRadioButton2.BackgroundImage = null;
			this.MaxSpeedStopTypeRadioButton2.Font = null;
			this.MaxSpeedStopTypeRadioButton2.Name = "MaxSpeedStopTypeRadioButton2";
			this.MaxSpeedStopTypeRadioButton2.TabStop = true;
			this.MaxSpeedStopTypeRadioButton2.UseVisualStyleBackColor = true;
			//
			//MaxSpeedStopTypeRadioButton1
			//
			this.MaxSpeedStopTypeRadioButton1.AccessibleDescription = null;
			this.MaxSpeedStopTypeRadioButton1.AccessibleName = null;
			resources.ApplyResources(this.MaxSpeedStopTypeRadioButton1, "MaxSpeedStopTypeRadioButton1");
			this.MaxSpeedStopTypeRadioButton1.BackgroundImage = null;
			this.MaxSpeedStopTypeRadioButton1.Font = null;
			this.MaxSpeedStopTypeRadioButton1.Name = "MaxSpeedStopTypeRadioButton1";
			this.MaxSpeedStopTypeRadioButton1.TabStop = true;
			this.MaxSpeedStopTypeRadioButton1.UseVisualStyleBackColor = true;
			//
			//MaxSpeedStopTypeLabel
			//
			this.MaxSpeedStopTypeLabel.AccessibleDescription = null;
			this.MaxSpeedStopTypeLabel.AccessibleName = null;
			resources.ApplyResources(this.MaxSpeedStopTypeLabel, "MaxSpeedStopTypeLabel");
			this.MaxSpeedStopTypeLabel.Font = null;
			this.MaxSpeedStopTypeLabel.Name = "MaxSpeedStopTypeLabel";
			//
			//SafeMaxSpeedParameterDescUnits
			//
			this.SafeMaxSpeedParameterDescUnits.AccessibleDescription = null;
			this.SafeMaxSpeedParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.SafeMaxSpeedParameterDescUnits, "SafeMaxSpeedParameterDescUnits");
			this.SafeMaxSpeedParameterDescUnits.BackgroundImage = null;
			this.SafeMaxSpeedParameterDescUnits.Controls.Add(this.SafeMaxSpeedParameterTextBox);
			this.SafeMaxSpeedParameterDescUnits.Font = null;
			this.SafeMaxSpeedParameterDescUnits.Name = "SafeMaxSpeedParameterDescUnits";
			this.SafeMaxSpeedParameterDescUnits.Units = null;
			//
			//SafeMaxSpeedParameterTextBox
			//
			this.SafeMaxSpeedParameterTextBox.AccessibleDescription = null;
			this.SafeMaxSpeedParameterTextBox.AccessibleName = null;
			resources.ApplyResources(this.SafeMaxSpeedParameterTextBox, "SafeMaxSpeedParameterTextBox");
			this.SafeMaxSpeedParameterTextBox.BackgroundImage = null;
			this.SafeMaxSpeedParameterTextBox.Font = null;
			this.SafeMaxSpeedParameterTextBox.KeepFocusWhenInvalid = false;
			this.SafeMaxSpeedParameterTextBox.Name = "SafeMaxSpeedParameterTextBox";
			this.SafeMaxSpeedParameterTextBox.OverrideParameterBounds = false;
			this.SafeMaxSpeedParameterTextBox.ParameterID = new ParameterID(0, Param_SafeMaxSpeed, ParameterType.RealParameter);
			this.SafeMaxSpeedParameterTextBox.ParameterNumber = Param_SafeMaxSpeed;
			this.SafeMaxSpeedParameterTextBox.PortNumber = 0;
			this.SafeMaxSpeedParameterTextBox.UserEngMaxValue = "0";
			this.SafeMaxSpeedParameterTextBox.UserEngMinValue = "0";
			this.SafeMaxSpeedParameterTextBox.UserInternalMaxValue = 0;
			this.SafeMaxSpeedParameterTextBox.UserInternalMinValue = 0;
			//
			//MaxSpeedCheckBox
			//
			this.MaxSpeedCheckBox.AccessibleDescription = null;
			this.MaxSpeedCheckBox.AccessibleName = null;
			resources.ApplyResources(this.MaxSpeedCheckBox, "MaxSpeedCheckBox");
			this.MaxSpeedCheckBox.BackgroundImage = null;
			this.MaxSpeedCheckBox.Font = null;
			this.MaxSpeedCheckBox.Name = "MaxSpeedCheckBox";
			this.MaxSpeedCheckBox.UseVisualStyleBackColor = true;
			//
			//MaxAccelerationGroupBox
			//
			this.MaxAccelerationGroupBox.AccessibleDescription = null;
			this.MaxAccelerationGroupBox.AccessibleName = null;
			resources.ApplyResources(this.MaxAccelerationGroupBox, "MaxAccelerationGroupBox");
			this.MaxAccelerationGroupBox.BackgroundImage = null;
			this.MaxAccelerationGroupBox.Controls.Add(this.MaxAccelerationStopTypeLabel);
			this.MaxAccelerationGroupBox.Controls.Add(this.MaxAccelerationStopTypeRadioButton2);
			this.MaxAccelerationGroupBox.Controls.Add(this.SafeAccelLimitParameterDescUnits);
			this.MaxAccelerationGroupBox.Controls.Add(this.MaxAccelerationStopTypeRadioButton1);
			this.MaxAccelerationGroupBox.Font = null;
			this.MaxAccelerationGroupBox.Name = "MaxAccelerationGroupBox";
			this.MaxAccelerationGroupBox.TabStop = false;
			//
			//MaxAccelerationStopTypeLabel
			//
			this.MaxAccelerationStopTypeLabel.AccessibleDescription = null;
			this.MaxAccelerationStopTypeLabel.AccessibleName = null;
			resources.ApplyResources(this.MaxAccelerationStopTypeLabel, "MaxAccelerationStopTypeLabel");
			this.MaxAccelerationStopTypeLabel.Font = null;
			this.MaxAccelerationStopTypeLabel.Name = "MaxAccelerationStopTypeLabel";
			//
			//MaxAccelerationStopTypeRadioButton2
			//
			this.MaxAccelerationStopTypeRadioButton2.AccessibleDescription = null;
			this.MaxAccelerationStopTypeRadioButton2.AccessibleName = null;
			resources.ApplyResources(this.MaxAccelerationStopTypeRadioButton2, "MaxAccelerationStopTypeRadioButton2");
			this.MaxAccelerationStopTypeRadioButton2.BackgroundImage = null;
			this.MaxAccelerationStopTypeRadioButton2.Font = null;
			this.MaxAccelerationStopTypeRadioButton2.Name = "MaxAccelerationStopTypeRadioButton2";
			this.MaxAccelerationStopTypeRadioButton2.TabStop = true;
			this.MaxAccelerationStopTypeRadioButton2.UseVisualStyleBackColor = true;
			//
			//SafeAccelLimitParameterDescUnits
			//
			this.SafeAccelLimitParameterDescUnits.AccessibleDescription = null;
			this.SafeAccelLimitParameterDescUnits.AccessibleName = null;
			resources.ApplyResources(this.SafeAccelLimitParameterDescUnits, "SafeAccelLimitParameterDescUnits");
			this.SafeAccelLimitParameterDescUnits.BackgroundImage = null;
			this.SafeAccelLimitParameterDescUnits.Controls.Add(this.SafeAccelLimitParameterTextBox);
			this.SafeAccelLimitParameterDescUnits.Font = null;
			this.SafeAccelLimitParameterDescUnits.Name = "SafeAccelLimitParameterDescUnits";
			this.SafeAccelLimitParameterDescUnits.Units = null;
			//
			//SafeAccelLimitParameterTextBox
			//
			this.SafeAccelLimitParameterTextBox.AccessibleDescription = null;
			this.SafeAccelLimitParameterTextBox.AccessibleName = null;
			resources.ApplyResources(this.SafeAccelLimitParameterTextBox, "SafeAccelLimitParameterTextBox");
			this.SafeAccelLimitParameterTextBox.BackgroundImage = null;
			this.SafeAccelLimitParameterTextBox.Font = null;
			this.SafeAccelLimitParameterTextBox.KeepFocusWhenInvalid = false;
			this.SafeAccelLimitParameterTextBox.Name = "SafeAccelLimitParameterTextBox";
			this.SafeAccelLimitParameterTextBox.OverrideParameterBounds = false;
			this.SafeAccelLimitParameterTextBox.ParameterID = new ParameterID(0, Param_SafeAccelLimit, ParameterType.RealParameter);
			this.SafeAccelLimitParameterTextBox.ParameterNumber = Param_SafeAccelLimit;
			this.SafeAccelLimitParameterTextBox.PortNumber = 0;
			this.SafeAccelLimitParameterTextBox.UserEngMaxValue = "0";
			this.SafeAccelLimitParameterTextBox.UserEngMinValue = "0";
			this.SafeAccelLimitParameterTextBox.UserInternalMaxValue = 0;
			this.SafeAccelLimitParameterTextBox.UserInternalMinValue = 0;
			//
			//MaxAccelerationStopTypeRadioButton1
			//
			this.MaxAccelerationStopTypeRadioButton1.AccessibleDescription = null;
			this.MaxAccelerationStopTypeRadioButton1.AccessibleName = null;
			resources.ApplyResources(this.MaxAccelerationStopTypeRadioButton1, "MaxAccelerationStopTypeRadioButton1");
			this.MaxAccelerationStopTypeRadioButton1.BackgroundImage = null;
			this.MaxAccelerationStopTypeRadioButton1.Font = null;
			this.MaxAccelerationStopTypeRadioButton1.Name = "MaxAccelerationStopTypeRadioButton1";
			this.MaxAccelerationStopTypeRadioButton1.TabStop = true;
			this.MaxAccelerationStopTypeRadioButton1.UseVisualStyleBackColor = true;
			//
			//MaxAccelerationCheckBox
			//
			this.MaxAccelerationCheckBox.AccessibleDescription = null;
			this.MaxAccelerationCheckBox.AccessibleName = null;
			resources.ApplyResources(this.MaxAccelerationCheckBox, "MaxAccelerationCheckBox");
			this.MaxAccelerationCheckBox.BackgroundImage = null;
			this.MaxAccelerationCheckBox.Font = null;
			this.MaxAccelerationCheckBox.Name = "MaxAccelerationCheckBox";
			this.MaxAccelerationCheckBox.UseVisualStyleBackColor = true;
			//
			//MaxAccelerationEnabledLabel
			//
			this.MaxAccelerationEnabledLabel.AccessibleDescription = null;
			this.MaxAccelerationEnabledLabel.AccessibleName = null;
			resources.ApplyResources(this.MaxAccelerationEnabledLabel, "MaxAccelerationEnabledLabel");
			this.MaxAccelerationEnabledLabel.Font = null;
			this.MaxAccelerationEnabledLabel.Name = "MaxAccelerationEnabledLabel";
			//
			//SafeSpeedMonitor_Speed_Acceleration_Page
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.MaxAccelerationCheckBox);
			this.Controls.Add(this.MaxSpeedCheckBox);
			this.Controls.Add(this.MaxAccelerationEnabledLabel);
			this.Controls.Add(this.MaxAccelerationGroupBox);
			this.Controls.Add(this.MaxSpeedGroupBox);
			this.Controls.Add(this.MaxSpeedEnabledLabel);
			this.Controls.Add(this.Label1);
			this.Font = null;
			this.Name = "SafeSpeedMonitor_Speed_Acceleration_Page";
			this.MaxSpeedGroupBox.ResumeLayout(false);
			this.MaxSpeedGroupBox.PerformLayout();
			this.SafeMaxSpeedParameterDescUnits.ResumeLayout(false);
			this.SafeMaxSpeedParameterDescUnits.PerformLayout();
			this.MaxAccelerationGroupBox.ResumeLayout(false);
			this.MaxAccelerationGroupBox.PerformLayout();
			this.SafeAccelLimitParameterDescUnits.ResumeLayout(false);
			this.SafeAccelLimitParameterDescUnits.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		protected override void OnLoad(EventArgs e) {
			if (base.DesignMode) {
				base.OnLoad(e);
				return;
			}

			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxSpeedCheckBox, "[" + Conversions.ToString(Param_MaxSpeedEnabled) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxSpeedStopTypeLabel, "[" + Conversions.ToString(Param_MaxSpeedStopType) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxSpeedStopTypeRadioButton1, "[" + Conversions.ToString(Param_MaxSpeedStopType) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxSpeedStopTypeRadioButton2, "[" + Conversions.ToString(Param_MaxSpeedStopType) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxAccelerationCheckBox, "[" + Conversions.ToString(Param_MaxAccelEnabled) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxAccelerationStopTypeLabel, "[" + Conversions.ToString(Param_MaxAccelStopType) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxAccelerationStopTypeRadioButton1, "[" + Conversions.ToString(Param_MaxAccelStopType) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(MaxAccelerationStopTypeRadioButton2, "[" + Conversions.ToString(Param_MaxAccelStopType) + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).pi.strName + "]");

			//Callback for parameter changes
			((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafeStopType).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventSafeStopType);
			((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_FeedbackUnits).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventFeedbackUnits);
			int SafeStopTypeValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafeStopType).InternalValue;
			int FeedbackUnitsValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_FeedbackUnits).InternalValue;
			SetupMaxSpeedAccelSafeStopType(SafeStopTypeValue);
			SetupFeedbackUnits(FeedbackUnitsValue);

			base.OnLoad(e);
		}

		//Save parameter information back to drive. 
		public override WriteResult ApplyChanges() {
			WriteResult res;
			if (!base.WizardPageLoaded) {
				//Page has not been loaded, apply no changes and return
				res = new WriteResult();
			}
			else {
				//Begin Applying Changes
				res = base.ApplyChanges();
				if (res.HasMajorErrors) {
					return res;
				}

				string MaxSpeedEnabledValue = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).InternalValue);
				res += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(MaxSpeedEnabledValue), Param_MaxSpeedEnabled);
				if (res.HasMajorErrors) {
					return res;
				}

				string MaxAccelEnabledValue = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).InternalValue);
				res += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(MaxAccelEnabledValue), Param_MaxAccelEnabled);
				if (res.HasMajorErrors) {
					return res;
				}

				string MaxSpeedStopTypeValue = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).InternalValue);
				res += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(MaxSpeedStopTypeValue), Param_MaxSpeedStopType);
				if (res.HasMajorErrors) {
					return res;
				}

				string MaxAccelStopTypeValue = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).InternalValue);
				res += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(MaxAccelStopTypeValue), Param_MaxAccelStopType);
				if (res.HasMajorErrors) {
					return res;
				}

				if (!res.HasAnyErrors) {
					base.Dirty = false;
				}
			}

			return res;
		}

		//Return a list of changes to be made setup the drive for this wizard page
		public override System.Collections.ArrayList GetPendingChanges() {
			System.Collections.ArrayList PageChanges = new System.Collections.ArrayList();
			PageChanges.AddRange(base.GetPendingChanges());
			PageChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_MaxSpeedEnabled, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).piEng.strEngValue));
			PageChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_MaxAccelEnabled, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).piEng.strEngValue));
			PageChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_MaxSpeedStopType, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).piEng.strEngValue));
			PageChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_MaxAccelStopType, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).piEng.strEngValue));
			return PageChanges;
		}

		//IOR Change Event
		private void ChangeEventSafeStopType(object sender, ParameterValueEventArgs e) {
			int SafeStopTypeValue = e.InternalValue;
			SetupMaxSpeedAccelSafeStopType(SafeStopTypeValue);
		}

		//IOR Change Event
		private void ChangeEventFeedbackUnits(object sender, ParameterValueEventArgs e) {
			int FeedbackUnitsValue = e.InternalValue;
			SetupFeedbackUnits(FeedbackUnitsValue);
		}

		//Setup Feedback control information
		private void SetupFeedbackUnits(int FeedbackUnitsValue) {
			if (FeedbackUnitsValue == 0) {
				//Rotational
				SafeMaxSpeedParameterDescUnits.Units = "RPM";
				SafeAccelLimitParameterDescUnits.Units = "R/S^2";
			}
			else {
				//Linear
				SafeMaxSpeedParameterDescUnits.Units = "mm/s";
				SafeAccelLimitParameterDescUnits.Units = "mm/s^2";
			}
		}

		//Based on Safe Stop Type, setup properties/properties for Max speed and acceleration check stop types
		private void SetupMaxSpeedAccelSafeStopType(int SafeStopTypeValue) {
			if (SafeStopTypeValue == 0) {
				//Zero Speed Command
				MaxSpeedStopTypeRadioButton2.Visible = false;
				MaxSpeedStopTypeRadioButton2.Enabled = false;
				MaxAccelerationStopTypeRadioButton2.Visible = false;
				MaxAccelerationStopTypeRadioButton2.Enabled = false;

				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).SetInternalValue(0);
					base.Dirty = true;
				}
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).SetInternalValue(0);
					base.Dirty = true;
				}
			}
			else {
				MaxSpeedStopTypeRadioButton2.Visible = true;
				MaxSpeedStopTypeRadioButton2.Enabled = true;
				MaxAccelerationStopTypeRadioButton2.Visible = true;
				MaxAccelerationStopTypeRadioButton2.Enabled = true;

				string SafeStopTypeEngValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafeStopType).piEng.strEngValue;
				MaxSpeedStopTypeRadioButton2.Text = SafeStopTypeEngValue;
				MaxAccelerationStopTypeRadioButton2.Text = SafeStopTypeEngValue;
			}

			SetupMaxSpeedAccel();
		}

		//Setup Max Speed/Acceleration radio buttons
		private void SetupMaxSpeedAccel() {
			if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).InternalValue == 0) {
				MaxSpeedGroupBox.Enabled = false;
				MaxSpeedCheckBox.Checked = false;
			}
			else {
				MaxSpeedGroupBox.Enabled = true;
				MaxSpeedCheckBox.Checked = true;
			}
			if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).InternalValue == 0) {
				MaxAccelerationGroupBox.Enabled = false;
				MaxAccelerationCheckBox.Checked = false;
			}
			else {
				MaxAccelerationGroupBox.Enabled = true;
				MaxAccelerationCheckBox.Checked = true;
			}

			if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).InternalValue == 0) {
				MaxSpeedStopTypeRadioButton1.Checked = true;
			}
			else {
				MaxSpeedStopTypeRadioButton2.Checked = true;
			}
			if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).InternalValue == 0) {
				MaxAccelerationStopTypeRadioButton1.Checked = true;
			}
			else {
				MaxAccelerationStopTypeRadioButton2.Checked = true;
			}
		}

		//Max speed checkbox
		private void MaxSpeedCheckBox_CheckedChanged(object sender, EventArgs e) {
			if (Wizard != null && MaxSpeedCheckBox.Checked) {
				//Checked set parameter to 1
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).InternalValue != 1) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).SetInternalValue(1);
					base.Dirty = true;
				}
				MaxSpeedGroupBox.Enabled = true;
			}
			else {
				//Unchecked set parameter to 0
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedEnabled).SetInternalValue(0);
					base.Dirty = true;
				}
				MaxSpeedGroupBox.Enabled = false;
			}
		}
		//Max speed radio buttons
		private void MaxSpeedStopTypeRadioButton1_CheckedChanged(object sender, EventArgs e) {
			if (Wizard != null && MaxSpeedStopTypeRadioButton1.Checked) {
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).SetInternalValue(0);
					base.Dirty = true;
				}
			}
		}
		private void MaxSpeedStopTypeRadioButton2_CheckedChanged(object sender, EventArgs e) {
			if (Wizard != null && MaxSpeedStopTypeRadioButton2.Checked) {
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).InternalValue != 1) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxSpeedStopType).SetInternalValue(1);
					base.Dirty = true;
				}
			}
		}

		//Max acceleration checkbox
		private void MaxAccelerationCheckBox_CheckedChanged(object sender, EventArgs e) {
			if (Wizard != null && MaxAccelerationCheckBox.Checked) {
				//Checked set parameter to 1
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).InternalValue != 1) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).SetInternalValue(1);
					base.Dirty = true;
				}
				MaxAccelerationGroupBox.Enabled = true;
			}
			else {
				//Unchecked set parameter to 0
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelEnabled).SetInternalValue(0);
					base.Dirty = true;
				}
				MaxAccelerationGroupBox.Enabled = false;
			}
		}
		//Max acceleration radio buttons
		private void MaxAccelerationStopTypeRadioButton1_CheckedChanged(object sender, EventArgs e) {
			if (Wizard != null && MaxAccelerationStopTypeRadioButton1.Checked) {
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).InternalValue != 0) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).SetInternalValue(0);
					base.Dirty = true;
				}
			}
		}
		private void MaxAccelerationStopTypeRadioButton2_CheckedChanged(object sender, EventArgs e) {
			if (Wizard != null && MaxAccelerationStopTypeRadioButton2.Checked) {
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).InternalValue != 1) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_MaxAccelStopType).SetInternalValue(1);
					base.Dirty = true;
				}
			}
		}
	}
}

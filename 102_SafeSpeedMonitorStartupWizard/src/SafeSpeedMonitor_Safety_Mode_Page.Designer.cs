using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;
using SafeSpeedMonitorStartupWizard.My.Resources;


namespace SafeSpeedMonitorStartupWizard {
	public partial class SafeSpeedMonitor_Safety_Mode_Page : WizardPage
	{
		[AccessedThroughProperty("SafetyModeGroupBox")]
		private GroupBox _SafetyModeGroupBox;
		[AccessedThroughProperty("SafetyModeLabel")]
		private Label _SafetyModeLabel;
		[AccessedThroughProperty("SafetyModeDescLabel")]
		private Label _SafetyModeDescLabel;
		[AccessedThroughProperty("RadioSelect_LastDevice")]
		private RadioButton _RadioSelect_LastDevice;
		[AccessedThroughProperty("RadioSelect_MiddleDevice")]
		private RadioButton _RadioSelect_MiddleDevice;
		[AccessedThroughProperty("RadioSelect_FirstDevice")]
		private RadioButton _RadioSelect_FirstDevice;
		[AccessedThroughProperty("RadioSelect_SingleDevice")]
		private RadioButton _RadioSelect_SingleDevice;
		[AccessedThroughProperty("RadioSelect_DisableDevice")]
		private RadioButton _RadioSelect_DisableDevice;
		[AccessedThroughProperty("SafetyFunctionsBox")]
		private GroupBox _SafetyFunctionsBox;
		[AccessedThroughProperty("StopType_SLS")]
		private RadioButton _StopType_SLS;
		[AccessedThroughProperty("StopType_SafeStop")]
		private RadioButton _StopType_SafeStop;
		[AccessedThroughProperty("SafetyOptionsBox")]
		private GroupBox _SafetyOptionsBox;
		[AccessedThroughProperty("Safety_ESM")]
		private CheckBox _Safety_ESM;
		[AccessedThroughProperty("Safety_DM")]
		private CheckBox _Safety_DM;
		[AccessedThroughProperty("Safety_StatusOnly")]
		private CheckBox _Safety_StatusOnly;
		[AccessedThroughProperty("HoverDescription")]
		private Label _HoverDescription;
		[AccessedThroughProperty("SafetyModeDescription")]
		private Label _SafetyModeDescription;
		[AccessedThroughProperty("Label3")]
		private Label _Label3;
		[AccessedThroughProperty("DeviceModeGroupBox")]
		private GroupBox _DeviceModeGroupBox;
		[AccessedThroughProperty("Label2")]
		private Label _Label2;
		[AccessedThroughProperty("Label1")]
		private Label _Label1;
		
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		internal virtual GroupBox DeviceModeGroupBox { get {
				return _DeviceModeGroupBox;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_DeviceModeGroupBox = value;
			}
		}

		internal virtual Label Label2 { get {
				return _Label2;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_Label2 = value;
			}
		}

		internal virtual Label Label1 { get {
				return _Label1;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_Label1 = value;
			}
		}

		internal virtual GroupBox SafetyModeGroupBox { get {
				return _SafetyModeGroupBox;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_SafetyModeGroupBox = value;
			}
		}

		internal virtual Label SafetyModeLabel { get {
				return _SafetyModeLabel;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_SafetyModeLabel = value;
			}
		}

		internal virtual Label SafetyModeDescLabel { get {
				return _SafetyModeDescLabel;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_SafetyModeDescLabel = value;
			}
		}

		internal virtual RadioButton RadioSelect_LastDevice { get {
				return _RadioSelect_LastDevice;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.RadioSelect_LastDevice_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.RadioSelect_LastDevice_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.RadioSelect_LastDevice_MouseLeave;
				if (_RadioSelect_LastDevice != null) {
					_RadioSelect_LastDevice.CheckedChanged -= CheckedChangedEventHandler;
					_RadioSelect_LastDevice.MouseEnter -= MouseEnterEventHandler;
					_RadioSelect_LastDevice.MouseLeave -= MouseLeaveEventHandler;
				}
				_RadioSelect_LastDevice = value;
				if (_RadioSelect_LastDevice != null) {
					_RadioSelect_LastDevice.CheckedChanged += CheckedChangedEventHandler;
					_RadioSelect_LastDevice.MouseEnter += MouseEnterEventHandler;
					_RadioSelect_LastDevice.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}

		internal virtual RadioButton RadioSelect_MiddleDevice { get {
				return _RadioSelect_MiddleDevice;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.RadioSelect_MiddleDevice_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.RadioSelect_MiddleDevice_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.RadioSelect_MiddleDevice_MouseLeave;
				if (_RadioSelect_MiddleDevice != null) {
					_RadioSelect_MiddleDevice.CheckedChanged -= CheckedChangedEventHandler;
					_RadioSelect_MiddleDevice.MouseEnter -= MouseEnterEventHandler;
					_RadioSelect_MiddleDevice.MouseLeave -= MouseLeaveEventHandler;
				}
				_RadioSelect_MiddleDevice = value;
				if (_RadioSelect_MiddleDevice != null) {
					_RadioSelect_MiddleDevice.CheckedChanged += CheckedChangedEventHandler;
					_RadioSelect_MiddleDevice.MouseEnter += MouseEnterEventHandler;
					_RadioSelect_MiddleDevice.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}

		internal virtual RadioButton RadioSelect_FirstDevice { get {
				return _RadioSelect_FirstDevice;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.RadioSelect_FirstDevice_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.RadioSelect_FirstDevice_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.RadioSelect_FirstDevice_MouseLeave;
				if (_RadioSelect_FirstDevice != null) {
					_RadioSelect_FirstDevice.CheckedChanged -= CheckedChangedEventHandler;
					_RadioSelect_FirstDevice.MouseEnter -= MouseEnterEventHandler;
					_RadioSelect_FirstDevice.MouseLeave -= MouseLeaveEventHandler;
				}
				_RadioSelect_FirstDevice = value;
				if (_RadioSelect_FirstDevice != null) {
					_RadioSelect_FirstDevice.CheckedChanged += CheckedChangedEventHandler;
					_RadioSelect_FirstDevice.MouseEnter += MouseEnterEventHandler;
					_RadioSelect_FirstDevice.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}

		internal virtual RadioButton RadioSelect_SingleDevice { get {
				return _RadioSelect_SingleDevice;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.RadioSelect_SingleDevice_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.RadioSelect_SingleDevice_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.RadioSelect_SingleDevice_MouseLeave;
				if (_RadioSelect_SingleDevice != null) {
					_RadioSelect_SingleDevice.CheckedChanged -= CheckedChangedEventHandler;
					_RadioSelect_SingleDevice.MouseEnter -= MouseEnterEventHandler;
					_RadioSelect_SingleDevice.MouseLeave -= MouseLeaveEventHandler;
				}
				_RadioSelect_SingleDevice = value;
				if (_RadioSelect_SingleDevice != null) {
					_RadioSelect_SingleDevice.CheckedChanged += CheckedChangedEventHandler;
					_RadioSelect_SingleDevice.MouseEnter += MouseEnterEventHandler;
					_RadioSelect_SingleDevice.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}
		internal virtual RadioButton RadioSelect_DisableDevice { get {
				return _RadioSelect_DisableDevice;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.RadioSelect_DisableDevice_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.RadioSelect_DisableDevice_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.RadioSelect_DisableDevice_MouseLeave;
				if (_RadioSelect_DisableDevice != null) {
					_RadioSelect_DisableDevice.CheckedChanged -= CheckedChangedEventHandler;
					_RadioSelect_DisableDevice.MouseEnter -= MouseEnterEventHandler;
					_RadioSelect_DisableDevice.MouseLeave -= MouseLeaveEventHandler;
				}
				_RadioSelect_DisableDevice = value;
				if (_RadioSelect_DisableDevice != null) {
					_RadioSelect_DisableDevice.CheckedChanged += CheckedChangedEventHandler;
					_RadioSelect_DisableDevice.MouseEnter += MouseEnterEventHandler;
					_RadioSelect_DisableDevice.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}
		internal virtual GroupBox SafetyFunctionsBox { get {
				return _SafetyFunctionsBox;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_SafetyFunctionsBox = value;
			}
		}

		internal virtual RadioButton StopType_SLS { get {
				return _StopType_SLS;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.SafetyOptions_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.StopType_SLS_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.StopType_SLS_MouseLeave;
				if (_StopType_SLS != null) {
					_StopType_SLS.CheckedChanged -= CheckedChangedEventHandler;
					_StopType_SLS.MouseEnter -= MouseEnterEventHandler;
					_StopType_SLS.MouseLeave -= MouseLeaveEventHandler;
				}
				_StopType_SLS = value;
				if (_StopType_SLS != null) {
					_StopType_SLS.CheckedChanged += CheckedChangedEventHandler;
					_StopType_SLS.MouseEnter += MouseEnterEventHandler;
					_StopType_SLS.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}
		internal virtual RadioButton StopType_SafeStop { get {
				return _StopType_SafeStop;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.SafetyOptions_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.StopType_SafeStop_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.StopType_SafeStop_MouseLeave;
				if (_StopType_SafeStop != null) {
					_StopType_SafeStop.CheckedChanged -= CheckedChangedEventHandler;
					_StopType_SafeStop.MouseEnter -= MouseEnterEventHandler;
					_StopType_SafeStop.MouseLeave -= MouseLeaveEventHandler;
				}
				_StopType_SafeStop = value;
				if (_StopType_SafeStop != null) {
					_StopType_SafeStop.CheckedChanged += CheckedChangedEventHandler;
					_StopType_SafeStop.MouseEnter += MouseEnterEventHandler;
					_StopType_SafeStop.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}
		internal virtual GroupBox SafetyOptionsBox { get {
				return _SafetyOptionsBox;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_SafetyOptionsBox = value;
			}
		}

		internal virtual CheckBox Safety_ESM { get {
				return _Safety_ESM;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.SafetyOptions_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.Safety_ESM_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.Safety_ESM_MouseLeave;
				if (_Safety_ESM != null) {
					_Safety_ESM.CheckedChanged -= CheckedChangedEventHandler;
					_Safety_ESM.MouseEnter -= MouseEnterEventHandler;
					_Safety_ESM.MouseLeave -= MouseLeaveEventHandler;
				}
				_Safety_ESM = value;
				if (_Safety_ESM != null) {
					_Safety_ESM.CheckedChanged += CheckedChangedEventHandler;
					_Safety_ESM.MouseEnter += MouseEnterEventHandler;
					_Safety_ESM.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}
		internal virtual CheckBox Safety_DM { get {
				return _Safety_DM;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.SafetyOptions_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.Safety_DM_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.Safety_DM_MouseLeave;
				if (_Safety_DM != null) {
					_Safety_DM.CheckedChanged -= CheckedChangedEventHandler;
					_Safety_DM.MouseEnter -= MouseEnterEventHandler;
					_Safety_DM.MouseLeave -= MouseLeaveEventHandler;
				}
				_Safety_DM = value;
				if (_Safety_DM != null) {
					_Safety_DM.CheckedChanged += CheckedChangedEventHandler;
					_Safety_DM.MouseEnter += MouseEnterEventHandler;
					_Safety_DM.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}
		internal virtual CheckBox Safety_StatusOnly { get {
				return _Safety_StatusOnly;
			}

			[MethodImpl(MethodImplOptions.Synchronized)] set {
				EventHandler CheckedChangedEventHandler = this.SafetyOptions_CheckedChanged;
				EventHandler MouseEnterEventHandler = this.Safety_StatusOnly_MouseEnter;
				EventHandler MouseLeaveEventHandler = this.Safety_StatusOnly_MouseLeave;
				if (_Safety_StatusOnly != null) {
					_Safety_StatusOnly.CheckedChanged -= CheckedChangedEventHandler;
					_Safety_StatusOnly.MouseEnter -= MouseEnterEventHandler;
					_Safety_StatusOnly.MouseLeave -= MouseLeaveEventHandler;
				}
				_Safety_StatusOnly = value;
				if (_Safety_StatusOnly != null) {
					_Safety_StatusOnly.CheckedChanged += CheckedChangedEventHandler;
					_Safety_StatusOnly.MouseEnter += MouseEnterEventHandler;
					_Safety_StatusOnly.MouseLeave += MouseLeaveEventHandler;
				}
			}
		}
		internal virtual Label HoverDescription { get {
				return _HoverDescription;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_HoverDescription = value;
			}
		}

		internal virtual Label SafetyModeDescription { get {
				return _SafetyModeDescription;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_SafetyModeDescription = value;
			}
		}

		internal virtual Label Label3 { get {
				return _Label3;
			} [MethodImpl(MethodImplOptions.Synchronized)] set {
				_Label3 = value;
			}
		}

		//Required by the Windows Form Designer
		private IContainer components;
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[DebuggerStepThrough()]

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Safety_Mode_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.DeviceModeGroupBox = new System.Windows.Forms.GroupBox();
			this.RadioSelect_LastDevice = new System.Windows.Forms.RadioButton();
			this.RadioSelect_MiddleDevice = new System.Windows.Forms.RadioButton();
			this.RadioSelect_FirstDevice = new System.Windows.Forms.RadioButton();
			this.RadioSelect_SingleDevice = new System.Windows.Forms.RadioButton();
			this.RadioSelect_DisableDevice = new System.Windows.Forms.RadioButton();
			this.Label2 = new System.Windows.Forms.Label();
			this.SafetyModeGroupBox = new System.Windows.Forms.GroupBox();
			this.SafetyModeLabel = new System.Windows.Forms.Label();
			this.SafetyModeDescLabel = new System.Windows.Forms.Label();
			this.SafetyFunctionsBox = new System.Windows.Forms.GroupBox();
			this.StopType_SLS = new System.Windows.Forms.RadioButton();
			this.StopType_SafeStop = new System.Windows.Forms.RadioButton();
			this.SafetyOptionsBox = new System.Windows.Forms.GroupBox();
			this.Safety_ESM = new System.Windows.Forms.CheckBox();
			this.Safety_DM = new System.Windows.Forms.CheckBox();
			this.Safety_StatusOnly = new System.Windows.Forms.CheckBox();
			this.HoverDescription = new System.Windows.Forms.Label();
			this.SafetyModeDescription = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.DeviceModeGroupBox.SuspendLayout();
			this.SafetyModeGroupBox.SuspendLayout();
			this.SafetyFunctionsBox.SuspendLayout();
			this.SafetyOptionsBox.SuspendLayout();
			this.SuspendLayout();
			//
			//Label1
			//
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			//
			//DeviceModeGroupBox
			//
			this.DeviceModeGroupBox.AccessibleDescription = null;
			this.DeviceModeGroupBox.AccessibleName = null;
			resources.ApplyResources(this.DeviceModeGroupBox, "DeviceModeGroupBox");
			this.DeviceModeGroupBox.BackgroundImage = null;
			this.DeviceModeGroupBox.Controls.Add(this.RadioSelect_LastDevice);
			this.DeviceModeGroupBox.Controls.Add(this.RadioSelect_MiddleDevice);
			this.DeviceModeGroupBox.Controls.Add(this.RadioSelect_FirstDevice);
			this.DeviceModeGroupBox.Controls.Add(this.RadioSelect_SingleDevice);
			this.DeviceModeGroupBox.Controls.Add(this.RadioSelect_DisableDevice);
			this.DeviceModeGroupBox.Font = null;
			this.DeviceModeGroupBox.Name = "DeviceModeGroupBox";
			this.DeviceModeGroupBox.TabStop = false;
			//
			//RadioSelect_LastDevice
			//
			this.RadioSelect_LastDevice.AccessibleDescription = null;
			this.RadioSelect_LastDevice.AccessibleName = null;
			resources.ApplyResources(this.RadioSelect_LastDevice, "RadioSelect_LastDevice");
			this.RadioSelect_LastDevice.BackgroundImage = null;
			this.RadioSelect_LastDevice.Font = null;
			this.RadioSelect_LastDevice.Name = "RadioSelect_LastDevice";
			this.RadioSelect_LastDevice.TabStop = true;
			this.RadioSelect_LastDevice.UseVisualStyleBackColor = true;
			//
			//RadioSelect_MiddleDevice
			//
			this.RadioSelect_MiddleDevice.AccessibleDescription = null;
			this.RadioSelect_MiddleDevice.AccessibleName = null;
			resources.ApplyResources(this.RadioSelect_MiddleDevice, "RadioSelect_MiddleDevice");
			this.RadioSelect_MiddleDevice.BackgroundImage = null;
			this.RadioSelect_MiddleDevice.Font = null;
			this.RadioSelect_MiddleDevice.Name = "RadioSelect_MiddleDevice";
			this.RadioSelect_MiddleDevice.TabStop = true;
			this.RadioSelect_MiddleDevice.UseVisualStyleBackColor = true;
			//
			//RadioSelect_FirstDevice
			//
			this.RadioSelect_FirstDevice.AccessibleDescription = null;
			this.RadioSelect_FirstDevice.AccessibleName = null;
			resources.ApplyResources(this.RadioSelect_FirstDevice, "RadioSelect_FirstDevice");
			this.RadioSelect_FirstDevice.BackgroundImage = null;
			this.RadioSelect_FirstDevice.Font = null;
			this.RadioSelect_FirstDevice.Name = "RadioSelect_FirstDevice";
			this.RadioSelect_FirstDevice.TabStop = true;
			this.RadioSelect_FirstDevice.UseVisualStyleBackColor = true;
			//
			//RadioSelect_SingleDevice
			//
			this.RadioSelect_SingleDevice.AccessibleDescription = null;
			this.RadioSelect_SingleDevice.AccessibleName = null;
			resources.ApplyResources(this.RadioSelect_SingleDevice, "RadioSelect_SingleDevice");
			this.RadioSelect_SingleDevice.BackgroundImage = null;
			this.RadioSelect_SingleDevice.Font = null;
			this.RadioSelect_SingleDevice.Name = "RadioSelect_SingleDevice";
			this.RadioSelect_SingleDevice.TabStop = true;
			this.RadioSelect_SingleDevice.UseVisualStyleBackColor = true;
			//
			//RadioSelect_DisableDevice
			//
			this.RadioSelect_DisableDevice.AccessibleDescription = null;
			this.RadioSelect_DisableDevice.AccessibleName = null;
			resources.ApplyResources(this.RadioSelect_DisableDevice, "RadioSelect_DisableDevice");
			this.RadioSelect_DisableDevice.BackgroundImage = null;
			this.RadioSelect_DisableDevice.Font = null;
			this.RadioSelect_DisableDevice.Name = "RadioSelect_DisableDevice";
			this.RadioSelect_DisableDevice.TabStop = true;
			this.RadioSelect_DisableDevice.UseVisualStyleBackColor = true;
			//
			//Label2
			//
			this.Label2.AccessibleDescription = null;
			this.Label2.AccessibleName = null;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			//
			//SafetyModeGroupBox
			//
			this.SafetyModeGroupBox.AccessibleDescription = null;
			this.SafetyModeGroupBox.AccessibleName = null;
			resources.ApplyResources(this.SafetyModeGroupBox, "SafetyModeGroupBox");
			this.SafetyModeGroupBox.BackgroundImage = null;
			this.SafetyModeGroupBox.Controls.Add(this.SafetyModeLabel);
			this.SafetyModeGroupBox.Font = null;
			this.SafetyModeGroupBox.Name = "SafetyModeGroupBox";
			this.SafetyModeGroupBox.TabStop = false;
			//
			//SafetyModeLabel
			//
			this.SafetyModeLabel.AccessibleDescription = null;
			this.SafetyModeLabel.AccessibleName = null;
			resources.ApplyResources(this.SafetyModeLabel, "SafetyModeLabel");
			this.SafetyModeLabel.Name = "SafetyModeLabel";
			//
			//SafetyModeDescLabel
			//
			this.SafetyModeDescLabel.AccessibleDescription = null;
			this.SafetyModeDescLabel.AccessibleName = null;
			resources.ApplyResources(this.SafetyModeDescLabel, "SafetyModeDescLabel");
			this.SafetyModeDescLabel.Name = "SafetyModeDescLabel";
			//
			//SafetyFunctionsBox
			//
			this.SafetyFunctionsBox.AccessibleDescription = null;
			this.SafetyFunctionsBox.AccessibleName = null;
			resources.ApplyResources(this.SafetyFunctionsBox, "SafetyFunctionsBox");
			this.SafetyFunctionsBox.BackgroundImage = null;
			this.SafetyFunctionsBox.Controls.Add(this.StopType_SLS);
			this.SafetyFunctionsBox.Controls.Add(this.StopType_SafeStop);
			this.SafetyFunctionsBox.Font = null;
			this.SafetyFunctionsBox.Name = "SafetyFunctionsBox";
			this.SafetyFunctionsBox.TabStop = false;
			//
			//StopType_SLS
			//
			this.StopType_SLS.AccessibleDescription = null;
			this.StopType_SLS.AccessibleName = null;
			resources.ApplyResources(this.StopType_SLS, "StopType_SLS");
			this.StopType_SLS.BackgroundImage = null;
			this.StopType_SLS.Font = null;
			this.StopType_SLS.Name = "StopType_SLS";
			this.StopType_SLS.TabStop = true;
			this.StopType_SLS.UseVisualStyleBackColor = true;
			//
			//StopType_SafeStop
			//
			this.StopType_SafeStop.AccessibleDescription = null;
			this.StopType_SafeStop.AccessibleName = null;
			resources.ApplyResources(this.StopType_SafeStop, "StopType_SafeStop");
			this.StopType_SafeStop.BackgroundImage = null;
			this.StopType_SafeStop.Font = null;
			this.StopType_SafeStop.Name = "StopType_SafeStop";
			this.StopType_SafeStop.TabStop = true;
			this.StopType_SafeStop.UseVisualStyleBackColor = true;
			//
			//SafetyOptionsBox
			//
			this.SafetyOptionsBox.AccessibleDescription = null;
			this.SafetyOptionsBox.AccessibleName = null;
			resources.ApplyResources(this.SafetyOptionsBox, "SafetyOptionsBox");
			this.SafetyOptionsBox.BackgroundImage = null;
			this.SafetyOptionsBox.Controls.Add(this.Safety_ESM);
			this.SafetyOptionsBox.Controls.Add(this.Safety_DM);
			this.SafetyOptionsBox.Controls.Add(this.Safety_StatusOnly);
			this.SafetyOptionsBox.Font = null;
			this.SafetyOptionsBox.Name = "SafetyOptionsBox";
			this.SafetyOptionsBox.TabStop = false;
			//
			//Safety_ESM
			//
			this.Safety_ESM.AccessibleDescription = null;
			this.Safety_ESM.AccessibleName = null;
			resources.ApplyResources(this.Safety_ESM, "Safety_ESM");
			this.Safety_ESM.BackgroundImage = null;
			this.Safety_ESM.Font = null;
			this.Safety_ESM.Name = "Safety_ESM";
			this.Safety_ESM.UseVisualStyleBackColor = true;
			//
			//Safety_DM
			//
			this.Safety_DM.AccessibleDescription = null;
			this.Safety_DM.AccessibleName = null;
			resources.ApplyResources(this.Safety_DM, "Safety_DM");
			this.Safety_DM.BackgroundImage = null;

			this.Safety_DM.Font = null;
			this.Safety_DM.Name = "Safety_DM";
			this.Safety_DM.UseVisualStyleBackColor = true;
			//
			//Safety_StatusOnly
			//
			this.Safety_StatusOnly.AccessibleDescription = null;
			this.Safety_StatusOnly.AccessibleName = null;
			resources.ApplyResources(this.Safety_StatusOnly, "Safety_StatusOnly");
			this.Safety_StatusOnly.BackgroundImage = null;
			this.Safety_StatusOnly.Font = null;
			this.Safety_StatusOnly.Name = "Safety_StatusOnly";
			this.Safety_StatusOnly.UseVisualStyleBackColor = true;
			//
			//HoverDescription
			//
			this.HoverDescription.AccessibleDescription = null;
			this.HoverDescription.AccessibleName = null;
			resources.ApplyResources(this.HoverDescription, "HoverDescription");
			this.HoverDescription.Name = "HoverDescription";
			//
			//SafetyModeDescription
			//
			this.SafetyModeDescription.AccessibleDescription = null;
			this.SafetyModeDescription.AccessibleName = null;
			resources.ApplyResources(this.SafetyModeDescription, "SafetyModeDescription");
			this.SafetyModeDescription.Font = null;
			this.SafetyModeDescription.Name = "SafetyModeDescription";
			//
			//Label3
			//
			this.Label3.AccessibleDescription = null;
			this.Label3.AccessibleName = null;
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Font = null;
			this.Label3.Name = "Label3";
			//
			//SafeSpeedMonitor_Safety_Mode_Page
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.SafetyModeDescription);
			this.Controls.Add(this.HoverDescription);
			this.Controls.Add(this.SafetyOptionsBox);
			this.Controls.Add(this.SafetyFunctionsBox);
			this.Controls.Add(this.SafetyModeDescLabel);
			this.Controls.Add(this.SafetyModeGroupBox);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.DeviceModeGroupBox);
			this.Controls.Add(this.Label1);
			this.Font = null;
			this.Name = "SafeSpeedMonitor_Safety_Mode_Page";
			this.DeviceModeGroupBox.ResumeLayout(false);
			this.DeviceModeGroupBox.PerformLayout();
			this.SafetyModeGroupBox.ResumeLayout(false);
			this.SafetyModeGroupBox.PerformLayout();
			this.SafetyFunctionsBox.ResumeLayout(false);
			this.SafetyFunctionsBox.PerformLayout();
			this.SafetyOptionsBox.ResumeLayout(false);
			this.SafetyOptionsBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

using System;
using System.Windows.Forms;
namespace PF525StartupWizard
{
	public partial class PF525_SpeedControl_Page : global::RADrvWizardControls.WizardPage
	{
		internal virtual global::RADrvWizardControls.ParameterTextBox preset8TextBox {
			get {
				return _preset8TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset8TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset7Label2 {
			get {
				return _preset7Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset7Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset7Label {
			get {
				return _preset7Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset7Label = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset7TextBox {
			get {
				return _preset7TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset7TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset6Label2 {
			get {
				return _preset6Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset6Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset6Label {
			get {
				return _preset6Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset6Label = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset6TextBox {
			get {
				return _preset6TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset6TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset5Label2 {
			get {
				return _preset5Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset5Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset5Label {
			get {
				return _preset5Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset5Label = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset5TextBox {
			get {
				return _preset5TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset5TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset4Label2 {
			get {
				return _preset4Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset4Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset4Label {
			get {
				return _preset4Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset4Label = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset4TextBox {
			get {
				return _preset4TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset4TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset3Label2 {
			get {
				return _preset3Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset3Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset3Label {
			get {
				return _preset3Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset3Label = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset3TextBox {
			get {
				return _preset3TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset3TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset2Label2 {
			get {
				return _preset2Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset2Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset2Label {
			get {
				return _preset2Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset2Label = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset2TextBox {
			get {
				return _preset2TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset2TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset1Label2 {
			get {
				return _preset1Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset1Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset1Label {
			get {
				return _preset1Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset1Label = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset1TextBox {
			get {
				return _preset1TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset1TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset0Label2 {
			get {
				return _preset0Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset0Label2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label preset0Label {
			get {
				return _preset0Label;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset0Label = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label Label12 {
			get {
				return _Label12;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label12 = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox preset0TextBox {
			get {
				return _preset0TextBox;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_preset0TextBox = value;
			}
		}
		internal virtual global::System.Windows.Forms.Panel pnlPresetFreqs {
			get {
				return _pnlPresetFreqs;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_pnlPresetFreqs = value;
			}
		}
		protected virtual global::System.Windows.Forms.Panel pnlExternalFreq {
			get {
				return _pnlExternalFreq;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_pnlExternalFreq = value;
			}
		}
		protected virtual global::System.Windows.Forms.Label Label13 {
			get {
				return _Label13;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label13 = value;
			}
		}
		protected virtual global::System.Windows.Forms.Panel pnlDeviceLogix {
			get {
				return _pnlDeviceLogix;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_pnlDeviceLogix = value;
			}
		}
		protected virtual global::System.Windows.Forms.Label Label14 {
			get {
				return _Label14;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label14 = value;
			}
		}
		protected virtual global::System.Windows.Forms.Panel pnlAnalogMult {
			get {
				return _pnlAnalogMult;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_pnlAnalogMult = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label speedcommandLabel {
			get {
				return _speedcommandLabel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_speedcommandLabel = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label Label15 {
			get {
				return _Label15;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label15 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label AmpsMultLabel {
			get {
				return _AmpsMultLabel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_AmpsMultLabel = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label Label16 {
			get {
				return _Label16;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label16 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label VoltsMultLabel {
			get {
				return _VoltsMultLabel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_VoltsMultLabel = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label Label17 {
			get {
				return _Label17;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label17 = value;
			}
		}
		protected virtual global::System.Windows.Forms.Label Label18 {
			get {
				return _Label18;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label18 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Panel pnlPID1 {
			get {
				return _pnlPID1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_pnlPID1 = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterComboBox cmbPIDRefSel {
			get {
				return _cmbPIDRefSel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cmbPIDRefSel = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDRefSelect {
			get {
				return _lblPIDRefSelect;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDRefSelect = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDTrimLo2 {
			get {
				return _lblPIDTrimLo2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDTrimLo2 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDTrimLo {
			get {
				return _lblPIDTrimLo;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDTrimLo = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtPIDTrimLo {
			get {
				return _txtPIDTrimLo;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtPIDTrimLo = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDTrimHi2 {
			get {
				return _lblPIDTrimHi2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDTrimHi2 = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterComboBox cmbPIDFdbackSel {
			get {
				return _cmbPIDFdbackSel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cmbPIDFdbackSel = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDTrimHi {
			get {
				return _lblPIDTrimHi;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDTrimHi = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDFdbackSel {
			get {
				return _lblPIDFdbackSel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDFdbackSel = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtPIDTrimHi {
			get {
				return _txtPIDTrimHi;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtPIDTrimHi = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterComboBox cmbPIDTrimSel {
			get {
				return _cmbPIDTrimSel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				EventHandler value_SelectedValueChanged = this.cmbPIDTrimSel_SelectedValueChanged;
				if (_cmbPIDTrimSel != null) {
					_cmbPIDTrimSel.SelectedValueChanged -= value_SelectedValueChanged;
				}
				_cmbPIDTrimSel = value;
				if (_cmbPIDTrimSel != null) {
					_cmbPIDTrimSel.SelectedValueChanged += value_SelectedValueChanged;
				}
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDTrimSel {
			get {
				return _lblPIDTrimSel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDTrimSel = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label Label23 {
			get {
				return _Label23;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label23 = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDIntegTime {
			get {
				return _lblPIDIntegTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDIntegTime = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtPIDIntegTime {
			get {
				return _txtPIDIntegTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtPIDIntegTime = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDPropGain {
			get {
				return _lblPIDPropGain;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDPropGain = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtPIDPropGain {
			get {
				return _txtPIDPropGain;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtPIDPropGain = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDDiffRate {
			get {
				return _lblPIDDiffRate;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDDiffRate = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDInvertErr {
			get {
				return _lblPIDInvertErr;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDInvertErr = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDPreload {
			get {
				return _lblPIDPreload;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDPreload = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtPIDPreload {
			get {
				return _txtPIDPreload;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtPIDPreload = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDDeadband {
			get {
				return _lblPIDDeadband;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDDeadband = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtPIDDeadband {
			get {
				return _txtPIDDeadband;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtPIDDeadband = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblPIDSetpoint {
			get {
				return _lblPIDSetpoint;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblPIDSetpoint = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtPIDDiffRate {
			get {
				return _txtPIDDiffRate;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtPIDDiffRate = value;
			}
		}
		internal virtual global::System.Windows.Forms.Panel pnlMOP {
			get {
				return _pnlMOP;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_pnlMOP = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterComboBox cmbMOPResetSel {
			get {
				return _cmbMOPResetSel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cmbMOPResetSel = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblMOPResetSel {
			get {
				return _lblMOPResetSel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblMOPResetSel = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterComboBox cmbMOPPreload {
			get {
				return _cmbMOPPreload;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cmbMOPPreload = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblMOPPreload {
			get {
				return _lblMOPPreload;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblMOPPreload = value;
			}
		}
		internal virtual global::RADrvWizardControls.ParameterTextBox txtMOPTime {
			get {
				return _txtMOPTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtMOPTime = value;
			}
		}
		internal virtual global::System.Windows.Forms.Label lblMOPTime {
			get {
				return _lblMOPTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblMOPTime = value;
			}
		}
	}
}

/*
 * Shows a wizard page where the user picks the drive's motor control method and edits the settings
 * that depend on it. These settings are boost, break voltage and frequency, maximum voltage, and
 * slip or speed mode; on family 0x32 with major revision 2 or later there are also regulation and
 * encoder feedback. OnLoad reads the device's family and revision, rebinds and shows or hides the
 * encoder group, sets tooltips from cached parameters and calls ModifyMinMax, which clamps values
 * through SetMinMax. ToggleMotorControl enables controls from the selected P53 value and runs on
 * selection change, in InitializePageParameters, and ends by calling IsPageLegal. The encoder
 * combo stores P80 in the wizard cache by hand; ApplyChanges and GetPendingChanges add that value
 * only while the combo is enabled.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
namespace PF70ECStartupWizard
{
	 /// <summary>
	 /// Each parameter control is tied in InitializeComponent to a parameter number on port 0, and
	 /// OnLoad can rebind three of them to other numbers.
	 /// </summary>
	 public class PF70_PF70EC_MotorControl_Page : RADrvWizardControls.WizardPage
	{
		 /// <summary>
		 /// InitializeComponent assigns every control through its property, so the setters below
		 /// attach their event handlers during construction.
		 /// </summary>
		 public  PF70_PF70EC_MotorControl_Page()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// The component container is released only on an explicit dispose, while the base
			// class is called in both cases.
			if (disposing) {
				if (! (components == null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Every control property wraps a private field, and [Synchronized] makes its setter lock
		/// on this page instance.
		/// </summary>
		protected virtual System.Windows.Forms.Label motorcontrolLabel {
			get {
				return _motorcontrolLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_motorcontrolLabel = value;
			}
		}
		protected virtual System.Windows.Forms.Label slipcompLabel {
			get {
				return _slipcompLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_slipcompLabel = value;
			}
		}
		protected virtual System.Windows.Forms.Label runboostLabel {
			get {
				return _runboostLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_runboostLabel = value;
			}
		}
		protected virtual System.Windows.Forms.Label startboostLabel {
			get {
				return _startboostLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_startboostLabel = value;
			}
		}
		/// <summary>
		/// The setter detaches the handler from the old combo before attaching it to the new one.
		/// Without this, replacing the control would leave the old combo still calling
		/// ToggleMotorControl.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterComboBox motorcontrolComboBox {
			get {
				return _motorcontrolComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = this.motorcontrolComboBox_SelectedIndexChanged;
				if (!(_motorcontrolComboBox == null)) {
					_motorcontrolComboBox.SelectedIndexChanged -= handler;
				}
				_motorcontrolComboBox = value;
				if (!(_motorcontrolComboBox == null)) {
					_motorcontrolComboBox.SelectedIndexChanged += handler;
				}
			}
		}
		protected virtual RADrvWizardControls.ParameterComboBox slipcompComboBox {
			get {
				return _slipcompComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_slipcompComboBox = value;
			}
		}
		protected virtual System.Windows.Forms.Label breakvoltageLabel {
			get {
				return _breakvoltageLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_breakvoltageLabel = value;
			}
		}
		protected virtual System.Windows.Forms.Label breakfrequencyLabel {
			get {
				return _breakfrequencyLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_breakfrequencyLabel = value;
			}
		}
		protected virtual System.Windows.Forms.Label maxvoltageLabel {
			get {
				return _maxvoltageLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_maxvoltageLabel = value;
			}
		}
		/// <summary>
		/// The five V/Hz text boxes share UnsetInfoDueToTextChanged, so typing clears the info mark
		/// that SetMinMax may have placed. ModifyMinMax assigns the same instance back through this
		/// setter; the remove-then-add order keeps a single subscription.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox runboostTextBox {
			get {
				return _runboostTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = this.UnsetInfoDueToTextChanged;
				if (!(_runboostTextBox == null)) {
					_runboostTextBox.TextChanged -= handler;
				}
				_runboostTextBox = value;
				if (!(_runboostTextBox == null)) {
					_runboostTextBox.TextChanged += handler;
				}
			}
		}
		protected virtual RADrvWizardControls.ParameterTextBox startboostTextBox {
			get {
				return _startboostTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = this.UnsetInfoDueToTextChanged;
				if (!(_startboostTextBox == null)) {
					_startboostTextBox.TextChanged -= handler;
				}
				_startboostTextBox = value;
				if (!(_startboostTextBox == null)) {
					_startboostTextBox.TextChanged += handler;
				}
			}
		}
		protected virtual RADrvWizardControls.ParameterTextBox breakvoltageTextBox {
			get {
				return _breakvoltageTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = this.UnsetInfoDueToTextChanged;
				if (!(_breakvoltageTextBox == null)) {
					_breakvoltageTextBox.TextChanged -= handler;
				}
				_breakvoltageTextBox = value;
				if (!(_breakvoltageTextBox == null)) {
					_breakvoltageTextBox.TextChanged += handler;
				}
			}
		}
		protected virtual RADrvWizardControls.ParameterTextBox breakfrequencyTextBox {
			get {
				return _breakfrequencyTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = this.UnsetInfoDueToTextChanged;
				if (!(_breakfrequencyTextBox == null)) {
					_breakfrequencyTextBox.TextChanged -= handler;
				}
				_breakfrequencyTextBox = value;
				if (!(_breakfrequencyTextBox == null)) {
					_breakfrequencyTextBox.TextChanged += handler;
				}
			}
		}
		protected virtual RADrvWizardControls.ParameterTextBox maxvoltageTextBox {
			get {
				return _maxvoltageTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = this.UnsetInfoDueToTextChanged;
				if (!(_maxvoltageTextBox == null)) {
					_maxvoltageTextBox.TextChanged -= handler;
				}
				_maxvoltageTextBox = value;
				if (!(_maxvoltageTextBox == null)) {
					_maxvoltageTextBox.TextChanged += handler;
				}
			}
		}
		protected virtual System.Windows.Forms.Label runboostLabel2 {
			get {
				return _runboostLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_runboostLabel2 = value;
			}
		}
		protected virtual System.Windows.Forms.Label breakfrequencyLabel2 {
			get {
				return _breakfrequencyLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_breakfrequencyLabel2 = value;
			}
		}
		protected virtual System.Windows.Forms.Label startboostLabel2 {
			get {
				return _startboostLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_startboostLabel2 = value;
			}
		}
		protected virtual System.Windows.Forms.Label maxvoltageLabel2 {
			get {
				return _maxvoltageLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_maxvoltageLabel2 = value;
			}
		}
		protected virtual System.Windows.Forms.Label breakvoltageLabel2 {
			get {
				return _breakvoltageLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_breakvoltageLabel2 = value;
			}
		}
		protected virtual System.Windows.Forms.Label titleLabel {
			get {
				return _titleLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_titleLabel = value;
			}
		}
		/// <summary>
		/// A plain ComboBox that is not bound to any parameter. Its two resource items are mapped
		/// to P80 values by encoderComboBox_SelectedIndexChanged.
		/// </summary>
		protected virtual System.Windows.Forms.ComboBox encoderComboBox {
			get {
				return _encoderComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = this.encoderComboBox_SelectedIndexChanged;
				if (!(_encoderComboBox == null)) {
					_encoderComboBox.SelectedIndexChanged -= handler;
				}
				_encoderComboBox = value;
				if (!(_encoderComboBox == null)) {
					_encoderComboBox.SelectedIndexChanged += handler;
				}
			}
		}
		protected virtual System.Windows.Forms.Label encoderLabel {
			get {
				return _encoderLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_encoderLabel = value;
			}
		}
		/// <summary>
		/// InitializeComponent gives it parameter number 0; OnLoad binds it to P88 only on family
		/// 0x32 with major revision 2 or later.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterComboBox regulationComboBox {
			get {
				return _regulationComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_regulationComboBox = value;
			}
		}
		protected virtual System.Windows.Forms.Label regulationLabel {
			get {
				return _regulationLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_regulationLabel = value;
			}
		}
		protected virtual System.Windows.Forms.Panel selectionsPanel {
			get {
				return _selectionsPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_selectionsPanel = value;
			}
		}
		protected virtual System.Windows.Forms.Label encoderPPRLabel {
			get {
				return _encoderPPRLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_encoderPPRLabel = value;
			}
		}
		/// <summary>
		/// This box has no TextChanged handler and ModifyMinMax never clamps it. OnLoad binds it to
		/// P413 on the same hardware as the regulation combo.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox encoderPPRTextBox {
			get {
				return _encoderPPRTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_encoderPPRTextBox = value;
			}
		}
		protected virtual System.Windows.Forms.Label encoderPPRLabel2 {
			get {
				return _encoderPPRLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_encoderPPRLabel2 = value;
			}
		}
		protected virtual System.Windows.Forms.Label motorfeedbackLabel {
			get {
				return _motorfeedbackLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_motorfeedbackLabel = value;
			}
		}
		/// <summary>
		/// OnLoad binds this combo to P412 under the same condition as the regulation combo.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterComboBox motorfeedbackComboBox {
			get {
				return _motorfeedbackComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_motorfeedbackComboBox = value;
			}
		}
		private System.Windows.Forms.Label _motorcontrolLabel;
		private System.Windows.Forms.Label _slipcompLabel;
		private System.Windows.Forms.Label _runboostLabel;
		private System.Windows.Forms.Label _startboostLabel;
		private RADrvWizardControls.ParameterComboBox _motorcontrolComboBox;
		private RADrvWizardControls.ParameterComboBox _slipcompComboBox;
		private System.Windows.Forms.Label _breakvoltageLabel;
		private System.Windows.Forms.Label _breakfrequencyLabel;
		private System.Windows.Forms.Label _maxvoltageLabel;
		private RADrvWizardControls.ParameterTextBox _runboostTextBox;
		private RADrvWizardControls.ParameterTextBox _startboostTextBox;
		private RADrvWizardControls.ParameterTextBox _breakvoltageTextBox;
		private RADrvWizardControls.ParameterTextBox _breakfrequencyTextBox;
		private RADrvWizardControls.ParameterTextBox _maxvoltageTextBox;
		private System.Windows.Forms.Label _runboostLabel2;
		private System.Windows.Forms.Label _breakfrequencyLabel2;
		private System.Windows.Forms.Label _startboostLabel2;
		private System.Windows.Forms.Label _maxvoltageLabel2;
		private System.Windows.Forms.Label _breakvoltageLabel2;
		private System.Windows.Forms.Label _titleLabel;
		private System.Windows.Forms.ComboBox _encoderComboBox;
		private System.Windows.Forms.Label _encoderLabel;
		private RADrvWizardControls.ParameterComboBox _regulationComboBox;
		private System.Windows.Forms.Label _regulationLabel;
		private System.Windows.Forms.Panel _selectionsPanel;
		private System.Windows.Forms.Label _encoderPPRLabel;
		private RADrvWizardControls.ParameterTextBox _encoderPPRTextBox;
		private System.Windows.Forms.Label _encoderPPRLabel2;
		private System.Windows.Forms.Label _motorfeedbackLabel;
		private RADrvWizardControls.ParameterComboBox _motorfeedbackComboBox;
		//Required by the Windows Form Designer
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_MotorControl_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.motorcontrolLabel = new System.Windows.Forms.Label();
            this.slipcompLabel = new System.Windows.Forms.Label();
            this.runboostLabel = new System.Windows.Forms.Label();
            this.startboostLabel = new System.Windows.Forms.Label();
            this.motorcontrolComboBox = new RADrvWizardControls.ParameterComboBox();
            this.slipcompComboBox = new RADrvWizardControls.ParameterComboBox();
            this.breakvoltageLabel = new System.Windows.Forms.Label();
            this.breakfrequencyLabel = new System.Windows.Forms.Label();
            this.maxvoltageLabel = new System.Windows.Forms.Label();
            this.runboostTextBox = new RADrvWizardControls.ParameterTextBox();
            this.startboostTextBox = new RADrvWizardControls.ParameterTextBox();
            this.breakvoltageTextBox = new RADrvWizardControls.ParameterTextBox();
            this.breakfrequencyTextBox = new RADrvWizardControls.ParameterTextBox();
            this.maxvoltageTextBox = new RADrvWizardControls.ParameterTextBox();
            this.runboostLabel2 = new System.Windows.Forms.Label();
            this.breakfrequencyLabel2 = new System.Windows.Forms.Label();
            this.startboostLabel2 = new System.Windows.Forms.Label();
            this.maxvoltageLabel2 = new System.Windows.Forms.Label();
            this.breakvoltageLabel2 = new System.Windows.Forms.Label();
            this.encoderLabel = new System.Windows.Forms.Label();
            this.encoderComboBox = new System.Windows.Forms.ComboBox();
            this.regulationComboBox = new RADrvWizardControls.ParameterComboBox();
            this.regulationLabel = new System.Windows.Forms.Label();
            this.selectionsPanel = new System.Windows.Forms.Panel();
            this.motorfeedbackComboBox = new RADrvWizardControls.ParameterComboBox();
            this.motorfeedbackLabel = new System.Windows.Forms.Label();
            this.encoderPPRLabel2 = new System.Windows.Forms.Label();
            this.encoderPPRTextBox = new RADrvWizardControls.ParameterTextBox();
            this.encoderPPRLabel = new System.Windows.Forms.Label();
            this.selectionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // motorcontrolLabel
            // 
            resources.ApplyResources(this.motorcontrolLabel, "motorcontrolLabel");
            this.motorcontrolLabel.Name = "motorcontrolLabel";
            // 
            // slipcompLabel
            // 
            resources.ApplyResources(this.slipcompLabel, "slipcompLabel");
            this.slipcompLabel.Name = "slipcompLabel";
            // 
            // runboostLabel
            // 
            resources.ApplyResources(this.runboostLabel, "runboostLabel");
            this.runboostLabel.Name = "runboostLabel";
            // 
            // startboostLabel
            // 
            resources.ApplyResources(this.startboostLabel, "startboostLabel");
            this.startboostLabel.Name = "startboostLabel";
            // 
            // motorcontrolComboBox
            // 
            this.motorcontrolComboBox.AllowReserved = false;
            this.motorcontrolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.motorcontrolComboBox.HideReserved = true;
            this.motorcontrolComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorcontrolComboBox, "motorcontrolComboBox");
            this.motorcontrolComboBox.Name = "motorcontrolComboBox";
            this.motorcontrolComboBox.ParameterID = new ParameterID(((short)(0)), 53, ParameterType.RealParameter);
            this.motorcontrolComboBox.ParameterNumber = ((short)(53));
            this.motorcontrolComboBox.PortNumber = ((short)(0));
            this.motorcontrolComboBox.SelectedEnum = (-1);
            // 
            // slipcompComboBox
            // 
            this.slipcompComboBox.AllowReserved = false;
            this.slipcompComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.slipcompComboBox.HideReserved = true;
            this.slipcompComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.slipcompComboBox, "slipcompComboBox");
            this.slipcompComboBox.Name = "slipcompComboBox";
            this.slipcompComboBox.ParameterID = new ParameterID(((short)(0)), 80, ParameterType.RealParameter);
            this.slipcompComboBox.ParameterNumber = ((short)(80));
            this.slipcompComboBox.PortNumber = ((short)(0));
            this.slipcompComboBox.SelectedEnum = (-1);
            // 
            // breakvoltageLabel
            // 
            resources.ApplyResources(this.breakvoltageLabel, "breakvoltageLabel");
            this.breakvoltageLabel.Name = "breakvoltageLabel";
            // 
            // breakfrequencyLabel
            // 
            resources.ApplyResources(this.breakfrequencyLabel, "breakfrequencyLabel");
            this.breakfrequencyLabel.Name = "breakfrequencyLabel";
            // 
            // maxvoltageLabel
            // 
            resources.ApplyResources(this.maxvoltageLabel, "maxvoltageLabel");
            this.maxvoltageLabel.Name = "maxvoltageLabel";
            // 
            // runboostTextBox
            // 
            this.runboostTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.runboostTextBox, "runboostTextBox");
            this.runboostTextBox.Name = "runboostTextBox";
            this.runboostTextBox.OverrideParameterBounds = false;
            this.runboostTextBox.ParameterID = new ParameterID(((short)(0)), 70, ParameterType.RealParameter);
            this.runboostTextBox.ParameterNumber = ((short)(70));
            this.runboostTextBox.PortNumber = ((short)(0));
            this.runboostTextBox.UserEngMaxValue = "0";
            this.runboostTextBox.UserEngMinValue = "0";
            this.runboostTextBox.UserInternalMaxValue = 0;
            this.runboostTextBox.UserInternalMinValue = 0;
            // 
            // startboostTextBox
            // 
            this.startboostTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.startboostTextBox, "startboostTextBox");
            this.startboostTextBox.Name = "startboostTextBox";
            this.startboostTextBox.OverrideParameterBounds = false;
            this.startboostTextBox.ParameterID = new ParameterID(((short)(0)), 69, ParameterType.RealParameter);
            this.startboostTextBox.ParameterNumber = ((short)(69));
            this.startboostTextBox.PortNumber = ((short)(0));
            this.startboostTextBox.UserEngMaxValue = "0";
            this.startboostTextBox.UserEngMinValue = "0";
            this.startboostTextBox.UserInternalMaxValue = 0;
            this.startboostTextBox.UserInternalMinValue = 0;
            // 
            // breakvoltageTextBox
            // 
            this.breakvoltageTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.breakvoltageTextBox, "breakvoltageTextBox");
            this.breakvoltageTextBox.Name = "breakvoltageTextBox";
            this.breakvoltageTextBox.OverrideParameterBounds = false;
            this.breakvoltageTextBox.ParameterID = new ParameterID(((short)(0)), 71, ParameterType.RealParameter);
            this.breakvoltageTextBox.ParameterNumber = ((short)(71));
            this.breakvoltageTextBox.PortNumber = ((short)(0));
            this.breakvoltageTextBox.UserEngMaxValue = "0";
            this.breakvoltageTextBox.UserEngMinValue = "0";
            this.breakvoltageTextBox.UserInternalMaxValue = 0;
            this.breakvoltageTextBox.UserInternalMinValue = 0;
            // 
            // breakfrequencyTextBox
            // 
            this.breakfrequencyTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.breakfrequencyTextBox, "breakfrequencyTextBox");
            this.breakfrequencyTextBox.Name = "breakfrequencyTextBox";
            this.breakfrequencyTextBox.OverrideParameterBounds = false;
            this.breakfrequencyTextBox.ParameterID = new ParameterID(((short)(0)), 72, ParameterType.RealParameter);
            this.breakfrequencyTextBox.ParameterNumber = ((short)(72));
            this.breakfrequencyTextBox.PortNumber = ((short)(0));
            this.breakfrequencyTextBox.UserEngMaxValue = "0";
            this.breakfrequencyTextBox.UserEngMinValue = "0";
            this.breakfrequencyTextBox.UserInternalMaxValue = 0;
            this.breakfrequencyTextBox.UserInternalMinValue = 0;
            // 
            // maxvoltageTextBox
            // 
            this.maxvoltageTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.maxvoltageTextBox, "maxvoltageTextBox");
            this.maxvoltageTextBox.Name = "maxvoltageTextBox";
            this.maxvoltageTextBox.OverrideParameterBounds = false;
            this.maxvoltageTextBox.ParameterID = new ParameterID(((short)(0)), 54, ParameterType.RealParameter);
            this.maxvoltageTextBox.ParameterNumber = ((short)(54));
            this.maxvoltageTextBox.PortNumber = ((short)(0));
            this.maxvoltageTextBox.UserEngMaxValue = "0";
            this.maxvoltageTextBox.UserEngMinValue = "0";
            this.maxvoltageTextBox.UserInternalMaxValue = 0;
            this.maxvoltageTextBox.UserInternalMinValue = 0;
            // 
            // runboostLabel2
            // 
            resources.ApplyResources(this.runboostLabel2, "runboostLabel2");
            this.runboostLabel2.Name = "runboostLabel2";
            // 
            // breakfrequencyLabel2
            // 
            resources.ApplyResources(this.breakfrequencyLabel2, "breakfrequencyLabel2");
            this.breakfrequencyLabel2.Name = "breakfrequencyLabel2";
            // 
            // startboostLabel2
            // 
            resources.ApplyResources(this.startboostLabel2, "startboostLabel2");
            this.startboostLabel2.Name = "startboostLabel2";
            // 
            // maxvoltageLabel2
            // 
            resources.ApplyResources(this.maxvoltageLabel2, "maxvoltageLabel2");
            this.maxvoltageLabel2.Name = "maxvoltageLabel2";
            // 
            // breakvoltageLabel2
            // 
            resources.ApplyResources(this.breakvoltageLabel2, "breakvoltageLabel2");
            this.breakvoltageLabel2.Name = "breakvoltageLabel2";
            // 
            // encoderLabel
            // 
            resources.ApplyResources(this.encoderLabel, "encoderLabel");
            this.encoderLabel.Name = "encoderLabel";
            // 
            // encoderComboBox
            // 
            this.encoderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encoderComboBox.Items.AddRange(new object[] {
            resources.GetString("encoderComboBox.Items"),
            resources.GetString("encoderComboBox.Items1")});
            resources.ApplyResources(this.encoderComboBox, "encoderComboBox");
            this.encoderComboBox.Name = "encoderComboBox";
            // 
            // regulationComboBox
            // 
            this.regulationComboBox.AllowReserved = false;
            this.regulationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.regulationComboBox.HideReserved = true;
            this.regulationComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.regulationComboBox, "regulationComboBox");
            this.regulationComboBox.Name = "regulationComboBox";
            this.regulationComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.regulationComboBox.PortNumber = ((short)(0));
            this.regulationComboBox.SelectedEnum = (-1);
            // 
            // regulationLabel
            // 
            resources.ApplyResources(this.regulationLabel, "regulationLabel");
            this.regulationLabel.Name = "regulationLabel";
            // 
            // selectionsPanel
            // 
            this.selectionsPanel.Controls.Add(this.motorfeedbackComboBox);
            this.selectionsPanel.Controls.Add(this.motorfeedbackLabel);
            this.selectionsPanel.Controls.Add(this.encoderPPRLabel2);
            this.selectionsPanel.Controls.Add(this.encoderPPRTextBox);
            this.selectionsPanel.Controls.Add(this.encoderPPRLabel);
            this.selectionsPanel.Controls.Add(this.breakvoltageTextBox);
            this.selectionsPanel.Controls.Add(this.breakfrequencyTextBox);
            this.selectionsPanel.Controls.Add(this.maxvoltageTextBox);
            this.selectionsPanel.Controls.Add(this.runboostLabel2);
            this.selectionsPanel.Controls.Add(this.startboostLabel2);
            this.selectionsPanel.Controls.Add(this.maxvoltageLabel2);
            this.selectionsPanel.Controls.Add(this.breakvoltageLabel2);
            this.selectionsPanel.Controls.Add(this.runboostTextBox);
            this.selectionsPanel.Controls.Add(this.encoderComboBox);
            this.selectionsPanel.Controls.Add(this.regulationComboBox);
            this.selectionsPanel.Controls.Add(this.regulationLabel);
            this.selectionsPanel.Controls.Add(this.slipcompLabel);
            this.selectionsPanel.Controls.Add(this.runboostLabel);
            this.selectionsPanel.Controls.Add(this.startboostLabel);
            this.selectionsPanel.Controls.Add(this.encoderLabel);
            this.selectionsPanel.Controls.Add(this.breakfrequencyLabel2);
            this.selectionsPanel.Controls.Add(this.slipcompComboBox);
            this.selectionsPanel.Controls.Add(this.breakfrequencyLabel);
            this.selectionsPanel.Controls.Add(this.maxvoltageLabel);
            this.selectionsPanel.Controls.Add(this.breakvoltageLabel);
            this.selectionsPanel.Controls.Add(this.startboostTextBox);
            resources.ApplyResources(this.selectionsPanel, "selectionsPanel");
            this.selectionsPanel.Name = "selectionsPanel";
            // 
            // motorfeedbackComboBox
            // 
            this.motorfeedbackComboBox.AllowReserved = false;
            this.motorfeedbackComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.motorfeedbackComboBox.HideReserved = true;
            this.motorfeedbackComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorfeedbackComboBox, "motorfeedbackComboBox");
            this.motorfeedbackComboBox.Name = "motorfeedbackComboBox";
            this.motorfeedbackComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.motorfeedbackComboBox.PortNumber = ((short)(0));
            this.motorfeedbackComboBox.SelectedEnum = (-1);
            // 
            // motorfeedbackLabel
            // 
            resources.ApplyResources(this.motorfeedbackLabel, "motorfeedbackLabel");
            this.motorfeedbackLabel.Name = "motorfeedbackLabel";
            // 
            // encoderPPRLabel2
            // 
            resources.ApplyResources(this.encoderPPRLabel2, "encoderPPRLabel2");
            this.encoderPPRLabel2.Name = "encoderPPRLabel2";
            // 
            // encoderPPRTextBox
            // 
            this.encoderPPRTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.encoderPPRTextBox, "encoderPPRTextBox");
            this.encoderPPRTextBox.Name = "encoderPPRTextBox";
            this.encoderPPRTextBox.OverrideParameterBounds = false;
            this.encoderPPRTextBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.encoderPPRTextBox.PortNumber = ((short)(0));
            this.encoderPPRTextBox.UserEngMaxValue = "0";
            this.encoderPPRTextBox.UserEngMinValue = "0";
            this.encoderPPRTextBox.UserInternalMaxValue = 0;
            this.encoderPPRTextBox.UserInternalMinValue = 0;
            // 
            // encoderPPRLabel
            // 
            resources.ApplyResources(this.encoderPPRLabel, "encoderPPRLabel");
            this.encoderPPRLabel.Name = "encoderPPRLabel";
            // 
            // PF70_PF70EC_MotorControl_Page
            // 
            this.Controls.Add(this.selectionsPanel);
            this.Controls.Add(this.motorcontrolComboBox);
            this.Controls.Add(this.motorcontrolLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF70_PF70EC_MotorControl_Page";
            resources.ApplyResources(this, "$this");
            this.selectionsPanel.ResumeLayout(false);
            this.selectionsPanel.PerformLayout();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Reads the hardware identity first, because the label text, the encoder group and the
		/// limits all depend on the family code and revision.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			int family;
			int brand;

			base.OnLoad(e);

			// At design time the method skips all access to the device and the wizard, leaving
			// only the base load.
			if (!DesignMode) {
				//Detect hardware here and fill the combo boxes accordingly.

				this.DeviceAccessObj.GetFamilyCode(this.portNumber, out family);

				// Zero is the starting value before GetProductRev fills the out parameters, and
				// the P88 group test compares majorRev against 2.
				int majorRev = 0;
                int minorRev = 0;

				string hardware;

                this.DeviceAccessObj.GetProductRev(this.portNumber, out majorRev, out minorRev, out hardware);
				this.DeviceAccessObj.GetBrandCode(this.portNumber, out brand);

				//Question on SlipCompensation or Speed Select
				if (family == 0x30) {
					// Family 0x30 relabels the P80 combo as speed mode and 0x32 as feedback
					// select; other families keep the label text from resources.
					this.slipcompLabel.Text = My.Resources.PF70_PF70EC_MotorControl_Page2.SpeedMode;
				} else if (family == 0x32) {
					this.slipcompLabel.Text = My.Resources.PF70_PF70EC_MotorControl_Page2.FeedbackSelect;
				}

				//add tooltips
				//choose motor control method, sets menu selections
				this.Wizard.WizardToolTip.SetToolTip(this.motorcontrolLabel, "[P53 - " + this.Wizard.GetCachedParameter(this.portNumber, 53).pi.strName + "]");
				//Speed Mode
				this.Wizard.WizardToolTip.SetToolTip(this.slipcompLabel, "[P80 - " + this.Wizard.GetCachedParameter(this.portNumber, 80).pi.strName + "]");
				//speed feedback
				this.Wizard.WizardToolTip.SetToolTip(this.encoderLabel, "[P80 - " + this.Wizard.GetCachedParameter(this.portNumber, 80).pi.strName + "]");

				//if PF70EC, which has regulation
				if (family == 0x32 & majorRev >= 2) {
                    // The numbers are set before Initialize is called, so these three controls are
                    // initialized against P88, P413 and P412 rather than the 0 from
                    // InitializeComponent.
                    this.regulationComboBox.ParameterNumber = 88;
                    this.encoderPPRTextBox.ParameterNumber = 413;
                    this.motorfeedbackComboBox.ParameterNumber = 412;
					this.regulationComboBox.Initialize();
					this.encoderPPRTextBox.Initialize();
					this.motorfeedbackComboBox.Initialize();
					// These three tooltips exist only on hardware that has the regulation group,
					// because they read cached P88, P412 and P413.
					this.Wizard.WizardToolTip.SetToolTip(this.regulationLabel, "[P88 - " + this.Wizard.GetCachedParameter(this.portNumber, 88).pi.strName + "]");
					this.Wizard.WizardToolTip.SetToolTip(this.motorfeedbackLabel, "[P412 - " + this.Wizard.GetCachedParameter(this.portNumber, 412).pi.strName + "]");
					this.Wizard.WizardToolTip.SetToolTip(this.encoderPPRLabel, "[P413 - " + this.Wizard.GetCachedParameter(this.portNumber, 413).pi.strName + "]");
					// The encoder choice starts at index 0 when the cached P80 value is 3, and at
					// index 1 otherwise.
					if (this.Wizard.GetCachedParameter(this.portNumber, 80).pi.nValue == 3) {
						// Setting SelectedIndex raises encoderComboBox_SelectedIndexChanged, which
						// only writes P80 back to the cache once WizardPageLoaded is true.
						this.encoderComboBox.SelectedIndex = 0;
					} else {
						this.encoderComboBox.SelectedIndex = 1;
					}
				} else {
					// Other hardware hides the encoder and regulation group. Clearing Enabled
					// matters as well, because ApplyChanges and GetPendingChanges test
					// encoderComboBox.Enabled before adding P80.
					this.encoderLabel.Visible = false;
					this.regulationLabel.Visible = false;
					this.encoderComboBox.Visible = false;
					this.encoderComboBox.Enabled = false;
                    this.regulationComboBox.Visible = false;
                    this.regulationComboBox.Enabled = false;
                    this.encoderPPRTextBox.Visible = false;
                    this.encoderPPRTextBox.Enabled = false;
					this.encoderPPRLabel.Visible = false;
					this.encoderPPRLabel2.Visible = false;
                    this.motorfeedbackComboBox.Enabled = false;
					this.motorfeedbackComboBox.Visible = false;
					this.motorfeedbackLabel.Visible = false;
				}


				//The page is not modified.
				this.Dirty = false;

				//V/Hz parameter tool tips
				this.Wizard.WizardToolTip.SetToolTip(this.runboostLabel, "[P70 - " + this.Wizard.GetCachedParameter(this.portNumber, 70).pi.strName + "]");
				// Each tooltip shows the parameter number and the name read from the wizard's
				// cached copy of that parameter.
				this.Wizard.WizardToolTip.SetToolTip(this.startboostLabel, "[P69 - " + this.Wizard.GetCachedParameter(this.portNumber, 69).pi.strName + "]");
				this.Wizard.WizardToolTip.SetToolTip(this.breakvoltageLabel, "[P71 - " + this.Wizard.GetCachedParameter(this.portNumber, 71).pi.strName + "]");
				this.Wizard.WizardToolTip.SetToolTip(this.breakfrequencyLabel, "[P72 - " + this.Wizard.GetCachedParameter(this.portNumber, 72).pi.strName + "]");
				this.Wizard.WizardToolTip.SetToolTip(this.maxvoltageLabel, "[P54 - " + this.Wizard.GetCachedParameter(this.portNumber, 54).pi.strName + "]");

				//We enforce the limitation
				this.runboostTextBox.OverrideParameterBounds = true;
				// InitializeComponent leaves these flags false and sets the user limits to "0".
				// They are switched on here, just before ModifyMinMax writes real limits into
				// UserEngMaxValue and UserEngMinValue.
				this.startboostTextBox.OverrideParameterBounds = true;
				this.breakvoltageTextBox.OverrideParameterBounds = true;
				this.breakfrequencyTextBox.OverrideParameterBounds = true;
				this.maxvoltageTextBox.OverrideParameterBounds = true;

				// Limits are computed here at load and again on every IsPageLegal call, so they
				// follow later changes to cached P27, P41 and P55.
				this.ModifyMinMax();

			}

		}

		/// <summary>
		/// Refreshes the limits before base validation runs. This can clamp a cached value and mark
		/// its text box, so calling this method can change page data.
		/// </summary>
		public override bool IsPageLegal()
		{
			this.ModifyMinMax();

			return base.IsPageLegal();
		}


		/// <summary>
		/// A page that never loaded returns an empty WriteResult without writing anything.
		/// Otherwise the base writes the bound controls first. If they have no major errors and the
		/// encoder combo is enabled, the cached P80 internal value is also written, and both
		/// results are combined with +.
		/// </summary>
		public override RADrvWizardControls.WriteResult ApplyChanges()
		{
			RADrvWizardControls.WriteResult WRetVal;
			RADrvWizardControls.WriteResult enable;

			if (!this.WizardPageLoaded) {
				WRetVal = new RADrvWizardControls.WriteResult();
			} else {
				WRetVal = base.ApplyChanges();
				if (!WRetVal.HasMajorErrors) {
					if (this.encoderComboBox.Enabled) {
						enable = base.Wizard.WriteInternalValueToParameter(this.Wizard.GetCachedParameter(portNumber, 80).pi.nValue, 80, portNumber, false);
						WRetVal = WRetVal + enable;
					}
				}
			}


			return WRetVal;
		}

		/// <summary>
		/// Uses the same Enabled test as ApplyChanges, so the pending list shows P80 exactly when
		/// ApplyChanges would write it.
		/// </summary>
		public override System.Collections.ArrayList GetPendingChanges()
		{
			System.Collections.ArrayList retVal = new System.Collections.ArrayList();
			retVal.AddRange(base.GetPendingChanges());

			if (this.encoderComboBox.Enabled) {
				retVal.AddRange(this.Wizard.GetPendingChangesForParameterRawValue(80, this.Wizard.GetCachedParameter(portNumber, 80).pi.nValue));
			}

			return retVal;
		}

		/// <summary>
		/// ToggleMotorControl runs after the base has loaded the parameter values, so the enabled
		/// states match the P53 selection that is now shown.
		/// </summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			this.ToggleMotorControl();
		}

		#region Measures
		protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0) {
				if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, (int)myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax)) {
					this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_MotorControl_Page2.NewMaxChange, this.Wizard.GetCachedParameter(portNumber, (int)myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
                    Wizard.SetCachedParameter(portNumber, (int)myTextBox.ParameterNumber, newMax);
				} else if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, (int)myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin)) {
					this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_MotorControl_Page2.NewMinChange, this.Wizard.GetCachedParameter(portNumber, (int)myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
                    Wizard.SetCachedParameter(portNumber, (int)myTextBox.ParameterNumber, newMin);
				}

				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		/// <summary>
		/// Adjust limits on parameters once we know the voltage rating and such that we're connected to.
		/// </summary>
		protected void ModifyMinMax()
		{
			// Online, the maximum voltage range runs from 25% of P27 up to P27's engineering
			// value. Offline, the rated voltage is taken from the device configuration text
			// instead.
			bool online;
			this.DeviceAccessObj.IsDeviceOnline(out online);

			RADrvWizardControls.ParameterTextBox textBox;
			string ConfigText;
			if (online) {
				textBox = this.maxvoltageTextBox;
				// The minimum comes from P27's internal value times 0.25, rounded and converted
				// with P27's own scaling.
				SetMinMax(ref textBox, this.Wizard.GetCachedParameter(portNumber, 27).piEng.strEngValue, MultInternaltoEng(27, .25));
				this.maxvoltageTextBox = textBox;
			} else {
				//must flatfile, use DriveConfigTestString
				this.DeviceAccessObj.GetDeviceConfigurationText(portNumber, out ConfigText);
				// IndexOf must be greater than 0, so text with no "V" and text starting with "V"
				// are both rejected. Text such as "480V..." yields "480", which gives a maximum of
				// "480" and a minimum of "120".
				string RatedVoltage = "0";
				//Check to see if "V" (volt designator) exists in the config string 
				if (ConfigText.IndexOf("V") > 0) {
					//take string from 0 to VoltCharLoc which should be the device's rated voltage
					RatedVoltage = ConfigText.Substring(0, ConfigText.IndexOf("V"));
					// If the text before "V" is not numeric, or there is no usable "V", only the
					// maximum voltage box has its override turned back off, and no limits are
					// written for it.
					if (Microsoft.VisualBasic.Information.IsNumeric(RatedVoltage)) {
						textBox = this.maxvoltageTextBox;
						this.SetMinMax(ref textBox, RatedVoltage, Convert.ToString(Convert.ToDouble(RatedVoltage) * .25));
						this.maxvoltageTextBox = textBox;
					} else {
						maxvoltageTextBox.OverrideParameterBounds = false;
					}
				} else {
					maxvoltageTextBox.OverrideParameterBounds = false;
				}
			}


			//Same on offline and online
			//This code depends on actual value of the boost parameter
			textBox = this.runboostTextBox;
			// Both boost boxes are limited to 0 up to 25% of P41, converted with P41's scaling.
			this.SetMinMax(ref textBox, MultInternaltoEng(41, .25), Convert.ToString(0));
			this.runboostTextBox = textBox;
			textBox = this.startboostTextBox;
			this.SetMinMax(ref textBox, MultInternaltoEng(41, .25), Convert.ToString(0));
			this.startboostTextBox = textBox;

			//This code depends on actual value of the voltage parameter.
			textBox = this.breakvoltageTextBox;
			// Break voltage may range from 0 up to P41's current engineering value.
			this.SetMinMax(ref textBox, Wizard.GetCachedParameter(portNumber, 41).piEng.strEngValue, Convert.ToString(0));
			this.breakvoltageTextBox = textBox;

			//This code depends on actual value of the broken frequency parameter.
			textBox = this.breakfrequencyTextBox;
			// Break frequency may range from 0 up to P55's current engineering value.
			this.SetMinMax(ref textBox, this.Wizard.GetCachedParameter(portNumber, 55).piEng.strEngValue, Convert.ToString(0));
			this.breakfrequencyTextBox = textBox;

		}

		/// <summary>
		/// Only the five V/Hz text box setters attach this handler, so sender is always one of
		/// those controls.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			//Take out the info error symbol and clear the tooltip on the control pointed by sender
			this.Wizard.WizardInfoProvider.SetError((Control)sender, "");
		}

		/// <summary>
		/// Takes a parameter's internal value and modifies it with a multiplication factor to return an engineering value.  This is used for boost params equal to 25% of V rating, etc.
		/// </summary>
		/// <param name="Parameter"></param>
		/// <param name="MultFactor"></param>
		/// <returns></returns>
		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
			// Scales the cached internal value, then rounds it with Math.Round, which rounds
			// halves to the even neighbour. For example, 230 × 0.25 = 57.5 becomes 58. The checked
			// cast throws OverflowException if the result falls outside the int range. The device
			// then converts the scaled internal value to an engineering string using the
			// parameter's own scaling.
			string strEngValue = "";
			int intInternalVal = checked((int)Math.Round(Wizard.GetCachedParameter(this.portNumber, Parameter).pi.nValue * MultFactor));

			this.DeviceAccessObj.ConvertParameterInternalValueToEngineer(this.portNumber, Parameter, intInternalVal, out strEngValue);
			return strEngValue;
		}

		#endregion

		#region Custom logic
		/// <summary>
		/// Each change to the P53 selection re-applies the enable rules and, through
		/// ToggleMotorControl, revalidates the page.
		/// </summary>
		protected void motorcontrolComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ToggleMotorControl();

		}

		/// <summary>
		/// Turn off/on parameters that depend on motor control method.
		/// </summary>
		protected void ToggleMotorControl()
		{
			// EnumValue is read by late binding from the selected item. Nothing is toggled unless
			// an item is selected and its EnumValue is between 0 and 4; IsPageLegal still runs in
			// every case.
			if (this.motorcontrolComboBox.SelectedIndex >= 0 && Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectGreaterEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 0, false), Operators.CompareObjectLessEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 4, false)))) {
				// Values 0, 1 and 3 disable the start boost, break point, maximum voltage and
				// encoder group. Among these, only 3 keeps run boost enabled.
				if (Conversions.ToBoolean(Operators.OrObject(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 0, false)), Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 3, false)))) {
					this.startboostTextBox.Enabled = false;
					this.breakvoltageTextBox.Enabled = false;
					this.breakfrequencyTextBox.Enabled = false;
					this.maxvoltageTextBox.Enabled = false;
					this.startboostLabel.Enabled = false;
					this.startboostLabel2.Enabled = false;
					this.breakvoltageLabel.Enabled = false;
					this.breakvoltageLabel2.Enabled = false;
					this.breakfrequencyLabel.Enabled = false;
					this.breakfrequencyLabel2.Enabled = false;
					this.maxvoltageLabel.Enabled = false;
					this.maxvoltageLabel2.Enabled = false;
					this.encoderComboBox.Enabled = false;
					this.regulationComboBox.Enabled = false;
					this.encoderLabel.Enabled = false;
					this.regulationLabel.Enabled = false;
					this.encoderPPRLabel.Enabled = false;
					this.encoderPPRLabel2.Enabled = false;
                    this.encoderPPRTextBox.Enabled = false;
                    this.motorfeedbackComboBox.Enabled = false;
					this.motorfeedbackLabel.Enabled = false;
					if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 3, false)) {
						this.runboostTextBox.Enabled = true;
						this.runboostLabel.Enabled = true;
						this.runboostLabel2.Enabled = true;
					} else {
						this.runboostTextBox.Enabled = false;
						this.runboostLabel.Enabled = false;
						this.runboostLabel2.Enabled = false;
					}
				} else if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 4, false)) {
					this.runboostTextBox.Enabled = false;
					this.startboostTextBox.Enabled = false;
					this.breakvoltageTextBox.Enabled = false;
					this.breakfrequencyTextBox.Enabled = false;
					this.maxvoltageTextBox.Enabled = false;
					this.runboostLabel.Enabled = false;
					this.runboostLabel2.Enabled = false;
					this.startboostLabel.Enabled = false;
					this.startboostLabel2.Enabled = false;
					this.breakvoltageLabel.Enabled = false;
					this.breakvoltageLabel2.Enabled = false;
					this.breakfrequencyLabel.Enabled = false;
					this.breakfrequencyLabel2.Enabled = false;
					this.maxvoltageLabel.Enabled = false;
					this.maxvoltageLabel2.Enabled = false;
					this.encoderComboBox.Enabled = true;
					this.regulationComboBox.Enabled = true;
					this.encoderLabel.Enabled = true;
					this.regulationLabel.Enabled = true;
					// Index 0 is the choice that sets P80 to 3. Only that choice enables PPR and
					// motor feedback.
					if (this.encoderComboBox.SelectedIndex == 0) {
						this.encoderPPRLabel.Enabled = true;
						this.encoderPPRLabel2.Enabled = true;
                        this.encoderPPRTextBox.Enabled = true;
						this.motorfeedbackComboBox.Enabled = true;
						this.motorfeedbackLabel.Enabled = true;
					} else {
						this.encoderPPRLabel.Enabled = false;
						this.encoderPPRLabel2.Enabled = false;
                        this.encoderPPRTextBox.Enabled = false;
						this.motorfeedbackComboBox.Enabled = false;
						this.motorfeedbackLabel.Enabled = false;
					}
				} else {
					// The remaining value, 2, enables every V/Hz field and disables the whole
					// encoder group.
					this.runboostTextBox.Enabled = true;
					this.startboostTextBox.Enabled = true;
					this.breakvoltageTextBox.Enabled = true;
					this.breakfrequencyTextBox.Enabled = true;
					this.maxvoltageTextBox.Enabled = true;
					this.runboostLabel.Enabled = true;
					this.runboostLabel2.Enabled = true;
					this.startboostLabel.Enabled = true;
					this.startboostLabel2.Enabled = true;
					this.breakvoltageLabel.Enabled = true;
					this.breakvoltageLabel2.Enabled = true;
					this.breakfrequencyLabel.Enabled = true;
					this.breakfrequencyLabel2.Enabled = true;
					this.maxvoltageLabel.Enabled = true;
					this.maxvoltageLabel2.Enabled = true;
					this.encoderComboBox.Enabled = false;
					this.regulationComboBox.Enabled = false;
					this.encoderLabel.Enabled = false;
					this.regulationLabel.Enabled = false;
					this.encoderPPRLabel.Enabled = false;
					this.encoderPPRLabel2.Enabled = false;
                    this.encoderPPRTextBox.Enabled = false;
					this.motorfeedbackComboBox.Enabled = false;
					this.motorfeedbackLabel.Enabled = false;
				}
				// Slip compensation is disabled for values 1 and 4 and enabled for 0, 2 and 3. For
				// example, value 3 enables both run boost and slip compensation.
				if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 4, false)))) {
					this.slipcompComboBox.Enabled = false;
					this.slipcompLabel.Enabled = false;
				} else {
					this.slipcompComboBox.Enabled = true;
					this.slipcompLabel.Enabled = true;
				}
			}
			// Re-running validation here also recomputes the limits through ModifyMinMax after
			// each toggle.
			this.IsPageLegal();
		}

		/// <summary>
		/// Changes only the cached P80, which is later written by ApplyChanges. The gate on
		/// WizardPageLoaded stops the index set during OnLoad from overwriting the cached value.
		/// </summary>
		protected void encoderComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// handling for encoder speed feedback
			// two speed feedback types
			// encoder single or dual channel feedback - P80 = 3

			if (this.encoderComboBox.Enabled & this.WizardPageLoaded) {
				// Any index other than 0, including -1 for no selection, stores 1 in P80.
				if (this.encoderComboBox.SelectedIndex == 0) {
					this.Wizard.GetCachedParameter(this.portNumber, 80).SetInternalValue(3);
				} else {
					this.Wizard.GetCachedParameter(this.portNumber, 80).SetInternalValue(1);
				}
				// This repeats the enable rule that ToggleMotorControl applies for motor control
				// value 4, so the PPR and feedback controls follow the encoder choice directly.
				if (this.encoderComboBox.SelectedIndex == 0) {
					this.encoderPPRLabel.Enabled = true;
					this.encoderPPRLabel2.Enabled = true;
                    this.encoderPPRTextBox.Enabled = true;
					this.motorfeedbackComboBox.Enabled = true;
					this.motorfeedbackLabel.Enabled = true;
				} else {
					this.encoderPPRLabel.Enabled = false;
					this.encoderPPRLabel2.Enabled = false;
                    this.encoderPPRTextBox.Enabled = false;
					this.motorfeedbackComboBox.Enabled = false;
					this.motorfeedbackLabel.Enabled = false;
				}
			}
		}

		#endregion
	}

}

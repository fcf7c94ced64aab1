/*
 * Edits motor-control drive parameters for one port. The P125 combo box sits on the page, while
 * the P84 combo box and the text boxes for P85–P88 and P114 sit in a panel. The parameterized
 * constructor copies the wizard's port into every bound control after designer setup. A change of
 * selection in the P125 combo runs ToggleMotorControl, which enables or disables the boost,
 * voltage and frequency group and then calls IsPageLegal. IsPageLegal recomputes the max-voltage
 * bounds from the device configuration text through ModifyMinMax and SetMinMax. Typing in any of
 * the four voltage or frequency boxes clears the error mark shown on that box.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using RADrvWizardControls;
namespace PF40PStartupWizard
{
	/// <summary>
	/// The class is not partial, so Wizard, DeviceAccessObj and portNumber, used below without
	/// being declared here, come from WizardPage.
	/// </summary>
	public class PF40P_MotorControl_Page : WizardPage
	{

		/// <summary>
		/// Holds designer-created components; Dispose releases it only when it is non-null and
		/// disposal is explicit.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Each backing field is reached through the property of the same name. Assign through the
		/// property, because some setters move event handlers from the old control to the new one.
		/// </summary>
		[AccessedThroughProperty("torqperfmodeLabel")]
		private Label _torqperfmodeLabel;
		[AccessedThroughProperty("boostselectLabel")]
		private Label _boostselectLabel;
		[AccessedThroughProperty("startboostLabel")]
		private Label _startboostLabel;
		[AccessedThroughProperty("torqperfmodeComboBox")]
		private ParameterComboBox _torqperfmodeComboBox;
		[AccessedThroughProperty("breakvoltageLabel")]
		private Label _breakvoltageLabel;
		[AccessedThroughProperty("breakfrequencyLabel")]
		private Label _breakfrequencyLabel;
		[AccessedThroughProperty("maxvoltageLabel")]
		private Label _maxvoltageLabel;
		[AccessedThroughProperty("startboostTextBox")]
		private ParameterTextBox _startboostTextBox;
		[AccessedThroughProperty("breakvoltageTextBox")]
		private ParameterTextBox _breakvoltageTextBox;
		[AccessedThroughProperty("breakfrequencyTextBox")]
		private ParameterTextBox _breakfrequencyTextBox;
		[AccessedThroughProperty("maxvoltageTextBox")]
		private ParameterTextBox _maxvoltageTextBox;
		[AccessedThroughProperty("breakfrequencyLabel2")]
		private Label _breakfrequencyLabel2;
		[AccessedThroughProperty("startboostLabel2")]
		private Label _startboostLabel2;
		[AccessedThroughProperty("maxvoltageLabel2")]
		private Label _maxvoltageLabel2;
		[AccessedThroughProperty("breakvoltageLabel2")]
		private Label _breakvoltageLabel2;
		[AccessedThroughProperty("titleLabel")]
		private Label _titleLabel;
		[AccessedThroughProperty("selectionsPanel")]
		private Panel _selectionsPanel;
		[AccessedThroughProperty("slipHertzLabel")]
		private Label _slipHertzLabel;
		[AccessedThroughProperty("slipHertzTextBox")]
		private ParameterTextBox _slipHertzTextBox;
		[AccessedThroughProperty("boostselectComboBox")]
		private ParameterComboBox _boostselectComboBox;
		[AccessedThroughProperty("slipHertzLabel2")]
		private Label _slipHertzLabel2;

#region Public Methods

		/// <summary>
		/// Designer constructor: each bound control keeps the port 0 that InitializeComponent
		/// assigns.
		/// </summary>
		public PF40P_MotorControl_Page()
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Add any initialization after the InitializeComponent() call

		}

		/// <summary>
		/// The cast requires the parent to be a PF40PStartupWizard; any other TreeWizardForm throws
		/// InvalidCastException here.
		/// </summary>
		public PF40P_MotorControl_Page(TreeWizardForm parent)
		{


			InitializeComponent();

			//Sets proper port
			portNumber = ((PF40PStartupWizard)parent).m_Port;
			// Must follow InitializeComponent, which resets every PortNumber to 0; reversing the
			// order would bind all seven controls to port 0.
			torqperfmodeComboBox.PortNumber = portNumber;
			startboostTextBox.PortNumber = portNumber;
			breakvoltageTextBox.PortNumber = portNumber;
			breakfrequencyTextBox.PortNumber = portNumber;
			maxvoltageTextBox.PortNumber = portNumber;
			boostselectComboBox.PortNumber = portNumber;
			slipHertzTextBox.PortNumber = portNumber;

		}

#endregion


#region Windows Form Designer generated code

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// On the finalizer path (disposing false), only the base class runs.
			if (disposing) {
				if ((components != null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		protected virtual Label torqperfmodeLabel
		{
			get
			{
				return _torqperfmodeLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_torqperfmodeLabel = value;
			}
		}

		protected virtual Label boostselectLabel
		{
			get
			{
				return _boostselectLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_boostselectLabel = value;
			}
		}

		protected virtual Label startboostLabel
		{
			get
			{
				return _startboostLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_startboostLabel = value;
			}
		}

		protected virtual ParameterComboBox torqperfmodeComboBox
		{
			get
			{
				return _torqperfmodeComboBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Unhooks the handler from the control being replaced before the field changes,
				// then hooks it onto the new one. A swapped-out box therefore stops driving
				// ToggleMotorControl, and the new box is subscribed once.
				EventHandler handler = motorcontrolComboBox_SelectedIndexChanged;
				var _torqperfmodeComboBox = this._torqperfmodeComboBox;
				if (_torqperfmodeComboBox != null) {
					_torqperfmodeComboBox.SelectedIndexChanged -= handler;
				}
				this._torqperfmodeComboBox = value;
				_torqperfmodeComboBox = this._torqperfmodeComboBox;
				if (_torqperfmodeComboBox != null) {
					_torqperfmodeComboBox.SelectedIndexChanged += handler;
				}
			}
		}

		protected virtual Label breakvoltageLabel
		{
			get
			{
				return _breakvoltageLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_breakvoltageLabel = value;
			}
		}

		protected virtual Label breakfrequencyLabel
		{
			get
			{
				return _breakfrequencyLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_breakfrequencyLabel = value;
			}
		}

		protected virtual Label maxvoltageLabel
		{
			get
			{
				return _maxvoltageLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_maxvoltageLabel = value;
			}
		}

		protected virtual ParameterTextBox startboostTextBox
		{
			get
			{
				return _startboostTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same swap pattern with TextChanged, so editing the box clears its error mark.
				EventHandler handler = UnsetInfoDueToTextChanged;
				var _startboostTextBox = this._startboostTextBox;
				if (_startboostTextBox != null) {
					_startboostTextBox.TextChanged -= handler;
				}
				this._startboostTextBox = value;
				_startboostTextBox = this._startboostTextBox;
				if (_startboostTextBox != null) {
					_startboostTextBox.TextChanged += handler;
				}
			}
		}

		protected virtual ParameterTextBox breakvoltageTextBox
		{
			get
			{
				return _breakvoltageTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = UnsetInfoDueToTextChanged;
				var _breakvoltageTextBox = this._breakvoltageTextBox;
				if (_breakvoltageTextBox != null) {
					_breakvoltageTextBox.TextChanged -= handler;
				}
				this._breakvoltageTextBox = value;
				_breakvoltageTextBox = this._breakvoltageTextBox;
				if (_breakvoltageTextBox != null) {
					_breakvoltageTextBox.TextChanged += handler;
				}
			}
		}

		protected virtual ParameterTextBox breakfrequencyTextBox
		{
			get
			{
				return _breakfrequencyTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = UnsetInfoDueToTextChanged;
				var _breakfrequencyTextBox = this._breakfrequencyTextBox;
				if (_breakfrequencyTextBox != null) {
					_breakfrequencyTextBox.TextChanged -= handler;
				}
				this._breakfrequencyTextBox = value;
				_breakfrequencyTextBox = this._breakfrequencyTextBox;
				if (_breakfrequencyTextBox != null) {
					_breakfrequencyTextBox.TextChanged += handler;
				}
			}
		}

		protected virtual ParameterTextBox maxvoltageTextBox
		{
			get
			{
				return _maxvoltageTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = UnsetInfoDueToTextChanged;
				var _maxvoltageTextBox = this._maxvoltageTextBox;
				if (_maxvoltageTextBox != null) {
					_maxvoltageTextBox.TextChanged -= handler;
				}
				this._maxvoltageTextBox = value;
				_maxvoltageTextBox = this._maxvoltageTextBox;
				if (_maxvoltageTextBox != null) {
					_maxvoltageTextBox.TextChanged += handler;
				}
			}
		}

		protected virtual Label breakfrequencyLabel2
		{
			get
			{
				return _breakfrequencyLabel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_breakfrequencyLabel2 = value;
			}
		}

		protected virtual Label startboostLabel2
		{
			get
			{
				return _startboostLabel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_startboostLabel2 = value;
			}
		}

		protected virtual Label maxvoltageLabel2
		{
			get
			{
				return _maxvoltageLabel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_maxvoltageLabel2 = value;
			}
		}

		protected virtual Label breakvoltageLabel2
		{
			get
			{
				return _breakvoltageLabel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_breakvoltageLabel2 = value;
			}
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

		protected virtual Panel selectionsPanel
		{
			get
			{
				return _selectionsPanel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_selectionsPanel = value;
			}
		}

		protected virtual Label slipHertzLabel
		{
			get
			{
				return _slipHertzLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_slipHertzLabel = value;
			}
		}

		protected virtual ParameterTextBox slipHertzTextBox
		{
			get
			{
				return _slipHertzTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// This setter attaches no handler, so an error set on the slip box is not cleared
				// by typing in it.
				_slipHertzTextBox = value;
			}
		}

		internal virtual ParameterComboBox boostselectComboBox
		{
			get
			{
				return _boostselectComboBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_boostselectComboBox = value;
			}
		}

		protected virtual Label slipHertzLabel2
		{
			get
			{
				return _slipHertzLabel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_slipHertzLabel2 = value;
			}
		}
		//Do not modify!  Method is required for Windows Forms Designer support.
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40P_MotorControl_Page));
			titleLabel = new Label();
			torqperfmodeLabel = new Label();
			boostselectLabel = new Label();
			startboostLabel = new Label();
			torqperfmodeComboBox = new ParameterComboBox();
			breakvoltageLabel = new Label();
			breakfrequencyLabel = new Label();
			maxvoltageLabel = new Label();
			startboostTextBox = new ParameterTextBox();
			breakvoltageTextBox = new ParameterTextBox();
			breakfrequencyTextBox = new ParameterTextBox();
			maxvoltageTextBox = new ParameterTextBox();
			breakfrequencyLabel2 = new Label();
			startboostLabel2 = new Label();
			maxvoltageLabel2 = new Label();
			breakvoltageLabel2 = new Label();
			selectionsPanel = new Panel();
			boostselectComboBox = new ParameterComboBox();
			slipHertzLabel2 = new Label();
			slipHertzTextBox = new ParameterTextBox();
			slipHertzLabel = new Label();
			selectionsPanel.SuspendLayout();
			SuspendLayout();
			//
			//titleLabel
			//
			titleLabel.AccessibleDescription = null;
			titleLabel.AccessibleName = null;
			resources.ApplyResources(titleLabel, "titleLabel");
			titleLabel.Name = "titleLabel";
			//
			//torqperfmodeLabel
			//
			torqperfmodeLabel.AccessibleDescription = null;
			torqperfmodeLabel.AccessibleName = null;
			resources.ApplyResources(torqperfmodeLabel, "torqperfmodeLabel");
			torqperfmodeLabel.Font = null;
			torqperfmodeLabel.Name = "torqperfmodeLabel";
			//
			//boostselectLabel
			//
			boostselectLabel.AccessibleDescription = null;
			boostselectLabel.AccessibleName = null;
			resources.ApplyResources(boostselectLabel, "boostselectLabel");
			boostselectLabel.Font = null;
			boostselectLabel.Name = "boostselectLabel";
			//
			//startboostLabel
			//
			startboostLabel.AccessibleDescription = null;
			startboostLabel.AccessibleName = null;
			resources.ApplyResources(startboostLabel, "startboostLabel");
			startboostLabel.Font = null;
			startboostLabel.Name = "startboostLabel";
			//
			//torqperfmodeComboBox
			//
			torqperfmodeComboBox.AccessibleDescription = null;
			torqperfmodeComboBox.AccessibleName = null;
			torqperfmodeComboBox.AllowReserved = false;
			resources.ApplyResources(torqperfmodeComboBox, "torqperfmodeComboBox");
			torqperfmodeComboBox.BackgroundImage = null;
			torqperfmodeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			torqperfmodeComboBox.Font = null;
			torqperfmodeComboBox.HideReserved = true;
			torqperfmodeComboBox.KeepFocusWhenInvalid = false;
			torqperfmodeComboBox.Name = "torqperfmodeComboBox";
			torqperfmodeComboBox.ParameterNumber = 125;
			torqperfmodeComboBox.PortNumber = Convert.ToUInt16(0);
			torqperfmodeComboBox.SelectedEnum = -1;
			//
			//breakvoltageLabel
			//
			breakvoltageLabel.AccessibleDescription = null;
			breakvoltageLabel.AccessibleName = null;
			resources.ApplyResources(breakvoltageLabel, "breakvoltageLabel");
			breakvoltageLabel.Font = null;
			breakvoltageLabel.Name = "breakvoltageLabel";
			//
			//breakfrequencyLabel
			//
			breakfrequencyLabel.AccessibleDescription = null;
			breakfrequencyLabel.AccessibleName = null;
			resources.ApplyResources(breakfrequencyLabel, "breakfrequencyLabel");
			breakfrequencyLabel.Font = null;
			breakfrequencyLabel.Name = "breakfrequencyLabel";
			//
			//maxvoltageLabel
			//
			maxvoltageLabel.AccessibleDescription = null;
			maxvoltageLabel.AccessibleName = null;
			resources.ApplyResources(maxvoltageLabel, "maxvoltageLabel");
			maxvoltageLabel.Font = null;
			maxvoltageLabel.Name = "maxvoltageLabel";
			//
			//startboostTextBox
			//
			startboostTextBox.AccessibleDescription = null;
			startboostTextBox.AccessibleName = null;
			resources.ApplyResources(startboostTextBox, "startboostTextBox");
			startboostTextBox.BackgroundImage = null;
			startboostTextBox.Font = null;
			startboostTextBox.KeepFocusWhenInvalid = false;
			startboostTextBox.Name = "startboostTextBox";
			startboostTextBox.OverrideParameterBounds = false;
			startboostTextBox.ParameterNumber = 85;
			startboostTextBox.PortNumber = Convert.ToUInt16(0);
			startboostTextBox.UserEngMaxValue = "0";
			startboostTextBox.UserEngMinValue = "0";
			startboostTextBox.UserInternalMaxValue = 0;
			startboostTextBox.UserInternalMinValue = 0;
			//
			//breakvoltageTextBox
			//
			breakvoltageTextBox.AccessibleDescription = null;
			breakvoltageTextBox.AccessibleName = null;
			resources.ApplyResources(breakvoltageTextBox, "breakvoltageTextBox");
			breakvoltageTextBox.BackgroundImage = null;
			breakvoltageTextBox.Font = null;
			breakvoltageTextBox.KeepFocusWhenInvalid = false;
			breakvoltageTextBox.Name = "breakvoltageTextBox";
			breakvoltageTextBox.OverrideParameterBounds = false;
			breakvoltageTextBox.ParameterNumber = 86;
			breakvoltageTextBox.PortNumber = Convert.ToUInt16(0);
			breakvoltageTextBox.UserEngMaxValue = "0";
			breakvoltageTextBox.UserEngMinValue = "0";
			breakvoltageTextBox.UserInternalMaxValue = 0;
			breakvoltageTextBox.UserInternalMinValue = 0;
			//
			//breakfrequencyTextBox
			//
			breakfrequencyTextBox.AccessibleDescription = null;
			breakfrequencyTextBox.AccessibleName = null;
			resources.ApplyResources(breakfrequencyTextBox, "breakfrequencyTextBox");
			breakfrequencyTextBox.BackgroundImage = null;
			breakfrequencyTextBox.Font = null;
			breakfrequencyTextBox.KeepFocusWhenInvalid = false;
			breakfrequencyTextBox.Name = "breakfrequencyTextBox";
			breakfrequencyTextBox.OverrideParameterBounds = false;
			breakfrequencyTextBox.ParameterNumber = 87;
			breakfrequencyTextBox.PortNumber = Convert.ToUInt16(0);
			breakfrequencyTextBox.UserEngMaxValue = "0";
			breakfrequencyTextBox.UserEngMinValue = "0";
			breakfrequencyTextBox.UserInternalMaxValue = 0;
			breakfrequencyTextBox.UserInternalMinValue = 0;
			//
			//maxvoltageTextBox
			//
			maxvoltageTextBox.AccessibleDescription = null;
			maxvoltageTextBox.AccessibleName = null;
			resources.ApplyResources(maxvoltageTextBox, "maxvoltageTextBox");
			maxvoltageTextBox.BackgroundImage = null;
			maxvoltageTextBox.Font = null;
			maxvoltageTextBox.KeepFocusWhenInvalid = false;
			maxvoltageTextBox.Name = "maxvoltageTextBox";
			maxvoltageTextBox.OverrideParameterBounds = false;
			maxvoltageTextBox.ParameterNumber = 88;
			maxvoltageTextBox.PortNumber = Convert.ToUInt16(0);
			maxvoltageTextBox.UserEngMaxValue = "0";
			maxvoltageTextBox.UserEngMinValue = "0";
			maxvoltageTextBox.UserInternalMaxValue = 0;
			maxvoltageTextBox.UserInternalMinValue = 0;
			//
			//breakfrequencyLabel2
			//
			breakfrequencyLabel2.AccessibleDescription = null;
			breakfrequencyLabel2.AccessibleName = null;
			resources.ApplyResources(breakfrequencyLabel2, "breakfrequencyLabel2");
			breakfrequencyLabel2.Font = null;
			breakfrequencyLabel2.Name = "breakfrequencyLabel2";
			//
			//startboostLabel2
			//
			startboostLabel2.AccessibleDescription = null;
			startboostLabel2.AccessibleName = null;
			resources.ApplyResources(startboostLabel2, "startboostLabel2");
			startboostLabel2.Font = null;
			startboostLabel2.Name = "startboostLabel2";
			//
			//maxvoltageLabel2
			//
			maxvoltageLabel2.AccessibleDescription = null;
			maxvoltageLabel2.AccessibleName = null;
			resources.ApplyResources(maxvoltageLabel2, "maxvoltageLabel2");
			maxvoltageLabel2.Font = null;
			maxvoltageLabel2.Name = "maxvoltageLabel2";
			//
			//breakvoltageLabel2
			//
			breakvoltageLabel2.AccessibleDescription = null;
			breakvoltageLabel2.AccessibleName = null;
			resources.ApplyResources(breakvoltageLabel2, "breakvoltageLabel2");
			breakvoltageLabel2.Font = null;
			breakvoltageLabel2.Name = "breakvoltageLabel2";
			//
			//selectionsPanel
			//
			selectionsPanel.AccessibleDescription = null;
			selectionsPanel.AccessibleName = null;
			resources.ApplyResources(selectionsPanel, "selectionsPanel");
			selectionsPanel.BackgroundImage = null;
			selectionsPanel.Controls.Add(boostselectComboBox);
			selectionsPanel.Controls.Add(slipHertzLabel2);
			selectionsPanel.Controls.Add(slipHertzTextBox);
			selectionsPanel.Controls.Add(slipHertzLabel);
			selectionsPanel.Controls.Add(breakvoltageTextBox);
			selectionsPanel.Controls.Add(breakfrequencyTextBox);
			selectionsPanel.Controls.Add(maxvoltageTextBox);
			selectionsPanel.Controls.Add(startboostLabel2);
			selectionsPanel.Controls.Add(maxvoltageLabel2);
			selectionsPanel.Controls.Add(breakvoltageLabel2);
			selectionsPanel.Controls.Add(boostselectLabel);
			selectionsPanel.Controls.Add(startboostLabel);
			selectionsPanel.Controls.Add(breakfrequencyLabel2);
			selectionsPanel.Controls.Add(breakfrequencyLabel);
			selectionsPanel.Controls.Add(maxvoltageLabel);
			selectionsPanel.Controls.Add(breakvoltageLabel);
			selectionsPanel.Controls.Add(startboostTextBox);
			selectionsPanel.Font = null;
			selectionsPanel.Name = "selectionsPanel";
			//
			//boostselectComboBox
			//
			boostselectComboBox.AccessibleDescription = null;
			boostselectComboBox.AccessibleName = null;
			boostselectComboBox.AllowReserved = false;
			resources.ApplyResources(boostselectComboBox, "boostselectComboBox");
			boostselectComboBox.BackgroundImage = null;
			boostselectComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			boostselectComboBox.Font = null;
			boostselectComboBox.FormattingEnabled = true;
			boostselectComboBox.HideReserved = true;
			boostselectComboBox.KeepFocusWhenInvalid = false;
			boostselectComboBox.Name = "boostselectComboBox";
			boostselectComboBox.ParameterNumber = 84;
			boostselectComboBox.PortNumber = Convert.ToUInt16(0);
			boostselectComboBox.SelectedEnum = -1;
			//
			//slipHertzLabel2
			//
			slipHertzLabel2.AccessibleDescription = null;
			slipHertzLabel2.AccessibleName = null;
			resources.ApplyResources(slipHertzLabel2, "slipHertzLabel2");
			slipHertzLabel2.Font = null;
			slipHertzLabel2.Name = "slipHertzLabel2";
			//
			//slipHertzTextBox
			//
			slipHertzTextBox.AccessibleDescription = null;
			slipHertzTextBox.AccessibleName = null;
			resources.ApplyResources(slipHertzTextBox, "slipHertzTextBox");
			slipHertzTextBox.BackgroundImage = null;
			slipHertzTextBox.Font = null;
			slipHertzTextBox.KeepFocusWhenInvalid = false;
			slipHertzTextBox.Name = "slipHertzTextBox";
			slipHertzTextBox.OverrideParameterBounds = false;
			slipHertzTextBox.ParameterNumber = 114;
			slipHertzTextBox.PortNumber = Convert.ToUInt16(0);
			slipHertzTextBox.UserEngMaxValue = "0";
			slipHertzTextBox.UserEngMinValue = "0";
			slipHertzTextBox.UserInternalMaxValue = 0;
			slipHertzTextBox.UserInternalMinValue = 0;
			//
			//slipHertzLabel
			//
			slipHertzLabel.AccessibleDescription = null;
			slipHertzLabel.AccessibleName = null;
			resources.ApplyResources(slipHertzLabel, "slipHertzLabel");
			slipHertzLabel.Font = null;
			slipHertzLabel.Name = "slipHertzLabel";
			//
			//PF40P_MotorControl_Page
			//
			AccessibleDescription = null;
			AccessibleName = null;
			resources.ApplyResources(this, "$this");
			BackgroundImage = null;
			Controls.Add(torqperfmodeComboBox);
			Controls.Add(torqperfmodeLabel);
			Controls.Add(titleLabel);
			Controls.Add(selectionsPanel);
			Font = null;
			Name = "PF40P_MotorControl_Page";
			selectionsPanel.ResumeLayout(false);
			selectionsPanel.PerformLayout();
			ResumeLayout(false);

		}

#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Tooltip and bounds work runs only at run time, not while the page is open in the
			// designer.
			if (!DesignMode) {

				// Each tooltip reads like "[P125 - name]", with the name taken from the wizard's
				// parameter cache for this port.
				Wizard.WizardToolTip.SetToolTip(torqperfmodeLabel, "[P125 - " + Wizard.GetCachedParameter(portNumber, 125).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(slipHertzLabel, "[P114 - " + Wizard.GetCachedParameter(portNumber, 114).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(boostselectLabel, "[P84 - " + Wizard.GetCachedParameter(portNumber, 84).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(startboostLabel, "[P85 - " + Wizard.GetCachedParameter(portNumber, 85).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(breakvoltageLabel, "[P86 - " + Wizard.GetCachedParameter(portNumber, 86).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(breakfrequencyLabel, "[P87 - " + Wizard.GetCachedParameter(portNumber, 87).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(maxvoltageLabel, "[P88 - " + Wizard.GetCachedParameter(portNumber, 88).pi.strName + "]");
				// Set before ModifyMinMax, which switches it back off when no numeric voltage can
				// be read from the configuration text.
				maxvoltageTextBox.OverrideParameterBounds = true;
				ModifyMinMax();

			}

		}

		/// <summary>
		/// Bounds are recomputed first, so the base check sees the max and min derived from the
		/// current device text rather than stale ones.
		/// </summary>
		public override bool IsPageLegal()
		{

			ModifyMinMax();
			return base.IsPageLegal();

		}

		/// <summary>
		/// Runs after the base initialization, so the enable state matches whatever P125 selection
		/// the combo holds at that point.
		/// </summary>
		public override void InitializePageParameters()
		{

			base.InitializePageParameters();
			ToggleMotorControl();

		}

		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{

			// A parameter number of 0 or less means the box is unbound: nothing is checked and no
			// bounds are stored.
			if ((Convert.ToInt32(myTextBox.ParameterNumber) > 0)) {
				if ((Convert.ToDouble(Wizard.GetCachedParameter(portNumber, Convert.ToInt32(myTextBox.ParameterNumber)).piEng.strEngValue) > Convert.ToDouble(newMax))) {
					Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF40P_MotorControl_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, Convert.ToInt32(myTextBox.ParameterNumber)).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					Wizard.SetCachedParameter(portNumber, Convert.ToInt32(myTextBox.ParameterNumber), newMax);
				} else if ((Convert.ToDouble(Wizard.GetCachedParameter(portNumber, Convert.ToInt32(myTextBox.ParameterNumber)).piEng.strEngValue) < Convert.ToDouble(newMin))) {
					Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF40P_MotorControl_Page2.NewMinChange, Wizard.GetCachedParameter(portNumber, Convert.ToInt32(myTextBox.ParameterNumber)).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					Wizard.SetCachedParameter(portNumber, Convert.ToInt32(myTextBox.ParameterNumber), newMin);
				}
				// Bounds are stored even when the cached value already lay inside them.
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}

		}

		/// <summary>
		/// Takes the text before the first "V" in the device configuration text as the maximum
		/// voltage, with a quarter of it as the minimum. Example: "230V…" gives max "230" and min
		/// "57.5".
		/// </summary>
		protected void ModifyMinMax()
		{

			bool myStatus;
			string currentDevice;
			string newMax;

			DeviceAccessObj.IsDeviceOnline(out myStatus);
			currentDevice = "";
			DeviceAccessObj.GetDeviceConfigurationText(portNumber, out currentDevice);

			newMax = "0";

			// IndexOf > 0 needs a "V" that is present and not the first character; otherwise the
			// bounds and override flag stay as they are.
			if ((currentDevice.IndexOf("V") > 0)) {
				newMax = currentDevice.Substring(0, currentDevice.IndexOf("V"));
				// IsNumeric comes from Microsoft.VisualBasic. A non-numeric prefix disables the
				// override instead of setting bounds.
				if (Information.IsNumeric(newMax)) {
					// A property cannot be passed by ref, so the box goes through a local. Writing
					// it back runs the setter, which detaches and reattaches the TextChanged
					// handler, leaving one subscription.
					ParameterTextBox maxTextBox = maxvoltageTextBox;
					SetMinMax(ref maxTextBox, newMax, (Convert.ToDouble(newMax) * 0.25).ToString());
					maxvoltageTextBox = maxTextBox;
				} else {
					maxvoltageTextBox.OverrideParameterBounds = false;
				}
			}

		}


		/// <summary>
		/// Replaces any message that SetMinMax put on the edited box with an empty one.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			Wizard.WizardInfoProvider.SetError((Control)sender, "");
		}

		/// <summary>
		/// Scales the cached internal value and asks the device to format it in engineering units.
		/// Math.Round rounds halves to even, so 10 × 0.25 = 2.5 gives 2, while 460 × 0.25 gives
		/// 115. The checked cast throws OverflowException outside the Int32 range.
		/// </summary>
		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{

			string strEng = "";
			int nInternal = checked((int)Math.Round(Wizard.GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));
			DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, nInternal, out strEng);

			return strEng;

		}

		/// <summary>
		/// Hooked by the torqperfmodeComboBox setter, so it fires for each selection change of
		/// P125.
		/// </summary>
		protected void motorcontrolComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ToggleMotorControl();
		}

		protected void ToggleMotorControl()
		{

			// Index 0 enables the boost, voltage and frequency group, and index 1 disables it. Any
			// other index, such as -1 with nothing selected, leaves the enable states unchanged.
			// The slip controls are never touched.
			if ((torqperfmodeComboBox.SelectedIndex == 0)) {
				boostselectLabel.Enabled = true;
				startboostLabel.Enabled = true;
				startboostLabel2.Enabled = true;
				breakvoltageLabel.Enabled = true;
				breakvoltageLabel2.Enabled = true;
				breakfrequencyLabel.Enabled = true;
				breakfrequencyLabel2.Enabled = true;
				maxvoltageLabel.Enabled = true;
				maxvoltageLabel2.Enabled = true;
				boostselectComboBox.Enabled = true;
				startboostTextBox.Enabled = true;
				breakvoltageTextBox.Enabled = true;
				breakfrequencyTextBox.Enabled = true;
				maxvoltageTextBox.Enabled = true;
			} else if ((torqperfmodeComboBox.SelectedIndex == 1)) {
				boostselectLabel.Enabled = false;
				startboostLabel.Enabled = false;
				startboostLabel2.Enabled = false;
				breakvoltageLabel.Enabled = false;
				breakvoltageLabel2.Enabled = false;
				breakfrequencyLabel.Enabled = false;
				breakfrequencyLabel2.Enabled = false;
				maxvoltageLabel.Enabled = false;
				maxvoltageLabel2.Enabled = false;
				boostselectComboBox.Enabled = false;
				startboostTextBox.Enabled = false;
				breakvoltageTextBox.Enabled = false;
				breakfrequencyTextBox.Enabled = false;
				maxvoltageTextBox.Enabled = false;
			}
			// Called for its side effect of re-running ModifyMinMax and validation; the returned
			// bool is discarded here.
			IsPageLegal();

		}
	}
}

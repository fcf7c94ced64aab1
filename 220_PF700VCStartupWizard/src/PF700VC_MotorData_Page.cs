/*
 * A wizard page whose text boxes and combo boxes edit drive parameters 41 to 46 on port 0, plus a
 * poles box that OnLoad binds to parameter 49 for some family codes. OnLoad picks which controls
 * show by family code, sets label tooltips from the cached parameter names, then calls
 * ModifyMinMax. ModifyMinMax works out limits either from cached parameters (device online) or
 * from the device configuration text (offline), and applies them through SetMinMax, which clamps
 * the cached value and flags an error. IsPageLegal runs ModifyMinMax again before base validation.
 * Changing either units combo ends in ChangeUnitsMotorPower, which relabels the power units.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using RADrvWizardControls;
using global::PF700VCStartupWizard.My.Resources;
using ZenmeTro;

namespace PF700VCStartupWizard
{
	public class PF700VC_MotorData_Page : WizardPage
	{
		private IContainer components;

		private ParameterTextBox _motornppowerTextBox;

		private ParameterTextBox _motornpflaTextBox;

		private ParameterTextBox _motornpvoltsTextBox;

		private ParameterTextBox _motornphertzTextBox;

		private ParameterTextBox _motornprpmTextBox;

		private ParameterTextBox _motorpolesTextBox;

		private Label _powerunitsLabel;

		private Label _motornppowerLabel;

		private Label _motornpflaLabel;

		private Label _motornpvoltsLabel;

		private Label _motornphertzLabel;

		private Label _motornprpmLabel;

		private Label _motorpolesLabel;

		private Label _motornprpmLabel2;

		private Label _motornpflaLabel2;

		private Label _motornpvoltsLabel2;

		private Label _motornphertzLabel2;

		private Label _motornppowerLabel2;

		private Label _titleLabel;

		private ParameterComboBox _powerunitsComboBox;

		/// <summary>
		/// Plain combo with two resource items. It is shown instead of powerunitsComboBox for some
		/// families, and its index is copied into powerunitsComboBox.
		/// </summary>
		private ComboBox _powerunitsComboBox2;

		public PF700VC_MotorData_Page()
			: base()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected virtual ParameterTextBox motornppowerTextBox
		{
			get
			{
				return this._motornppowerTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornppowerTextBox = value;
			}
		}

		protected virtual ParameterTextBox motornpflaTextBox
		{
			get
			{
				return this._motornpflaTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// A new delegate still unsubscribes correctly, because delegate equality compares
				// the target and the method, not the instance.
				EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
				ParameterTextBox textBox = this._motornpflaTextBox;
				if (textBox != null)
				{
					textBox.TextChanged -= handler;
				}
				// ModifyMinMax writes the box back through this property after each SetMinMax
				// call, so the handler is removed and then re-added, leaving the box with one
				// subscription.
				this._motornpflaTextBox = value;
				textBox = this._motornpflaTextBox;
				if (textBox != null)
				{
					textBox.TextChanged += handler;
				}
			}
		}

		protected virtual ParameterTextBox motornpvoltsTextBox
		{
			get
			{
				return this._motornpvoltsTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
				ParameterTextBox textBox = this._motornpvoltsTextBox;
				if (textBox != null)
				{
					textBox.TextChanged -= handler;
				}
				this._motornpvoltsTextBox = value;
				textBox = this._motornpvoltsTextBox;
				if (textBox != null)
				{
					textBox.TextChanged += handler;
				}
			}
		}

		protected virtual ParameterTextBox motornphertzTextBox
		{
			get
			{
				return this._motornphertzTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornphertzTextBox = value;
			}
		}

		protected virtual ParameterTextBox motornprpmTextBox
		{
			get
			{
				return this._motornprpmTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornprpmTextBox = value;
			}
		}

		protected virtual ParameterTextBox motorpolesTextBox
		{
			get
			{
				return this._motorpolesTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motorpolesTextBox = value;
			}
		}

		protected virtual Label powerunitsLabel
		{
			get
			{
				return this._powerunitsLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._powerunitsLabel = value;
			}
		}

		protected virtual Label motornppowerLabel
		{
			get
			{
				return this._motornppowerLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornppowerLabel = value;
			}
		}

		protected virtual Label motornpflaLabel
		{
			get
			{
				return this._motornpflaLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornpflaLabel = value;
			}
		}

		protected virtual Label motornpvoltsLabel
		{
			get
			{
				return this._motornpvoltsLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornpvoltsLabel = value;
			}
		}

		protected virtual Label motornphertzLabel
		{
			get
			{
				return this._motornphertzLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornphertzLabel = value;
			}
		}

		protected virtual Label motornprpmLabel
		{
			get
			{
				return this._motornprpmLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornprpmLabel = value;
			}
		}

		protected virtual Label motorpolesLabel
		{
			get
			{
				return this._motorpolesLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motorpolesLabel = value;
			}
		}

		protected virtual Label motornprpmLabel2
		{
			get
			{
				return this._motornprpmLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornprpmLabel2 = value;
			}
		}

		protected virtual Label motornpflaLabel2
		{
			get
			{
				return this._motornpflaLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornpflaLabel2 = value;
			}
		}

		protected virtual Label motornpvoltsLabel2
		{
			get
			{
				return this._motornpvoltsLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornpvoltsLabel2 = value;
			}
		}

		protected virtual Label motornphertzLabel2
		{
			get
			{
				return this._motornphertzLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornphertzLabel2 = value;
			}
		}

		protected virtual Label motornppowerLabel2
		{
			get
			{
				return this._motornppowerLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._motornppowerLabel2 = value;
			}
		}

		protected virtual Label titleLabel
		{
			get
			{
				return this._titleLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._titleLabel = value;
			}
		}

		protected virtual ParameterComboBox powerunitsComboBox
		{
			get
			{
				return this._powerunitsComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same unhook-then-hook pattern as the text box setters; any box assigned here
				// raises ChangeUnitsMotorPower when its index changes.
				EventHandler handler = new EventHandler(this.powerunitsComboBox_SelectedIndexChanged);
				ParameterComboBox comboBox = this._powerunitsComboBox;
				if (comboBox != null)
				{
					comboBox.SelectedIndexChanged -= handler;
				}
				this._powerunitsComboBox = value;
				comboBox = this._powerunitsComboBox;
				if (comboBox != null)
				{
					comboBox.SelectedIndexChanged += handler;
				}
			}
		}

		protected virtual ComboBox powerunitsComboBox2
		{
			get
			{
				return this._powerunitsComboBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = new EventHandler(this.powerunitsComboBox2_SelectedIndexChanged);
				ComboBox box = this._powerunitsComboBox2;
				if (box != null)
				{
					box.SelectedIndexChanged -= handler;
				}
				this._powerunitsComboBox2 = value;
				box = this._powerunitsComboBox2;
				if (box != null)
				{
					box.SelectedIndexChanged += handler;
				}
			}
		}

		/// <summary>
		/// Controls are assigned through the properties, so the setters attach the TextChanged and
		/// SelectedIndexChanged handlers as each one is created. Each parameter box gets port 0 and
		/// a ParameterID. motorpolesTextBox gets parameter 0 and no ParameterNumber, so SetMinMax
		/// skips it until OnLoad sets 49. The zero UserEng and UserInternal bounds set here are
		/// replaced later by SetMinMax.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_MotorData_Page));
			this.motornppowerTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornpflaTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornpvoltsTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornphertzTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornprpmTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motorpolesTextBox = new RADrvWizardControls.ParameterTextBox();
			this.powerunitsLabel = new Label();
			this.motornppowerLabel = new Label();
			this.motornpflaLabel = new Label();
			this.motornpvoltsLabel = new Label();
			this.motornphertzLabel = new Label();
			this.motornprpmLabel = new Label();
			this.motorpolesLabel = new Label();
			this.motornprpmLabel2 = new Label();
			this.motornpflaLabel2 = new Label();
			this.motornpvoltsLabel2 = new Label();
			this.motornphertzLabel2 = new Label();
			this.motornppowerLabel2 = new Label();
			this.titleLabel = new Label();
			this.powerunitsComboBox = new RADrvWizardControls.ParameterComboBox();
			this.powerunitsComboBox2 = new ComboBox();
			this.SuspendLayout();
			resources.ApplyResources(this.motornppowerTextBox, "motornppowerTextBox");
			this.motornppowerTextBox.KeepFocusWhenInvalid = false;
			this.motornppowerTextBox.Name = "motornppowerTextBox";
			this.motornppowerTextBox.OverrideParameterBounds = false;
			ParameterID iD = new ParameterID(0, 45, (ParameterType)1);
			this.motornppowerTextBox.ParameterID = iD;
			this.motornppowerTextBox.ParameterNumber = 45;
			this.motornppowerTextBox.PortNumber = 0;
			this.motornppowerTextBox.UserEngMaxValue = "0";
			this.motornppowerTextBox.UserEngMinValue = "0";
			this.motornppowerTextBox.UserInternalMaxValue = 0;
			this.motornppowerTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.motornpflaTextBox, "motornpflaTextBox");
			this.motornpflaTextBox.KeepFocusWhenInvalid = false;
			this.motornpflaTextBox.Name = "motornpflaTextBox";
			this.motornpflaTextBox.OverrideParameterBounds = false;
			iD = new ParameterID(0, 42, (ParameterType)1);
			this.motornpflaTextBox.ParameterID = iD;
			this.motornpflaTextBox.ParameterNumber = 42;
			this.motornpflaTextBox.PortNumber = 0;
			this.motornpflaTextBox.UserEngMaxValue = "0";
			this.motornpflaTextBox.UserEngMinValue = "0";
			this.motornpflaTextBox.UserInternalMaxValue = 0;
			this.motornpflaTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.motornpvoltsTextBox, "motornpvoltsTextBox");
			this.motornpvoltsTextBox.KeepFocusWhenInvalid = false;
			this.motornpvoltsTextBox.Name = "motornpvoltsTextBox";
			this.motornpvoltsTextBox.OverrideParameterBounds = false;
			iD = new ParameterID(0, 41, (ParameterType)1);
			this.motornpvoltsTextBox.ParameterID = iD;
			this.motornpvoltsTextBox.ParameterNumber = 41;
			this.motornpvoltsTextBox.PortNumber = 0;
			this.motornpvoltsTextBox.UserEngMaxValue = "0";
			this.motornpvoltsTextBox.UserEngMinValue = "0";
			this.motornpvoltsTextBox.UserInternalMaxValue = 0;
			this.motornpvoltsTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.motornphertzTextBox, "motornphertzTextBox");
			this.motornphertzTextBox.KeepFocusWhenInvalid = false;
			this.motornphertzTextBox.Name = "motornphertzTextBox";
			this.motornphertzTextBox.OverrideParameterBounds = false;
			iD = new ParameterID(0, 43, (ParameterType)1);
			this.motornphertzTextBox.ParameterID = iD;
			this.motornphertzTextBox.ParameterNumber = 43;
			this.motornphertzTextBox.PortNumber = 0;
			this.motornphertzTextBox.UserEngMaxValue = "0";
			this.motornphertzTextBox.UserEngMinValue = "0";
			this.motornphertzTextBox.UserInternalMaxValue = 0;
			this.motornphertzTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.motornprpmTextBox, "motornprpmTextBox");
			this.motornprpmTextBox.KeepFocusWhenInvalid = false;
			this.motornprpmTextBox.Name = "motornprpmTextBox";
			this.motornprpmTextBox.OverrideParameterBounds = false;
			iD = new ParameterID(0, 44, (ParameterType)1);
			this.motornprpmTextBox.ParameterID = iD;
			this.motornprpmTextBox.ParameterNumber = 44;
			this.motornprpmTextBox.PortNumber = 0;
			this.motornprpmTextBox.UserEngMaxValue = "0";
			this.motornprpmTextBox.UserEngMinValue = "0";
			this.motornprpmTextBox.UserInternalMaxValue = 0;
			this.motornprpmTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.motorpolesTextBox, "motorpolesTextBox");
			this.motorpolesTextBox.KeepFocusWhenInvalid = false;
			this.motorpolesTextBox.Name = "motorpolesTextBox";
			this.motorpolesTextBox.OverrideParameterBounds = false;
			iD = new ParameterID(0, 0, (ParameterType)1);
			this.motorpolesTextBox.ParameterID = iD;
			this.motorpolesTextBox.PortNumber = 0;
			this.motorpolesTextBox.UserEngMaxValue = "0";
			this.motorpolesTextBox.UserEngMinValue = "0";
			this.motorpolesTextBox.UserInternalMaxValue = 0;
			this.motorpolesTextBox.UserInternalMinValue = 0;
			resources.ApplyResources(this.powerunitsLabel, "powerunitsLabel");
			this.powerunitsLabel.Name = "powerunitsLabel";
			resources.ApplyResources(this.motornppowerLabel, "motornppowerLabel");
			this.motornppowerLabel.Name = "motornppowerLabel";
			resources.ApplyResources(this.motornpflaLabel, "motornpflaLabel");
			this.motornpflaLabel.Name = "motornpflaLabel";
			resources.ApplyResources(this.motornpvoltsLabel, "motornpvoltsLabel");
			this.motornpvoltsLabel.Name = "motornpvoltsLabel";
			resources.ApplyResources(this.motornphertzLabel, "motornphertzLabel");
			this.motornphertzLabel.Name = "motornphertzLabel";
			resources.ApplyResources(this.motornprpmLabel, "motornprpmLabel");
			this.motornprpmLabel.Name = "motornprpmLabel";
			resources.ApplyResources(this.motorpolesLabel, "motorpolesLabel");
			this.motorpolesLabel.Name = "motorpolesLabel";
			resources.ApplyResources(this.motornprpmLabel2, "motornprpmLabel2");
			this.motornprpmLabel2.Name = "motornprpmLabel2";
			resources.ApplyResources(this.motornpflaLabel2, "motornpflaLabel2");
			this.motornpflaLabel2.Name = "motornpflaLabel2";
			resources.ApplyResources(this.motornpvoltsLabel2, "motornpvoltsLabel2");
			this.motornpvoltsLabel2.Name = "motornpvoltsLabel2";
			resources.ApplyResources(this.motornphertzLabel2, "motornphertzLabel2");
			this.motornphertzLabel2.Name = "motornphertzLabel2";
			resources.ApplyResources(this.motornppowerLabel2, "motornppowerLabel2");
			this.motornppowerLabel2.Name = "motornppowerLabel2";
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			this.powerunitsComboBox.AllowReserved = false;
			resources.ApplyResources(this.powerunitsComboBox, "powerunitsComboBox");
			this.powerunitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.powerunitsComboBox.HideReserved = true;
			this.powerunitsComboBox.KeepFocusWhenInvalid = false;
			this.powerunitsComboBox.Name = "powerunitsComboBox";
			iD = new ParameterID(0, 46, (ParameterType)1);
			this.powerunitsComboBox.ParameterID = iD;
			this.powerunitsComboBox.ParameterNumber = 46;
			this.powerunitsComboBox.PortNumber = 0;
			this.powerunitsComboBox.SelectedEnum = -1;
			resources.ApplyResources(this.powerunitsComboBox2, "powerunitsComboBox2");
			this.powerunitsComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.powerunitsComboBox2.Items.AddRange(new object[2] { resources.GetString("powerunitsComboBox2.Items"), resources.GetString("powerunitsComboBox2.Items1") });
			this.powerunitsComboBox2.Name = "powerunitsComboBox2";
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.powerunitsComboBox);
			this.Controls.Add(this.motornppowerLabel2);
			this.Controls.Add(this.motornphertzLabel2);
			this.Controls.Add(this.motornpvoltsLabel2);
			this.Controls.Add(this.motornpflaLabel2);
			this.Controls.Add(this.motornprpmLabel2);
			this.Controls.Add(this.motorpolesLabel);
			this.Controls.Add(this.motornprpmLabel);
			this.Controls.Add(this.motornphertzLabel);
			this.Controls.Add(this.motornpvoltsLabel);
			this.Controls.Add(this.motornpflaLabel);
			this.Controls.Add(this.motornppowerLabel);
			this.Controls.Add(this.powerunitsLabel);
			this.Controls.Add(this.motorpolesTextBox);
			this.Controls.Add(this.motornprpmTextBox);
			this.Controls.Add(this.motornphertzTextBox);
			this.Controls.Add(this.motornpvoltsTextBox);
			this.Controls.Add(this.motornpflaTextBox);
			this.Controls.Add(this.motornppowerTextBox);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.powerunitsComboBox2);
			this.Name = "PF700VC_MotorData_Page";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Device and wizard work runs only outside the designer. The setup order matters: layout
		/// by family, bounds flags, tooltips, Dirty reset, then ModifyMinMax.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!base.DesignMode)
			{
				int familyNo;
				base.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyNo);
				// Families 56 to 58 hide and disable the poles box and use the parameter-bound
				// units combo directly. Families in neither list skip both branches and keep the
				// layout from InitializeComponent.
				if (familyNo == 56 || familyNo == 57 || familyNo == 58)
				{
					this.motorpolesTextBox.Visible = false;
					this.motorpolesTextBox.Enabled = false;
					this.motorpolesLabel.Visible = false;
					this.powerunitsComboBox.Visible = true;
					this.powerunitsComboBox2.Visible = false;
				}
				else if (familyNo == 104 || familyNo == 105 || familyNo == 106 || familyNo == 103 || familyNo == 111)
				{
					// Families 103 to 106 and 111 bind the poles box to parameter 49,
					// re-initialize it, and swap in the two-item units combo.
					this.motorpolesTextBox.Visible = true;
					this.motorpolesTextBox.Enabled = true;
					this.motorpolesLabel.Visible = true;
					this.motorpolesTextBox.ParameterNumber = 49;
					this.motorpolesTextBox.Initialize();
					this.powerunitsComboBox.Visible = false;
					this.powerunitsComboBox2.Visible = true;
					base.Wizard.WizardToolTip.SetToolTip(this.motorpolesLabel, "[P49 - " + base.Wizard.GetCachedParameter(this.portNumber, 49).pi.strName + "]");
					// Maps the cached internal value of parameter 46 to the two-item list: 0 or 2
					// gives index 0, anything else gives index 1 (for example 3 gives 1). If the
					// index changes, powerunitsComboBox2_SelectedIndexChanged copies it into
					// powerunitsComboBox.
					int powerUnits = base.Wizard.GetCachedParameter(this.portNumber, this.powerunitsComboBox.ParameterNumber).InternalValue;
					if (powerUnits == 0 || powerUnits == 2)
					{
						this.powerunitsComboBox2.SelectedIndex = 0;
					}
					else
					{
						this.powerunitsComboBox2.SelectedIndex = 1;
					}
				}
				// Set to true before ModifyMinMax runs. When offline, ModifyMinMax turns it back
				// to false for the volts and motornpfla boxes if the configuration text gives no
				// numeric limit.
				this.motornprpmTextBox.OverrideParameterBounds = true;
				this.motornppowerTextBox.OverrideParameterBounds = true;
				base.Wizard.WizardToolTip.SetToolTip(this.powerunitsLabel, "[P46 - " + base.Wizard.GetCachedParameter(this.portNumber, 46).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.motornppowerLabel, "[P45 - " + base.Wizard.GetCachedParameter(this.portNumber, 45).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.motornpflaLabel, "[P42 - " + base.Wizard.GetCachedParameter(this.portNumber, 42).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.motornpvoltsLabel, "[P41 - " + base.Wizard.GetCachedParameter(this.portNumber, 41).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.motornphertzLabel, "[P43 - " + base.Wizard.GetCachedParameter(this.portNumber, 43).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.motornprpmLabel, "[P44 - " + base.Wizard.GetCachedParameter(this.portNumber, 44).pi.strName + "]");
				// Dirty is cleared before ModifyMinMax, so any clamping SetMinMax does on load
				// comes after this reset.
				base.Dirty = false;
				this.motornpflaTextBox.OverrideParameterBounds = true;
				this.motornpvoltsTextBox.OverrideParameterBounds = true;
				ModifyMinMax();
			}
		}

		/// <summary>
		/// Limits depend on cached parameters and on whether the device is online, so they are
		/// recomputed before each legality check.
		/// </summary>
		public override bool IsPageLegal()
		{
			ModifyMinMax();
			return base.IsPageLegal();
		}

		/// <summary>
		/// Refreshes the power unit label once the base class has initialized the page parameters.
		/// </summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			ChangeUnitsMotorPower();
		}

		/// <summary>
		/// Both lists are read by index, so index 0 in the two-item list becomes index 0 in the
		/// parameter combo, which ChangeUnitsMotorPower shows as Hp.
		/// </summary>
		private void powerunitsComboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.powerunitsComboBox.SelectedIndex = this.powerunitsComboBox2.SelectedIndex;
		}

		/// <summary>
		/// Boxes with ParameterNumber 0 are skipped. The cached engineering value is compared as a
		/// double, parsed in the current culture. That is why callers build limits with
		/// NumberDecimalSeparator. If the value is out of range, the error shows the old value and
		/// the limit, and the limit is written to both the text and the cache. Example: cached
		/// "150.00" with newMax "100.00" gives text and cache "100.00". The new limits are stored
		/// in either case.
		/// </summary>
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0)
			{
				if (Convert.ToDouble(base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
				{
					base.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF700VC_MotorData_Page2.NewMaxChange, base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					base.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
				}
				else if (Convert.ToDouble(base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
				{
					base.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF700VC_MotorData_Page2.NewMinChange, base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					base.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
				}
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		/// <summary>
		/// Online, the motornpfla maximum is twice the raw value of parameter 28, converted to
		/// engineering units, and the volts maximum is parameter 27's engineering value. Offline,
		/// both come from the configuration text.
		/// </summary>
		protected void ModifyMinMax()
		{
			bool IsDeviceOnline;
			base.DeviceAccessObj.IsDeviceOnline(out IsDeviceOnline);
			ParameterTextBox textBox;
			if (IsDeviceOnline)
			{
				textBox = this.motornpflaTextBox;
				this.SetMinMax(ref textBox, this.MultInternaltoEng(28, 2.0), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
				this.motornpflaTextBox = textBox;
				textBox = this.motornpvoltsTextBox;
				this.SetMinMax(ref textBox, base.Wizard.GetCachedParameter(this.portNumber, 27).piEng.strEngValue, "0");
				this.motornpvoltsTextBox = textBox;
			}
			else
			{
				string maxMCVoltage = "";
				base.DeviceAccessObj.GetDeviceConfigurationText(this.portNumber, out maxMCVoltage);
				string maxMCOutVoltage = "0";
				string maxMCCurrent = "0";
				// IndexOf > 0 treats a "V" at position 0 the same as no "V". Example: "400V 10.5A"
				// gives a volts maximum of "400".
				if (maxMCVoltage.IndexOf("V") > 0)
				{
					maxMCOutVoltage = maxMCVoltage.Substring(0, maxMCVoltage.IndexOf("V"));
					if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(maxMCOutVoltage))
					{
						textBox = this.motornpvoltsTextBox;
						this.SetMinMax(ref textBox, maxMCOutVoltage, "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
						this.motornpvoltsTextBox = textBox;
					}
					else
					{
						this.motornpvoltsTextBox.OverrideParameterBounds = false;
					}
				}
				else
				{
					this.motornpvoltsTextBox.OverrideParameterBounds = false;
				}
				if (maxMCVoltage.IndexOf("A") > 0)
				{
					// Current parsing starts at the "V" when present. For "400V 10.5A" this gives
					// "V 10.5A".
					if (maxMCVoltage.IndexOf("V") > 0)
					{
						maxMCCurrent = maxMCVoltage.Substring(maxMCVoltage.IndexOf("V"));
					}
					else
					{
						maxMCCurrent = maxMCVoltage;
					}
					// Drops leading characters until the first one is numeric, so "V 10.5A"
					// becomes "10.5A". If no character is numeric, the string ends up empty and
					// the IndexOf("A") check below fails.
					while (maxMCCurrent.Length > 0)
					{
						if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(maxMCCurrent.Substring(0, 1)))
						{
							break;
						}
						maxMCCurrent = maxMCCurrent.Substring(1);
					}
					if (maxMCCurrent.IndexOf("A") > 0)
					{
						// Cuts the text at the "A", so "10.5A" becomes "10.5". The maximum is then
						// doubled to "21", with minimum "0.0".
						maxMCCurrent = maxMCCurrent.Substring(0, maxMCCurrent.IndexOf("A"));
						if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(maxMCCurrent))
						{
							textBox = this.motornpflaTextBox;
							this.SetMinMax(ref textBox, (Convert.ToDouble(maxMCCurrent) * 2.0).ToString(), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
							this.motornpflaTextBox = textBox;
						}
						else
						{
							this.motornpflaTextBox.OverrideParameterBounds = false;
						}
					}
					else
					{
						this.motornpflaTextBox.OverrideParameterBounds = false;
					}
				}
				else
				{
					this.motornpflaTextBox.OverrideParameterBounds = false;
				}
			}
			// RPM and power limits depend only on family code. Families 103 to 106 and 111 allow
			// 60.0 to 24000.0 rpm and 0.00 to 1000.00 power. Other families allow 60 to 2400 rpm
			// and 0.00 to 100.00 power.
			int familyNo;
			base.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyNo);
			if (familyNo == 104 || familyNo == 105 || familyNo == 106 || familyNo == 103 || familyNo == 111)
			{
				textBox = this.motornprpmTextBox;
				this.SetMinMax(ref textBox, "24000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "60" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
				this.motornprpmTextBox = textBox;
				textBox = this.motornppowerTextBox;
				this.SetMinMax(ref textBox, "1000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
				this.motornppowerTextBox = textBox;
			}
			else
			{
				textBox = this.motornprpmTextBox;
				this.SetMinMax(ref textBox, "2400", "60");
				this.motornprpmTextBox = textBox;
				textBox = this.motornppowerTextBox;
				this.SetMinMax(ref textBox, "100" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
				this.motornppowerTextBox = textBox;
			}
		}

		/// <summary>
		/// Wired only to the motornpfla and volts boxes. Any edit clears the error message that
		/// SetMinMax may have placed on the box.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			base.Wizard.WizardInfoProvider.SetError((Control)sender, "");
		}

		/// <summary>
		/// Reads the raw internal value, scales it and rounds it to an int, then lets the device
		/// convert it to an engineering string. Example: nValue 125 with factor 2.0 gives 250
		/// before conversion. Math.Round rounds midpoints to even, which only matters when the
		/// factor is not a whole number.
		/// </summary>
		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
			string newMotorMVA = "";
			int multVal = Convert.ToInt32(Math.Round(base.Wizard.GetCachedParameter(this.portNumber, Parameter).pi.nValue * MultFactor));
			base.DeviceAccessObj.ConvertParameterInternalValueToEngineer(this.portNumber, Parameter, multVal, out newMotorMVA);
			return newMotorMVA;
		}

		protected void powerunitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ChangeUnitsMotorPower();
		}

		/// <summary>
		/// Index 0 shows Hp. Any other index, including -1 when nothing is selected, shows kW.
		/// </summary>
		public void ChangeUnitsMotorPower()
		{
			if (this.powerunitsComboBox.SelectedIndex == 0)
			{
				this.motornppowerLabel2.Text = PF700VC_MotorData_Page2.Hp;
			}
			else
			{
				this.motornppowerLabel2.Text = PF700VC_MotorData_Page2.kW;
			}
		}
	}
}

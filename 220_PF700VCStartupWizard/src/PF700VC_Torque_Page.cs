/*
 * Builds and drives a wizard page for torque settings. The page binds parameter-backed combo and
 * text boxes to drive parameters, labels them with tooltips naming each parameter, and sets which
 * input fields are enabled and visible. The selection in the torque-control combo box (parameter
 * 427) decides whether the analog-input range fields or the setpoint fields are active. On load,
 * and again whenever the page is checked for legality, ModifyMinMax reads parameter 320, the
 * product revision and the family code. From these it picks the allowed range for each analog
 * field and clamps any cached value that falls outside that range. Visibility changes enable the
 * page only when parameter 53 holds 4.
 */
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PF700VCStartupWizard
{
	/// <summary>
	/// Wizard page whose controls are created in InitializeComponent and adjusted at run time by
	/// OnLoad, ModifyVisible and ModifyMinMax.
	/// </summary>
	public class PF700VC_Torque_Page : WizardPage
	{
		private IContainer components;

		private ParameterComboBox _torquecontrolComboBox;

		/// <summary>
		/// Enum values that ModifyVisible compares against the EnumValue of the selected combo
		/// item; the constructor assigns all four.
		/// </summary>
		protected int ANALOG1ENUM;

		protected int ANALOG2ENUM;

		protected int TORQUESETPT1ENUM;

		protected int TORQUESETPT2ENUM;

		protected virtual Label titleLabel
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label postorqueLabel
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label negtorqueLabel
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox postorqueTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox negtorqueTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label setpoint1Label
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label setpoint2Label
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox highTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox lowTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox setpoint1TextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox setpoint2TextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label highLabel2
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label lowLabel2
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label setpoint1Label2
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label setpoint2Label2
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label torquecontrolLabel
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		/// <summary>
		/// Backing-field property, so swapping the combo box moves the SelectedIndexChanged
		/// subscription with it.
		/// </summary>
		protected virtual ParameterComboBox torquecontrolComboBox
		{
			get
			{
				return this._torquecontrolComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Detaches the handler from the old box before attaching it to the new one, so no
				// box keeps a stale subscription and the handler is never attached twice.
				EventHandler handler = this.torquecontrolComboBox_SelectedIndexChanged;
				ParameterComboBox parameterComboBox = this._torquecontrolComboBox;
				if (parameterComboBox != null)
				{
					parameterComboBox.SelectedIndexChanged -= handler;
				}
				this._torquecontrolComboBox = value;
				parameterComboBox = this._torquecontrolComboBox;
				if (parameterComboBox != null)
				{
					parameterComboBox.SelectedIndexChanged += handler;
				}
			}
		}

		protected virtual ParameterTextBox analogln2loTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label analoglnhiLabel2
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox analogln1loTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label analoglnloLabel2
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label lnloLabel
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox analogln1hiTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual ParameterTextBox analogln2hiTextBox
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		protected virtual Label lnhiLabel
		{
			get;
			[MethodImpl(MethodImplOptions.Synchronized)]
			set;
		}

		/// <summary>
		/// Sets the enum values before InitializeComponent, so a selection event raised while the
		/// controls are built already compares against the final values.
		/// </summary>
		public PF700VC_Torque_Page()
		{
			base.VisibleChanged += this.PF700VC_Torque_Page_VisibleChanged;
			this.ANALOG1ENUM = 1;
			this.ANALOG2ENUM = 2;
			this.TORQUESETPT1ENUM = 0;
			this.TORQUESETPT2ENUM = 29;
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

		/// <summary>
		/// Creates the controls, applies their resources and binds each parameter box to port 0 and
		/// a parameter number. setpoint2TextBox gets no parameter number here; OnLoad may assign
		/// it. The user bounds of "0" are replaced by ModifyMinMax for the four analog-input boxes.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PF700VC_Torque_Page));
			this.titleLabel = new Label();
			this.torquecontrolLabel = new Label();
			this.torquecontrolComboBox = new ParameterComboBox();
			this.postorqueLabel = new Label();
			this.negtorqueLabel = new Label();
			this.postorqueTextBox = new ParameterTextBox();
			this.negtorqueTextBox = new ParameterTextBox();
			this.setpoint1Label = new Label();
			this.setpoint2Label = new Label();
			this.highTextBox = new ParameterTextBox();
			this.lowTextBox = new ParameterTextBox();
			this.setpoint1TextBox = new ParameterTextBox();
			this.setpoint2TextBox = new ParameterTextBox();
			this.highLabel2 = new Label();
			this.lowLabel2 = new Label();
			this.setpoint1Label2 = new Label();
			this.setpoint2Label2 = new Label();
			this.analogln2loTextBox = new ParameterTextBox();
			this.analoglnhiLabel2 = new Label();
			this.analogln1loTextBox = new ParameterTextBox();
			this.analoglnloLabel2 = new Label();
			this.lnloLabel = new Label();
			this.analogln1hiTextBox = new ParameterTextBox();
			this.analogln2hiTextBox = new ParameterTextBox();
			this.lnhiLabel = new Label();
			base.SuspendLayout();
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			this.torquecontrolLabel.AccessibleDescription = null;
			this.torquecontrolLabel.AccessibleName = null;
			resources.ApplyResources(this.torquecontrolLabel, "torquecontrolLabel");
			this.torquecontrolLabel.Font = null;
			this.torquecontrolLabel.Name = "torquecontrolLabel";
			this.torquecontrolComboBox.AccessibleDescription = null;
			this.torquecontrolComboBox.AccessibleName = null;
			this.torquecontrolComboBox.AllowReserved = false;
			resources.ApplyResources(this.torquecontrolComboBox, "torquecontrolComboBox");
			this.torquecontrolComboBox.BackgroundImage = null;
			this.torquecontrolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.torquecontrolComboBox.Font = null;
			this.torquecontrolComboBox.HideReserved = true;
			this.torquecontrolComboBox.KeepFocusWhenInvalid = false;
			this.torquecontrolComboBox.Name = "torquecontrolComboBox";
			this.torquecontrolComboBox.ParameterNumber = 427;
			this.torquecontrolComboBox.PortNumber = 0;
			this.torquecontrolComboBox.SelectedEnum = -1;
			this.postorqueLabel.AccessibleDescription = null;
			this.postorqueLabel.AccessibleName = null;
			resources.ApplyResources(this.postorqueLabel, "postorqueLabel");
			this.postorqueLabel.Font = null;
			this.postorqueLabel.Name = "postorqueLabel";
			this.negtorqueLabel.AccessibleDescription = null;
			this.negtorqueLabel.AccessibleName = null;
			resources.ApplyResources(this.negtorqueLabel, "negtorqueLabel");
			this.negtorqueLabel.Font = null;
			this.negtorqueLabel.Name = "negtorqueLabel";
			this.postorqueTextBox.AccessibleDescription = null;
			this.postorqueTextBox.AccessibleName = null;
			resources.ApplyResources(this.postorqueTextBox, "postorqueTextBox");
			this.postorqueTextBox.BackgroundImage = null;
			this.postorqueTextBox.Font = null;
			this.postorqueTextBox.KeepFocusWhenInvalid = false;
			this.postorqueTextBox.Name = "postorqueTextBox";
			this.postorqueTextBox.OverrideParameterBounds = false;
			this.postorqueTextBox.ParameterNumber = 436;
			this.postorqueTextBox.PortNumber = 0;
			this.postorqueTextBox.UserEngMaxValue = "0";
			this.postorqueTextBox.UserEngMinValue = "0";
			this.postorqueTextBox.UserInternalMaxValue = 0;
			this.postorqueTextBox.UserInternalMinValue = 0;
			this.negtorqueTextBox.AccessibleDescription = null;
			this.negtorqueTextBox.AccessibleName = null;
			resources.ApplyResources(this.negtorqueTextBox, "negtorqueTextBox");
			this.negtorqueTextBox.BackgroundImage = null;
			this.negtorqueTextBox.Font = null;
			this.negtorqueTextBox.KeepFocusWhenInvalid = false;
			this.negtorqueTextBox.Name = "negtorqueTextBox";
			this.negtorqueTextBox.OverrideParameterBounds = false;
			this.negtorqueTextBox.ParameterNumber = 437;
			this.negtorqueTextBox.PortNumber = 0;
			this.negtorqueTextBox.UserEngMaxValue = "0";
			this.negtorqueTextBox.UserEngMinValue = "0";
			this.negtorqueTextBox.UserInternalMaxValue = 0;
			this.negtorqueTextBox.UserInternalMinValue = 0;
			this.setpoint1Label.AccessibleDescription = null;
			this.setpoint1Label.AccessibleName = null;
			resources.ApplyResources(this.setpoint1Label, "setpoint1Label");
			this.setpoint1Label.Font = null;
			this.setpoint1Label.Name = "setpoint1Label";
			this.setpoint2Label.AccessibleDescription = null;
			this.setpoint2Label.AccessibleName = null;
			resources.ApplyResources(this.setpoint2Label, "setpoint2Label");
			this.setpoint2Label.Font = null;
			this.setpoint2Label.Name = "setpoint2Label";
			this.highTextBox.AccessibleDescription = null;
			this.highTextBox.AccessibleName = null;
			resources.ApplyResources(this.highTextBox, "highTextBox");
			this.highTextBox.BackgroundImage = null;
			this.highTextBox.Font = null;
			this.highTextBox.KeepFocusWhenInvalid = false;
			this.highTextBox.Name = "highTextBox";
			this.highTextBox.OverrideParameterBounds = false;
			this.highTextBox.ParameterNumber = 428;
			this.highTextBox.PortNumber = 0;
			this.highTextBox.UserEngMaxValue = "0";
			this.highTextBox.UserEngMinValue = "0";
			this.highTextBox.UserInternalMaxValue = 0;
			this.highTextBox.UserInternalMinValue = 0;
			this.lowTextBox.AccessibleDescription = null;
			this.lowTextBox.AccessibleName = null;
			resources.ApplyResources(this.lowTextBox, "lowTextBox");
			this.lowTextBox.BackgroundImage = null;
			this.lowTextBox.Font = null;
			this.lowTextBox.KeepFocusWhenInvalid = false;
			this.lowTextBox.Name = "lowTextBox";
			this.lowTextBox.OverrideParameterBounds = false;
			this.lowTextBox.ParameterNumber = 429;
			this.lowTextBox.PortNumber = 0;
			this.lowTextBox.UserEngMaxValue = "0";
			this.lowTextBox.UserEngMinValue = "0";
			this.lowTextBox.UserInternalMaxValue = 0;
			this.lowTextBox.UserInternalMinValue = 0;
			this.setpoint1TextBox.AccessibleDescription = null;
			this.setpoint1TextBox.AccessibleName = null;
			resources.ApplyResources(this.setpoint1TextBox, "setpoint1TextBox");
			this.setpoint1TextBox.BackgroundImage = null;
			this.setpoint1TextBox.Font = null;
			this.setpoint1TextBox.KeepFocusWhenInvalid = false;
			this.setpoint1TextBox.Name = "setpoint1TextBox";
			this.setpoint1TextBox.OverrideParameterBounds = false;
			this.setpoint1TextBox.ParameterNumber = 435;
			this.setpoint1TextBox.PortNumber = 0;
			this.setpoint1TextBox.UserEngMaxValue = "0";
			this.setpoint1TextBox.UserEngMinValue = "0";
			this.setpoint1TextBox.UserInternalMaxValue = 0;
			this.setpoint1TextBox.UserInternalMinValue = 0;
			this.setpoint2TextBox.AccessibleDescription = null;
			this.setpoint2TextBox.AccessibleName = null;
			resources.ApplyResources(this.setpoint2TextBox, "setpoint2TextBox");
			this.setpoint2TextBox.BackgroundImage = null;
			this.setpoint2TextBox.Font = null;
			this.setpoint2TextBox.KeepFocusWhenInvalid = false;
			this.setpoint2TextBox.Name = "setpoint2TextBox";
			this.setpoint2TextBox.OverrideParameterBounds = false;
			this.setpoint2TextBox.PortNumber = 0;
			this.setpoint2TextBox.UserEngMaxValue = "0";
			this.setpoint2TextBox.UserEngMinValue = "0";
			this.setpoint2TextBox.UserInternalMaxValue = 0;
			this.setpoint2TextBox.UserInternalMinValue = 0;
			this.highLabel2.AccessibleDescription = null;
			this.highLabel2.AccessibleName = null;
			resources.ApplyResources(this.highLabel2, "highLabel2");
			this.highLabel2.Font = null;
			this.highLabel2.Name = "highLabel2";
			this.lowLabel2.AccessibleDescription = null;
			this.lowLabel2.AccessibleName = null;
			resources.ApplyResources(this.lowLabel2, "lowLabel2");
			this.lowLabel2.Font = null;
			this.lowLabel2.Name = "lowLabel2";
			this.setpoint1Label2.AccessibleDescription = null;
			this.setpoint1Label2.AccessibleName = null;
			resources.ApplyResources(this.setpoint1Label2, "setpoint1Label2");
			this.setpoint1Label2.Font = null;
			this.setpoint1Label2.Name = "setpoint1Label2";
			this.setpoint2Label2.AccessibleDescription = null;
			this.setpoint2Label2.AccessibleName = null;
			resources.ApplyResources(this.setpoint2Label2, "setpoint2Label2");
			this.setpoint2Label2.Font = null;
			this.setpoint2Label2.Name = "setpoint2Label2";
			this.analogln2loTextBox.AccessibleDescription = null;
			this.analogln2loTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln2loTextBox, "analogln2loTextBox");
			this.analogln2loTextBox.BackgroundImage = null;
			this.analogln2loTextBox.Font = null;
			this.analogln2loTextBox.KeepFocusWhenInvalid = false;
			this.analogln2loTextBox.Name = "analogln2loTextBox";
			this.analogln2loTextBox.OverrideParameterBounds = false;
			this.analogln2loTextBox.ParameterNumber = 326;
			this.analogln2loTextBox.PortNumber = 0;
			this.analogln2loTextBox.UserEngMaxValue = "0";
			this.analogln2loTextBox.UserEngMinValue = "0";
			this.analogln2loTextBox.UserInternalMaxValue = 0;
			this.analogln2loTextBox.UserInternalMinValue = 0;
			this.analoglnhiLabel2.AccessibleDescription = null;
			this.analoglnhiLabel2.AccessibleName = null;
			resources.ApplyResources(this.analoglnhiLabel2, "analoglnhiLabel2");
			this.analoglnhiLabel2.Font = null;
			this.analoglnhiLabel2.Name = "analoglnhiLabel2";
			this.analogln1loTextBox.AccessibleDescription = null;
			this.analogln1loTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln1loTextBox, "analogln1loTextBox");
			this.analogln1loTextBox.BackgroundImage = null;
			this.analogln1loTextBox.Font = null;
			this.analogln1loTextBox.KeepFocusWhenInvalid = false;
			this.analogln1loTextBox.Name = "analogln1loTextBox";
			this.analogln1loTextBox.OverrideParameterBounds = false;
			this.analogln1loTextBox.ParameterNumber = 323;
			this.analogln1loTextBox.PortNumber = 0;
			this.analogln1loTextBox.UserEngMaxValue = "0";
			this.analogln1loTextBox.UserEngMinValue = "0";
			this.analogln1loTextBox.UserInternalMaxValue = 0;
			this.analogln1loTextBox.UserInternalMinValue = 0;
			this.analoglnloLabel2.AccessibleDescription = null;
			this.analoglnloLabel2.AccessibleName = null;
			resources.ApplyResources(this.analoglnloLabel2, "analoglnloLabel2");
			this.analoglnloLabel2.Font = null;
			this.analoglnloLabel2.Name = "analoglnloLabel2";
			this.lnloLabel.AccessibleDescription = null;
			this.lnloLabel.AccessibleName = null;
			resources.ApplyResources(this.lnloLabel, "lnloLabel");
			this.lnloLabel.Font = null;
			this.lnloLabel.Name = "lnloLabel";
			this.analogln1hiTextBox.AccessibleDescription = null;
			this.analogln1hiTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln1hiTextBox, "analogln1hiTextBox");
			this.analogln1hiTextBox.BackgroundImage = null;
			this.analogln1hiTextBox.Font = null;
			this.analogln1hiTextBox.KeepFocusWhenInvalid = false;
			this.analogln1hiTextBox.Name = "analogln1hiTextBox";
			this.analogln1hiTextBox.OverrideParameterBounds = false;
			this.analogln1hiTextBox.ParameterNumber = 322;
			this.analogln1hiTextBox.PortNumber = 0;
			this.analogln1hiTextBox.UserEngMaxValue = "0";
			this.analogln1hiTextBox.UserEngMinValue = "0";
			this.analogln1hiTextBox.UserInternalMaxValue = 0;
			this.analogln1hiTextBox.UserInternalMinValue = 0;
			this.analogln2hiTextBox.AccessibleDescription = null;
			this.analogln2hiTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln2hiTextBox, "analogln2hiTextBox");
			this.analogln2hiTextBox.BackgroundImage = null;
			this.analogln2hiTextBox.Font = null;
			this.analogln2hiTextBox.KeepFocusWhenInvalid = false;
			this.analogln2hiTextBox.Name = "analogln2hiTextBox";
			this.analogln2hiTextBox.OverrideParameterBounds = false;
			this.analogln2hiTextBox.ParameterNumber = 325;
			this.analogln2hiTextBox.PortNumber = 0;
			this.analogln2hiTextBox.UserEngMaxValue = "0";
			this.analogln2hiTextBox.UserEngMinValue = "0";
			this.analogln2hiTextBox.UserInternalMaxValue = 0;
			this.analogln2hiTextBox.UserInternalMinValue = 0;
			this.lnhiLabel.AccessibleDescription = null;
			this.lnhiLabel.AccessibleName = null;
			resources.ApplyResources(this.lnhiLabel, "lnhiLabel");
			this.lnhiLabel.Font = null;
			this.lnhiLabel.Name = "lnhiLabel";
			base.AccessibleDescription = null;
			base.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			base.Controls.Add(this.lnloLabel);
			base.Controls.Add(this.lnhiLabel);
			base.Controls.Add(this.setpoint2Label2);
			base.Controls.Add(this.setpoint1Label2);
			base.Controls.Add(this.lowLabel2);
			base.Controls.Add(this.highLabel2);
			base.Controls.Add(this.setpoint2TextBox);
			base.Controls.Add(this.setpoint1TextBox);
			base.Controls.Add(this.lowTextBox);
			base.Controls.Add(this.highTextBox);
			base.Controls.Add(this.setpoint2Label);
			base.Controls.Add(this.setpoint1Label);
			base.Controls.Add(this.negtorqueTextBox);
			base.Controls.Add(this.postorqueTextBox);
			base.Controls.Add(this.negtorqueLabel);
			base.Controls.Add(this.postorqueLabel);
			base.Controls.Add(this.torquecontrolLabel);
			base.Controls.Add(this.torquecontrolComboBox);
			base.Controls.Add(this.titleLabel);
			base.Controls.Add(this.analogln2hiTextBox);
			base.Controls.Add(this.analogln1hiTextBox);
			base.Controls.Add(this.analogln1loTextBox);
			base.Controls.Add(this.analogln2loTextBox);
			base.Controls.Add(this.analoglnhiLabel2);
			base.Controls.Add(this.analoglnloLabel2);
			this.Font = null;
			base.Name = "PF700VC_Torque_Page";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Designer mode skips all device access. At run time the device revision and family decide
		/// whether the second torque setpoint exists, and tooltips label each field with its
		/// parameter number and name.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (base.DesignMode)
			{
				base.OnLoad(e);
			}
			else
			{
				int familyCode;
				int pVal;
				int minorRev;
				string revText;
				this.DeviceAccessObj.GetProductRev(this.portNumber, out pVal, out minorRev, out revText);
				this.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyCode);
				// Non-short-circuit Or: the second setpoint is offered when the major revision is
				// at least 3 or the family code is 103, 111 or 115. The same test picks the
				// current range in ModifyMinMax.
				if (pVal >= 3 | (familyCode == 103 | familyCode == 111 | familyCode == 115))
				{
					// Binding to 438 makes ParameterNumber positive, which the TORQUESETPT2ENUM
					// branch in ModifyVisible and the guard in SetMinMax both check.
					this.setpoint2TextBox.ParameterNumber = 438;
					this.setpoint2TextBox.Enabled = true;
					this.setpoint2TextBox.Visible = true;
					this.setpoint2Label.Visible = true;
					this.setpoint2Label2.Visible = true;
					base.Wizard.WizardToolTip.SetToolTip(this.setpoint2Label, "[P438 - " + base.Wizard.GetCachedParameter(this.portNumber, 438).pi.strName + "]");
				}
				else
				{
					// Without the second setpoint, its box is hidden and disabled and keeps the
					// number it had after InitializeComponent.
					this.setpoint2TextBox.Enabled = false;
					this.setpoint2TextBox.Visible = false;
					this.setpoint2Label.Visible = false;
					this.setpoint2Label2.Visible = false;
				}
				// Tooltip text has the form "[P436 - name]", with the name taken from the cached
				// parameter info.
				base.Wizard.WizardToolTip.SetToolTip(this.postorqueLabel, "[P436 - " + base.Wizard.GetCachedParameter(this.portNumber, 436).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.negtorqueLabel, "[P437 - " + base.Wizard.GetCachedParameter(this.portNumber, 437).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.torquecontrolLabel, "[P427 - " + base.Wizard.GetCachedParameter(this.portNumber, 427).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.analoglnhiLabel2, "[P428 - " + base.Wizard.GetCachedParameter(this.portNumber, 428).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.analoglnloLabel2, "[P429 - " + base.Wizard.GetCachedParameter(this.portNumber, 429).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.setpoint1Label, "[P435 - " + base.Wizard.GetCachedParameter(this.portNumber, 435).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.lnhiLabel, "[P322 - " + base.Wizard.GetCachedParameter(this.portNumber, 322).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.lnloLabel, "[P323 - " + base.Wizard.GetCachedParameter(this.portNumber, 323).pi.strName + "]");
				// The page is marked clean here, before the range fixes that ModifyMinMax makes
				// below.
				base.Dirty = false;
				// Turned on before ModifyMinMax, which then assigns UserEngMaxValue and
				// UserEngMinValue to these four boxes.
				this.analogln1hiTextBox.OverrideParameterBounds = true;
				this.analogln2hiTextBox.OverrideParameterBounds = true;
				this.analogln1loTextBox.OverrideParameterBounds = true;
				this.analogln2loTextBox.OverrideParameterBounds = true;
				this.ModifyMinMax();
				base.OnLoad(e);
				// Runs after base.OnLoad, so the enabled state follows the combo selection as it
				// stands once the base load has finished.
				this.ModifyVisible();
			}
		}

		/// <summary>
		/// Re-applies the analog ranges, clamping cached values where needed, before the base class
		/// judges the page.
		/// </summary>
		public override bool IsPageLegal()
		{
			this.ModifyMinMax();
			return base.IsPageLegal();
		}

		/// <summary>
		/// After the base refresh, the enabled and visible states are brought back in line with the
		/// current combo selection.
		/// </summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			this.ModifyVisible();
		}

		/// <summary>
		/// Enables or disables the field groups for the selected torque-control enum. Cases that
		/// match no branch keep their earlier state.
		/// </summary>
		protected void ModifyVisible()
		{
			// With no selection, SelectedItem would be null and the late-bound EnumValue read
			// would fail, so the method does nothing.
			if (this.torquecontrolComboBox.SelectedIndex < 0)
			{
				return;
			}
			// Reads EnumValue by late binding and compares it with the VB object-equality
			// operators, since the item's type is not used statically here.
			if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(this.torquecontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), this.ANALOG1ENUM, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(this.torquecontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), this.ANALOG2ENUM, false))))
			{
				this.lnhiLabel.Enabled = true;
				this.lnloLabel.Enabled = true;
				this.highTextBox.Enabled = true;
				this.lowTextBox.Enabled = true;
				this.analoglnhiLabel2.Enabled = true;
				this.analoglnloLabel2.Enabled = true;
				this.highLabel2.Enabled = true;
				this.lowLabel2.Enabled = true;
				// An analog source disables both setpoint groups; the analog 1 or analog 2 branch
				// below picks which pair of range boxes shows.
				this.setpoint1Label.Enabled = false;
				this.setpoint1TextBox.Enabled = false;
				this.setpoint1Label2.Enabled = false;
				this.setpoint2Label.Enabled = false;
				this.setpoint2TextBox.Enabled = false;
				this.setpoint2Label2.Enabled = false;
			}
			else
			{
				// Any non-analog source disables all range fields. The setpoint groups are left as
				// they were until a setpoint branch below sets them.
				this.lnhiLabel.Enabled = false;
				this.lnloLabel.Enabled = false;
				this.highTextBox.Enabled = false;
				this.lowTextBox.Enabled = false;
				this.analoglnhiLabel2.Enabled = false;
				this.analoglnloLabel2.Enabled = false;
				this.highLabel2.Enabled = false;
				this.lowLabel2.Enabled = false;
				this.analogln1hiTextBox.Enabled = false;
				this.analogln1loTextBox.Enabled = false;
				this.analogln2hiTextBox.Enabled = false;
				this.analogln2loTextBox.Enabled = false;
			}
			// Analog 1 shows the 322/323 boxes and points the shared hi/lo labels at those
			// parameters, hiding the analog 2 pair.
			if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.torquecontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), this.ANALOG1ENUM, false))
			{
				this.analogln1hiTextBox.Visible = true;
				this.analogln1loTextBox.Visible = true;
				this.analogln1hiTextBox.Enabled = true;
				this.analogln1loTextBox.Enabled = true;
				this.analogln2hiTextBox.Enabled = false;
				this.analogln2loTextBox.Enabled = false;
				this.analogln2hiTextBox.Visible = false;
				this.analogln2loTextBox.Visible = false;
				base.Wizard.WizardToolTip.SetToolTip(this.lnhiLabel, "[P322 - " + base.Wizard.GetCachedParameter(this.portNumber, 322).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.lnloLabel, "[P323 - " + base.Wizard.GetCachedParameter(this.portNumber, 323).pi.strName + "]");
				return;
			}
			// Analog 2 swaps to the 325/326 boxes and retargets the same labels' tooltips.
			if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.torquecontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), this.ANALOG2ENUM, false))
			{
				this.analogln2hiTextBox.Visible = true;
				this.analogln2loTextBox.Visible = true;
				this.analogln2hiTextBox.Enabled = true;
				this.analogln2loTextBox.Enabled = true;
				this.analogln1hiTextBox.Enabled = false;
				this.analogln1loTextBox.Enabled = false;
				this.analogln1hiTextBox.Visible = false;
				this.analogln1loTextBox.Visible = false;
				base.Wizard.WizardToolTip.SetToolTip(this.lnhiLabel, "[P325 - " + base.Wizard.GetCachedParameter(this.portNumber, 325).pi.strName + "]");
				base.Wizard.WizardToolTip.SetToolTip(this.lnloLabel, "[P326 - " + base.Wizard.GetCachedParameter(this.portNumber, 326).pi.strName + "]");
				return;
			}
			// Setpoint 1 enables only its own group and turns off setpoint 2.
			if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.torquecontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), this.TORQUESETPT1ENUM, false))
			{
				this.setpoint1Label.Enabled = true;
				this.setpoint1TextBox.Enabled = true;
				this.setpoint1Label2.Enabled = true;
				this.setpoint2Label.Enabled = false;
				this.setpoint2TextBox.Enabled = false;
				this.setpoint2Label2.Enabled = false;
				return;
			}
			// Setpoint 2 is only enabled when OnLoad has bound its box to a positive parameter
			// number. Otherwise this case changes nothing.
			if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.torquecontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), this.TORQUESETPT2ENUM, false) && this.setpoint2TextBox.ParameterNumber > 0)
			{
				this.setpoint2Label.Enabled = true;
				this.setpoint2TextBox.Enabled = true;
				this.setpoint2Label2.Enabled = true;
				this.setpoint1Label.Enabled = false;
				this.setpoint1TextBox.Enabled = false;
				this.setpoint1Label2.Enabled = false;
			}
		}

		/// <summary>
		/// Applies a new engineering range to a text box and first clamps the cached value into it.
		/// Bounds are strings parsed with the current culture, the same way the cached value is
		/// parsed.
		/// </summary>
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			// Boxes without a positive parameter number are left untouched, with no range or
			// clamping.
			if (myTextBox.ParameterNumber > 0)
			{
				// Only one side is clamped per call. For example, a cached "12.500" against max
				// "10.000" sets an error, writes "10.000" to the box and to the cache, and skips
				// the min test.
				if (Convert.ToDouble(base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
				{
					base.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF700VCStartupWizard.My.Resources.PF700VC_Torque_Page2.NewMaxChange, base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					base.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
				}
				else if (Convert.ToDouble(base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
				{
					base.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF700VCStartupWizard.My.Resources.PF700VC_Torque_Page2.NewMinChange, base.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					base.Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
				}
				// The new bounds are stored whether or not a clamp happened.
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		/// <summary>
		/// Picks ranges for the analog 1 and analog 2 boxes from characters of parameter 320's
		/// engineering value, the revision and the family. It also sets the unit label text to
		/// match.
		/// </summary>
		protected void ModifyMinMax()
		{
			int familyCode;
			int pVal;
			int minorRev;
			string revText;
			this.DeviceAccessObj.GetProductRev(this.portNumber, out pVal, out minorRev, out revText);
			this.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyCode);
			// The last character of this value drives analog 1; the second-to-last drives analog
			// 2.
			string strEngValue = base.Wizard.GetCachedParameter(this.portNumber, 320).piEng.strEngValue;
			// A "0" in the last place gives analog 1 a 0 to 10 range and the volts label.
			if (Operators.CompareString(strEngValue.Substring(checked(strEngValue.Length - 1), 1), "0", false) == 0)
			{
				ParameterTextBox parameterTextBox = this.analogln1hiTextBox;
				this.SetMinMax(ref parameterTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				// Properties cannot be passed by ref, so each box goes through a local and is
				// assigned back through the property setter.
				this.analogln1hiTextBox = parameterTextBox;
				parameterTextBox = this.analogln1loTextBox;
				this.SetMinMax(ref parameterTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				this.analogln1loTextBox = parameterTextBox;
				this.analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_Torque_Page2.VoltsEquals;
			}
			else
			{
				// Otherwise analog 1 uses the milliamp label, with a 0 to 20 range for the same
				// revision/family test as OnLoad and 4 to 20 for all other cases.
				if (pVal >= 3 | (familyCode == 103 | familyCode == 111 | familyCode == 115))
				{
					ParameterTextBox parameterTextBox = this.analogln1hiTextBox;
					this.SetMinMax(ref parameterTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					this.analogln1hiTextBox = parameterTextBox;
					parameterTextBox = this.analogln1loTextBox;
					this.SetMinMax(ref parameterTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					this.analogln1loTextBox = parameterTextBox;
				}
				else
				{
					ParameterTextBox parameterTextBox = this.analogln1hiTextBox;
					this.SetMinMax(ref parameterTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					this.analogln1hiTextBox = parameterTextBox;
					parameterTextBox = this.analogln1loTextBox;
					this.SetMinMax(ref parameterTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					this.analogln1loTextBox = parameterTextBox;
				}
				this.analoglnhiLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_Torque_Page2.mAmpsEquals;
			}
			// A "0" in the second-to-last place gives analog 2 a -10 to 10 range; unlike analog 1,
			// it allows negative values.
			if (Operators.CompareString(strEngValue.Substring(checked(strEngValue.Length - 2), 1), "0", false) == 0)
			{
				ParameterTextBox parameterTextBox = this.analogln2hiTextBox;
				this.SetMinMax(ref parameterTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				this.analogln2hiTextBox = parameterTextBox;
				parameterTextBox = this.analogln2loTextBox;
				this.SetMinMax(ref parameterTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				this.analogln2loTextBox = parameterTextBox;
				this.analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_Torque_Page2.VoltsEquals;
				return;
			}
			// For analog 2 the revision/family test picks 0 to 20; the fallthrough below uses 4 to
			// 20. Each path sets the milliamp label.
			if (pVal >= 3 | (familyCode == 103 | familyCode == 111 | familyCode == 115))
			{
				ParameterTextBox parameterTextBox = this.analogln2hiTextBox;
				this.SetMinMax(ref parameterTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				this.analogln2hiTextBox = parameterTextBox;
				parameterTextBox = this.analogln2loTextBox;
				this.SetMinMax(ref parameterTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				this.analogln2loTextBox = parameterTextBox;
				this.analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_Torque_Page2.mAmpsEquals;
				return;
			}
			ParameterTextBox parameterTextBox2 = this.analogln2hiTextBox;
			this.SetMinMax(ref parameterTextBox2, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
			this.analogln2hiTextBox = parameterTextBox2;
			parameterTextBox2 = this.analogln2loTextBox;
			this.SetMinMax(ref parameterTextBox2, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
			this.analogln2loTextBox = parameterTextBox2;
			this.analoglnloLabel2.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_Torque_Page2.mAmpsEquals;
		}

		/// <summary>
		/// Each selection change re-runs ModifyVisible, so the enabled fields follow the chosen
		/// torque source.
		/// </summary>
		private void torquecontrolComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ModifyVisible();
		}

		/// <summary>
		/// Acts only when the page becomes visible; hiding it leaves Enabled unchanged.
		/// </summary>
		private void PF700VC_Torque_Page_VisibleChanged(object sender, EventArgs e)
		{
			if (base.Visible)
			{
				// Any cached value of parameter 53 other than 4 disables the whole page, including
				// all its child controls.
				if (base.Wizard.GetCachedParameter(this.portNumber, 53).pi.nValue != 4)
				{
					base.Enabled = false;
				}
				else
				{
					base.Enabled = true;
				}
			}
		}
	}
}

/*
 * Lays out a drive-setup wizard page for motor control. Its combo and text boxes are bound to
 * drive parameters by port and number. OnLoad reads the port's family code and, for five of those
 * codes, shows and binds an extra set of encoder, regulation, feedback and speed-unit controls;
 * for the rest it hides and disables them. It then fills tooltips from cached parameter names and
 * clamps the boost, break and max-voltage boxes through ModifyMinMax. Changing the motor-control
 * selection runs ToggleMotorControl, which enables groups of controls according to the selected
 * item's EnumValue and then re-clamps through IsPageLegal. The encoder and speed-unit boxes are
 * plain ComboBoxes, so their handlers write P80 and P79 into the wizard's parameter cache, and
 * ApplyChanges and GetPendingChanges add those two parameters to the base page's own results.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using global::PF700VCStartupWizard.My.Resources;

namespace PF700VCStartupWizard
{
	/// <summary>
	/// Relies on the base WizardPage for Wizard, DeviceAccessObj, portNumber, Dirty and
	/// WizardPageLoaded. Every cast of Wizard to RADrvAPIForm assumes the hosting wizard is of that
	/// type, and an InvalidCastException follows if it is not.
	/// </summary>
	public class PF700VC_MotorControl_Page : WizardPage
	{
		/// <summary>
		/// Designer component container, disposed in Dispose only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each backing field below is reached through a like-named property. The properties for
		/// the motor-control, encoder, regulation and speed-unit boxes, and for the boost, break
		/// and max-voltage text boxes, move their event handlers whenever the field is replaced.
		/// </summary>
		[AccessedThroughProperty("motorcontrolLabel")]
		private System.Windows.Forms.Label _motorcontrolLabel;

		[AccessedThroughProperty("slipcompLabel")]
		private System.Windows.Forms.Label _slipcompLabel;

		[AccessedThroughProperty("runboostLabel")]
		private System.Windows.Forms.Label _runboostLabel;

		[AccessedThroughProperty("startboostLabel")]
		private System.Windows.Forms.Label _startboostLabel;

		/// <summary>
		/// Bound to P53 in InitializeComponent; its EnumValue decides which other controls
		/// ToggleMotorControl enables.
		/// </summary>
		[AccessedThroughProperty("motorcontrolComboBox")]
		private ParameterComboBox _motorcontrolComboBox;

		/// <summary>
		/// Bound to P80 in InitializeComponent; ToggleMotorControl enables it only for EnumValue 0,
		/// 2 and 3.
		/// </summary>
		[AccessedThroughProperty("slipcompComboBox")]
		private ParameterComboBox _slipcompComboBox;

		[AccessedThroughProperty("breakvoltageLabel")]
		private System.Windows.Forms.Label _breakvoltageLabel;

		[AccessedThroughProperty("breakfrequencyLabel")]
		private System.Windows.Forms.Label _breakfrequencyLabel;

		[AccessedThroughProperty("maxvoltageLabel")]
		private System.Windows.Forms.Label _maxvoltageLabel;

		/// <summary>
		/// Bound to P70; ModifyMinMax caps it at a quarter of P41 with a floor of 0.
		/// </summary>
		[AccessedThroughProperty("runboostTextBox")]
		private ParameterTextBox _runboostTextBox;

		/// <summary>
		/// Bound to P69; it gets the same quarter-of-P41 cap as the run boost box.
		/// </summary>
		[AccessedThroughProperty("startboostTextBox")]
		private ParameterTextBox _startboostTextBox;

		/// <summary>
		/// Bound to P71 and capped at the engineering value of P41.
		/// </summary>
		[AccessedThroughProperty("breakvoltageTextBox")]
		private ParameterTextBox _breakvoltageTextBox;

		/// <summary>
		/// Bound to P72 and capped at the engineering value of P55.
		/// </summary>
		[AccessedThroughProperty("breakfrequencyTextBox")]
		private ParameterTextBox _breakfrequencyTextBox;

		/// <summary>
		/// Bound to P54; its bounds come either from P27 or from the device configuration text,
		/// depending on whether the device is online.
		/// </summary>
		[AccessedThroughProperty("maxvoltageTextBox")]
		private ParameterTextBox _maxvoltageTextBox;

		[AccessedThroughProperty("runboostLabel2")]
		private System.Windows.Forms.Label _runboostLabel2;

		[AccessedThroughProperty("breakfrequencyLabel2")]
		private System.Windows.Forms.Label _breakfrequencyLabel2;

		[AccessedThroughProperty("startboostLabel2")]
		private System.Windows.Forms.Label _startboostLabel2;

		[AccessedThroughProperty("maxvoltageLabel2")]
		private System.Windows.Forms.Label _maxvoltageLabel2;

		[AccessedThroughProperty("breakvoltageLabel2")]
		private System.Windows.Forms.Label _breakvoltageLabel2;

		[AccessedThroughProperty("titleLabel")]
		private System.Windows.Forms.Label _titleLabel;

		/// <summary>
		/// Not parameter-bound. It has two items from resources, and index 0 stands for a P80 value
		/// of 3.
		/// </summary>
		[AccessedThroughProperty("encoderComboBox")]
		private System.Windows.Forms.ComboBox _encoderComboBox;

		[AccessedThroughProperty("encoderLabel")]
		private System.Windows.Forms.Label _encoderLabel;

		/// <summary>
		/// Built on parameter 0; OnLoad rebinds it to P88 for the five families that show it.
		/// </summary>
		[AccessedThroughProperty("regulationComboBox")]
		private ParameterComboBox _regulationComboBox;

		[AccessedThroughProperty("regulationLabel")]
		private System.Windows.Forms.Label _regulationLabel;

		/// <summary>
		/// Holds the boost, break, max-voltage, encoder, regulation, PPR and feedback controls, so
		/// disabling it for EnumValue 5 disables all of them at once.
		/// </summary>
		[AccessedThroughProperty("selectionsPanel")]
		private System.Windows.Forms.Panel _selectionsPanel;

		[AccessedThroughProperty("encoderPPRLabel")]
		private System.Windows.Forms.Label _encoderPPRLabel;

		/// <summary>
		/// Built on parameter 0 and rebound to P413 in OnLoad. Unlike the other text boxes, it has
		/// no TextChanged handler.
		/// </summary>
		[AccessedThroughProperty("encoderPPRTextBox")]
		private ParameterTextBox _encoderPPRTextBox;

		[AccessedThroughProperty("encoderPPRLabel2")]
		private System.Windows.Forms.Label _encoderPPRLabel2;

		[AccessedThroughProperty("motorfeedbackLabel")]
		private System.Windows.Forms.Label _motorfeedbackLabel;

		/// <summary>
		/// Built on parameter 0 and rebound to P412 in OnLoad.
		/// </summary>
		[AccessedThroughProperty("motorfeedbackComboBox")]
		private ParameterComboBox _motorfeedbackComboBox;

		/// <summary>
		/// Shown only while the motor-control EnumValue is 5.
		/// </summary>
		[AccessedThroughProperty("adjVoltageLabel")]
		private System.Windows.Forms.Label _adjVoltageLabel;

		[AccessedThroughProperty("speedunitsLabel")]
		private System.Windows.Forms.Label _speedunitsLabel;

		/// <summary>
		/// Not parameter-bound; index 0 covers P79 values 0 and 2, and index 1 covers the rest.
		/// </summary>
		[AccessedThroughProperty("speedunitsComboBox")]
		private System.Windows.Forms.ComboBox _speedunitsComboBox;

		public PF700VC_MotorControl_Page()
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

		/// <summary>
		/// The property setters carry MethodImplOptions.Synchronized, so each assignment locks on
		/// the page instance.
		/// </summary>
		protected virtual Label motorcontrolLabel
		{
			get
			{
				return this._motorcontrolLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._motorcontrolLabel = value;
			}
		}

		protected virtual Label slipcompLabel
		{
			get
			{
				return this._slipcompLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._slipcompLabel = value;
			}
		}

		protected virtual Label runboostLabel
		{
			get
			{
				return this._runboostLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._runboostLabel = value;
			}
		}

		protected virtual Label startboostLabel
		{
			get
			{
				return this._startboostLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._startboostLabel = value;
			}
		}

		protected virtual ParameterComboBox motorcontrolComboBox
		{
			get
			{
				return this._motorcontrolComboBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				// A fresh delegate for the same method and target compares equal to the one added
				// earlier, so -= removes the old subscription. This keeps a replaced box from
				// still calling ToggleMotorControl. A null value leaves no box wired.
				EventHandler eventHandler = new EventHandler(this.motorcontrolComboBox_SelectedIndexChanged);
				if (this._motorcontrolComboBox != null)
				{
					this._motorcontrolComboBox.SelectedIndexChanged -= eventHandler;
				}
				this._motorcontrolComboBox = value;
				if (this._motorcontrolComboBox != null)
				{
					this._motorcontrolComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}

		protected virtual ParameterComboBox slipcompComboBox
		{
			get
			{
				return this._slipcompComboBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._slipcompComboBox = value;
			}
		}

		protected virtual Label breakvoltageLabel
		{
			get
			{
				return this._breakvoltageLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._breakvoltageLabel = value;
			}
		}

		protected virtual Label breakfrequencyLabel
		{
			get
			{
				return this._breakfrequencyLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._breakfrequencyLabel = value;
			}
		}

		protected virtual Label maxvoltageLabel
		{
			get
			{
				return this._maxvoltageLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._maxvoltageLabel = value;
			}
		}

		protected virtual ParameterTextBox runboostTextBox
		{
			get
			{
				return this._runboostTextBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				// Editing any of the five boost, break and max-voltage boxes clears the error that
				// SetMinMax may have put on that box.
				EventHandler eventHandler = new EventHandler(this.UnsetInfoDueToTextChanged);
				if (this._runboostTextBox != null)
				{
					this._runboostTextBox.TextChanged -= eventHandler;
				}
				this._runboostTextBox = value;
				if (this._runboostTextBox != null)
				{
					this._runboostTextBox.TextChanged += eventHandler;
				}
			}
		}

		protected virtual ParameterTextBox startboostTextBox
		{
			get
			{
				return this._startboostTextBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.UnsetInfoDueToTextChanged);
				if (this._startboostTextBox != null)
				{
					this._startboostTextBox.TextChanged -= eventHandler;
				}
				this._startboostTextBox = value;
				if (this._startboostTextBox != null)
				{
					this._startboostTextBox.TextChanged += eventHandler;
				}
			}
		}

		protected virtual ParameterTextBox breakvoltageTextBox
		{
			get
			{
				return this._breakvoltageTextBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.UnsetInfoDueToTextChanged);
				if (this._breakvoltageTextBox != null)
				{
					this._breakvoltageTextBox.TextChanged -= eventHandler;
				}
				this._breakvoltageTextBox = value;
				if (this._breakvoltageTextBox != null)
				{
					this._breakvoltageTextBox.TextChanged += eventHandler;
				}
			}
		}

		protected virtual ParameterTextBox breakfrequencyTextBox
		{
			get
			{
				return this._breakfrequencyTextBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.UnsetInfoDueToTextChanged);
				if (this._breakfrequencyTextBox != null)
				{
					this._breakfrequencyTextBox.TextChanged -= eventHandler;
				}
				this._breakfrequencyTextBox = value;
				if (this._breakfrequencyTextBox != null)
				{
					this._breakfrequencyTextBox.TextChanged += eventHandler;
				}
			}
		}

		protected virtual ParameterTextBox maxvoltageTextBox
		{
			get
			{
				return this._maxvoltageTextBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.UnsetInfoDueToTextChanged);
				if (this._maxvoltageTextBox != null)
				{
					this._maxvoltageTextBox.TextChanged -= eventHandler;
				}
				this._maxvoltageTextBox = value;
				if (this._maxvoltageTextBox != null)
				{
					this._maxvoltageTextBox.TextChanged += eventHandler;
				}
			}
		}

		protected virtual Label runboostLabel2
		{
			get
			{
				return this._runboostLabel2;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._runboostLabel2 = value;
			}
		}

		protected virtual Label breakfrequencyLabel2
		{
			get
			{
				return this._breakfrequencyLabel2;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._breakfrequencyLabel2 = value;
			}
		}

		protected virtual Label startboostLabel2
		{
			get
			{
				return this._startboostLabel2;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._startboostLabel2 = value;
			}
		}

		protected virtual Label maxvoltageLabel2
		{
			get
			{
				return this._maxvoltageLabel2;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._maxvoltageLabel2 = value;
			}
		}

		protected virtual Label breakvoltageLabel2
		{
			get
			{
				return this._breakvoltageLabel2;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._breakvoltageLabel2 = value;
			}
		}

		protected virtual Label titleLabel
		{
			get
			{
				return this._titleLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._titleLabel = value;
			}
		}

		protected virtual ComboBox encoderComboBox
		{
			get
			{
				return this._encoderComboBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				// Wires the handler that mirrors the encoder choice into cached P80.
				EventHandler eventHandler = new EventHandler(this.encoderComboBox_SelectedIndexChanged);
				if (this._encoderComboBox != null)
				{
					this._encoderComboBox.SelectedIndexChanged -= eventHandler;
				}
				this._encoderComboBox = value;
				if (this._encoderComboBox != null)
				{
					this._encoderComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}

		protected virtual Label encoderLabel
		{
			get
			{
				return this._encoderLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._encoderLabel = value;
			}
		}

		protected virtual ParameterComboBox regulationComboBox
		{
			get
			{
				return this._regulationComboBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				// DropDown and VisibleChanged both run regulationModification, so the entry with
				// EnumValue 6 is stripped whenever the list opens or the box's visibility flips.
				EventHandler eventHandler = new EventHandler(this.regulationModification);
				if (this._regulationComboBox != null)
				{
					this._regulationComboBox.DropDown -= eventHandler;
					this._regulationComboBox.VisibleChanged -= eventHandler;
				}
				this._regulationComboBox = value;
				if (this._regulationComboBox != null)
				{
					this._regulationComboBox.DropDown += eventHandler;
					this._regulationComboBox.VisibleChanged += eventHandler;
				}
			}
		}

		protected virtual Label regulationLabel
		{
			get
			{
				return this._regulationLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._regulationLabel = value;
			}
		}

		protected virtual Panel selectionsPanel
		{
			get
			{
				return this._selectionsPanel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._selectionsPanel = value;
			}
		}

		protected virtual Label encoderPPRLabel
		{
			get
			{
				return this._encoderPPRLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._encoderPPRLabel = value;
			}
		}

		protected virtual ParameterTextBox encoderPPRTextBox
		{
			get
			{
				return this._encoderPPRTextBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._encoderPPRTextBox = value;
			}
		}

		protected virtual Label encoderPPRLabel2
		{
			get
			{
				return this._encoderPPRLabel2;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._encoderPPRLabel2 = value;
			}
		}

		protected virtual Label motorfeedbackLabel
		{
			get
			{
				return this._motorfeedbackLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._motorfeedbackLabel = value;
			}
		}

		protected virtual ParameterComboBox motorfeedbackComboBox
		{
			get
			{
				return this._motorfeedbackComboBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._motorfeedbackComboBox = value;
			}
		}

		protected virtual Label adjVoltageLabel
		{
			get
			{
				return this._adjVoltageLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._adjVoltageLabel = value;
			}
		}

		protected virtual Label speedunitsLabel
		{
			get
			{
				return this._speedunitsLabel;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				this._speedunitsLabel = value;
			}
		}

		protected virtual ComboBox speedunitsComboBox
		{
			get
			{
				return this._speedunitsComboBox;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			set
			{
				// Wires the handler that mirrors the speed-unit choice into cached P79.
				EventHandler eventHandler = new EventHandler(this.speedunitsComboBox_SelectedIndexChanged);
				if (this._speedunitsComboBox != null)
				{
					this._speedunitsComboBox.SelectedIndexChanged -= eventHandler;
				}
				this._speedunitsComboBox = value;
				if (this._speedunitsComboBox != null)
				{
					this._speedunitsComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}

		/// <summary>
		/// Builds the controls and applies localized layout from the resource manager.
		/// Parameter-bound boxes get port 0 and their parameter number here; the regulation,
		/// feedback and PPR boxes get parameter 0 and receive real numbers only in OnLoad.
		/// OverrideParameterBounds starts false with user bounds of 0 and is switched on in OnLoad
		/// just before ModifyMinMax writes real bounds. Layout is suspended on the panel and the
		/// page while the controls are added, then resumed.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PF700VC_MotorControl_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.motorcontrolLabel = new System.Windows.Forms.Label();
			this.slipcompLabel = new System.Windows.Forms.Label();
			this.runboostLabel = new System.Windows.Forms.Label();
			this.startboostLabel = new System.Windows.Forms.Label();
			this.motorcontrolComboBox = new ParameterComboBox();
			this.slipcompComboBox = new ParameterComboBox();
			this.breakvoltageLabel = new System.Windows.Forms.Label();
			this.breakfrequencyLabel = new System.Windows.Forms.Label();
			this.maxvoltageLabel = new System.Windows.Forms.Label();
			this.runboostTextBox = new ParameterTextBox();
			this.startboostTextBox = new ParameterTextBox();
			this.breakvoltageTextBox = new ParameterTextBox();
			this.breakfrequencyTextBox = new ParameterTextBox();
			this.maxvoltageTextBox = new ParameterTextBox();
			this.runboostLabel2 = new System.Windows.Forms.Label();
			this.breakfrequencyLabel2 = new System.Windows.Forms.Label();
			this.startboostLabel2 = new System.Windows.Forms.Label();
			this.maxvoltageLabel2 = new System.Windows.Forms.Label();
			this.breakvoltageLabel2 = new System.Windows.Forms.Label();
			this.encoderLabel = new System.Windows.Forms.Label();
			this.encoderComboBox = new System.Windows.Forms.ComboBox();
			this.regulationComboBox = new ParameterComboBox();
			this.regulationLabel = new System.Windows.Forms.Label();
			this.selectionsPanel = new System.Windows.Forms.Panel();
			this.motorfeedbackComboBox = new ParameterComboBox();
			this.motorfeedbackLabel = new System.Windows.Forms.Label();
			this.encoderPPRLabel2 = new System.Windows.Forms.Label();
			this.encoderPPRTextBox = new ParameterTextBox();
			this.encoderPPRLabel = new System.Windows.Forms.Label();
			this.adjVoltageLabel = new System.Windows.Forms.Label();
			this.speedunitsLabel = new System.Windows.Forms.Label();
			this.speedunitsComboBox = new System.Windows.Forms.ComboBox();
			this.selectionsPanel.SuspendLayout();
			base.SuspendLayout();
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			this.motorcontrolLabel.AccessibleDescription = null;
			this.motorcontrolLabel.AccessibleName = null;
			resources.ApplyResources(this.motorcontrolLabel, "motorcontrolLabel");
			this.motorcontrolLabel.Font = null;
			this.motorcontrolLabel.Name = "motorcontrolLabel";
			this.slipcompLabel.AccessibleDescription = null;
			this.slipcompLabel.AccessibleName = null;
			resources.ApplyResources(this.slipcompLabel, "slipcompLabel");
			this.slipcompLabel.Font = null;
			this.slipcompLabel.Name = "slipcompLabel";
			this.runboostLabel.AccessibleDescription = null;
			this.runboostLabel.AccessibleName = null;
			resources.ApplyResources(this.runboostLabel, "runboostLabel");
			this.runboostLabel.Font = null;
			this.runboostLabel.Name = "runboostLabel";
			this.startboostLabel.AccessibleDescription = null;
			this.startboostLabel.AccessibleName = null;
			resources.ApplyResources(this.startboostLabel, "startboostLabel");
			this.startboostLabel.Font = null;
			this.startboostLabel.Name = "startboostLabel";
			this.motorcontrolComboBox.AccessibleDescription = null;
			this.motorcontrolComboBox.AccessibleName = null;
			this.motorcontrolComboBox.AllowReserved = false;
			resources.ApplyResources(this.motorcontrolComboBox, "motorcontrolComboBox");
			this.motorcontrolComboBox.BackgroundImage = null;
			this.motorcontrolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.motorcontrolComboBox.Font = null;
			this.motorcontrolComboBox.HideReserved = true;
			this.motorcontrolComboBox.KeepFocusWhenInvalid = false;
			this.motorcontrolComboBox.Name = "motorcontrolComboBox";
			this.motorcontrolComboBox.ParameterID = new ParameterID(0, 53, ParameterType.RealParameter);
			this.motorcontrolComboBox.ParameterNumber = 53;
			this.motorcontrolComboBox.PortNumber = 0;
			this.motorcontrolComboBox.SelectedEnum = -1;
			this.slipcompComboBox.AccessibleDescription = null;
			this.slipcompComboBox.AccessibleName = null;
			this.slipcompComboBox.AllowReserved = false;
			resources.ApplyResources(this.slipcompComboBox, "slipcompComboBox");
			this.slipcompComboBox.BackgroundImage = null;
			this.slipcompComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.slipcompComboBox.Font = null;
			this.slipcompComboBox.HideReserved = true;
			this.slipcompComboBox.KeepFocusWhenInvalid = false;
			this.slipcompComboBox.Name = "slipcompComboBox";
			this.slipcompComboBox.ParameterID = new ParameterID(0, 80, ParameterType.RealParameter);
			this.slipcompComboBox.ParameterNumber = 80;
			this.slipcompComboBox.PortNumber = 0;
			this.slipcompComboBox.SelectedEnum = -1;
			this.breakvoltageLabel.AccessibleDescription = null;
			this.breakvoltageLabel.AccessibleName = null;
			resources.ApplyResources(this.breakvoltageLabel, "breakvoltageLabel");
			this.breakvoltageLabel.Font = null;
			this.breakvoltageLabel.Name = "breakvoltageLabel";
			this.breakfrequencyLabel.AccessibleDescription = null;
			this.breakfrequencyLabel.AccessibleName = null;
			resources.ApplyResources(this.breakfrequencyLabel, "breakfrequencyLabel");
			this.breakfrequencyLabel.Font = null;
			this.breakfrequencyLabel.Name = "breakfrequencyLabel";
			this.maxvoltageLabel.AccessibleDescription = null;
			this.maxvoltageLabel.AccessibleName = null;
			resources.ApplyResources(this.maxvoltageLabel, "maxvoltageLabel");
			this.maxvoltageLabel.Font = null;
			this.maxvoltageLabel.Name = "maxvoltageLabel";
			this.runboostTextBox.AccessibleDescription = null;
			this.runboostTextBox.AccessibleName = null;
			resources.ApplyResources(this.runboostTextBox, "runboostTextBox");
			this.runboostTextBox.BackgroundImage = null;
			this.runboostTextBox.Font = null;
			this.runboostTextBox.KeepFocusWhenInvalid = false;
			this.runboostTextBox.Name = "runboostTextBox";
			this.runboostTextBox.OverrideParameterBounds = false;
			this.runboostTextBox.ParameterID = new ParameterID(0, 70, ParameterType.RealParameter);
			this.runboostTextBox.ParameterNumber = 70;
			this.runboostTextBox.PortNumber = 0;
			this.runboostTextBox.UserEngMaxValue = "0";
			this.runboostTextBox.UserEngMinValue = "0";
			this.runboostTextBox.UserInternalMaxValue = 0;
			this.runboostTextBox.UserInternalMinValue = 0;
			this.startboostTextBox.AccessibleDescription = null;
			this.startboostTextBox.AccessibleName = null;
			resources.ApplyResources(this.startboostTextBox, "startboostTextBox");
			this.startboostTextBox.BackgroundImage = null;
			this.startboostTextBox.Font = null;
			this.startboostTextBox.KeepFocusWhenInvalid = false;
			this.startboostTextBox.Name = "startboostTextBox";
			this.startboostTextBox.OverrideParameterBounds = false;
			this.startboostTextBox.ParameterID = new ParameterID(0, 69, ParameterType.RealParameter);
			this.startboostTextBox.ParameterNumber = 69;
			this.startboostTextBox.PortNumber = 0;
			this.startboostTextBox.UserEngMaxValue = "0";
			this.startboostTextBox.UserEngMinValue = "0";
			this.startboostTextBox.UserInternalMaxValue = 0;
			this.startboostTextBox.UserInternalMinValue = 0;
			this.breakvoltageTextBox.AccessibleDescription = null;
			this.breakvoltageTextBox.AccessibleName = null;
			resources.ApplyResources(this.breakvoltageTextBox, "breakvoltageTextBox");
			this.breakvoltageTextBox.BackgroundImage = null;
			this.breakvoltageTextBox.Font = null;
			this.breakvoltageTextBox.KeepFocusWhenInvalid = false;
			this.breakvoltageTextBox.Name = "breakvoltageTextBox";
			this.breakvoltageTextBox.OverrideParameterBounds = false;
			this.breakvoltageTextBox.ParameterID = new ParameterID(0, 71, ParameterType.RealParameter);
			this.breakvoltageTextBox.ParameterNumber = 71;
			this.breakvoltageTextBox.PortNumber = 0;
			this.breakvoltageTextBox.UserEngMaxValue = "0";
			this.breakvoltageTextBox.UserEngMinValue = "0";
			this.breakvoltageTextBox.UserInternalMaxValue = 0;
			this.breakvoltageTextBox.UserInternalMinValue = 0;
			this.breakfrequencyTextBox.AccessibleDescription = null;
			this.breakfrequencyTextBox.AccessibleName = null;
			resources.ApplyResources(this.breakfrequencyTextBox, "breakfrequencyTextBox");
			this.breakfrequencyTextBox.BackgroundImage = null;
			this.breakfrequencyTextBox.Font = null;
			this.breakfrequencyTextBox.KeepFocusWhenInvalid = false;
			this.breakfrequencyTextBox.Name = "breakfrequencyTextBox";
			this.breakfrequencyTextBox.OverrideParameterBounds = false;
			this.breakfrequencyTextBox.ParameterID = new ParameterID(0, 72, ParameterType.RealParameter);
			this.breakfrequencyTextBox.ParameterNumber = 72;
			this.breakfrequencyTextBox.PortNumber = 0;
			this.breakfrequencyTextBox.UserEngMaxValue = "0";
			this.breakfrequencyTextBox.UserEngMinValue = "0";
			this.breakfrequencyTextBox.UserInternalMaxValue = 0;
			this.breakfrequencyTextBox.UserInternalMinValue = 0;
			this.maxvoltageTextBox.AccessibleDescription = null;
			this.maxvoltageTextBox.AccessibleName = null;
			resources.ApplyResources(this.maxvoltageTextBox, "maxvoltageTextBox");
			this.maxvoltageTextBox.BackgroundImage = null;
			this.maxvoltageTextBox.Font = null;
			this.maxvoltageTextBox.KeepFocusWhenInvalid = false;
			this.maxvoltageTextBox.Name = "maxvoltageTextBox";
			this.maxvoltageTextBox.OverrideParameterBounds = false;
			this.maxvoltageTextBox.ParameterID = new ParameterID(0, 54, ParameterType.RealParameter);
			this.maxvoltageTextBox.ParameterNumber = 54;
			this.maxvoltageTextBox.PortNumber = 0;
			this.maxvoltageTextBox.UserEngMaxValue = "0";
			this.maxvoltageTextBox.UserEngMinValue = "0";
			this.maxvoltageTextBox.UserInternalMaxValue = 0;
			this.maxvoltageTextBox.UserInternalMinValue = 0;
			this.runboostLabel2.AccessibleDescription = null;
			this.runboostLabel2.AccessibleName = null;
			resources.ApplyResources(this.runboostLabel2, "runboostLabel2");
			this.runboostLabel2.Font = null;
			this.runboostLabel2.Name = "runboostLabel2";
			this.breakfrequencyLabel2.AccessibleDescription = null;
			this.breakfrequencyLabel2.AccessibleName = null;
			resources.ApplyResources(this.breakfrequencyLabel2, "breakfrequencyLabel2");
			this.breakfrequencyLabel2.Font = null;
			this.breakfrequencyLabel2.Name = "breakfrequencyLabel2";
			this.startboostLabel2.AccessibleDescription = null;
			this.startboostLabel2.AccessibleName = null;
			resources.ApplyResources(this.startboostLabel2, "startboostLabel2");
			this.startboostLabel2.Font = null;
			this.startboostLabel2.Name = "startboostLabel2";
			this.maxvoltageLabel2.AccessibleDescription = null;
			this.maxvoltageLabel2.AccessibleName = null;
			resources.ApplyResources(this.maxvoltageLabel2, "maxvoltageLabel2");
			this.maxvoltageLabel2.Font = null;
			this.maxvoltageLabel2.Name = "maxvoltageLabel2";
			this.breakvoltageLabel2.AccessibleDescription = null;
			this.breakvoltageLabel2.AccessibleName = null;
			resources.ApplyResources(this.breakvoltageLabel2, "breakvoltageLabel2");
			this.breakvoltageLabel2.Font = null;
			this.breakvoltageLabel2.Name = "breakvoltageLabel2";
			this.encoderLabel.AccessibleDescription = null;
			this.encoderLabel.AccessibleName = null;
			resources.ApplyResources(this.encoderLabel, "encoderLabel");
			this.encoderLabel.Font = null;
			this.encoderLabel.Name = "encoderLabel";
			this.encoderComboBox.AccessibleDescription = null;
			this.encoderComboBox.AccessibleName = null;
			resources.ApplyResources(this.encoderComboBox, "encoderComboBox");
			this.encoderComboBox.BackgroundImage = null;
			this.encoderComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.encoderComboBox.Font = null;
			this.encoderComboBox.Items.AddRange(new object[] { resources.GetString("encoderComboBox.Items"), resources.GetString("encoderComboBox.Items1") });
			this.encoderComboBox.Name = "encoderComboBox";
			this.regulationComboBox.AccessibleDescription = null;
			this.regulationComboBox.AccessibleName = null;
			this.regulationComboBox.AllowReserved = false;
			resources.ApplyResources(this.regulationComboBox, "regulationComboBox");
			this.regulationComboBox.BackgroundImage = null;
			this.regulationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.regulationComboBox.Font = null;
			this.regulationComboBox.HideReserved = true;
			this.regulationComboBox.KeepFocusWhenInvalid = false;
			this.regulationComboBox.Name = "regulationComboBox";
			this.regulationComboBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.regulationComboBox.PortNumber = 0;
			this.regulationComboBox.SelectedEnum = -1;
			this.regulationLabel.AccessibleDescription = null;
			this.regulationLabel.AccessibleName = null;
			resources.ApplyResources(this.regulationLabel, "regulationLabel");
			this.regulationLabel.Font = null;
			this.regulationLabel.Name = "regulationLabel";
			this.selectionsPanel.AccessibleDescription = null;
			this.selectionsPanel.AccessibleName = null;
			resources.ApplyResources(this.selectionsPanel, "selectionsPanel");
			this.selectionsPanel.BackgroundImage = null;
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
			this.selectionsPanel.Font = null;
			this.selectionsPanel.Name = "selectionsPanel";
			this.motorfeedbackComboBox.AccessibleDescription = null;
			this.motorfeedbackComboBox.AccessibleName = null;
			this.motorfeedbackComboBox.AllowReserved = false;
			resources.ApplyResources(this.motorfeedbackComboBox, "motorfeedbackComboBox");
			this.motorfeedbackComboBox.BackgroundImage = null;
			this.motorfeedbackComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.motorfeedbackComboBox.Font = null;
			this.motorfeedbackComboBox.HideReserved = true;
			this.motorfeedbackComboBox.KeepFocusWhenInvalid = false;
			this.motorfeedbackComboBox.Name = "motorfeedbackComboBox";
			this.motorfeedbackComboBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.motorfeedbackComboBox.PortNumber = 0;
			this.motorfeedbackComboBox.SelectedEnum = -1;
			this.motorfeedbackLabel.AccessibleDescription = null;
			this.motorfeedbackLabel.AccessibleName = null;
			resources.ApplyResources(this.motorfeedbackLabel, "motorfeedbackLabel");
			this.motorfeedbackLabel.Font = null;
			this.motorfeedbackLabel.Name = "motorfeedbackLabel";
			this.encoderPPRLabel2.AccessibleDescription = null;
			this.encoderPPRLabel2.AccessibleName = null;
			resources.ApplyResources(this.encoderPPRLabel2, "encoderPPRLabel2");
			this.encoderPPRLabel2.Font = null;
			this.encoderPPRLabel2.Name = "encoderPPRLabel2";
			this.encoderPPRTextBox.AccessibleDescription = null;
			this.encoderPPRTextBox.AccessibleName = null;
			resources.ApplyResources(this.encoderPPRTextBox, "encoderPPRTextBox");
			this.encoderPPRTextBox.BackgroundImage = null;
			this.encoderPPRTextBox.Font = null;
			this.encoderPPRTextBox.KeepFocusWhenInvalid = false;
			this.encoderPPRTextBox.Name = "encoderPPRTextBox";
			this.encoderPPRTextBox.OverrideParameterBounds = false;
			this.encoderPPRTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.encoderPPRTextBox.PortNumber = 0;
			this.encoderPPRTextBox.UserEngMaxValue = "0";
			this.encoderPPRTextBox.UserEngMinValue = "0";
			this.encoderPPRTextBox.UserInternalMaxValue = 0;
			this.encoderPPRTextBox.UserInternalMinValue = 0;
			this.encoderPPRLabel.AccessibleDescription = null;
			this.encoderPPRLabel.AccessibleName = null;
			resources.ApplyResources(this.encoderPPRLabel, "encoderPPRLabel");
			this.encoderPPRLabel.Font = null;
			this.encoderPPRLabel.Name = "encoderPPRLabel";
			this.adjVoltageLabel.AccessibleDescription = null;
			this.adjVoltageLabel.AccessibleName = null;
			resources.ApplyResources(this.adjVoltageLabel, "adjVoltageLabel");
			this.adjVoltageLabel.Font = null;
			this.adjVoltageLabel.Name = "adjVoltageLabel";
			this.speedunitsLabel.AccessibleDescription = null;
			this.speedunitsLabel.AccessibleName = null;
			resources.ApplyResources(this.speedunitsLabel, "speedunitsLabel");
			this.speedunitsLabel.Font = null;
			this.speedunitsLabel.Name = "speedunitsLabel";
			this.speedunitsComboBox.AccessibleDescription = null;
			this.speedunitsComboBox.AccessibleName = null;
			resources.ApplyResources(this.speedunitsComboBox, "speedunitsComboBox");
			this.speedunitsComboBox.BackgroundImage = null;
			this.speedunitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.speedunitsComboBox.Font = null;
			this.speedunitsComboBox.Items.AddRange(new object[] { resources.GetString("speedunitsComboBox.Items"), resources.GetString("speedunitsComboBox.Items1") });
			this.speedunitsComboBox.Name = "speedunitsComboBox";
			base.AccessibleDescription = null;
			base.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			base.Controls.Add(this.speedunitsComboBox);
			base.Controls.Add(this.speedunitsLabel);
			base.Controls.Add(this.adjVoltageLabel);
			base.Controls.Add(this.selectionsPanel);
			base.Controls.Add(this.motorcontrolComboBox);
			base.Controls.Add(this.motorcontrolLabel);
			base.Controls.Add(this.titleLabel);
			this.Font = null;
			base.Name = "PF700VC_MotorControl_Page";
			this.selectionsPanel.ResumeLayout(false);
			this.selectionsPanel.PerformLayout();
			base.ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// All device and wizard access is skipped in the designer, leaving the controls as
			// InitializeComponent built them.
			if (!base.DesignMode)
			{
				int familyCode;
				// The family code chosen here selects the slip-comp label text and whether the
				// extended control set is shown.
				base.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyCode);
				// Uses the non-short-circuit | on bools, so all comparisons run; the result is the
				// same as ||. Family codes other than these eight keep the designer text on the
				// slip-comp label.
				if (familyCode == 56 | familyCode == 57 | familyCode == 58)
				{
					// The slip-comp row is relabelled from resources, while its tooltip still
					// names P80 through the shared call below.
					this.slipcompLabel.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_MotorControl_Page2.SpeedMode;
				}
				else if (familyCode == 104 | familyCode == 105 | familyCode == 106 | familyCode == 103 | familyCode == 111)
				{
					// These families also get a speed-units tooltip built from P79's cached name
					// and a choices text formatted with a newline.
					this.slipcompLabel.Text = global::PF700VCStartupWizard.My.Resources.PF700VC_MotorControl_Page2.FeedbackSelect;
					((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.speedunitsLabel, "[P79 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 79).pi.strName + "]");
					((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.speedunitsComboBox, string.Format(global::PF700VCStartupWizard.My.Resources.PF700VC_MotorControl_Page2.Param79Choices, Environment.NewLine));
				}
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.motorcontrolLabel, "[P53 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 53).pi.strName + "]");
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.slipcompLabel, "[P80 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).pi.strName + "]");
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.encoderLabel, "[P80 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).pi.strName + "]");
				// Repeats the same five family codes as above. Only they get the speed-unit,
				// encoder, regulation, PPR and feedback controls; every other family takes the
				// hide-and-disable branch.
				if (familyCode == 104 | familyCode == 105 | familyCode == 106 | familyCode == 103 | familyCode == 111)
				{
					this.speedunitsComboBox.Visible = true;
					this.speedunitsLabel.Visible = true;
					// Cached P79 is mapped to the combo. For example, 0 or 2 selects index 0 and 1
					// selects index 1. Setting SelectedIndex fires the speed-unit handler, whose
					// rules are in its own comment.
					int speedUnits = ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 79).pi.nValue;
					if (speedUnits == 0 | speedUnits == 2)
					{
						this.speedunitsComboBox.SelectedIndex = 0;
					}
					else
					{
						this.speedunitsComboBox.SelectedIndex = 1;
					}
					// The numbers are assigned before each Initialize call, since the designer
					// left these three boxes on parameter 0.
					this.regulationComboBox.ParameterNumber = 88;
					this.encoderPPRTextBox.ParameterNumber = 413;
					this.motorfeedbackComboBox.ParameterNumber = 412;
					this.regulationComboBox.Initialize();
					this.encoderPPRTextBox.Initialize();
					this.motorfeedbackComboBox.Initialize();
					((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.regulationLabel, "[P88 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 88).pi.strName + "]");
					((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.motorfeedbackLabel, "[P412 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 412).pi.strName + "]");
					((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.encoderPPRLabel, "[P413 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 413).pi.strName + "]");
					// Cached P80 equal to 3 selects encoder index 0; any other value, such as 1 or
					// 2, selects index 1.
					if (((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).pi.nValue == 3)
					{
						this.encoderComboBox.SelectedIndex = 0;
					}
					else
					{
						this.encoderComboBox.SelectedIndex = 1;
					}
				}
				else
				{
					// Disabling as well as hiding matters because ApplyChanges and
					// GetPendingChanges test Enabled on the encoder and speed-unit boxes. While
					// disabled, they add no P80 or P79 write. ToggleMotorControl can still
					// re-enable the encoder box for EnumValue 4.
					this.speedunitsComboBox.Visible = false;
					this.speedunitsComboBox.Enabled = false;
					this.speedunitsLabel.Visible = false;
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
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.runboostLabel, "[P70 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 70).pi.strName + "]");
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.startboostLabel, "[P69 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 69).pi.strName + "]");
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.breakvoltageLabel, "[P71 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 71).pi.strName + "]");
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.breakfrequencyLabel, "[P72 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 72).pi.strName + "]");
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.maxvoltageLabel, "[P54 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 54).pi.strName + "]");
				((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.encoderLabel, "[P80 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).pi.strName + "]");
				// Reset after the selections above have been set programmatically.
				base.Dirty = false;
				// Turned on for the five boxes that ModifyMinMax gives user bounds to.
				// ModifyMinMax turns it back off for the max-voltage box when offline
				// configuration text yields no usable voltage.
				this.runboostTextBox.OverrideParameterBounds = true;
				this.startboostTextBox.OverrideParameterBounds = true;
				this.breakvoltageTextBox.OverrideParameterBounds = true;
				this.breakfrequencyTextBox.OverrideParameterBounds = true;
				this.maxvoltageTextBox.OverrideParameterBounds = true;
				// Clamps the five boxes once against the cached limits read at load time.
				this.ModifyMinMax();
			}
		}

		public override bool IsPageLegal()
		{
			// Re-clamps the five boxes before the base check, so a limit parameter changed
			// elsewhere is reflected in the bounds being tested.
			this.ModifyMinMax();
			return base.IsPageLegal();
		}

		public override WriteResult ApplyChanges()
		{
			WriteResult writeResult;
			// An unloaded page returns an empty WriteResult without writing anything.
			if (!base.WizardPageLoaded)
			{
				writeResult = new WriteResult();
			}
			else
			{
				// The base page writes its parameter-bound controls first; a major error there
				// returns at once, without touching P80 or P79.
				WriteResult writeResult1 = base.ApplyChanges();
				if (writeResult1.HasMajorErrors)
				{
					writeResult = writeResult1;
				}
				else
				{
					// The encoder box is not parameter-bound, so P80 is written here from the
					// cached value its handler set. The write is skipped whenever the box is
					// disabled.
					if (this.encoderComboBox.Enabled)
					{
						writeResult1 += base.Wizard.WriteInternalValueToParameter((long)((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).pi.nValue, 80, this.portNumber, false);
					}
					// P79 is attempted only if the P80 write, combined into the result by +=, left
					// no major error.
					if (!writeResult1.HasMajorErrors)
					{
						if (this.speedunitsComboBox.Enabled)
						{
							writeResult1 += base.Wizard.WriteInternalValueToParameter((long)((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 79).pi.nValue, 79, this.portNumber, false);
						}
					}
					writeResult = writeResult1;
				}
			}
			return writeResult;
		}

		public override ArrayList GetPendingChanges()
		{
			ArrayList arrayLists = new ArrayList();
			arrayLists.AddRange(base.GetPendingChanges());
			// P80 is reported from the cache, exactly as ApplyChanges writes it.
			if (this.encoderComboBox.Enabled)
			{
				arrayLists.AddRange((ICollection)((RADrvAPIForm)base.Wizard).GetPendingChangesForParameterRawValue(80, ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).pi.nValue));
			}
			// P79 is reported from the combo index, 0 or 1. ApplyChanges writes the cached value,
			// which can still be 2 when index 0 was loaded from a 2 and never changed.
			if (this.speedunitsComboBox.Enabled)
			{
				arrayLists.AddRange((ICollection)((RADrvAPIForm)base.Wizard).GetPendingChangesForParameterRawValue(79, this.speedunitsComboBox.SelectedIndex));
			}
			return arrayLists;
		}

		public override void InitializePageParameters()
		{
			// The base loads parameter values first; ToggleMotorControl then sets enable states to
			// match the loaded P53 selection.
			base.InitializePageParameters();
			this.ToggleMotorControl();
		}

		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0)
			{
				if (System.Convert.ToDouble(((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
				{
					((RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF700VCStartupWizard.My.Resources.PF700VC_MotorControl_Page2.NewMaxChange, ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					// The box text and the cached parameter are both moved to the limit, so the
					// value later written matches what is displayed.
					myTextBox.Text = newMax;
					((RADrvAPIForm)base.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
				}
				else if (System.Convert.ToDouble(((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
				{
					((RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF700VCStartupWizard.My.Resources.PF700VC_MotorControl_Page2.NewMinChange, ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					((RADrvAPIForm)base.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
				}
				// The user bounds are updated even when the current value already lies inside
				// them.
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		protected void ModifyMinMax()
		{
			bool flag;
			// Online devices take the max-voltage limits from P27. Offline ones parse a leading
			// number before the first "V" in the configuration text.
			base.DeviceAccessObj.IsDeviceOnline(out flag);
			if (!flag)
			{
				string str = "";
				base.DeviceAccessObj.GetDeviceConfigurationText(this.portNumber, out str);
				string strs = "0";
				// IndexOf > 0 requires at least one character before the "V"; text starting with
				// "V" or containing none turns the override off instead.
				if (str.IndexOf("V") > 0)
				{
					strs = str.Substring(0, str.IndexOf("V"));
					if (!Information.IsNumeric(strs))
					{
						this.maxvoltageTextBox.OverrideParameterBounds = false;
					}
					else
					{
						ParameterTextBox parameterTextBox = this.maxvoltageTextBox;
						// The minimum is a quarter of the parsed maximum. For example, "480V…"
						// gives max "480" and min "120".
						this.SetMinMax(ref parameterTextBox, strs, (System.Convert.ToDouble(strs) * 0.25).ToString());
						// Assigning back through the property re-runs its setter. That unhooks and
						// rehooks the TextChanged handler on the same box, so it keeps exactly one
						// subscription.
						this.maxvoltageTextBox = parameterTextBox;
					}
				}
				else
				{
					this.maxvoltageTextBox.OverrideParameterBounds = false;
				}
			}
			else
			{
				ParameterTextBox parameterTextBox1 = this.maxvoltageTextBox;
				// The maximum is P27's engineering value. The minimum is a quarter of P27's
				// internal value, converted to engineering units by the device.
				this.SetMinMax(ref parameterTextBox1, ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 27).piEng.strEngValue, this.MultInternaltoEng(27, 0.25));
				this.maxvoltageTextBox = parameterTextBox1;
			}
			ParameterTextBox parameterTextBox2 = this.runboostTextBox;
			// Run and start boost share a cap of a quarter of P41, converted from internal units,
			// with a floor of 0.
			this.SetMinMax(ref parameterTextBox2, this.MultInternaltoEng(41, 0.25), Conversions.ToString(0));
			this.runboostTextBox = parameterTextBox2;
			ParameterTextBox parameterTextBox3 = this.startboostTextBox;
			this.SetMinMax(ref parameterTextBox3, this.MultInternaltoEng(41, 0.25), Conversions.ToString(0));
			this.startboostTextBox = parameterTextBox3;
			ParameterTextBox parameterTextBox4 = this.breakvoltageTextBox;
			// Break voltage may range up to the full engineering value of P41.
			this.SetMinMax(ref parameterTextBox4, ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 41).piEng.strEngValue, Conversions.ToString(0));
			this.breakvoltageTextBox = parameterTextBox4;
			ParameterTextBox parameterTextBox5 = this.breakfrequencyTextBox;
			// Break frequency may range up to the engineering value of P55.
			this.SetMinMax(ref parameterTextBox5, ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 55).piEng.strEngValue, Conversions.ToString(0));
			this.breakfrequencyTextBox = parameterTextBox5;
		}

		/// <summary>
		/// Passes an empty message for the box that raised TextChanged, replacing any range error
		/// shown on it.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			((RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError((Control)sender, "");
		}

		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
			string strs = "";
			// The cached internal value is scaled and rounded with Math.Round's default to-even
			// rule. For example, 4602 × 0.25 = 1150.5 rounds to 1150. The checked cast throws
			// OverflowException if the product leaves the int range.
			int internalValue = checked((int)Math.Round(((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, Parameter).pi.nValue * MultFactor));
			// The device, not this page, turns the scaled internal value into the engineering
			// string used as a limit.
			base.DeviceAccessObj.ConvertParameterInternalValueToEngineer(this.portNumber, Parameter, internalValue, out strs);
			return strs;
		}

		protected void motorcontrolComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Re-evaluates enable states and limits after every selection change, including
			// programmatic ones.
			this.ToggleMotorControl();
		}

		protected void ToggleMotorControl()
		{
			// A negative index, meaning nothing is selected, leaves every control as it is.
			if (this.motorcontrolComboBox.SelectedIndex >= 0)
			{
				// EnumValue is read late-bound from the selected item. Values outside 0–4 skip
				// this whole block, so the boost and encoder controls keep their previous enable
				// states.
				if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectGreaterEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 0, false), Operators.CompareObjectLessEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 4, false))))
				{
					// EnumValue 0, 1 or 3 disables the start boost, break, max-voltage and
					// encoder-related controls.
					if (Conversions.ToBoolean(Operators.OrObject(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 0, false)), Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 3, false))))
					{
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
						// Within that group, run boost stays enabled only for EnumValue 3.
						if (!Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 3, false))
						{
							this.runboostTextBox.Enabled = false;
							this.runboostLabel.Enabled = false;
							this.runboostLabel2.Enabled = false;
						}
						else
						{
							this.runboostTextBox.Enabled = true;
							this.runboostLabel.Enabled = true;
							this.runboostLabel2.Enabled = true;
						}
					}
					else if (!Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 4, false))
					{
						// Reached only for EnumValue 2, which enables all the boost, break and
						// max-voltage controls and disables the encoder group.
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
					else
					{
						// Reached only for EnumValue 4, which disables the voltage controls and
						// enables the encoder and regulation boxes.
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
						// The PPR and feedback controls follow the encoder choice: index 0 enables
						// them, and index 1 or no selection disables them.
						if (this.encoderComboBox.SelectedIndex != 0)
						{
							this.encoderPPRLabel.Enabled = false;
							this.encoderPPRLabel2.Enabled = false;
							this.encoderPPRTextBox.Enabled = false;
							this.motorfeedbackComboBox.Enabled = false;
							this.motorfeedbackLabel.Enabled = false;
						}
						else
						{
							this.encoderPPRLabel.Enabled = true;
							this.encoderPPRLabel2.Enabled = true;
							this.encoderPPRTextBox.Enabled = true;
							this.motorfeedbackComboBox.Enabled = true;
							this.motorfeedbackLabel.Enabled = true;
						}
					}
					// Slip compensation is disabled for EnumValue 1 and 4 and enabled for 0, 2 and
					// 3.
					if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 4, false))))
					{
						this.slipcompComboBox.Enabled = false;
						this.slipcompLabel.Enabled = false;
					}
					else
					{
						this.slipcompComboBox.Enabled = true;
						this.slipcompLabel.Enabled = true;
					}
				}
			}
			if (this.motorcontrolComboBox.SelectedIndex >= 0)
			{
				// EnumValue 5 shows the adjust-voltage note and disables the whole panel; any
				// other value hides the note and re-enables the panel. The per-control flags set
				// above are left untouched.
				if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.motorcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 5, false))
				{
					this.adjVoltageLabel.Visible = true;
					this.selectionsPanel.Enabled = false;
				}
				else
				{
					this.adjVoltageLabel.Visible = false;
					this.selectionsPanel.Enabled = true;
				}
			}
			// Called for its side effect of running ModifyMinMax; the legality result is
			// discarded.
			this.IsPageLegal();
		}

		protected void encoderComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Acts only once the page is loaded and the box is enabled; otherwise cached P80 and
			// the dependent controls are left alone.
			if (this.encoderComboBox.Enabled & base.WizardPageLoaded)
			{
				// Index 0 stores P80 = 3 and index 1 stores 1, matching OnLoad's mapping where 3
				// selects index 0.
				if (this.encoderComboBox.SelectedIndex != 0)
				{
					((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).SetInternalValue(1);
				}
				else
				{
					((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 80).SetInternalValue(3);
				}
				// Enables the PPR and feedback controls with the same rule that ToggleMotorControl
				// uses for EnumValue 4.
				if (this.encoderComboBox.SelectedIndex != 0)
				{
					this.encoderPPRLabel.Enabled = false;
					this.encoderPPRLabel2.Enabled = false;
					this.encoderPPRTextBox.Enabled = false;
					this.motorfeedbackComboBox.Enabled = false;
					this.motorfeedbackLabel.Enabled = false;
				}
				else
				{
					this.encoderPPRLabel.Enabled = true;
					this.encoderPPRLabel2.Enabled = true;
					this.encoderPPRTextBox.Enabled = true;
					this.motorfeedbackComboBox.Enabled = true;
					this.motorfeedbackLabel.Enabled = true;
				}
			}
		}

		protected void regulationModification(object sender, EventArgs e)
		{
			// The upper bound is fixed before the loop. The i < Count test stops indexing past the
			// end once items have been removed.
			int count = checked(this.regulationComboBox.Items.Count - 1);
			for (int i = 0; i <= count; i = checked(i + 1))
			{
				// EnumValue is read late-bound from each item, and an item is removed when it
				// equals 6.
				if (i < this.regulationComboBox.Items.Count && Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.regulationComboBox.Items[i], null, "EnumValue", new object[0], null, null, null), 6, false))
				{
					this.regulationComboBox.Items.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Does nothing while the box is disabled; OnLoad disables it for families outside the five
		/// handled codes.
		/// </summary>
		private void speedunitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.speedunitsComboBox.Enabled)
			{
				// Index 0 writes P79 = 0 and any other index writes 1, while OnLoad maps both 0
				// and 2 to index 0. Index 0 writes only over a 1, so a loaded value of 2 is
				// only replaced when the selection changes.
				if (this.speedunitsComboBox.SelectedIndex != 0)
				{
					((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 79).SetInternalValue(1);
				}
				else if (((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 79).pi.nValue == 1)
				{
					((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 79).SetInternalValue(0);
				}
			}
		}
	}
}

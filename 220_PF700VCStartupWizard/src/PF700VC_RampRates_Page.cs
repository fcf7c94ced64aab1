/*
 * A wizard page for a drive's ramp and speed settings. It covers accel and decel times (parameters
 * 140 and 142), S-curve (146), minimum and maximum speed (81 and 82), reverse speed, and the
 * direction setting (190). Each programmed time has a second box showing that time scaled by the
 * S-curve, and TextChanged handlers keep each pair in step, guarded by the Modify flag.
 * ModifyMinMax sets bounds from the family code, parameter 79 and the product revision, and clamps
 * cached values that fall outside them. Parameter 190 has no bound box: IsPageLegal, ApplyChanges
 * and GetPendingChanges each derive it from the checkbox and combo, as 2 when the checkbox is
 * clear and as the combo index otherwise.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

using RADrvWizardControls;
using ZenmeTro;
using Resources = global::PF700VCStartupWizard.My.Resources;

namespace PF700VCStartupWizard
{
	/// <summary>
	/// Bound parameter boxes are validated and written by the WizardPage base; this class adds
	/// parameter 190, the paired actual-time boxes and the bounds that change with other values.
	/// </summary>
	public class PF700VC_RampRates_Page : RADrvWizardControls.WizardPage
	{

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// components is only created when the designer adds non-visual components, so it can
			// be null here; base.Dispose runs either way.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_RampRates_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.scurveLabel2 = new System.Windows.Forms.Label();
			this.acceltime1Label2 = new System.Windows.Forms.Label();
			this.deceltime1Label2 = new System.Windows.Forms.Label();
			this.scurveTextBox = new RADrvWizardControls.ParameterTextBox();
			this.deceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.acceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.scurveLabel = new System.Windows.Forms.Label();
			this.deceltimeLabel = new System.Windows.Forms.Label();
			this.acceltimeLabel = new System.Windows.Forms.Label();
			this.minspeedLabel2 = new System.Windows.Forms.Label();
			this.maxspeedLabel2 = new System.Windows.Forms.Label();
			this.minspeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.maxspeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.minspeedLabel = new System.Windows.Forms.Label();
			this.maxspeedLabel = new System.Windows.Forms.Label();
			this.revspeedLabel2 = new System.Windows.Forms.Label();
			this.revspeedLabel = new System.Windows.Forms.Label();
			this.revspeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.directionmethodComboBox = new System.Windows.Forms.ComboBox();
			this.directionmethodLabel = new System.Windows.Forms.Label();
			this.rampPicture = new System.Windows.Forms.PictureBox();
			this.srampPicture = new System.Windows.Forms.PictureBox();
			this.revoperationCheckBox = new System.Windows.Forms.CheckBox();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.acceltime1Label = new System.Windows.Forms.Label();
			this.acceltime2Label = new System.Windows.Forms.Label();
			this.acceltime2TextBox = new System.Windows.Forms.TextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.deceltime2TextBox = new System.Windows.Forms.TextBox();
			this.deceltime2Label = new System.Windows.Forms.Label();
			this.deceltime1Label = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) this.rampPicture).BeginInit();
			((System.ComponentModel.ISupportInitialize) this.srampPicture).BeginInit();
			this.SuspendLayout();
			//
			//titleLabel
			//
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//scurveLabel2
			//
			this.scurveLabel2.AccessibleDescription = null;
			this.scurveLabel2.AccessibleName = null;
			resources.ApplyResources(this.scurveLabel2, "scurveLabel2");
			this.scurveLabel2.Font = null;
			this.scurveLabel2.Name = "scurveLabel2";
			//
			//acceltime1Label2
			//
			this.acceltime1Label2.AccessibleDescription = null;
			this.acceltime1Label2.AccessibleName = null;
			resources.ApplyResources(this.acceltime1Label2, "acceltime1Label2");
			this.acceltime1Label2.Font = null;
			this.acceltime1Label2.Name = "acceltime1Label2";
			//
			//deceltime1Label2
			//
			this.deceltime1Label2.AccessibleDescription = null;
			this.deceltime1Label2.AccessibleName = null;
			resources.ApplyResources(this.deceltime1Label2, "deceltime1Label2");
			this.deceltime1Label2.Font = null;
			this.deceltime1Label2.Name = "deceltime1Label2";
			//
			//scurveTextBox
			//
			this.scurveTextBox.AccessibleDescription = null;
			this.scurveTextBox.AccessibleName = null;
			resources.ApplyResources(this.scurveTextBox, "scurveTextBox");
			this.scurveTextBox.BackgroundImage = null;
			this.scurveTextBox.Font = null;
			this.scurveTextBox.KeepFocusWhenInvalid = false;
			this.scurveTextBox.Name = "scurveTextBox";
			this.scurveTextBox.OverrideParameterBounds = false;
			this.scurveTextBox.ParameterID = new ParameterID(0, 146, ParameterType.RealParameter);
			this.scurveTextBox.ParameterNumber = 146;
			this.scurveTextBox.PortNumber = 0;
			this.scurveTextBox.UserEngMaxValue = "0";
			this.scurveTextBox.UserEngMinValue = "0";
			this.scurveTextBox.UserInternalMaxValue = 0;
			this.scurveTextBox.UserInternalMinValue = 0;
			//
			//deceltime1TextBox
			//
			this.deceltime1TextBox.AccessibleDescription = null;
			this.deceltime1TextBox.AccessibleName = null;
			resources.ApplyResources(this.deceltime1TextBox, "deceltime1TextBox");
			this.deceltime1TextBox.BackgroundImage = null;
			this.deceltime1TextBox.Font = null;
			this.deceltime1TextBox.KeepFocusWhenInvalid = false;
			this.deceltime1TextBox.Name = "deceltime1TextBox";
			this.deceltime1TextBox.OverrideParameterBounds = false;
			this.deceltime1TextBox.ParameterID = new ParameterID(0, 142, ParameterType.RealParameter);
			this.deceltime1TextBox.ParameterNumber = 142;
			this.deceltime1TextBox.PortNumber = 0;
			this.deceltime1TextBox.UserEngMaxValue = "0";
			this.deceltime1TextBox.UserEngMinValue = "0";
			this.deceltime1TextBox.UserInternalMaxValue = 0;
			this.deceltime1TextBox.UserInternalMinValue = 0;
			//
			//acceltime1TextBox
			//
			this.acceltime1TextBox.AccessibleDescription = null;
			this.acceltime1TextBox.AccessibleName = null;
			resources.ApplyResources(this.acceltime1TextBox, "acceltime1TextBox");
			this.acceltime1TextBox.BackgroundImage = null;
			this.acceltime1TextBox.Font = null;
			this.acceltime1TextBox.KeepFocusWhenInvalid = false;
			this.acceltime1TextBox.Name = "acceltime1TextBox";
			this.acceltime1TextBox.OverrideParameterBounds = false;
			this.acceltime1TextBox.ParameterID = new ParameterID(0, 140, ParameterType.RealParameter);
			this.acceltime1TextBox.ParameterNumber = 140;
			this.acceltime1TextBox.PortNumber = 0;
			this.acceltime1TextBox.UserEngMaxValue = "0";
			this.acceltime1TextBox.UserEngMinValue = "0";
			this.acceltime1TextBox.UserInternalMaxValue = 0;
			this.acceltime1TextBox.UserInternalMinValue = 0;
			//
			//scurveLabel
			//
			this.scurveLabel.AccessibleDescription = null;
			this.scurveLabel.AccessibleName = null;
			resources.ApplyResources(this.scurveLabel, "scurveLabel");
			this.scurveLabel.Font = null;
			this.scurveLabel.Name = "scurveLabel";
			//
			//deceltimeLabel
			//
			this.deceltimeLabel.AccessibleDescription = null;
			this.deceltimeLabel.AccessibleName = null;
			resources.ApplyResources(this.deceltimeLabel, "deceltimeLabel");
			this.deceltimeLabel.BackColor = System.Drawing.Color.Transparent;
			this.deceltimeLabel.Font = null;
			this.deceltimeLabel.ForeColor = System.Drawing.Color.Red;
			this.deceltimeLabel.Name = "deceltimeLabel";
			//
			//acceltimeLabel
			//
			this.acceltimeLabel.AccessibleDescription = null;
			this.acceltimeLabel.AccessibleName = null;
			resources.ApplyResources(this.acceltimeLabel, "acceltimeLabel");
			this.acceltimeLabel.BackColor = System.Drawing.Color.Transparent;
			this.acceltimeLabel.Font = null;
			this.acceltimeLabel.ForeColor = System.Drawing.Color.Green;
			this.acceltimeLabel.Name = "acceltimeLabel";
			//
			//minspeedLabel2
			//
			this.minspeedLabel2.AccessibleDescription = null;
			this.minspeedLabel2.AccessibleName = null;
			resources.ApplyResources(this.minspeedLabel2, "minspeedLabel2");
			this.minspeedLabel2.Font = null;
			this.minspeedLabel2.Name = "minspeedLabel2";
			//
			//maxspeedLabel2
			//
			this.maxspeedLabel2.AccessibleDescription = null;
			this.maxspeedLabel2.AccessibleName = null;
			resources.ApplyResources(this.maxspeedLabel2, "maxspeedLabel2");
			this.maxspeedLabel2.Font = null;
			this.maxspeedLabel2.Name = "maxspeedLabel2";
			//
			//minspeedTextBox
			//
			this.minspeedTextBox.AccessibleDescription = null;
			this.minspeedTextBox.AccessibleName = null;
			resources.ApplyResources(this.minspeedTextBox, "minspeedTextBox");
			this.minspeedTextBox.BackgroundImage = null;
			this.minspeedTextBox.Font = null;
			this.minspeedTextBox.KeepFocusWhenInvalid = false;
			this.minspeedTextBox.Name = "minspeedTextBox";
			this.minspeedTextBox.OverrideParameterBounds = false;
			this.minspeedTextBox.ParameterID = new ParameterID(0, 81, ParameterType.RealParameter);
			this.minspeedTextBox.ParameterNumber = 81;
			this.minspeedTextBox.PortNumber = 0;
			this.minspeedTextBox.UserEngMaxValue = "0";
			this.minspeedTextBox.UserEngMinValue = "0";
			this.minspeedTextBox.UserInternalMaxValue = 0;
			this.minspeedTextBox.UserInternalMinValue = 0;
			//
			//maxspeedTextBox
			//
			this.maxspeedTextBox.AccessibleDescription = null;
			this.maxspeedTextBox.AccessibleName = null;
			resources.ApplyResources(this.maxspeedTextBox, "maxspeedTextBox");
			this.maxspeedTextBox.BackgroundImage = null;
			this.maxspeedTextBox.Font = null;
			this.maxspeedTextBox.KeepFocusWhenInvalid = false;
			this.maxspeedTextBox.Name = "maxspeedTextBox";
			this.maxspeedTextBox.OverrideParameterBounds = false;
			this.maxspeedTextBox.ParameterID = new ParameterID(0, 82, ParameterType.RealParameter);
			this.maxspeedTextBox.ParameterNumber = 82;
			this.maxspeedTextBox.PortNumber = 0;
			this.maxspeedTextBox.UserEngMaxValue = "0";
			this.maxspeedTextBox.UserEngMinValue = "0";
			this.maxspeedTextBox.UserInternalMaxValue = 0;
			this.maxspeedTextBox.UserInternalMinValue = 0;
			//
			//minspeedLabel
			//
			this.minspeedLabel.AccessibleDescription = null;
			this.minspeedLabel.AccessibleName = null;
			resources.ApplyResources(this.minspeedLabel, "minspeedLabel");
			this.minspeedLabel.Font = null;
			this.minspeedLabel.Name = "minspeedLabel";
			//
			//maxspeedLabel
			//
			this.maxspeedLabel.AccessibleDescription = null;
			this.maxspeedLabel.AccessibleName = null;
			resources.ApplyResources(this.maxspeedLabel, "maxspeedLabel");
			this.maxspeedLabel.Font = null;
			this.maxspeedLabel.ForeColor = System.Drawing.Color.MediumBlue;
			this.maxspeedLabel.Name = "maxspeedLabel";
			//
			//revspeedLabel2
			//
			this.revspeedLabel2.AccessibleDescription = null;
			this.revspeedLabel2.AccessibleName = null;
			resources.ApplyResources(this.revspeedLabel2, "revspeedLabel2");
			this.revspeedLabel2.Font = null;
			this.revspeedLabel2.Name = "revspeedLabel2";
			//
			//revspeedLabel
			//
			this.revspeedLabel.AccessibleDescription = null;
			this.revspeedLabel.AccessibleName = null;
			resources.ApplyResources(this.revspeedLabel, "revspeedLabel");
			this.revspeedLabel.Font = null;
			this.revspeedLabel.Name = "revspeedLabel";
			//
			//revspeedTextBox
			//
			this.revspeedTextBox.AccessibleDescription = null;
			this.revspeedTextBox.AccessibleName = null;
			resources.ApplyResources(this.revspeedTextBox, "revspeedTextBox");
			this.revspeedTextBox.BackgroundImage = null;
			this.revspeedTextBox.Font = null;
			this.revspeedTextBox.KeepFocusWhenInvalid = false;
			this.revspeedTextBox.Name = "revspeedTextBox";
			this.revspeedTextBox.OverrideParameterBounds = false;
			this.revspeedTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.revspeedTextBox.PortNumber = 0;
			this.revspeedTextBox.UserEngMaxValue = "0";
			this.revspeedTextBox.UserEngMinValue = "0";
			this.revspeedTextBox.UserInternalMaxValue = 0;
			this.revspeedTextBox.UserInternalMinValue = 0;
			//
			//directionmethodComboBox
			//
			this.directionmethodComboBox.AccessibleDescription = null;
			this.directionmethodComboBox.AccessibleName = null;
			resources.ApplyResources(this.directionmethodComboBox, "directionmethodComboBox");
			this.directionmethodComboBox.BackgroundImage = null;
			this.directionmethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.directionmethodComboBox.Font = null;
			this.directionmethodComboBox.Items.AddRange(new object[] {
				resources.GetString("directionmethodComboBox.Items"),
				resources.GetString("directionmethodComboBox.Items1")
			});
			this.directionmethodComboBox.Name = "directionmethodComboBox";
			//
			//directionmethodLabel
			//
			this.directionmethodLabel.AccessibleDescription = null;
			this.directionmethodLabel.AccessibleName = null;
			resources.ApplyResources(this.directionmethodLabel, "directionmethodLabel");
			this.directionmethodLabel.Font = null;
			this.directionmethodLabel.Name = "directionmethodLabel";
			//
			//rampPicture
			//
			this.rampPicture.AccessibleDescription = null;
			this.rampPicture.AccessibleName = null;
			resources.ApplyResources(this.rampPicture, "rampPicture");
			this.rampPicture.BackgroundImage = null;
			this.rampPicture.Font = null;
			this.rampPicture.ImageLocation = null;
			this.rampPicture.Name = "rampPicture";
			this.rampPicture.TabStop = false;
			//
			//srampPicture
			//
			this.srampPicture.AccessibleDescription = null;
			this.srampPicture.AccessibleName = null;
			resources.ApplyResources(this.srampPicture, "srampPicture");
			this.srampPicture.BackgroundImage = null;
			this.srampPicture.Font = null;
			this.srampPicture.ImageLocation = null;
			this.srampPicture.Name = "srampPicture";
			this.srampPicture.TabStop = false;
			//
			//revoperationCheckBox
			//
			this.revoperationCheckBox.AccessibleDescription = null;
			this.revoperationCheckBox.AccessibleName = null;
			resources.ApplyResources(this.revoperationCheckBox, "revoperationCheckBox");
			this.revoperationCheckBox.BackgroundImage = null;
			this.revoperationCheckBox.Font = null;
			this.revoperationCheckBox.Name = "revoperationCheckBox";
			//
			//GroupBox2
			//
			this.GroupBox2.AccessibleDescription = null;
			this.GroupBox2.AccessibleName = null;
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.BackgroundImage = null;
			this.GroupBox2.Font = null;
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			//
			//acceltime1Label
			//
			this.acceltime1Label.AccessibleDescription = null;
			this.acceltime1Label.AccessibleName = null;
			resources.ApplyResources(this.acceltime1Label, "acceltime1Label");
			this.acceltime1Label.BackColor = System.Drawing.Color.Transparent;
			this.acceltime1Label.Font = null;
			this.acceltime1Label.ForeColor = System.Drawing.Color.Green;
			this.acceltime1Label.Name = "acceltime1Label";
			//
			//acceltime2Label
			//
			this.acceltime2Label.AccessibleDescription = null;
			this.acceltime2Label.AccessibleName = null;
			resources.ApplyResources(this.acceltime2Label, "acceltime2Label");
			this.acceltime2Label.BackColor = System.Drawing.Color.Transparent;
			this.acceltime2Label.Font = null;
			this.acceltime2Label.ForeColor = System.Drawing.Color.Green;
			this.acceltime2Label.Name = "acceltime2Label";
			//
			//acceltime2TextBox
			//
			this.acceltime2TextBox.AccessibleDescription = null;
			this.acceltime2TextBox.AccessibleName = null;
			resources.ApplyResources(this.acceltime2TextBox, "acceltime2TextBox");
			this.acceltime2TextBox.BackgroundImage = null;
			this.acceltime2TextBox.Font = null;
			this.acceltime2TextBox.Name = "acceltime2TextBox";
			//
			//Label3
			//
			this.Label3.AccessibleDescription = null;
			this.Label3.AccessibleName = null;
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Font = null;
			this.Label3.Name = "Label3";
			//
			//Label4
			//
			this.Label4.AccessibleDescription = null;
			this.Label4.AccessibleName = null;
			resources.ApplyResources(this.Label4, "Label4");
			this.Label4.Font = null;
			this.Label4.Name = "Label4";
			//
			//deceltime2TextBox
			//
			this.deceltime2TextBox.AccessibleDescription = null;
			this.deceltime2TextBox.AccessibleName = null;
			resources.ApplyResources(this.deceltime2TextBox, "deceltime2TextBox");
			this.deceltime2TextBox.BackgroundImage = null;
			this.deceltime2TextBox.Font = null;
			this.deceltime2TextBox.Name = "deceltime2TextBox";
			//
			//deceltime2Label
			//
			this.deceltime2Label.AccessibleDescription = null;
			this.deceltime2Label.AccessibleName = null;
			resources.ApplyResources(this.deceltime2Label, "deceltime2Label");
			this.deceltime2Label.BackColor = System.Drawing.Color.Transparent;
			this.deceltime2Label.Font = null;
			this.deceltime2Label.ForeColor = System.Drawing.Color.Red;
			this.deceltime2Label.Name = "deceltime2Label";
			//
			//deceltime1Label
			//
			this.deceltime1Label.AccessibleDescription = null;
			this.deceltime1Label.AccessibleName = null;
			resources.ApplyResources(this.deceltime1Label, "deceltime1Label");
			this.deceltime1Label.BackColor = System.Drawing.Color.Transparent;
			this.deceltime1Label.Font = null;
			this.deceltime1Label.ForeColor = System.Drawing.Color.Red;
			this.deceltime1Label.Name = "deceltime1Label";
			//
			//PF700VC_RampRates_Page
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.maxspeedLabel2);
			this.Controls.Add(this.deceltime2Label);
			this.Controls.Add(this.deceltime1Label);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.deceltime2TextBox);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.acceltime2TextBox);
			this.Controls.Add(this.acceltime2Label);
			this.Controls.Add(this.acceltime1Label);
			this.Controls.Add(this.revoperationCheckBox);
			this.Controls.Add(this.scurveLabel2);
			this.Controls.Add(this.scurveTextBox);
			this.Controls.Add(this.scurveLabel);
			this.Controls.Add(this.directionmethodComboBox);
			this.Controls.Add(this.revspeedLabel2);
			this.Controls.Add(this.revspeedLabel);
			this.Controls.Add(this.revspeedTextBox);
			this.Controls.Add(this.directionmethodLabel);
			this.Controls.Add(this.minspeedLabel2);
			this.Controls.Add(this.minspeedTextBox);
			this.Controls.Add(this.maxspeedTextBox);
			this.Controls.Add(this.minspeedLabel);
			this.Controls.Add(this.maxspeedLabel);
			this.Controls.Add(this.acceltime1Label2);
			this.Controls.Add(this.deceltime1Label2);
			this.Controls.Add(this.deceltime1TextBox);
			this.Controls.Add(this.acceltime1TextBox);
			this.Controls.Add(this.deceltimeLabel);
			this.Controls.Add(this.acceltimeLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.rampPicture);
			this.Controls.Add(this.srampPicture);
			this.Controls.Add(this.GroupBox2);
			this.Font = null;
			this.Name = "PF700VC_RampRates_Page";
			((System.ComponentModel.ISupportInitialize) this.rampPicture).EndInit();
			((System.ComponentModel.ISupportInitialize) this.srampPicture).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Each control property wraps a private field behind a synchronized setter; these plain
		/// ones only store the value.
		/// </summary>
		protected virtual System.Windows.Forms.Label titleLabel {
			get { return _titleLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _titleLabel = value; }
		}
		private System.Windows.Forms.Label _titleLabel;
		protected virtual System.Windows.Forms.Label scurveLabel2 {
			get { return _scurveLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _scurveLabel2 = value; }
		}
		private System.Windows.Forms.Label _scurveLabel2;
		protected virtual System.Windows.Forms.Label acceltime1Label2 {
			get { return _acceltime1Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltime1Label2 = value; }
		}
		private System.Windows.Forms.Label _acceltime1Label2;
		protected virtual System.Windows.Forms.Label deceltime1Label2 {
			get { return _deceltime1Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltime1Label2 = value; }
		}
		private System.Windows.Forms.Label _deceltime1Label2;
		protected virtual RADrvWizardControls.ParameterTextBox scurveTextBox {
			get { return _scurveTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// The setter detaches the handler from the old box before attaching it to the new
				// one. ModifyMinMax assigns the same instance back after SetMinMax, and this
				// pairing still leaves exactly one subscription.
				EventHandler EventHandler = scurveTextBox_TextChanged;
				if (_scurveTextBox != null) {
					_scurveTextBox.TextChanged -= EventHandler;
				}
				_scurveTextBox = value;
				if (_scurveTextBox != null) {
					_scurveTextBox.TextChanged += EventHandler;
				}
			}
		}
		private RADrvWizardControls.ParameterTextBox _scurveTextBox;
		protected virtual RADrvWizardControls.ParameterTextBox deceltime1TextBox {
			get { return _deceltime1TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler EventHandler = deceltime1TextBox_TextChanged;
				if (_deceltime1TextBox != null) {
					_deceltime1TextBox.TextChanged -= EventHandler;
				}
				_deceltime1TextBox = value;
				if (_deceltime1TextBox != null) {
					_deceltime1TextBox.TextChanged += EventHandler;
				}
			}
		}
		private RADrvWizardControls.ParameterTextBox _deceltime1TextBox;
		protected virtual RADrvWizardControls.ParameterTextBox acceltime1TextBox {
			get { return _acceltime1TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler EventHandler = acceltime1TextBox_TextChanged;
				if (_acceltime1TextBox != null) {
					_acceltime1TextBox.TextChanged -= EventHandler;
				}
				_acceltime1TextBox = value;
				if (_acceltime1TextBox != null) {
					_acceltime1TextBox.TextChanged += EventHandler;
				}
			}
		}
		private RADrvWizardControls.ParameterTextBox _acceltime1TextBox;
		protected virtual System.Windows.Forms.Label scurveLabel {
			get { return _scurveLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _scurveLabel = value; }
		}
		private System.Windows.Forms.Label _scurveLabel;
		protected virtual System.Windows.Forms.Label minspeedLabel2 {
			get { return _minspeedLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _minspeedLabel2 = value; }
		}
		private System.Windows.Forms.Label _minspeedLabel2;
		protected virtual System.Windows.Forms.Label maxspeedLabel2 {
			get { return _maxspeedLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _maxspeedLabel2 = value; }
		}
		private System.Windows.Forms.Label _maxspeedLabel2;
		protected virtual RADrvWizardControls.ParameterTextBox minspeedTextBox {
			get { return _minspeedTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// The minimum speed box only clears its info message on change; its bounds come
				// from ModifyMinMax.
				EventHandler EventHandler = UnsetInfoDueToTextChanged;
				if (_minspeedTextBox != null) {
					_minspeedTextBox.TextChanged -= EventHandler;
				}
				_minspeedTextBox = value;
				if (_minspeedTextBox != null) {
					_minspeedTextBox.TextChanged += EventHandler;
				}
			}
		}
		private RADrvWizardControls.ParameterTextBox _minspeedTextBox;
		protected virtual RADrvWizardControls.ParameterTextBox maxspeedTextBox {
			get { return _maxspeedTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// Unlike the minimum speed box, changes to maximum speed re-run ModifyMinMax,
				// because the minimum and reverse bounds are derived from parameter 82.
				EventHandler EventHandler = maxspeedTextBox_TextChanged;
				if (_maxspeedTextBox != null) {
					_maxspeedTextBox.TextChanged -= EventHandler;
				}
				_maxspeedTextBox = value;
				if (_maxspeedTextBox != null) {
					_maxspeedTextBox.TextChanged += EventHandler;
				}
			}
		}
		private RADrvWizardControls.ParameterTextBox _maxspeedTextBox;
		protected virtual System.Windows.Forms.Label minspeedLabel {
			get { return _minspeedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _minspeedLabel = value; }
		}
		private System.Windows.Forms.Label _minspeedLabel;
		protected virtual System.Windows.Forms.Label maxspeedLabel {
			get { return _maxspeedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _maxspeedLabel = value; }
		}
		private System.Windows.Forms.Label _maxspeedLabel;
		protected virtual System.Windows.Forms.Label revspeedLabel2 {
			get { return _revspeedLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _revspeedLabel2 = value; }
		}
		private System.Windows.Forms.Label _revspeedLabel2;
		protected virtual System.Windows.Forms.Label revspeedLabel {
			get { return _revspeedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _revspeedLabel = value; }
		}
		private System.Windows.Forms.Label _revspeedLabel;
		protected virtual RADrvWizardControls.ParameterTextBox revspeedTextBox {
			get { return _revspeedTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// Like minimum speed, the reverse speed box only clears its info message when its
				// text changes.
				EventHandler EventHandler = UnsetInfoDueToTextChanged;
				if (_revspeedTextBox != null) {
					_revspeedTextBox.TextChanged -= EventHandler;
				}
				_revspeedTextBox = value;
				if (_revspeedTextBox != null) {
					_revspeedTextBox.TextChanged += EventHandler;
				}
			}
		}
		private RADrvWizardControls.ParameterTextBox _revspeedTextBox;
		protected virtual System.Windows.Forms.ComboBox directionmethodComboBox {
			get { return _directionmethodComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// A new combo selection is written into the cached parameter 190 by the handler.
				EventHandler EventHandler = directionmethodComboBox_SelectedIndexChanged;
				if (_directionmethodComboBox != null) {
					_directionmethodComboBox.SelectedIndexChanged -= EventHandler;
				}
				_directionmethodComboBox = value;
				if (_directionmethodComboBox != null) {
					_directionmethodComboBox.SelectedIndexChanged += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ComboBox _directionmethodComboBox;
		protected virtual System.Windows.Forms.Label directionmethodLabel {
			get { return _directionmethodLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _directionmethodLabel = value; }
		}
		private System.Windows.Forms.Label _directionmethodLabel;
		protected virtual System.Windows.Forms.PictureBox rampPicture {
			get { return _rampPicture; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _rampPicture = value; }
		}
		private System.Windows.Forms.PictureBox _rampPicture;
		protected virtual System.Windows.Forms.PictureBox srampPicture {
			get { return _srampPicture; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _srampPicture = value; }
		}
		private System.Windows.Forms.PictureBox _srampPicture;
		protected virtual System.Windows.Forms.CheckBox revoperationCheckBox {
			get { return _revoperationCheckBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// The checkbox chooses between the fixed value 2 and the combo index for parameter
				// 190.
				EventHandler EventHandler = revoperationCheckBox_CheckedChanged;
				if (_revoperationCheckBox != null) {
					_revoperationCheckBox.CheckedChanged -= EventHandler;
				}
				_revoperationCheckBox = value;
				if (_revoperationCheckBox != null) {
					_revoperationCheckBox.CheckedChanged += EventHandler;
				}
			}
		}
		private System.Windows.Forms.CheckBox _revoperationCheckBox;
		protected virtual System.Windows.Forms.GroupBox GroupBox2 {
			get { return _GroupBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox2 = value; }
		}
		private System.Windows.Forms.GroupBox _GroupBox2;
		protected virtual System.Windows.Forms.Label Label3 {
			get { return _Label3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label3 = value; }
		}
		private System.Windows.Forms.Label _Label3;
		protected virtual System.Windows.Forms.Label Label4 {
			get { return _Label4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label4 = value; }
		}
		private System.Windows.Forms.Label _Label4;
		protected virtual System.Windows.Forms.TextBox acceltime2TextBox {
			get { return _acceltime2TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// The actual-time boxes are plain TextBoxes with no parameter; they only feed back
				// into the programmed-time boxes.
				EventHandler EventHandler = acceltime2TextBox_TextChanged;
				if (_acceltime2TextBox != null) {
					_acceltime2TextBox.TextChanged -= EventHandler;
				}
				_acceltime2TextBox = value;
				if (_acceltime2TextBox != null) {
					_acceltime2TextBox.TextChanged += EventHandler;
				}
			}
		}
		private System.Windows.Forms.TextBox _acceltime2TextBox;
		protected virtual System.Windows.Forms.TextBox deceltime2TextBox {
			get { return _deceltime2TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler EventHandler = deceltime2TextBox_TextChanged;
				if (_deceltime2TextBox != null) {
					_deceltime2TextBox.TextChanged -= EventHandler;
				}
				_deceltime2TextBox = value;
				if (_deceltime2TextBox != null) {
					_deceltime2TextBox.TextChanged += EventHandler;
				}
			}
		}
		private System.Windows.Forms.TextBox _deceltime2TextBox;
		protected virtual System.Windows.Forms.Label deceltimeLabel {
			get { return _deceltimeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltimeLabel = value; }
		}
		private System.Windows.Forms.Label _deceltimeLabel;
		protected virtual System.Windows.Forms.Label acceltimeLabel {
			get { return _acceltimeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltimeLabel = value; }
		}
		private System.Windows.Forms.Label _acceltimeLabel;
		protected virtual System.Windows.Forms.Label acceltime1Label {
			get { return _acceltime1Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltime1Label = value; }
		}
		private System.Windows.Forms.Label _acceltime1Label;
		protected virtual System.Windows.Forms.Label acceltime2Label {
			get { return _acceltime2Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltime2Label = value; }
		}
		private System.Windows.Forms.Label _acceltime2Label;
		protected virtual System.Windows.Forms.Label deceltime2Label {
			get { return _deceltime2Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltime2Label = value; }
		}
		private System.Windows.Forms.Label _deceltime2Label;
		protected virtual System.Windows.Forms.Label deceltime1Label {
			get { return _deceltime1Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltime1Label = value; }
		}
		private System.Windows.Forms.Label _deceltime1Label;

		/// <summary>
		/// Modify is a re-entrancy guard shared by the four accel/decel handlers. Each handler
		/// clears it while writing into its partner box, so the partner's TextChanged returns at
		/// once instead of writing back and looping.
		/// </summary>
		private bool Modify;
		/// <summary>
		/// Guards maxspeedTextBox_TextChanged, whose validation and ModifyMinMax call can rewrite
		/// the max speed text and raise the event again.
		/// </summary>
		private bool IsValidatingChildren;
		/// <summary>
		/// Records whether parameter 79 exists; CheckedUnitsParam makes the device lookup happen
		/// once per page instance.
		/// </summary>
		private bool UnitsParamExists;
		private bool CheckedUnitsParam;

		public PF700VC_RampRates_Page()
		{
			Modify = true;
			IsValidatingChildren = false;
			UnitsParamExists = false;
			CheckedUnitsParam = false;
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// In the designer there is no device, so only the base load runs.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (DesignMode) {
				base.OnLoad(e);
				return;
			}

			int family;

			DeviceAccessObj.GetFamilyCode(this.portNumber, out family);

			// Families 56, 57 and 58 hide and disable the reverse speed row. Families 103 to 106
			// and 111 bind the box to parameter 454. Other families keep the designer ParameterID,
			// which carries number 0.
			if (family == 56 | family == 57 | family == 58)
			{
				revspeedTextBox.Visible = false;
				revspeedTextBox.Enabled = false;
				revspeedLabel.Visible = false;
				revspeedLabel2.Visible = false;
			}
			else if (family == 104 | family == 105 | family == 106 | family == 103 | family == 111)
			{
				// The number is set before Initialize so the box initializes against parameter
				// 454.
				revspeedTextBox.ParameterNumber = 454;
				revspeedTextBox.Initialize();
				revspeedTextBox.OverrideParameterBounds = true;

				// Tooltips show the parameter number and its name as read from the cached
				// parameter.
				this.Wizard.WizardToolTip.SetToolTip(this.revspeedLabel, "[P454 - " + this.Wizard.GetCachedParameter(this.portNumber, 454).pi.strName + "]");
			}

			acceltime1TextBox.OverrideParameterBounds = true;
			deceltime1TextBox.OverrideParameterBounds = true;

			maxspeedTextBox.OverrideParameterBounds = true;
			minspeedTextBox.OverrideParameterBounds = true;

			this.Wizard.WizardToolTip.SetToolTip(this.maxspeedLabel, "[P82 - " + this.Wizard.GetCachedParameter(this.portNumber, 82).pi.strName + "]");
			this.Wizard.WizardToolTip.SetToolTip(this.minspeedLabel, "[P81 - " + this.Wizard.GetCachedParameter(this.portNumber, 81).pi.strName + "]");
			this.Wizard.WizardToolTip.SetToolTip(this.acceltime1Label, "[P140 - " + this.Wizard.GetCachedParameter(this.portNumber, 140).pi.strName + "]");
			this.Wizard.WizardToolTip.SetToolTip(this.acceltime2Label, Resources.PF700VC_RampRates_Page2.ActualAccelTime);
			this.Wizard.WizardToolTip.SetToolTip(this.deceltime1Label, "[P142 - " + this.Wizard.GetCachedParameter(this.portNumber, 142).pi.strName + "]");
			this.Wizard.WizardToolTip.SetToolTip(this.deceltime2Label, Resources.PF700VC_RampRates_Page2.ActualDecelTime);
			this.Wizard.WizardToolTip.SetToolTip(this.scurveLabel, "[P146 - " + this.Wizard.GetCachedParameter(this.portNumber, 146).pi.strName + "]");
			this.Wizard.WizardToolTip.SetToolTip(this.revoperationCheckBox, "[P190 - " + this.Wizard.GetCachedParameter(this.portNumber, 190).pi.strName + "]");
			this.Wizard.WizardToolTip.SetToolTip(this.directionmethodLabel, "[P190 - " + this.Wizard.GetCachedParameter(this.portNumber, 190).pi.strName + "]");
			this.Wizard.WizardToolTip.SetToolTip(this.directionmethodComboBox, Resources.PF700VC_RampRates_Page2.Param190 + System.Environment.NewLine + Resources.PF700VC_RampRates_Page2.ClickForChoices);
			this.Wizard.WizardToolTip.SetToolTip(this.acceltime2TextBox, String.Format(Resources.PF700VC_RampRates_Page2.LegalValues, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
			this.Wizard.WizardToolTip.SetToolTip(this.deceltime2TextBox, String.Format(Resources.PF700VC_RampRates_Page2.LegalValues, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
			// Dirty is cleared after setup so the load itself does not count as a user edit.
			this.Dirty = false;

			// Re-reads parameter 190 into the cache, because InitializePageParameters and the
			// direction handlers read and write that cached value.
			Wizard.RefreshAndGetCachedParameter(portNumber, 190);

			minspeedTextBox.OverrideParameterBounds = true;

			// Bounds are applied before base.OnLoad, so bound boxes already carry the ranges for
			// the current maximum speed and family.
			ModifyMinMax();

			base.OnLoad(e);
		}

		/// <summary>
		/// Returns false until the page has loaded. ModifyMinMax runs first so the base check sees
		/// the bounds for the current maximum speed. The base result can only be turned from true
		/// to false here, never back.
		/// </summary>
		public override bool IsPageLegal()
		{
			if (!WizardPageLoaded)
			{
				return false;
			}

			//default to true
			bool returnValue = true;

			ModifyMinMax();

			returnValue = base.IsPageLegal();

			int directionPort2;

			//check the legality of what the parameters are all supposed to get set to on 'Next'

			if (revoperationCheckBox.Checked == false)
			{
				directionPort2 = 2;
			}
			else
			{
				directionPort2 = directionmethodComboBox.SelectedIndex;
			}

			// Checks the candidate internal value against parameter 190's legal values on this
			// page's port.
			if (!this.Wizard.IsParameterInternalValueLegal(directionPort2, 190, this.portNumber))
			{
				returnValue = false;
			}

			return returnValue;
		}

		/// <summary>
		/// Before load, an empty WriteResult is returned and nothing is written. Bound parameters
		/// are written by the base first; major errors there stop the write of parameter 190.
		/// </summary>
		public override WriteResult ApplyChanges()
		{
			if (!WizardPageLoaded)
			{
				return new WriteResult();
			}

			WriteResult writeResult = base.ApplyChanges();

			if (writeResult.HasMajorErrors)
			{
				return writeResult;
			}

			int dirPort;

			if (!revoperationCheckBox.Checked)
			{
				dirPort = 2;
			}
			else
			{
				dirPort = directionmethodComboBox.SelectedIndex;
			}

			// The result for parameter 190 is combined into the base result, so callers see both.
			writeResult += Wizard.WriteInternalValueToParameter(dirPort, 190, portNumber, false);

			return writeResult;
		}

		/// <summary>
		/// Lists the base page's pending changes, then one entry for parameter 190. That entry is
		/// labelled with the device's enum text for the value the checkbox and combo currently
		/// give.
		/// </summary>
		public override ArrayList GetPendingChanges()
		{
			ArrayList tempArray = new ArrayList();

			tempArray.AddRange(base.GetPendingChanges());

			int dirpri;

			if (!revoperationCheckBox.Checked)
			{
				dirpri = 2;
			}
			else
			{
				dirpri = directionmethodComboBox.SelectedIndex;
			}

			string enumText = "";
			this.DeviceAccessObj.GetEnumText(this.portNumber, 190, dirpri, out enumText);

			tempArray.AddRange(this.Wizard.GetPendingChangesForParameter(190, enumText, this.portNumber));

			return tempArray;
		}

		/// <summary>
		/// Parameter 190 drives the initial state. A value of 2 clears the checkbox, disables the
		/// combo and sets it to index 0. Any other value is used directly as the combo index and
		/// sets the checkbox.
		/// </summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();

			//get the direction drive as the determining factor for initial display
			int directionPri = this.Wizard.GetCachedParameter(this.portNumber, 190).InternalValue;

			if (directionPri == 2)
			{
				directionmethodComboBox.Enabled = false;
				directionmethodLabel.Enabled = false;
				revoperationCheckBox.Checked = false;
				directionmethodComboBox.SelectedIndex = 0;
			}
			else
			{
				directionmethodComboBox.Enabled = true;
				directionmethodLabel.Enabled = true;
				// The index is set before Checked, so a CheckedChanged raised by that assignment
				// reads the new index.
				directionmethodComboBox.SelectedIndex = directionPri;
				revoperationCheckBox.Checked = true;
			}

			// Fills the actual-time boxes from the programmed times just loaded, using the current
			// cached S-curve.
			acceltime1TextBox_TextChanged(this, null);
			deceltime1TextBox_TextChanged(this, null);
		}

		/// <summary>
		/// Boxes with no parameter number are skipped, such as the reverse speed box left at number
		/// 0. The cached engineering value is compared with the new bounds using the current
		/// culture. If it is out of range, it is clamped into both the box and the cache, and an
		/// info message shows the old value and the limit. For example, a cached 82 of 450.0
		/// against a max of 400.0 becomes 400.0. The box is passed by ref because callers copy a
		/// property into a local and assign it back.
		/// </summary>
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0) {
				if (System.Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax)) {
					this.Wizard.WizardInfoProvider.SetError(myTextBox, String.Format(Resources.PF700VC_RampRates_Page2.NewMaxChange, this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
				} else if (System.Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin)) {
					this.Wizard.WizardInfoProvider.SetError(myTextBox, String.Format(Resources.PF700VC_RampRates_Page2.NewMinChange, this.Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
				}

				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		public virtual void ModifyMinMax()
		{
			int family;
			DeviceAccessObj.GetFamilyCode(this.portNumber, out family);

			int mspd;

			// Parameter 79 is read only for families 103 to 106 and 111; other families always
			// take the first branch.
			if (family == 104 | family == 105 | family == 106 | family == 103 | family == 111)
			{
				mspd = this.Wizard.GetCachedParameter(this.portNumber, 79).pi.nValue;
			}
			else
			{
				mspd = 0;
			}

			ParameterTextBox textBox;

			if (mspd == 0 | mspd == 2) {
				textBox = maxspeedTextBox;
				SetMinMax(ref textBox, "400" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "5" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
				maxspeedTextBox = textBox;
				textBox = minspeedTextBox;
				// Max speed is clamped first, so the minimum bound here reads parameter 82 after
				// any clamping. The minimum is 0 up to the current max.
				SetMinMax(ref textBox, Wizard.GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "0");
				minspeedTextBox = textBox;

				if (family == 104 | family == 105 | family == 106 | family == 103 | family == 111) {
					textBox = revspeedTextBox;
					// Reverse speed runs from the negated max to 0. For example, with 82 at 60.0
					// the char and string join to "-60.0", giving bounds of -60.0 to 0.
					SetMinMax(ref textBox, "0", '-' + Wizard.GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
					revspeedTextBox = textBox;
				}

				maxspeedLabel2.Text = Resources.PF700VC_RampRates_Page2.Hz;
				minspeedLabel2.Text = Resources.PF700VC_RampRates_Page2.Hz;
				revspeedLabel2.Text = Resources.PF700VC_RampRates_Page2.Hz;
			} else {
				// In this branch the reverse box is bounded for every family; SetMinMax still
				// skips it when it has no parameter number.
				textBox = maxspeedTextBox;
				SetMinMax(ref textBox, "24000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "75" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
				maxspeedTextBox = textBox;
				textBox = minspeedTextBox;
				SetMinMax(ref textBox, Wizard.GetCachedParameter(this.portNumber, 82).piEng.strEngValue, "0");
				minspeedTextBox = textBox;
				textBox = revspeedTextBox;
				SetMinMax(ref textBox, "0", '-' + Wizard.GetCachedParameter(this.portNumber, 82).piEng.strEngValue);
				revspeedTextBox = textBox;

				maxspeedLabel2.Text = Resources.PF700VC_RampRates_Page2.RPM;
				minspeedLabel2.Text = Resources.PF700VC_RampRates_Page2.RPM;
				revspeedLabel2.Text = Resources.PF700VC_RampRates_Page2.RPM;
			}

			int suf;
			int rev;
			string beta;

			DeviceAccessObj.GetProductRev(this.portNumber, out suf, out rev, out beta);

			// & binds tighter than |, so this reads as families 104 to 106 at suffix 3 or above,
			// or family 103, or family 111. Those get a minimum time of 0.0 and return early; all
			// others get 0.1. The maximum is 3600.0 in both cases.
			if ((family == 104 | family == 105 | family == 106) & suf >= 3 | family == 103 | family == 111)
			{
				textBox = acceltime1TextBox;
				SetMinMax(ref textBox, "3600" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
				acceltime1TextBox = textBox;
				textBox = deceltime1TextBox;
				SetMinMax(ref textBox, "3600" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
				deceltime1TextBox = textBox;
				return;
			}

			textBox = acceltime1TextBox;
			SetMinMax(ref textBox, "3600" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "1");
			acceltime1TextBox = textBox;
			textBox = deceltime1TextBox;
			SetMinMax(ref textBox, "3600" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "1");
			deceltime1TextBox = textBox;
		}

		/// <summary>
		/// Clears the info message on the sender, such as one left by a SetMinMax clamp, once the
		/// user types into it.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, System.EventArgs e)
		{
			this.Wizard.WizardInfoProvider.SetError((Control) sender, "");
		}

		/// <summary>
		/// Runs only for non-empty, valid text. The scan leaves ShowAsS true only when every
		/// character is '0' or the decimal separator, as in "0" or "0.0". In that case rampPicture
		/// is shown; any other digit shows srampPicture.
		/// </summary>
		public virtual void scurveTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (scurveTextBox.Text != string.Empty & scurveTextBox.IsValid()) {
				bool ShowAsS = true;

				for (int i = 0; i <= scurveTextBox.Text.Length - 1; i++) {
					if (!(scurveTextBox.Text[i].ToString() == "0" | scurveTextBox.Text[i].ToString() == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) {
						ShowAsS = false;
					}
				}

				if (ShowAsS) {
					srampPicture.Visible = false;
					rampPicture.Visible = true;
				} else {
					srampPicture.Visible = true;
					rampPicture.Visible = false;
				}

				//set the s curve back on the parameter
				this.Wizard.GetCachedParameter(this.portNumber, 146).SetValue(scurveTextBox.Text);
			}

			// The actual times are recomputed even when the S-curve text is invalid, using
			// whatever value parameter 146 still holds.
			acceltime1TextBox_TextChanged(RuntimeHelpers.GetObjectValue(sender), e);
			deceltime1TextBox_TextChanged(RuntimeHelpers.GetObjectValue(sender), e);
		}

		public virtual void revoperationCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			directionmethodLabel.Enabled = revoperationCheckBox.Checked;
			directionmethodComboBox.Enabled = revoperationCheckBox.Checked;
			// Reverse speed controls are enabled only if visible, so families that hid them in
			// OnLoad keep them disabled.
			revspeedLabel.Enabled = revoperationCheckBox.Checked & revspeedLabel.Visible;
			revspeedTextBox.Enabled = revoperationCheckBox.Checked & revspeedTextBox.Visible;
			revspeedLabel2.Enabled = revoperationCheckBox.Checked & revspeedLabel2.Visible;

			// Before load, only control states change. After load, the page is marked dirty and
			// the cached parameter 190 gets 2 or the combo index.
			if (this.WizardPageLoaded) {
				this.Dirty = true;

				if (revoperationCheckBox.Checked == false) {
					this.Wizard.GetCachedParameter(this.portNumber, 190).SetInternalValue(2);
				} else {
					this.Wizard.GetCachedParameter(this.portNumber, 190).SetInternalValue(directionmethodComboBox.SelectedIndex);
				}
			}
		}

		public virtual void directionmethodComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index changes made before the page has loaded, as in InitializePageParameters, do
			// not touch the cached parameter.
			if (this.WizardPageLoaded) {
				this.Dirty = true;
				this.Wizard.GetCachedParameter(this.portNumber, 190).SetInternalValue(directionmethodComboBox.SelectedIndex);
			}
		}

		/// <summary>
		/// Actual time is the programmed time times (1 + S/100), rounded to tenths. For example,
		/// 10.0 with an S of 25 gives 10 × 1.25 = 12.5, then × 10 = 125, then / 10 = 12.5. An
		/// invalid programmed time clears the actual box. Text that fails TryParse leaves it
		/// unchanged.
		/// </summary>
		protected void acceltime1TextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (Modify) {
				Modify = false;
				if (acceltime1TextBox.IsValid()) {
					string tempActTime = acceltime1TextBox.Text;
					double actTime = -1;
					if (Double.TryParse(tempActTime, out actTime)) {
						double scurveMultiplier = System.Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, 146).piEng.strEngValue);

						// The checked cast throws OverflowException if the value times ten exceeds
						// the int range.
						int newActTimeTimes10 = checked((int) System.Math.Round((System.Convert.ToDouble(acceltime1TextBox.Text) * (1 + (scurveMultiplier) / 100d)) * 10d));
						acceltime2TextBox.Text = (System.Convert.ToDouble(newActTimeTimes10) / 10d).ToString();

						// Whole results print without a separator, so "12" is shown as "12.0".
						if (acceltime2TextBox.Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
							acceltime2TextBox.Text = acceltime2TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
						}
					}
				} else {
					acceltime2TextBox.Text = "";
				}

				Modify = true;
			}
		}

		/// <summary>
		/// Mirrors the accel handler for the decel pair, using the same S-curve multiplier from
		/// parameter 146.
		/// </summary>
		protected void deceltime1TextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (Modify) {
				Modify = false;
				if (deceltime1TextBox.IsValid()) {
					string tempActTime = deceltime1TextBox.Text;
					double actTime = -1;
					if (Double.TryParse(tempActTime, out actTime)) {
						double scurveMultiplier = System.Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, 146).piEng.strEngValue);
						int newActTimeTimes10 = checked((int) System.Math.Round((System.Convert.ToDouble(deceltime1TextBox.Text) * (1 + (scurveMultiplier) / 100d)) * 10d));
						deceltime2TextBox.Text = (System.Convert.ToDouble(newActTimeTimes10) / 10d).ToString();

						if (deceltime2TextBox.Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
							deceltime2TextBox.Text = deceltime2TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
						}
					}
				} else {
					deceltime2TextBox.Text = "";
				}

				Modify = true;
			}
		}

		/// <summary>
		/// This is the inverse of the accel handler: programmed time is the actual time divided by
		/// (1 + S/100), rounded to tenths. For example, 12.5 with an S of 25 gives 12.5 / 1.25 =
		/// 10, shown as "10.0". Non-numeric text, or text of 8 or more characters, clears the
		/// programmed box.
		/// </summary>
		protected void acceltime2TextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (Modify) {
				Modify = false;

				if (Microsoft.VisualBasic.Information.IsNumeric(acceltime2TextBox.Text) & acceltime2TextBox.Text.Length < 8) {
					double scurveMultiplier = System.Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, 146).piEng.strEngValue);
					int newProgTimeTimes10 = checked((int) System.Math.Round((System.Convert.ToDouble(acceltime2TextBox.Text) / (1 + scurveMultiplier / 100d)) * 10d));
					// Writing here raises the programmed box's TextChanged, which returns at once
					// because Modify is false, while the base page still sees the new parameter
					// text.
					acceltime1TextBox.Text = (System.Convert.ToDouble(newProgTimeTimes10) / 10d).ToString();

					if (acceltime1TextBox.Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
						acceltime1TextBox.Text = acceltime1TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
					}
				} else {
					acceltime1TextBox.Text = "";
				}

				Modify = true;
			}
		}

		/// <summary>
		/// Same inverse calculation for deceleration, writing into the programmed decel box.
		/// </summary>
		protected void deceltime2TextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (Modify) {
				Modify = false;
				if (Microsoft.VisualBasic.Information.IsNumeric(deceltime2TextBox.Text) & deceltime2TextBox.Text.Length < 8) {
					double scurveMultiplier = System.Convert.ToDouble(this.Wizard.GetCachedParameter(this.portNumber, 146).piEng.strEngValue);
					int newProgTimeTimes10 = checked((int) System.Math.Round((System.Convert.ToDouble(deceltime2TextBox.Text) / (1 + scurveMultiplier / 100d)) * 10d));
					deceltime1TextBox.Text = (System.Convert.ToDouble(newProgTimeTimes10) / 10d).ToString();

					if (deceltime1TextBox.Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
						deceltime1TextBox.Text = deceltime1TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
					}
				} else {
					deceltime1TextBox.Text = "";
				}

				Modify = true;
			}
		}
		
		/// <summary>
		/// The guard stops the nested TextChanged raised while validating and re-bounding.
		/// ModifyMinMax re-derives the minimum and reverse bounds from the new maximum.
		/// </summary>
		private void maxspeedTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (!(IsValidatingChildren))
			{
				IsValidatingChildren = true;

				maxspeedTextBox.IsValid();
				// Validates every child of the page, so the other boxes are rechecked against
				// their current bounds.
				maxspeedTextBox.WizardPage.ValidateChildren();

				ModifyMinMax();

				if (!CheckedUnitsParam)
				{
					this.Wizard.DeviceAccessObj.GetDoesParameterExists(new ParameterID(0, 79, ParameterType.RealParameter), out UnitsParamExists);

					CheckedUnitsParam = true;
				}

				int maxSpeedVal = this.Wizard.GetCachedParameter(this.portNumber, 55).pi.nValue;

				// | binds tighter than &&, so parameter 55 is scaled by 60 only when parameter 79
				// exists and its value on port 0 is 1 or 3. For example, 55 at 60 gives a limit of
				// 3600 to compare against parameter 82.
				if (UnitsParamExists && 1 == this.Wizard.GetCachedParameter(0, 79).pi.nValue | 3 == this.Wizard.GetCachedParameter(0, 79).pi.nValue)
				{
					maxSpeedVal = checked(maxSpeedVal * 60);
				}

				// Raw values are compared; the message shows the engineering strings of parameters
				// 82 and 55. Otherwise the info message is cleared.
				if (this.Wizard.GetCachedParameter(portNumber, 82).pi.nValue > maxSpeedVal) {
					this.Wizard.WizardInfoProvider.SetError(maxspeedTextBox, String.Format(Resources.PF700VC_RampRates_Page2.MaxSpeedOverMaxFreq, this.Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, this.Wizard.GetCachedParameter(portNumber, 55).piEng.strEngValue));
				} else {
					this.Wizard.WizardInfoProvider.SetError(maxspeedTextBox, "");
				}

				// Reset only after all writes, so later user edits are handled again.
				IsValidatingChildren = false;
			}
			
		}
	}
}

/*
 * Shows a wizard page with three drive parameters (88, 89 and 90) bound to parameter controls, all
 * aimed at the port number taken from the parent wizard form. InitializeComponent builds the
 * controls and applies their layout and text from resources. Each control field is reached through
 * a property, and the combo box property moves its selection handler to whichever control is
 * assigned. Outside the designer, OnLoad sets tooltips from cached parameter names and clears
 * Dirty. Picking entry 6, 14 or 22 in the combo enables the setpoint box and its label; any other
 * entry disables them.
 */
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PF525StartupWizard
{
	[DesignerGenerated()]
	public class PF525_AnalogOut_Page : WizardPage
	{
		private IContainer components;
		/// <summary>
		/// Each field like this one is read and written only through the property of the name given
		/// in its attribute.
		/// </summary>
		[AccessedThroughProperty("Label2")]
		private Label _Label2;
		[AccessedThroughProperty("PictureBox2")]
		private PictureBox _PictureBox2;
		[AccessedThroughProperty("analog1outhiLabel2")]
		private Label _analog1outhiLabel2;
		[AccessedThroughProperty("line1")]
		private PictureBox _line1;
		[AccessedThroughProperty("Anlg1num")]
		private Label _Anlg1num;
		[AccessedThroughProperty("analogout1hiTextBox")]
		private ParameterTextBox _analogout1hiTextBox;
		[AccessedThroughProperty("analogout1selectComboBox")]
		private ParameterComboBox _analogout1selectComboBox;
		[AccessedThroughProperty("titleLabel")]
		private Label _titleLabel;
		[AccessedThroughProperty("analog1outhiLabel")]
		private Label _analog1outhiLabel;
		[AccessedThroughProperty("analogout1selectLabel")]
		private Label _analogout1selectLabel;
		[AccessedThroughProperty("GroupBox2")]
		private GroupBox _GroupBox2;
		[AccessedThroughProperty("analogout1setptTextBox")]
		private ParameterTextBox _analogout1setptTextBox;
		[AccessedThroughProperty("analogout1setptLabel")]
		private Label _analogout1setptLabel;

		/// <summary>
		/// The parent must be a RADrvAPIForm, or the cast throws InvalidCastException. The port is
		/// copied to the controls after InitializeComponent because the designer code sets each
		/// control's PortNumber to 0.
		/// </summary>
		public PF525_AnalogOut_Page(TreeWizardForm parent)
		{
			InitializeComponent();
			portNumber = ((RADrvAPIForm)parent).PortNumber;
			analogout1hiTextBox.PortNumber = portNumber;
			analogout1setptTextBox.PortNumber = portNumber;
			analogout1selectComboBox.PortNumber = portNumber;
		}
		/// <summary>
		/// base.Dispose sits in finally, so it runs even if disposing the components throws.
		/// </summary>
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		/// <summary>
		/// Each parameter control gets its ParameterID and ParameterNumber here. Its port stays 0
		/// until the constructor overwrites it.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_AnalogOut_Page));
			Label2 = new Label();
			PictureBox2 = new PictureBox();
			analog1outhiLabel2 = new Label();
			line1 = new PictureBox();
			Anlg1num = new Label();
			analogout1hiTextBox = new ParameterTextBox();
			analogout1selectComboBox = new ParameterComboBox();
			titleLabel = new Label();
			analog1outhiLabel = new Label();
			analogout1selectLabel = new Label();
			GroupBox2 = new GroupBox();
			analogout1setptTextBox = new ParameterTextBox();
			analogout1setptLabel = new Label();
			((System.ComponentModel.ISupportInitialize)PictureBox2).BeginInit();
			((System.ComponentModel.ISupportInitialize)line1).BeginInit();
			SuspendLayout();
			//
			// Label2
			//
			resources.ApplyResources(Label2, "Label2");
			Label2.Name = "Label2";
			//
			// PictureBox2
			//
			resources.ApplyResources(PictureBox2, "PictureBox2");
			PictureBox2.Name = "PictureBox2";
			PictureBox2.TabStop = false;
			//
			// analog1outhiLabel2
			//
			resources.ApplyResources(analog1outhiLabel2, "analog1outhiLabel2");
			analog1outhiLabel2.Name = "analog1outhiLabel2";
			//
			// line1
			//
			this.line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.line1, "line1");
			this.line1.Name = "line1";
			this.line1.TabStop = false;
			//
			// Anlg1num
			//
			resources.ApplyResources(Anlg1num, "Anlg1num");
			Anlg1num.Name = "Anlg1num";
			//
			// analogout1hiTextBox
			//
			analogout1hiTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(analogout1hiTextBox, "analogout1hiTextBox");
			this.analogout1hiTextBox.Name = "analogout1hiTextBox";
			this.analogout1hiTextBox.OverrideParameterBounds = false;
			this.analogout1hiTextBox.ParameterID = new ZenmeTro.ParameterID(0, 89, ZenmeTro.ParameterType.RealParameter);
			this.analogout1hiTextBox.ParameterNumber = 89;
			this.analogout1hiTextBox.PortNumber = 0;
			this.analogout1hiTextBox.UserEngMaxValue = "0";
			this.analogout1hiTextBox.UserEngMinValue = "0";
			this.analogout1hiTextBox.UserInternalMaxValue = 0;
			this.analogout1hiTextBox.UserInternalMinValue = 0;
			//
			// analogout1selectComboBox
			//
			analogout1selectComboBox.AllowReserved = false;
			analogout1selectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			analogout1selectComboBox.HideReserved = true;
			this.analogout1selectComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(analogout1selectComboBox, "analogout1selectComboBox");
			this.analogout1selectComboBox.Name = "analogout1selectComboBox";
			this.analogout1selectComboBox.ParameterID = new ZenmeTro.ParameterID(0, 88, ZenmeTro.ParameterType.RealParameter);
			this.analogout1selectComboBox.ParameterNumber = 88;
			this.analogout1selectComboBox.PortNumber = 0;
			this.analogout1selectComboBox.SelectedEnum = -1;
			//
			// titleLabel
			//
			resources.ApplyResources(titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			// analog1outhiLabel
			//
			resources.ApplyResources(analog1outhiLabel, "analog1outhiLabel");
			analog1outhiLabel.Name = "analog1outhiLabel";
			//
			// analogout1selectLabel
			//
			resources.ApplyResources(analogout1selectLabel, "analogout1selectLabel");
			this.analogout1selectLabel.Name = "analogout1selectLabel";
			//
			// GroupBox2
			//
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			//
			// analogout1setptTextBox
			//
			resources.ApplyResources(this.analogout1setptTextBox, "analogout1setptTextBox");
			this.analogout1setptTextBox.KeepFocusWhenInvalid = false;
			this.analogout1setptTextBox.Name = "analogout1setptTextBox";
			this.analogout1setptTextBox.OverrideParameterBounds = false;
			this.analogout1setptTextBox.ParameterID = new ZenmeTro.ParameterID(0, 90, ZenmeTro.ParameterType.RealParameter);
			this.analogout1setptTextBox.ParameterNumber = 90;
			this.analogout1setptTextBox.PortNumber = 0;
			this.analogout1setptTextBox.UserEngMaxValue = "0";
			this.analogout1setptTextBox.UserEngMinValue = "0";
			this.analogout1setptTextBox.UserInternalMaxValue = 0;
			this.analogout1setptTextBox.UserInternalMinValue = 0;
			//
			// analogout1setptLabel
			//
			resources.ApplyResources(this.analogout1setptLabel, "analogout1setptLabel");
			this.analogout1setptLabel.Name = "analogout1setptLabel";
			//
			// PF525_AnalogOut_Page
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.analogout1setptTextBox);
			this.Controls.Add(this.analogout1setptLabel);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.PictureBox2);
			this.Controls.Add(this.analog1outhiLabel2);
			this.Controls.Add(this.line1);
			this.Controls.Add(this.Anlg1num);
			this.Controls.Add(this.analogout1hiTextBox);
			this.Controls.Add(this.analogout1selectComboBox);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.analog1outhiLabel);
			this.Controls.Add(this.analogout1selectLabel);
			this.Controls.Add(this.GroupBox2);
			this.Name = "PF525_AnalogOut_Page";
			((System.ComponentModel.ISupportInitialize)PictureBox2).EndInit();
			((System.ComponentModel.ISupportInitialize)line1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		protected virtual Label Label2
		{
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}
		protected virtual PictureBox PictureBox2
		{
			get
			{
				return _PictureBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PictureBox2 = value;
			}
		}
		protected virtual Label analog1outhiLabel2
		{
			get
			{
				return _analog1outhiLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_analog1outhiLabel2 = value;
			}
		}
		protected virtual PictureBox line1
		{
			get
			{
				return _line1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_line1 = value;
			}
		}
		protected virtual Label Anlg1num
		{
			get
			{
				return _Anlg1num;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Anlg1num = value;
			}
		}
		protected virtual ParameterTextBox analogout1hiTextBox
		{
			get
			{
				return _analogout1hiTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_analogout1hiTextBox = value;
			}
		}
		/// <summary>
		/// The setter detaches the handler from the old control before attaching it to the new one.
		/// A replaced combo therefore stops calling toggleSetPt, and no control gets the handler
		/// twice. InitializeComponent assigns through this property, which is how the handler is
		/// first wired.
		/// </summary>
		protected virtual ParameterComboBox analogout1selectComboBox
		{
			get
			{
				return _analogout1selectComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = analogout1selectComboBox_SelectedIndexChanged;
				ParameterComboBox tmp = _analogout1selectComboBox;
				if (tmp != null)
				{
					tmp.SelectedIndexChanged -= handler;
				}
				_analogout1selectComboBox = value;
				tmp = _analogout1selectComboBox;
				if (tmp != null)
				{
					tmp.SelectedIndexChanged += handler;
				}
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
		protected virtual Label analog1outhiLabel
		{
			get
			{
				return _analog1outhiLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_analog1outhiLabel = value;
			}
		}
		protected virtual Label analogout1selectLabel
		{
			get
			{
				return _analogout1selectLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_analogout1selectLabel = value;
			}
		}
		protected virtual GroupBox GroupBox2
		{
			get
			{
				return _GroupBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox2 = value;
			}
		}
		protected virtual ParameterTextBox analogout1setptTextBox
		{
			get
			{
				return _analogout1setptTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_analogout1setptTextBox = value;
			}
		}
		protected virtual Label analogout1setptLabel
		{
			get
			{
				return _analogout1setptLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_analogout1setptLabel = value;
			}
		}

		/// <summary>
		/// In the designer, only the base load runs, so the wizard casts and parameter lookups
		/// below are skipped.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{

			if (DesignMode)
			{
				base.OnLoad(e);
				return;
			}

			// Keeps the framed line1 picture box two pixels tall, so it draws as a thin rule.
			line1.Height = 2;
			// Marks the page unchanged after the controls have been set up.
			Dirty = false;
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout1selectLabel, "[" + "P88 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 88).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analog1outhiLabel, "[" + "P89 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 89).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout1setptLabel, "[" + "P90 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 90).pi.strName + "]");
			base.OnLoad(e);
		}

		private void analogout1selectComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			toggleSetPt();
		}

		/// <summary>
		/// Runs only from the combo's selection handler, so the setpoint's enabled state changes
		/// only after a selection event.
		/// </summary>
		private void toggleSetPt()
		{
			// The non-short-circuit | evaluates all three comparisons. The designer default
			// SelectedEnum of -1 matches none of them, so it falls to the disabling branch.
			if ((analogout1selectComboBox.SelectedEnum == 6) | (analogout1selectComboBox.SelectedEnum == 14) | (analogout1selectComboBox.SelectedEnum == 22))
			{
				analogout1setptTextBox.Enabled = true;
				analogout1setptLabel.Enabled = true;
			}
			else
			{
				analogout1setptTextBox.Enabled = false;
				analogout1setptLabel.Enabled = false;
			}
		}
	}
}

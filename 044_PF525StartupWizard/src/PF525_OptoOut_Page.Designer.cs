using System;
using ZenmeTro;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF525StartupWizard
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class PF525_OptoOut_Page : RADrvWizardControls.WizardPage
	{

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			} finally {
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		private Label _optoout2levelLabel;
		private ParameterComboBox _optoout2ComboBox;
		private Label _optooutLogicLabel;
		private ParameterTextBox _optoout2levelTextBox;
		private Label _optooutlevel2Label;
		private Label _optoout2Label;
		private GroupBox _GroupBox1;
		private ParameterComboBox _optooutLogicComboBox;
		private Panel _Panel1;
		private Label _optoout1levelLabel;
		private Panel _opto1Panel;
		private ParameterComboBox _optoout1ComboBox;
		private ParameterTextBox _optoout1levelTextBox;
		private Label _optooutlevel1Label;
		private Label _optoout1Label;
		private GroupBox _GroupBox2;
		private Label _titleLabel;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_OptoOut_Page));
			this.optoout2levelLabel = new System.Windows.Forms.Label();
			this.optoout2ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.optooutLogicLabel = new System.Windows.Forms.Label();
			this.optoout2levelTextBox = new RADrvWizardControls.ParameterTextBox();
			this.optooutlevel2Label = new System.Windows.Forms.Label();
			this.optoout2Label = new System.Windows.Forms.Label();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.optooutLogicComboBox = new RADrvWizardControls.ParameterComboBox();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.optoout1levelLabel = new System.Windows.Forms.Label();
			this.opto1Panel = new System.Windows.Forms.Panel();
			this.optoout1ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.optoout1levelTextBox = new RADrvWizardControls.ParameterTextBox();
			this.optooutlevel1Label = new System.Windows.Forms.Label();
			this.optoout1Label = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.titleLabel = new System.Windows.Forms.Label();
			this.Panel1.SuspendLayout();
			this.opto1Panel.SuspendLayout();
			this.SuspendLayout();
			//
			//optoout2levelLabel
			//
			resources.ApplyResources(this.optoout2levelLabel, "optoout2levelLabel");
			this.optoout2levelLabel.Name = "optoout2levelLabel";
			//
			//optoout2ComboBox
			//
			this.optoout2ComboBox.AllowReserved = false;
			this.optoout2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.optoout2ComboBox.HideReserved = true;
			this.optoout2ComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.optoout2ComboBox, "optoout2ComboBox");
			this.optoout2ComboBox.Name = "optoout2ComboBox";
			this.optoout2ComboBox.ParameterID = new ParameterID(0, 72, ParameterType.RealParameter);
			this.optoout2ComboBox.ParameterNumber = 72;
			this.optoout2ComboBox.PortNumber = 0;
			this.optoout2ComboBox.SelectedEnum = -1;
			//
			//optooutLogicLabel
			//
			resources.ApplyResources(this.optooutLogicLabel, "optooutLogicLabel");
			this.optooutLogicLabel.Name = "optooutLogicLabel";
			//
			//optoout2levelTextBox
			//
			this.optoout2levelTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.optoout2levelTextBox, "optoout2levelTextBox");
			this.optoout2levelTextBox.Name = "optoout2levelTextBox";
			this.optoout2levelTextBox.OverrideParameterBounds = false;
			this.optoout2levelTextBox.ParameterID = new ParameterID(0, 73, ParameterType.RealParameter);
			this.optoout2levelTextBox.ParameterNumber = 73;
			this.optoout2levelTextBox.PortNumber = 0;
			this.optoout2levelTextBox.UserEngMaxValue = "0";
			this.optoout2levelTextBox.UserEngMinValue = "0";
			this.optoout2levelTextBox.UserInternalMaxValue = 0;
			this.optoout2levelTextBox.UserInternalMinValue = 0;
			//
			//optooutlevel2Label
			//
			resources.ApplyResources(this.optooutlevel2Label, "optooutlevel2Label");
			this.optooutlevel2Label.Name = "optooutlevel2Label";
			//
			//optoout2Label
			//
			resources.ApplyResources(this.optoout2Label, "optoout2Label");
			this.optoout2Label.Name = "optoout2Label";
			//
			//GroupBox1
			//
			resources.ApplyResources(this.GroupBox1, "GroupBox1");
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.TabStop = false;
			//
			//optooutLogicComboBox
			//
			this.optooutLogicComboBox.AllowReserved = false;
			this.optooutLogicComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.optooutLogicComboBox.HideReserved = true;
			this.optooutLogicComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.optooutLogicComboBox, "optooutLogicComboBox");
			this.optooutLogicComboBox.Name = "optooutLogicComboBox";
			this.optooutLogicComboBox.ParameterID = new ParameterID(0, 75, ParameterType.RealParameter);
			this.optooutLogicComboBox.ParameterNumber = 75;
			this.optooutLogicComboBox.PortNumber = 0;
			this.optooutLogicComboBox.SelectedEnum = -1;
			//
			//Panel1
			//
			resources.ApplyResources(this.Panel1, "Panel1");
			this.Panel1.Controls.Add(this.optoout2levelLabel);
			this.Panel1.Controls.Add(this.optoout2ComboBox);
			this.Panel1.Controls.Add(this.optoout2levelTextBox);
			this.Panel1.Controls.Add(this.optooutlevel2Label);
			this.Panel1.Controls.Add(this.optoout2Label);
			this.Panel1.Controls.Add(this.GroupBox1);
			this.Panel1.Name = "Panel1";
			//
			//optoout1levelLabel
			//
			resources.ApplyResources(this.optoout1levelLabel, "optoout1levelLabel");
			this.optoout1levelLabel.Name = "optoout1levelLabel";
			//
			//opto1Panel
			//
			resources.ApplyResources(this.opto1Panel, "opto1Panel");
			this.opto1Panel.Controls.Add(this.optoout1levelLabel);
			this.opto1Panel.Controls.Add(this.optoout1ComboBox);
			this.opto1Panel.Controls.Add(this.optoout1levelTextBox);
			this.opto1Panel.Controls.Add(this.optooutlevel1Label);
			this.opto1Panel.Controls.Add(this.optoout1Label);
			this.opto1Panel.Controls.Add(this.GroupBox2);
			this.opto1Panel.Name = "opto1Panel";
			//
			//optoout1ComboBox
			//
			this.optoout1ComboBox.AllowReserved = false;
			this.optoout1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.optoout1ComboBox.HideReserved = true;
			this.optoout1ComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.optoout1ComboBox, "optoout1ComboBox");
			this.optoout1ComboBox.Name = "optoout1ComboBox";
			this.optoout1ComboBox.ParameterID = new ParameterID(0, 69, ParameterType.RealParameter);
			this.optoout1ComboBox.ParameterNumber = 69;
			this.optoout1ComboBox.PortNumber = 0;
			this.optoout1ComboBox.SelectedEnum = -1;
			//
			//optoout1levelTextBox
			//
			this.optoout1levelTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.optoout1levelTextBox, "optoout1levelTextBox");
			this.optoout1levelTextBox.Name = "optoout1levelTextBox";
			this.optoout1levelTextBox.OverrideParameterBounds = false;
			this.optoout1levelTextBox.ParameterID = new ParameterID(0, 70, ParameterType.RealParameter);
			this.optoout1levelTextBox.ParameterNumber = 70;
			this.optoout1levelTextBox.PortNumber = 0;
			this.optoout1levelTextBox.UserEngMaxValue = "0";
			this.optoout1levelTextBox.UserEngMinValue = "0";
			this.optoout1levelTextBox.UserInternalMaxValue = 0;
			this.optoout1levelTextBox.UserInternalMinValue = 0;
			//
			//optooutlevel1Label
			//
			resources.ApplyResources(this.optooutlevel1Label, "optooutlevel1Label");
			this.optooutlevel1Label.Name = "optooutlevel1Label";
			//
			//optoout1Label
			//
			resources.ApplyResources(this.optoout1Label, "optoout1Label");
			this.optoout1Label.Name = "optoout1Label";
			//
			//GroupBox2
			//
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			//
			//titleLabel
			//
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//PF525_OptoOut_Page
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.optooutLogicLabel);
			this.Controls.Add(this.optooutLogicComboBox);
			this.Controls.Add(this.Panel1);
			this.Controls.Add(this.opto1Panel);
			this.Controls.Add(this.titleLabel);
			this.Name = "PF525_OptoOut_Page";
			this.Panel1.ResumeLayout(false);
			this.Panel1.PerformLayout();
			this.opto1Panel.ResumeLayout(false);
			this.opto1Panel.PerformLayout();
			this.ResumeLayout(false);
		}
		protected virtual Label optoout2levelLabel {
			get { return _optoout2levelLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optoout2levelLabel = value; }
		}
		protected virtual ParameterComboBox optoout2ComboBox {
			get { return _optoout2ComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler SelectedIndexChanged = optoout2ComboBox_SelectedIndexChanged;
				if ((_optoout2ComboBox != null)) {
					_optoout2ComboBox.SelectedIndexChanged -= SelectedIndexChanged;
				}
				_optoout2ComboBox = value;
				if ((_optoout2ComboBox != null)) {
					_optoout2ComboBox.SelectedIndexChanged += SelectedIndexChanged;
				}
			}
		}
		protected virtual Label optooutLogicLabel {
			get { return _optooutLogicLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optooutLogicLabel = value; }
		}
		protected virtual ParameterTextBox optoout2levelTextBox {
			get { return _optoout2levelTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optoout2levelTextBox = value; }
		}
		protected virtual Label optooutlevel2Label {
			get { return _optooutlevel2Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optooutlevel2Label = value; }
		}
		protected virtual Label optoout2Label {
			get { return _optoout2Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optoout2Label = value; }
		}
		protected virtual GroupBox GroupBox1 {
			get { return _GroupBox1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox1 = value; }
		}
		protected virtual ParameterComboBox optooutLogicComboBox {
			get { return _optooutLogicComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optooutLogicComboBox = value; }
		}
		protected virtual Panel Panel1 {
			get { return _Panel1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Panel1 = value; }
		}
		protected virtual Label optoout1levelLabel {
			get { return _optoout1levelLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optoout1levelLabel = value; }
		}
		protected virtual Panel opto1Panel {
			get { return _opto1Panel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _opto1Panel = value; }
		}
		protected virtual ParameterComboBox optoout1ComboBox {
			get { return _optoout1ComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler SelectedIndexChanged = digout1ComboBox_SelectedIndexChanged;
				if ((_optoout1ComboBox != null)) {
					_optoout1ComboBox.SelectedIndexChanged -= SelectedIndexChanged;
				}
				_optoout1ComboBox = value;
				if ((_optoout1ComboBox != null)) {
					_optoout1ComboBox.SelectedIndexChanged += SelectedIndexChanged;
				}
			}
		}
		protected virtual ParameterTextBox optoout1levelTextBox {
			get { return _optoout1levelTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optoout1levelTextBox = value; }
		}
		protected virtual Label optooutlevel1Label {
			get { return _optooutlevel1Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optooutlevel1Label = value; }
		}
		protected virtual Label optoout1Label {
			get { return _optoout1Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _optoout1Label = value; }
		}
		protected virtual GroupBox GroupBox2 {
			get { return _GroupBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox2 = value; }
		}
		protected virtual Label titleLabel {
			get { return _titleLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _titleLabel = value; }
		}
	}
}

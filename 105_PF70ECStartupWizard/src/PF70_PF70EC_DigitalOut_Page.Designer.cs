using ZenmeTro;
using RADrvWizardControls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace PF70ECStartupWizard
{
	public class PF70_PF70EC_DigitalOut_Page : WizardPage
	{
		protected bool IndicatorUpdate;
		protected Thread IndicatorThread;

		public PF70_PF70EC_DigitalOut_Page()
		{
			IndicatorUpdate = false;
			IndicatorThread = null;
			InitializeComponent();
		}

		//Overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// Required designer variable.
		private System.ComponentModel.IContainer components;

		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_DigitalOut_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.digout2levelTextBox = new RADrvWizardControls.ParameterTextBox();
			this.digout1levelTextBox = new RADrvWizardControls.ParameterTextBox();
			this.digout2ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.digout1ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.digout1levelLabel = new System.Windows.Forms.Label();
			this.digout2levelLabel = new System.Windows.Forms.Label();
			this.digout1Label = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.PictureBox3 = new System.Windows.Forms.PictureBox();
			this.line1 = new System.Windows.Forms.PictureBox();
			this.dig1no = new System.Windows.Forms.Label();
			this.line2 = new System.Windows.Forms.PictureBox();
			this.dig1com = new System.Windows.Forms.Label();
			this.line3 = new System.Windows.Forms.PictureBox();
			this.dig1nc = new System.Windows.Forms.Label();
			this.line6 = new System.Windows.Forms.PictureBox();
			this.dig2nc = new System.Windows.Forms.Label();
			this.line5 = new System.Windows.Forms.PictureBox();
			this.dig2com = new System.Windows.Forms.Label();
			this.line4 = new System.Windows.Forms.PictureBox();
			this.dig2no = new System.Windows.Forms.Label();
			this.PictureBox9 = new System.Windows.Forms.PictureBox();
			this.digout2Label = new System.Windows.Forms.Label();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.Units1Label = new System.Windows.Forms.Label();
			this.Units2Label = new System.Windows.Forms.Label();
			this.dig1ontimeTextBox = new RADrvWizardControls.ParameterTextBox();
			this.dig1offtimeTextBox = new RADrvWizardControls.ParameterTextBox();
			this.dig2ontimeTextBox = new RADrvWizardControls.ParameterTextBox();
			this.dig2offtimeTextBox = new RADrvWizardControls.ParameterTextBox();
			this.ontimeLabel = new System.Windows.Forms.Label();
			this.ontime2Label = new System.Windows.Forms.Label();
			this.offtimeLabel = new System.Windows.Forms.Label();
			this.offtime2Label = new System.Windows.Forms.Label();
			this.ontimeLabel2 = new System.Windows.Forms.Label();
			this.offtimeLabel2 = new System.Windows.Forms.Label();
			this.ontime2Label2 = new System.Windows.Forms.Label();
			this.offtime2Label2 = new System.Windows.Forms.Label();
			this.dig1Panel = new System.Windows.Forms.Panel();
			this.DigOut1Indicator = new System.Windows.Forms.PictureBox();
			this.dig2Panel = new System.Windows.Forms.Panel();
			this.DigOut2Indicator = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.line1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.line2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.line3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.line6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.line5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.line4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox9)).BeginInit();
			this.dig1Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DigOut1Indicator)).BeginInit();
			this.dig2Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DigOut2Indicator)).BeginInit();
			this.SuspendLayout();
			//titleLabel
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//digout2levelTextBox
			this.digout2levelTextBox.AccessibleDescription = null;
			this.digout2levelTextBox.AccessibleName = null;
			resources.ApplyResources(this.digout2levelTextBox, "digout2levelTextBox");
			this.digout2levelTextBox.BackgroundImage = null;
			this.digout2levelTextBox.Font = null;
			this.digout2levelTextBox.KeepFocusWhenInvalid = false;
			this.digout2levelTextBox.Name = "digout2levelTextBox";
			this.digout2levelTextBox.OverrideParameterBounds = false;
			this.digout2levelTextBox.ParameterNumber = 385;
			this.digout2levelTextBox.PortNumber = 0;
			this.digout2levelTextBox.UserEngMaxValue = "0";
			this.digout2levelTextBox.UserEngMinValue = "0";
			this.digout2levelTextBox.UserInternalMaxValue = 0;
			this.digout2levelTextBox.UserInternalMinValue = 0;
			//digout1levelTextBox
			this.digout1levelTextBox.AccessibleDescription = null;
			this.digout1levelTextBox.AccessibleName = null;
			resources.ApplyResources(this.digout1levelTextBox, "digout1levelTextBox");
			this.digout1levelTextBox.BackgroundImage = null;
			this.digout1levelTextBox.Font = null;
			this.digout1levelTextBox.KeepFocusWhenInvalid = false;
			this.digout1levelTextBox.Name = "digout1levelTextBox";
			this.digout1levelTextBox.OverrideParameterBounds = false;
			this.digout1levelTextBox.ParameterNumber = 381;
			this.digout1levelTextBox.PortNumber = 0;
			this.digout1levelTextBox.UserEngMaxValue = "0";
			this.digout1levelTextBox.UserEngMinValue = "0";
			this.digout1levelTextBox.UserInternalMaxValue = 0;
			this.digout1levelTextBox.UserInternalMinValue = 0;
			//digout2ComboBox
			this.digout2ComboBox.AccessibleDescription = null;
			this.digout2ComboBox.AccessibleName = null;
			this.digout2ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout2ComboBox, "digout2ComboBox");
			this.digout2ComboBox.BackgroundImage = null;
			this.digout2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout2ComboBox.Font = null;
			this.digout2ComboBox.HideReserved = true;
			this.digout2ComboBox.KeepFocusWhenInvalid = false;
			this.digout2ComboBox.Name = "digout2ComboBox";
			this.digout2ComboBox.ParameterNumber = 384;
			this.digout2ComboBox.PortNumber = 0;
			this.digout2ComboBox.SelectedEnum = -1;
			//digout1ComboBox
			this.digout1ComboBox.AccessibleDescription = null;
			this.digout1ComboBox.AccessibleName = null;
			this.digout1ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout1ComboBox, "digout1ComboBox");
			this.digout1ComboBox.BackgroundImage = null;
			this.digout1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout1ComboBox.Font = null;
			this.digout1ComboBox.HideReserved = true;
			this.digout1ComboBox.KeepFocusWhenInvalid = false;
			this.digout1ComboBox.Name = "digout1ComboBox";
			this.digout1ComboBox.ParameterNumber = 380;
			this.digout1ComboBox.PortNumber = 0;
			this.digout1ComboBox.SelectedEnum = -1;
			//digout1levelLabel
			this.digout1levelLabel.AccessibleDescription = null;
			this.digout1levelLabel.AccessibleName = null;
			resources.ApplyResources(this.digout1levelLabel, "digout1levelLabel");
			this.digout1levelLabel.Font = null;
			this.digout1levelLabel.Name = "digout1levelLabel";
			//digout2levelLabel
			this.digout2levelLabel.AccessibleDescription = null;
			this.digout2levelLabel.AccessibleName = null;
			resources.ApplyResources(this.digout2levelLabel, "digout2levelLabel");
			this.digout2levelLabel.Font = null;
			this.digout2levelLabel.Name = "digout2levelLabel";
			//digout1Label
			this.digout1Label.AccessibleDescription = null;
			this.digout1Label.AccessibleName = null;
			resources.ApplyResources(this.digout1Label, "digout1Label");
			this.digout1Label.Name = "digout1Label";
			//GroupBox2
			this.GroupBox2.AccessibleDescription = null;
			this.GroupBox2.AccessibleName = null;
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.BackgroundImage = null;
			this.GroupBox2.Font = null;
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			//PictureBox3
			this.PictureBox3.AccessibleDescription = null;
			this.PictureBox3.AccessibleName = null;
			resources.ApplyResources(this.PictureBox3, "PictureBox3");
			this.PictureBox3.BackgroundImage = null;
			this.PictureBox3.Font = null;
			this.PictureBox3.ImageLocation = null;
			this.PictureBox3.Name = "PictureBox3";
			this.PictureBox3.TabStop = false;
			//line1
			this.line1.AccessibleDescription = null;
			this.line1.AccessibleName = null;
			resources.ApplyResources(this.line1, "line1");
			this.line1.BackgroundImage = null;
			this.line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line1.Font = null;
			this.line1.ImageLocation = null;
			this.line1.Name = "line1";
			this.line1.TabStop = false;
			//dig1no
			this.dig1no.AccessibleDescription = null;
			this.dig1no.AccessibleName = null;
			resources.ApplyResources(this.dig1no, "dig1no");
			this.dig1no.Name = "dig1no";
			//line2
			this.line2.AccessibleDescription = null;
			this.line2.AccessibleName = null;
			resources.ApplyResources(this.line2, "line2");
			this.line2.BackgroundImage = null;
			this.line2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line2.Font = null;
			this.line2.ImageLocation = null;
			this.line2.Name = "line2";
			this.line2.TabStop = false;
			//dig1com
			this.dig1com.AccessibleDescription = null;
			this.dig1com.AccessibleName = null;
			resources.ApplyResources(this.dig1com, "dig1com");
			this.dig1com.Name = "dig1com";
			//line3
			this.line3.AccessibleDescription = null;
			this.line3.AccessibleName = null;
			resources.ApplyResources(this.line3, "line3");
			this.line3.BackgroundImage = null;
			this.line3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line3.Font = null;
			this.line3.ImageLocation = null;
			this.line3.Name = "line3";
			this.line3.TabStop = false;
			//dig1nc
			this.dig1nc.AccessibleDescription = null;
			this.dig1nc.AccessibleName = null;
			resources.ApplyResources(this.dig1nc, "dig1nc");
			this.dig1nc.Name = "dig1nc";
			//line6
			this.line6.AccessibleDescription = null;
			this.line6.AccessibleName = null;
			resources.ApplyResources(this.line6, "line6");
			this.line6.BackgroundImage = null;
			this.line6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line6.Font = null;
			this.line6.ImageLocation = null;
			this.line6.Name = "line6";
			this.line6.TabStop = false;
			//dig2nc
			this.dig2nc.AccessibleDescription = null;
			this.dig2nc.AccessibleName = null;
			resources.ApplyResources(this.dig2nc, "dig2nc");
			this.dig2nc.Name = "dig2nc";
			//line5
			this.line5.AccessibleDescription = null;
			this.line5.AccessibleName = null;
			resources.ApplyResources(this.line5, "line5");
			this.line5.BackgroundImage = null;
			this.line5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line5.Font = null;
			this.line5.ImageLocation = null;
			this.line5.Name = "line5";
			this.line5.TabStop = false;
			//dig2com
			this.dig2com.AccessibleDescription = null;
			this.dig2com.AccessibleName = null;
			resources.ApplyResources(this.dig2com, "dig2com");
			this.dig2com.Name = "dig2com";
			//line4
			this.line4.AccessibleDescription = null;
			this.line4.AccessibleName = null;
			resources.ApplyResources(this.line4, "line4");
			this.line4.BackgroundImage = null;
			this.line4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line4.Font = null;
			this.line4.ImageLocation = null;
			this.line4.Name = "line4";
			this.line4.TabStop = false;
			//dig2no
			this.dig2no.AccessibleDescription = null;
			this.dig2no.AccessibleName = null;
			resources.ApplyResources(this.dig2no, "dig2no");
			this.dig2no.Name = "dig2no";
			//PictureBox9
			this.PictureBox9.AccessibleDescription = null;
			this.PictureBox9.AccessibleName = null;
			resources.ApplyResources(this.PictureBox9, "PictureBox9");
			this.PictureBox9.BackgroundImage = null;
			this.PictureBox9.Font = null;
			this.PictureBox9.ImageLocation = null;
			this.PictureBox9.Name = "PictureBox9";
			this.PictureBox9.TabStop = false;
			//digout2Label
			this.digout2Label.AccessibleDescription = null;
			this.digout2Label.AccessibleName = null;
			resources.ApplyResources(this.digout2Label, "digout2Label");
			this.digout2Label.Name = "digout2Label";
			//GroupBox3
			this.GroupBox3.AccessibleDescription = null;
			this.GroupBox3.AccessibleName = null;
			resources.ApplyResources(this.GroupBox3, "GroupBox3");
			this.GroupBox3.BackgroundImage = null;
			this.GroupBox3.Font = null;
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.TabStop = false;
			//Units1Label
			this.Units1Label.AccessibleDescription = null;
			this.Units1Label.AccessibleName = null;
			resources.ApplyResources(this.Units1Label, "Units1Label");
			this.Units1Label.Font = null;
			this.Units1Label.Name = "Units1Label";
			//Units2Label
			this.Units2Label.AccessibleDescription = null;
			this.Units2Label.AccessibleName = null;
			resources.ApplyResources(this.Units2Label, "Units2Label");
			this.Units2Label.Font = null;
			this.Units2Label.Name = "Units2Label";
			//dig1ontimeTextBox
			this.dig1ontimeTextBox.AccessibleDescription = null;
			this.dig1ontimeTextBox.AccessibleName = null;
			resources.ApplyResources(this.dig1ontimeTextBox, "dig1ontimeTextBox");
			this.dig1ontimeTextBox.BackgroundImage = null;
			this.dig1ontimeTextBox.Font = null;
			this.dig1ontimeTextBox.KeepFocusWhenInvalid = false;
			this.dig1ontimeTextBox.Name = "dig1ontimeTextBox";
			this.dig1ontimeTextBox.OverrideParameterBounds = false;
			this.dig1ontimeTextBox.ParameterNumber = 382;
			this.dig1ontimeTextBox.PortNumber = 0;
			this.dig1ontimeTextBox.UserEngMaxValue = "0";
			this.dig1ontimeTextBox.UserEngMinValue = "0";
			this.dig1ontimeTextBox.UserInternalMaxValue = 0;
			this.dig1ontimeTextBox.UserInternalMinValue = 0;
			//dig1offtimeTextBox
			this.dig1offtimeTextBox.AccessibleDescription = null;
			this.dig1offtimeTextBox.AccessibleName = null;
			resources.ApplyResources(this.dig1offtimeTextBox, "dig1offtimeTextBox");
			this.dig1offtimeTextBox.BackgroundImage = null;
			this.dig1offtimeTextBox.Font = null;
			this.dig1offtimeTextBox.KeepFocusWhenInvalid = false;
			this.dig1offtimeTextBox.Name = "dig1offtimeTextBox";
			this.dig1offtimeTextBox.OverrideParameterBounds = false;
			this.dig1offtimeTextBox.ParameterNumber = 383;
			this.dig1offtimeTextBox.PortNumber = 0;
			this.dig1offtimeTextBox.UserEngMaxValue = "0";
			this.dig1offtimeTextBox.UserEngMinValue = "0";
			this.dig1offtimeTextBox.UserInternalMaxValue = 0;
			this.dig1offtimeTextBox.UserInternalMinValue = 0;
			//dig2ontimeTextBox
			this.dig2ontimeTextBox.AccessibleDescription = null;
			this.dig2ontimeTextBox.AccessibleName = null;
			resources.ApplyResources(this.dig2ontimeTextBox, "dig2ontimeTextBox");
			this.dig2ontimeTextBox.BackgroundImage = null;
			this.dig2ontimeTextBox.Font = null;
			this.dig2ontimeTextBox.KeepFocusWhenInvalid = false;
			this.dig2ontimeTextBox.Name = "dig2ontimeTextBox";
			this.dig2ontimeTextBox.OverrideParameterBounds = false;
			this.dig2ontimeTextBox.ParameterNumber = 386;
			this.dig2ontimeTextBox.PortNumber = 0;
			this.dig2ontimeTextBox.UserEngMaxValue = "0";
			this.dig2ontimeTextBox.UserEngMinValue = "0";
			this.dig2ontimeTextBox.UserInternalMaxValue = 0;
			this.dig2ontimeTextBox.UserInternalMinValue = 0;
			//dig2offtimeTextBox
			this.dig2offtimeTextBox.AccessibleDescription = null;
			this.dig2offtimeTextBox.AccessibleName = null;
			resources.ApplyResources(this.dig2offtimeTextBox, "dig2offtimeTextBox");
			this.dig2offtimeTextBox.BackgroundImage = null;
			this.dig2offtimeTextBox.Font = null;
			this.dig2offtimeTextBox.KeepFocusWhenInvalid = false;
			this.dig2offtimeTextBox.Name = "dig2offtimeTextBox";
			this.dig2offtimeTextBox.OverrideParameterBounds = false;
			this.dig2offtimeTextBox.ParameterNumber = 387;
			this.dig2offtimeTextBox.PortNumber = 0;
			this.dig2offtimeTextBox.UserEngMaxValue = "0";
			this.dig2offtimeTextBox.UserEngMinValue = "0";
			this.dig2offtimeTextBox.UserInternalMaxValue = 0;
			this.dig2offtimeTextBox.UserInternalMinValue = 0;
			//ontimeLabel
			this.ontimeLabel.AccessibleDescription = null;
			this.ontimeLabel.AccessibleName = null;
			resources.ApplyResources(this.ontimeLabel, "ontimeLabel");
			this.ontimeLabel.Font = null;
			this.ontimeLabel.Name = "ontimeLabel";
			//ontime2Label
			this.ontime2Label.AccessibleDescription = null;
			this.ontime2Label.AccessibleName = null;
			resources.ApplyResources(this.ontime2Label, "ontime2Label");
			this.ontime2Label.Font = null;
			this.ontime2Label.Name = "ontime2Label";
			//offtimeLabel
			this.offtimeLabel.AccessibleDescription = null;
			this.offtimeLabel.AccessibleName = null;
			resources.ApplyResources(this.offtimeLabel, "offtimeLabel");
			this.offtimeLabel.Font = null;
			this.offtimeLabel.Name = "offtimeLabel";
			//offtime2Label
			this.offtime2Label.AccessibleDescription = null;
			this.offtime2Label.AccessibleName = null;
			resources.ApplyResources(this.offtime2Label, "offtime2Label");
			this.offtime2Label.Font = null;
			this.offtime2Label.Name = "offtime2Label";
			//ontimeLabel2
			this.ontimeLabel2.AccessibleDescription = null;
			this.ontimeLabel2.AccessibleName = null;
			resources.ApplyResources(this.ontimeLabel2, "ontimeLabel2");
			this.ontimeLabel2.Font = null;
			this.ontimeLabel2.Name = "ontimeLabel2";
			//offtimeLabel2
			this.offtimeLabel2.AccessibleDescription = null;
			this.offtimeLabel2.AccessibleName = null;
			resources.ApplyResources(this.offtimeLabel2, "offtimeLabel2");
			this.offtimeLabel2.Font = null;
			this.offtimeLabel2.Name = "offtimeLabel2";
			//ontime2Label2
			this.ontime2Label2.AccessibleDescription = null;
			this.ontime2Label2.AccessibleName = null;
			resources.ApplyResources(this.ontime2Label2, "ontime2Label2");
			this.ontime2Label2.Font = null;
			this.ontime2Label2.Name = "ontime2Label2";
			//offtime2Label2
			this.offtime2Label2.AccessibleDescription = null;
			this.offtime2Label2.AccessibleName = null;
			resources.ApplyResources(this.offtime2Label2, "offtime2Label2");
			this.offtime2Label2.Font = null;
			this.offtime2Label2.Name = "offtime2Label2";
			//dig1Panel
			this.dig1Panel.AccessibleDescription = null;
			this.dig1Panel.AccessibleName = null;
			resources.ApplyResources(this.dig1Panel, "dig1Panel");
			this.dig1Panel.BackgroundImage = null;
			this.dig1Panel.Controls.Add(this.offtimeLabel);
			this.dig1Panel.Controls.Add(this.dig1nc);
			this.dig1Panel.Controls.Add(this.line3);
			this.dig1Panel.Controls.Add(this.ontimeLabel2);
			this.dig1Panel.Controls.Add(this.offtimeLabel2);
			this.dig1Panel.Controls.Add(this.dig1no);
			this.dig1Panel.Controls.Add(this.line1);
			this.dig1Panel.Controls.Add(this.PictureBox3);
			this.dig1Panel.Controls.Add(this.digout1levelLabel);
			this.dig1Panel.Controls.Add(this.digout1ComboBox);
			this.dig1Panel.Controls.Add(this.digout1levelTextBox);
			this.dig1Panel.Controls.Add(this.Units1Label);
			this.dig1Panel.Controls.Add(this.dig1ontimeTextBox);
			this.dig1Panel.Controls.Add(this.dig1offtimeTextBox);
			this.dig1Panel.Controls.Add(this.line2);
			this.dig1Panel.Controls.Add(this.ontimeLabel);
			this.dig1Panel.Controls.Add(this.dig1com);
			this.dig1Panel.Controls.Add(this.digout1Label);
			this.dig1Panel.Controls.Add(this.GroupBox2);
			this.dig1Panel.Controls.Add(this.DigOut1Indicator);
			this.dig1Panel.Font = null;
			this.dig1Panel.Name = "dig1Panel";
			//DigOut1Indicator
			this.DigOut1Indicator.AccessibleDescription = null;
			this.DigOut1Indicator.AccessibleName = null;
			resources.ApplyResources(this.DigOut1Indicator, "DigOut1Indicator");
			this.DigOut1Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut1Indicator.BackgroundImage = null;
			this.DigOut1Indicator.Font = null;
			this.DigOut1Indicator.ImageLocation = null;
			this.DigOut1Indicator.Name = "DigOut1Indicator";
			this.DigOut1Indicator.TabStop = false;
			//dig2Panel
			this.dig2Panel.AccessibleDescription = null;
			this.dig2Panel.AccessibleName = null;
			resources.ApplyResources(this.dig2Panel, "dig2Panel");
			this.dig2Panel.BackgroundImage = null;
			this.dig2Panel.Controls.Add(this.line6);
			this.dig2Panel.Controls.Add(this.offtime2Label);
			this.dig2Panel.Controls.Add(this.ontime2Label2);
			this.dig2Panel.Controls.Add(this.offtime2Label2);
			this.dig2Panel.Controls.Add(this.digout2levelLabel);
			this.dig2Panel.Controls.Add(this.digout2ComboBox);
			this.dig2Panel.Controls.Add(this.digout2levelTextBox);
			this.dig2Panel.Controls.Add(this.PictureBox9);
			this.dig2Panel.Controls.Add(this.line5);
			this.dig2Panel.Controls.Add(this.dig2ontimeTextBox);
			this.dig2Panel.Controls.Add(this.digout2Label);
			this.dig2Panel.Controls.Add(this.dig2offtimeTextBox);
			this.dig2Panel.Controls.Add(this.dig2no);
			this.dig2Panel.Controls.Add(this.line4);
			this.dig2Panel.Controls.Add(this.dig2com);
			this.dig2Panel.Controls.Add(this.ontime2Label);
			this.dig2Panel.Controls.Add(this.dig2nc);
			this.dig2Panel.Controls.Add(this.GroupBox3);
			this.dig2Panel.Controls.Add(this.DigOut2Indicator);
			this.dig2Panel.Controls.Add(this.Units2Label);
			this.dig2Panel.Font = null;
			this.dig2Panel.Name = "dig2Panel";
			//DigOut2Indicator
			this.DigOut2Indicator.AccessibleDescription = null;
			this.DigOut2Indicator.AccessibleName = null;
			resources.ApplyResources(this.DigOut2Indicator, "DigOut2Indicator");
			this.DigOut2Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut2Indicator.BackgroundImage = null;
			this.DigOut2Indicator.Font = null;
			this.DigOut2Indicator.ImageLocation = null;
			this.DigOut2Indicator.Name = "DigOut2Indicator";
			this.DigOut2Indicator.TabStop = false;
			//PF70_PF70EC_DigitalOut_Page
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.dig2Panel);
			this.Controls.Add(this.dig1Panel);
			this.Controls.Add(this.titleLabel);
			this.Font = null;
			this.Name = "PF70_PF70EC_DigitalOut_Page";
			((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.line1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.line2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.line3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.line6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.line5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.line4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox9)).EndInit();
			this.dig1Panel.ResumeLayout(false);
			this.dig1Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DigOut1Indicator)).EndInit();
			this.dig2Panel.ResumeLayout(false);
			this.dig2Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DigOut2Indicator)).EndInit();
			this.ResumeLayout(false);
		}
		[AccessedThroughProperty("titleLabel")]
		private Label _titleLabel;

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
		[AccessedThroughProperty("digout2levelTextBox")]
		private ParameterTextBox _digout2levelTextBox;

		protected virtual ParameterTextBox digout2levelTextBox
		{
			get
			{
				return _digout2levelTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_digout2levelTextBox = value;
			}
		}
		[AccessedThroughProperty("digout1levelTextBox")]
		private ParameterTextBox _digout1levelTextBox;

		protected virtual ParameterTextBox digout1levelTextBox
		{
			get
			{
				return _digout1levelTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_digout1levelTextBox = value;
			}
		}
		[AccessedThroughProperty("digout2ComboBox")]
		private ParameterComboBox _digout2ComboBox;

		protected virtual ParameterComboBox digout2ComboBox
		{
			get
			{
				return _digout2ComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = digout2ComboBox_SelectedIndexChanged;
				ParameterComboBox parameterComboBox = _digout2ComboBox;
				if (parameterComboBox != null)
				{
					parameterComboBox.SelectedIndexChanged -= eventHandler;
				}

				_digout2ComboBox = value;
				parameterComboBox = _digout2ComboBox;
				if (parameterComboBox != null)
				{
					parameterComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}
		[AccessedThroughProperty("digout1ComboBox")]
		private ParameterComboBox _digout1ComboBox;

		protected virtual ParameterComboBox digout1ComboBox
		{
			get
			{
				return _digout1ComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = digout1ComboBox_SelectedIndexChanged;
				ParameterComboBox parameterComboBox = _digout1ComboBox;
				if (parameterComboBox != null)
				{
					parameterComboBox.SelectedIndexChanged -= eventHandler;
				}

				_digout1ComboBox = value;
				parameterComboBox = _digout1ComboBox;
				if (parameterComboBox != null)
				{
					parameterComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}
		[AccessedThroughProperty("digout1levelLabel")]
		private Label _digout1levelLabel;

		protected virtual Label digout1levelLabel
		{
			get
			{
				return _digout1levelLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_digout1levelLabel = value;
			}
		}
		[AccessedThroughProperty("digout2levelLabel")]
		private Label _digout2levelLabel;

		protected virtual Label digout2levelLabel
		{
			get
			{
				return _digout2levelLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_digout2levelLabel = value;
			}
		}
		[AccessedThroughProperty("GroupBox2")]
		private GroupBox _GroupBox2;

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
		[AccessedThroughProperty("PictureBox3")]
		private PictureBox _PictureBox3;

		protected virtual PictureBox PictureBox3
		{
			get
			{
				return _PictureBox3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PictureBox3 = value;
			}
		}
		[AccessedThroughProperty("PictureBox9")]
		private PictureBox _PictureBox9;

		protected virtual PictureBox PictureBox9
		{
			get
			{
				return _PictureBox9;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PictureBox9 = value;
			}
		}
		[AccessedThroughProperty("GroupBox3")]
		private GroupBox _GroupBox3;

		protected virtual GroupBox GroupBox3
		{
			get
			{
				return _GroupBox3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox3 = value;
			}
		}
		[AccessedThroughProperty("line1")]
		private PictureBox _line1;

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
		[AccessedThroughProperty("line2")]
		private PictureBox _line2;

		protected virtual PictureBox line2
		{
			get
			{
				return _line2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_line2 = value;
			}
		}
		[AccessedThroughProperty("line3")]
		private PictureBox _line3;

		protected virtual PictureBox line3
		{
			get
			{
				return _line3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_line3 = value;
			}
		}
		[AccessedThroughProperty("line6")]
		private PictureBox _line6;

		protected virtual PictureBox line6
		{
			get
			{
				return _line6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_line6 = value;
			}
		}
		[AccessedThroughProperty("line5")]
		private PictureBox _line5;

		protected virtual PictureBox line5
		{
			get
			{
				return _line5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_line5 = value;
			}
		}
		[AccessedThroughProperty("line4")]
		private PictureBox _line4;

		protected virtual PictureBox line4
		{
			get
			{
				return _line4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_line4 = value;
			}
		}
		[AccessedThroughProperty("Units1Label")]
		private Label _Units1Label;

		protected virtual Label Units1Label
		{
			get
			{
				return _Units1Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Units1Label = value;
			}
		}
		[AccessedThroughProperty("Units2Label")]
		private Label _Units2Label;

		protected virtual Label Units2Label
		{
			get
			{
				return _Units2Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Units2Label = value;
			}
		}
		[AccessedThroughProperty("dig1ontimeTextBox")]
		private ParameterTextBox _dig1ontimeTextBox;

		protected virtual ParameterTextBox dig1ontimeTextBox
		{
			get
			{
				return _dig1ontimeTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1ontimeTextBox = value;
			}
		}
		[AccessedThroughProperty("dig1offtimeTextBox")]
		private ParameterTextBox _dig1offtimeTextBox;

		protected virtual ParameterTextBox dig1offtimeTextBox
		{
			get
			{
				return _dig1offtimeTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1offtimeTextBox = value;
			}
		}
		[AccessedThroughProperty("dig2ontimeTextBox")]
		private ParameterTextBox _dig2ontimeTextBox;

		protected virtual ParameterTextBox dig2ontimeTextBox
		{
			get
			{
				return _dig2ontimeTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig2ontimeTextBox = value;
			}
		}
		[AccessedThroughProperty("dig2offtimeTextBox")]
		private ParameterTextBox _dig2offtimeTextBox;

		protected virtual ParameterTextBox dig2offtimeTextBox
		{
			get
			{
				return _dig2offtimeTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig2offtimeTextBox = value;
			}
		}
		[AccessedThroughProperty("ontimeLabel")]
		private Label _ontimeLabel;

		protected virtual Label ontimeLabel
		{
			get
			{
				return _ontimeLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ontimeLabel = value;
			}
		}
		[AccessedThroughProperty("ontime2Label")]
		private Label _ontime2Label;

		protected virtual Label ontime2Label
		{
			get
			{
				return _ontime2Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ontime2Label = value;
			}
		}
		[AccessedThroughProperty("offtimeLabel")]
		private Label _offtimeLabel;

		protected virtual Label offtimeLabel
		{
			get
			{
				return _offtimeLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_offtimeLabel = value;
			}
		}
		[AccessedThroughProperty("offtime2Label")]
		private Label _offtime2Label;

		protected virtual Label offtime2Label
		{
			get
			{
				return _offtime2Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_offtime2Label = value;
			}
		}
		[AccessedThroughProperty("ontimeLabel2")]
		private Label _ontimeLabel2;

		protected virtual Label ontimeLabel2
		{
			get
			{
				return _ontimeLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ontimeLabel2 = value;
			}
		}
		[AccessedThroughProperty("offtimeLabel2")]
		private Label _offtimeLabel2;

		protected virtual Label offtimeLabel2
		{
			get
			{
				return _offtimeLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_offtimeLabel2 = value;
			}
		}
		[AccessedThroughProperty("ontime2Label2")]
		private Label _ontime2Label2;

		protected virtual Label ontime2Label2
		{
			get
			{
				return _ontime2Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ontime2Label2 = value;
			}
		}
		[AccessedThroughProperty("offtime2Label2")]
		private Label _offtime2Label2;

		protected virtual Label offtime2Label2
		{
			get
			{
				return _offtime2Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_offtime2Label2 = value;
			}
		}
		[AccessedThroughProperty("digout1Label")]
		private Label _digout1Label;

		protected virtual Label digout1Label
		{
			get
			{
				return _digout1Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_digout1Label = value;
			}
		}
		[AccessedThroughProperty("digout2Label")]
		private Label _digout2Label;

		protected virtual Label digout2Label
		{
			get
			{
				return _digout2Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_digout2Label = value;
			}
		}
		[AccessedThroughProperty("dig1no")]
		private Label _dig1no;

		protected virtual Label dig1no
		{
			get
			{
				return _dig1no;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1no = value;
			}
		}
		[AccessedThroughProperty("dig1com")]
		private Label _dig1com;

		protected virtual Label dig1com
		{
			get
			{
				return _dig1com;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1com = value;
			}
		}
		[AccessedThroughProperty("dig1nc")]
		private Label _dig1nc;

		protected virtual Label dig1nc
		{
			get
			{
				return _dig1nc;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1nc = value;
			}
		}
		[AccessedThroughProperty("dig2nc")]
		private Label _dig2nc;

		protected virtual Label dig2nc
		{
			get
			{
				return _dig2nc;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig2nc = value;
			}
		}
		[AccessedThroughProperty("dig2com")]
		private Label _dig2com;

		protected virtual Label dig2com
		{
			get
			{
				return _dig2com;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig2com = value;
			}
		}
		[AccessedThroughProperty("dig2no")]
		private Label _dig2no;

		protected virtual Label dig2no
		{
			get
			{
				return _dig2no;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig2no = value;
			}
		}
		[AccessedThroughProperty("dig1Panel")]
		private Panel _dig1Panel;

		protected virtual Panel dig1Panel
		{
			get
			{
				return _dig1Panel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1Panel = value;
			}
		}
		[AccessedThroughProperty("dig2Panel")]
		private Panel _dig2Panel;

		protected virtual Panel dig2Panel
		{
			get
			{
				return _dig2Panel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig2Panel = value;
			}
		}
		[AccessedThroughProperty("DigOut1Indicator")]
		private PictureBox _DigOut1Indicator;

		internal virtual PictureBox DigOut1Indicator
		{
			get
			{
				return _DigOut1Indicator;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_DigOut1Indicator = value;
			}
		}
		[AccessedThroughProperty("DigOut2Indicator")]
		private PictureBox _DigOut2Indicator;

		internal virtual PictureBox DigOut2Indicator
		{
			get
			{
				return _DigOut2Indicator;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_DigOut2Indicator = value;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			if (DesignMode)
			{
				base.OnLoad(e);
				return;
			}

			line1.Height = 2;
			line2.Height = 2;
			line3.Height = 2;
			line4.Height = 2;
			line5.Height = 2;
			line6.Height = 2;

			RADrvAPIForm wizardForm = (RADrvAPIForm)Wizard;
			wizardForm.WizardToolTip.SetToolTip(digout1Label, "[P380 - " + wizardForm.GetCachedParameter(portNumber, 380).pi.strName + "]");
			wizardForm.WizardToolTip.SetToolTip(digout1levelLabel, "[P381 - " + wizardForm.GetCachedParameter(portNumber, 381).pi.strName + "]");
			wizardForm.WizardToolTip.SetToolTip(digout2Label, "[P384 - " + wizardForm.GetCachedParameter(portNumber, 384).pi.strName + "]");
			wizardForm.WizardToolTip.SetToolTip(digout2levelLabel, "[P385 - " + wizardForm.GetCachedParameter(portNumber, 385).pi.strName + "]");
			wizardForm.WizardToolTip.SetToolTip(ontimeLabel, "[P382 - " + wizardForm.GetCachedParameter(portNumber, 382).pi.strName + "]");
			wizardForm.WizardToolTip.SetToolTip(offtimeLabel, "[P383 - " + wizardForm.GetCachedParameter(portNumber, 383).pi.strName + "]");
			wizardForm.WizardToolTip.SetToolTip(ontime2Label, "[P386 - " + wizardForm.GetCachedParameter(portNumber, 386).pi.strName + "]");
			wizardForm.WizardToolTip.SetToolTip(offtime2Label, "[P387 - " + wizardForm.GetCachedParameter(portNumber, 387).pi.strName + "]");

			Dirty = false;

			base.OnLoad(e);
		}

		public override void InitializePageParameters()
		{
			digout1ComboBox_SelectedIndexChanged(this, null);
			digout2ComboBox_SelectedIndexChanged(this, null);

			base.InitializePageParameters();
		}
		protected void IndicatorUpdater()
		{
			string strEngVal = "";
			while (IndicatorUpdate)
			{
				if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 217, out strEngVal) == 0)
				{
					PictureBox row16 = DigOut1Indicator;
					SetBackColorPicBox(ref row16, strEngVal[strEngVal.Length - 1].ToString() == "0" ? Color.Silver : Color.LimeGreen);
					DigOut1Indicator = row16;
					PictureBox row17 = DigOut2Indicator;
					SetBackColorPicBox(ref row17, strEngVal[strEngVal.Length - 2].ToString() == "0" ? Color.Silver : Color.LimeGreen);
					DigOut2Indicator = row17;
					Thread.Sleep(500);
				}
				else
				{
					IndicatorUpdate = false;
					if (DeviceAccessObj.LastError.Length > 0)
					{
						Interaction.MsgBox(DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
					}

				}
			}
		}


		protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);

		protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
		{
			if (pic.InvokeRequired)
			{
				if (base.IsHandleCreated)
				{
					Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), new object[] { pic, ToColor });
				}
			}
			else
			{
				pic.BackColor = ToColor;
			}
		}
		public void CloseThread()
		{
			IndicatorUpdate = false;
			if (IndicatorThread != null)
			{
				if (IndicatorThread.IsAlive)
				{
					if (!IndicatorThread.Join(1000))
					{
						try
						{
							IndicatorThread.Abort();
						}
						catch (Exception)
						{
						}
					}
				}

				IndicatorThread = null;
			}
		}

		public override void OnPageShow()
		{
			IndicatorUpdate = true;
			if (IndicatorThread == null)
			{
				IndicatorThread = new Thread(IndicatorUpdater);
				IndicatorThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
				IndicatorThread.Start();
			}
		}

		public override void OnPageUnshow()
		{
			CloseThread();
		}

		protected void digout1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int DOIntVal = checked(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 380).InternalValue - 1);

			if (DOIntVal >= 9 & DOIntVal <= 14)
			{
				digout1levelTextBox.Enabled = true;
				digout1levelLabel.Enabled = true;
			}
			else
			{
				digout1levelTextBox.Enabled = false;
				digout1levelLabel.Enabled = false;
			}
			Units1Label.Text = UnitsofIndex(digout1ComboBox.SelectedIndex);
		}
		protected void digout2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{

			int DOIntVal;
			DOIntVal = checked(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 384).InternalValue - 1);

			if (DOIntVal >= 9 & DOIntVal <= 14)
			{
				digout2levelTextBox.Enabled = true;
				digout2levelLabel.Enabled = true;
			}
			else
			{
				digout2levelTextBox.Enabled = false;
				digout2levelLabel.Enabled = false;
			}
			Units2Label.Text = UnitsofIndex(digout2ComboBox.SelectedIndex);
		}
		protected string UnitsofIndex(int index)
		{

			string FREQ = global::PF70ECStartupWizard.My.Resources.PF70_PF70EC_DigitalOut_Page2.Hz;
			string DAMPS = global::PF70ECStartupWizard.My.Resources.PF70_PF70EC_DigitalOut_Page2.Amps;
			string HEATSINKTEMP = global::PF70ECStartupWizard.My.Resources.PF70_PF70EC_DigitalOut_Page2.Amps;
			string DEGREES = global::PF70ECStartupWizard.My.Resources.PF70_PF70EC_DigitalOut_Page2.DegC;
			string BUSVOLTAGE = global::PF70ECStartupWizard.My.Resources.PF70_PF70EC_DigitalOut_Page2.Volts;
			string PERCENTLOAD = global::PF70ECStartupWizard.My.Resources.PF70_PF70EC_DigitalOut_Page2.Percent;
			string returnval;

			if (index == 9)
			{
				returnval = FREQ;
			}
			else if (index == 10)
			{
				returnval = DAMPS;
			}
			else if (index == 11)
			{
				returnval = HEATSINKTEMP;
			}
			else if (index == 12)
			{
				returnval = DEGREES;
			}
			else if (index == 13)
			{
				returnval = BUSVOLTAGE;
			}
			else if (index == 14)
			{
				returnval = PERCENTLOAD;
			}

			else
			{
				returnval = "";
			}

			return returnval;
		}
	}
}

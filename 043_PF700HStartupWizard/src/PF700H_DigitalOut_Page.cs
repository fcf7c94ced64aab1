/*
 * Edits the settings of three output channels on a drive and shows a live on/off indicator for
 * each one. Each channel's combo box, level box and on/off time boxes are bound in
 * InitializeComponent to parameters 380 through 391. OnLoad builds tooltips from cached parameter
 * names, and the combo handlers enable the level box and pick its units from the cached selection.
 * While the page is shown, a background thread polls parameter 217 every 500 ms and recolours the
 * indicators through SetBackColorPicBox, which hands the work to the UI thread; OnPageUnshow stops
 * the thread. ApplyChanges and GetPendingChanges add one extra P380 entry when dig1Panel is
 * disabled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace PF700HStartupWizard
{
    public class PF700H_DigitalOut_Page:WizardPage
	{
		/// <summary>
		/// The worker started by OnPageShow; it is null whenever no worker is owned, so OnPageShow
		/// knows to create a new one.
		/// </summary>
		protected System.Threading.Thread IndicatorThread;
		/// <summary>
		/// Loop flag for IndicatorUpdater. The UI thread sets it in OnPageShow and clears it in
		/// CloseThread, and the worker clears it itself after a failed read.
		/// </summary>
		protected bool IndicatorUpdate;
		
		public PF700H_DigitalOut_Page()
		{
			this.IndicatorThread = null;
			this.IndicatorUpdate = false;
			this.InitializeComponent();
		}

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose; during finalization only the
			// base cleanup runs.
			if (disposing)
			{
				if (this.components != null) this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region " Windows Form Designer generated code "

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		protected System.Windows.Forms.Label titleLabel;
		protected RADrvWizardControls.ParameterTextBox digout2levelTextBox;
		protected RADrvWizardControls.ParameterTextBox digout1levelTextBox;
		protected RADrvWizardControls.ParameterComboBox digout2ComboBox;
		protected RADrvWizardControls.ParameterComboBox digout1ComboBox;
		protected System.Windows.Forms.Label digout1levelLabel;
		protected System.Windows.Forms.Label digout2levelLabel;
		protected System.Windows.Forms.GroupBox GroupBox2;
		protected System.Windows.Forms.GroupBox GroupBox3;
		protected System.Windows.Forms.PictureBox line1;
		protected System.Windows.Forms.PictureBox line2;
		protected System.Windows.Forms.PictureBox line3;
		protected System.Windows.Forms.PictureBox line5;
		protected System.Windows.Forms.PictureBox line4;
		protected System.Windows.Forms.Label Units1Label;
		protected System.Windows.Forms.Label Units2Label;
		protected RADrvWizardControls.ParameterTextBox dig1ontimeTextBox;
		protected RADrvWizardControls.ParameterTextBox dig1offtimeTextBox;
		protected RADrvWizardControls.ParameterTextBox dig2ontimeTextBox;
		protected RADrvWizardControls.ParameterTextBox dig2offtimeTextBox;
		protected System.Windows.Forms.Label ontimeLabel;
		protected System.Windows.Forms.Label ontime2Label;
		protected System.Windows.Forms.Label offtimeLabel;
		protected System.Windows.Forms.Label offtime2Label;
		protected System.Windows.Forms.Label ontimeLabel2;
		protected System.Windows.Forms.Label offtimeLabel2;
		protected System.Windows.Forms.Label ontime2Label2;
		protected System.Windows.Forms.Label offtime2Label2;
		protected System.Windows.Forms.Label digout1Label;
		protected System.Windows.Forms.Label digout2Label;
		protected System.Windows.Forms.Label dig1no;
		protected System.Windows.Forms.Label dig1com;
		protected System.Windows.Forms.Label dig1nc;
		protected System.Windows.Forms.Label dig2com;
		protected System.Windows.Forms.Label dig2no;
		protected System.Windows.Forms.Panel dig1Panel;
		protected System.Windows.Forms.Panel dig2Panel;
		protected System.Windows.Forms.PictureBox PictureBox2;
		protected System.Windows.Forms.Label Label6;
		protected System.Windows.Forms.PictureBox PictureBox4;
		protected System.Windows.Forms.Label Label7;
		protected System.Windows.Forms.PictureBox PictureBox5;
		protected System.Windows.Forms.GroupBox GroupBox1;
		protected System.Windows.Forms.Label Units3Label;
		protected System.Windows.Forms.Label digout3levelLabel;
		protected RADrvWizardControls.ParameterComboBox digout3ComboBox;
		protected RADrvWizardControls.ParameterTextBox digout3levelTextBox;
		protected System.Windows.Forms.Label offtime3Label2;
		protected System.Windows.Forms.Label ontime3Label2;
		protected System.Windows.Forms.Label offtime3Label;
		protected System.Windows.Forms.Label ontime3Label;
		internal RADrvWizardControls.ParameterTextBox dig3offtimeTextBox;
		protected System.Windows.Forms.Label digout3Label;
		internal RADrvWizardControls.ParameterTextBox dig3ontimeTextBox;
		protected System.Windows.Forms.PictureBox PictureBox7;
		protected System.Windows.Forms.PictureBox PictureBox6;
		internal System.Windows.Forms.Panel dig3Panel;
		/// <summary>
		/// The three indicators start Silver (off). Only IndicatorUpdater recolours them, switching
		/// between Silver and LimeGreen.
		/// </summary>
		internal System.Windows.Forms.PictureBox DigOut1Indicator;
		internal System.Windows.Forms.PictureBox DigOut2Indicator;
		internal System.Windows.Forms.PictureBox DigOut3Indicator;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700H_DigitalOut_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.digout2levelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.digout1levelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.digout2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.digout1ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.digout1levelLabel = new System.Windows.Forms.Label();
            this.digout2levelLabel = new System.Windows.Forms.Label();
            this.digout1Label = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.line1 = new System.Windows.Forms.PictureBox();
            this.dig1no = new System.Windows.Forms.Label();
            this.line2 = new System.Windows.Forms.PictureBox();
            this.dig1com = new System.Windows.Forms.Label();
            this.line3 = new System.Windows.Forms.PictureBox();
            this.dig1nc = new System.Windows.Forms.Label();
            this.line5 = new System.Windows.Forms.PictureBox();
            this.dig2com = new System.Windows.Forms.Label();
            this.line4 = new System.Windows.Forms.PictureBox();
            this.dig2no = new System.Windows.Forms.Label();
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
            this.PictureBox6 = new System.Windows.Forms.PictureBox();
            this.dig2Panel = new System.Windows.Forms.Panel();
            this.DigOut2Indicator = new System.Windows.Forms.PictureBox();
            this.PictureBox7 = new System.Windows.Forms.PictureBox();
            this.Units3Label = new System.Windows.Forms.Label();
            this.PictureBox2 = new System.Windows.Forms.PictureBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.PictureBox4 = new System.Windows.Forms.PictureBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.PictureBox5 = new System.Windows.Forms.PictureBox();
            this.digout3Label = new System.Windows.Forms.Label();
            this.digout3levelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.digout3ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.digout3levelLabel = new System.Windows.Forms.Label();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.offtime3Label2 = new System.Windows.Forms.Label();
            this.ontime3Label2 = new System.Windows.Forms.Label();
            this.offtime3Label = new System.Windows.Forms.Label();
            this.ontime3Label = new System.Windows.Forms.Label();
            this.dig3offtimeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.dig3ontimeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.dig3Panel = new System.Windows.Forms.Panel();
            this.DigOut3Indicator = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.line1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.line2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.line3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.line5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.line4)).BeginInit();
            this.dig1Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigOut1Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox6)).BeginInit();
            this.dig2Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigOut2Indicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox5)).BeginInit();
            this.dig3Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigOut3Indicator)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // digout2levelTextBox
            // 
            this.digout2levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.digout2levelTextBox, "digout2levelTextBox");
            this.digout2levelTextBox.Name = "digout2levelTextBox";
            this.digout2levelTextBox.OverrideParameterBounds = false;
            this.digout2levelTextBox.ParameterNumber = ((short)(385));
            this.digout2levelTextBox.PortNumber = ((short)(0));
            this.digout2levelTextBox.UserEngMaxValue = "0";
            this.digout2levelTextBox.UserEngMinValue = "0";
            this.digout2levelTextBox.UserInternalMaxValue = 0;
            this.digout2levelTextBox.UserInternalMinValue = 0;
            // 
            // digout1levelTextBox
            // 
            this.digout1levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.digout1levelTextBox, "digout1levelTextBox");
            this.digout1levelTextBox.Name = "digout1levelTextBox";
            this.digout1levelTextBox.OverrideParameterBounds = false;
            this.digout1levelTextBox.ParameterNumber = ((short)(381));
            this.digout1levelTextBox.PortNumber = ((short)(0));
            this.digout1levelTextBox.UserEngMaxValue = "0";
            this.digout1levelTextBox.UserEngMinValue = "0";
            this.digout1levelTextBox.UserInternalMaxValue = 0;
            this.digout1levelTextBox.UserInternalMinValue = 0;
            // 
            // digout2ComboBox
            // 
            this.digout2ComboBox.AllowReserved = false;
            this.digout2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.digout2ComboBox.HideReserved = true;
            this.digout2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.digout2ComboBox, "digout2ComboBox");
            this.digout2ComboBox.Name = "digout2ComboBox";
            this.digout2ComboBox.ParameterNumber = ((short)(384));
            this.digout2ComboBox.PortNumber = ((short)(0));
            this.digout2ComboBox.SelectedIndexChanged += new System.EventHandler(this.digout2ComboBox_SelectedIndexChanged);
            // 
            // digout1ComboBox
            // 
            this.digout1ComboBox.AllowReserved = false;
            this.digout1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.digout1ComboBox.HideReserved = true;
            this.digout1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.digout1ComboBox, "digout1ComboBox");
            this.digout1ComboBox.Name = "digout1ComboBox";
            this.digout1ComboBox.ParameterNumber = ((short)(380));
            this.digout1ComboBox.PortNumber = ((short)(0));
            this.digout1ComboBox.SelectedIndexChanged += new System.EventHandler(this.digout1ComboBox_SelectedIndexChanged);
            // 
            // digout1levelLabel
            // 
            resources.ApplyResources(this.digout1levelLabel, "digout1levelLabel");
            this.digout1levelLabel.Name = "digout1levelLabel";
            // 
            // digout2levelLabel
            // 
            resources.ApplyResources(this.digout2levelLabel, "digout2levelLabel");
            this.digout2levelLabel.Name = "digout2levelLabel";
            // 
            // digout1Label
            // 
            resources.ApplyResources(this.digout1Label, "digout1Label");
            this.digout1Label.Name = "digout1Label";
            // 
            // GroupBox2
            // 
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            // 
            // line1
            // 
            this.line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.line1, "line1");
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            // 
            // dig1no
            // 
            resources.ApplyResources(this.dig1no, "dig1no");
            this.dig1no.Name = "dig1no";
            // 
            // line2
            // 
            this.line2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.line2, "line2");
            this.line2.Name = "line2";
            this.line2.TabStop = false;
            // 
            // dig1com
            // 
            resources.ApplyResources(this.dig1com, "dig1com");
            this.dig1com.Name = "dig1com";
            // 
            // line3
            // 
            this.line3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.line3, "line3");
            this.line3.Name = "line3";
            this.line3.TabStop = false;
            // 
            // dig1nc
            // 
            resources.ApplyResources(this.dig1nc, "dig1nc");
            this.dig1nc.Name = "dig1nc";
            // 
            // line5
            // 
            this.line5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.line5, "line5");
            this.line5.Name = "line5";
            this.line5.TabStop = false;
            // 
            // dig2com
            // 
            resources.ApplyResources(this.dig2com, "dig2com");
            this.dig2com.Name = "dig2com";
            // 
            // line4
            // 
            this.line4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.line4, "line4");
            this.line4.Name = "line4";
            this.line4.TabStop = false;
            // 
            // dig2no
            // 
            resources.ApplyResources(this.dig2no, "dig2no");
            this.dig2no.Name = "dig2no";
            // 
            // digout2Label
            // 
            resources.ApplyResources(this.digout2Label, "digout2Label");
            this.digout2Label.Name = "digout2Label";
            // 
            // GroupBox3
            // 
            resources.ApplyResources(this.GroupBox3, "GroupBox3");
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.TabStop = false;
            // 
            // Units1Label
            // 
            resources.ApplyResources(this.Units1Label, "Units1Label");
            this.Units1Label.Name = "Units1Label";
            // 
            // Units2Label
            // 
            resources.ApplyResources(this.Units2Label, "Units2Label");
            this.Units2Label.Name = "Units2Label";
            // 
            // dig1ontimeTextBox
            // 
            this.dig1ontimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dig1ontimeTextBox, "dig1ontimeTextBox");
            this.dig1ontimeTextBox.Name = "dig1ontimeTextBox";
            this.dig1ontimeTextBox.OverrideParameterBounds = false;
            this.dig1ontimeTextBox.ParameterNumber = ((short)(382));
            this.dig1ontimeTextBox.PortNumber = ((short)(0));
            this.dig1ontimeTextBox.UserEngMaxValue = "0";
            this.dig1ontimeTextBox.UserEngMinValue = "0";
            this.dig1ontimeTextBox.UserInternalMaxValue = 0;
            this.dig1ontimeTextBox.UserInternalMinValue = 0;
            // 
            // dig1offtimeTextBox
            // 
            this.dig1offtimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dig1offtimeTextBox, "dig1offtimeTextBox");
            this.dig1offtimeTextBox.Name = "dig1offtimeTextBox";
            this.dig1offtimeTextBox.OverrideParameterBounds = false;
            this.dig1offtimeTextBox.ParameterNumber = ((short)(383));
            this.dig1offtimeTextBox.PortNumber = ((short)(0));
            this.dig1offtimeTextBox.UserEngMaxValue = "0";
            this.dig1offtimeTextBox.UserEngMinValue = "0";
            this.dig1offtimeTextBox.UserInternalMaxValue = 0;
            this.dig1offtimeTextBox.UserInternalMinValue = 0;
            // 
            // dig2ontimeTextBox
            // 
            this.dig2ontimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dig2ontimeTextBox, "dig2ontimeTextBox");
            this.dig2ontimeTextBox.Name = "dig2ontimeTextBox";
            this.dig2ontimeTextBox.OverrideParameterBounds = false;
            this.dig2ontimeTextBox.ParameterNumber = ((short)(386));
            this.dig2ontimeTextBox.PortNumber = ((short)(0));
            this.dig2ontimeTextBox.UserEngMaxValue = "0";
            this.dig2ontimeTextBox.UserEngMinValue = "0";
            this.dig2ontimeTextBox.UserInternalMaxValue = 0;
            this.dig2ontimeTextBox.UserInternalMinValue = 0;
            // 
            // dig2offtimeTextBox
            // 
            this.dig2offtimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dig2offtimeTextBox, "dig2offtimeTextBox");
            this.dig2offtimeTextBox.Name = "dig2offtimeTextBox";
            this.dig2offtimeTextBox.OverrideParameterBounds = false;
            this.dig2offtimeTextBox.ParameterNumber = ((short)(387));
            this.dig2offtimeTextBox.PortNumber = ((short)(0));
            this.dig2offtimeTextBox.UserEngMaxValue = "0";
            this.dig2offtimeTextBox.UserEngMinValue = "0";
            this.dig2offtimeTextBox.UserInternalMaxValue = 0;
            this.dig2offtimeTextBox.UserInternalMinValue = 0;
            // 
            // ontimeLabel
            // 
            resources.ApplyResources(this.ontimeLabel, "ontimeLabel");
            this.ontimeLabel.Name = "ontimeLabel";
            // 
            // ontime2Label
            // 
            resources.ApplyResources(this.ontime2Label, "ontime2Label");
            this.ontime2Label.Name = "ontime2Label";
            // 
            // offtimeLabel
            // 
            resources.ApplyResources(this.offtimeLabel, "offtimeLabel");
            this.offtimeLabel.Name = "offtimeLabel";
            // 
            // offtime2Label
            // 
            resources.ApplyResources(this.offtime2Label, "offtime2Label");
            this.offtime2Label.Name = "offtime2Label";
            // 
            // ontimeLabel2
            // 
            resources.ApplyResources(this.ontimeLabel2, "ontimeLabel2");
            this.ontimeLabel2.Name = "ontimeLabel2";
            // 
            // offtimeLabel2
            // 
            resources.ApplyResources(this.offtimeLabel2, "offtimeLabel2");
            this.offtimeLabel2.Name = "offtimeLabel2";
            // 
            // ontime2Label2
            // 
            resources.ApplyResources(this.ontime2Label2, "ontime2Label2");
            this.ontime2Label2.Name = "ontime2Label2";
            // 
            // offtime2Label2
            // 
            resources.ApplyResources(this.offtime2Label2, "offtime2Label2");
            this.offtime2Label2.Name = "offtime2Label2";
            // 
            // dig1Panel
            // 
            resources.ApplyResources(this.dig1Panel, "dig1Panel");
            this.dig1Panel.Controls.Add(this.DigOut1Indicator);
            this.dig1Panel.Controls.Add(this.offtimeLabel);
            this.dig1Panel.Controls.Add(this.PictureBox6);
            this.dig1Panel.Controls.Add(this.dig1nc);
            this.dig1Panel.Controls.Add(this.line3);
            this.dig1Panel.Controls.Add(this.ontimeLabel2);
            this.dig1Panel.Controls.Add(this.offtimeLabel2);
            this.dig1Panel.Controls.Add(this.dig1no);
            this.dig1Panel.Controls.Add(this.line1);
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
            this.dig1Panel.Name = "dig1Panel";
            // 
            // DigOut1Indicator
            // 
            this.DigOut1Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.DigOut1Indicator, "DigOut1Indicator");
            this.DigOut1Indicator.Name = "DigOut1Indicator";
            this.DigOut1Indicator.TabStop = false;
            // 
            // PictureBox6
            // 
            resources.ApplyResources(this.PictureBox6, "PictureBox6");
            this.PictureBox6.Name = "PictureBox6";
            this.PictureBox6.TabStop = false;
            // 
            // dig2Panel
            // 
            resources.ApplyResources(this.dig2Panel, "dig2Panel");
            this.dig2Panel.Controls.Add(this.DigOut2Indicator);
            this.dig2Panel.Controls.Add(this.PictureBox7);
            this.dig2Panel.Controls.Add(this.offtime2Label);
            this.dig2Panel.Controls.Add(this.ontime2Label2);
            this.dig2Panel.Controls.Add(this.offtime2Label2);
            this.dig2Panel.Controls.Add(this.digout2levelLabel);
            this.dig2Panel.Controls.Add(this.digout2ComboBox);
            this.dig2Panel.Controls.Add(this.digout2levelTextBox);
            this.dig2Panel.Controls.Add(this.Units2Label);
            this.dig2Panel.Controls.Add(this.line5);
            this.dig2Panel.Controls.Add(this.dig2ontimeTextBox);
            this.dig2Panel.Controls.Add(this.digout2Label);
            this.dig2Panel.Controls.Add(this.dig2offtimeTextBox);
            this.dig2Panel.Controls.Add(this.dig2no);
            this.dig2Panel.Controls.Add(this.line4);
            this.dig2Panel.Controls.Add(this.dig2com);
            this.dig2Panel.Controls.Add(this.ontime2Label);
            this.dig2Panel.Controls.Add(this.GroupBox3);
            this.dig2Panel.Name = "dig2Panel";
            // 
            // DigOut2Indicator
            // 
            this.DigOut2Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.DigOut2Indicator, "DigOut2Indicator");
            this.DigOut2Indicator.Name = "DigOut2Indicator";
            this.DigOut2Indicator.TabStop = false;
            // 
            // PictureBox7
            // 
            resources.ApplyResources(this.PictureBox7, "PictureBox7");
            this.PictureBox7.Name = "PictureBox7";
            this.PictureBox7.TabStop = false;
            // 
            // Units3Label
            // 
            resources.ApplyResources(this.Units3Label, "Units3Label");
            this.Units3Label.Name = "Units3Label";
            // 
            // PictureBox2
            // 
            this.PictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.PictureBox2, "PictureBox2");
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.TabStop = false;
            // 
            // Label6
            // 
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Name = "Label6";
            // 
            // PictureBox4
            // 
            this.PictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.PictureBox4, "PictureBox4");
            this.PictureBox4.Name = "PictureBox4";
            this.PictureBox4.TabStop = false;
            // 
            // Label7
            // 
            resources.ApplyResources(this.Label7, "Label7");
            this.Label7.Name = "Label7";
            // 
            // PictureBox5
            // 
            resources.ApplyResources(this.PictureBox5, "PictureBox5");
            this.PictureBox5.Name = "PictureBox5";
            this.PictureBox5.TabStop = false;
            // 
            // digout3Label
            // 
            resources.ApplyResources(this.digout3Label, "digout3Label");
            this.digout3Label.Name = "digout3Label";
            // 
            // digout3levelTextBox
            // 
            this.digout3levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.digout3levelTextBox, "digout3levelTextBox");
            this.digout3levelTextBox.Name = "digout3levelTextBox";
            this.digout3levelTextBox.OverrideParameterBounds = false;
            this.digout3levelTextBox.ParameterNumber = ((short)(389));
            this.digout3levelTextBox.PortNumber = ((short)(0));
            this.digout3levelTextBox.UserEngMaxValue = "0";
            this.digout3levelTextBox.UserEngMinValue = "0";
            this.digout3levelTextBox.UserInternalMaxValue = 0;
            this.digout3levelTextBox.UserInternalMinValue = 0;
            // 
            // digout3ComboBox
            // 
            this.digout3ComboBox.AllowReserved = false;
            this.digout3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.digout3ComboBox.HideReserved = true;
            this.digout3ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.digout3ComboBox, "digout3ComboBox");
            this.digout3ComboBox.Name = "digout3ComboBox";
            this.digout3ComboBox.ParameterNumber = ((short)(388));
            this.digout3ComboBox.PortNumber = ((short)(0));
            this.digout3ComboBox.SelectedIndexChanged += new System.EventHandler(this.digout3ComboBox_SelectedIndexChanged);
            // 
            // digout3levelLabel
            // 
            resources.ApplyResources(this.digout3levelLabel, "digout3levelLabel");
            this.digout3levelLabel.Name = "digout3levelLabel";
            // 
            // GroupBox1
            // 
            resources.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            // 
            // offtime3Label2
            // 
            resources.ApplyResources(this.offtime3Label2, "offtime3Label2");
            this.offtime3Label2.Name = "offtime3Label2";
            // 
            // ontime3Label2
            // 
            resources.ApplyResources(this.ontime3Label2, "ontime3Label2");
            this.ontime3Label2.Name = "ontime3Label2";
            // 
            // offtime3Label
            // 
            resources.ApplyResources(this.offtime3Label, "offtime3Label");
            this.offtime3Label.Name = "offtime3Label";
            // 
            // ontime3Label
            // 
            resources.ApplyResources(this.ontime3Label, "ontime3Label");
            this.ontime3Label.Name = "ontime3Label";
            // 
            // dig3offtimeTextBox
            // 
            this.dig3offtimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dig3offtimeTextBox, "dig3offtimeTextBox");
            this.dig3offtimeTextBox.Name = "dig3offtimeTextBox";
            this.dig3offtimeTextBox.OverrideParameterBounds = false;
            this.dig3offtimeTextBox.ParameterNumber = ((short)(391));
            this.dig3offtimeTextBox.PortNumber = ((short)(0));
            this.dig3offtimeTextBox.UserEngMaxValue = "0";
            this.dig3offtimeTextBox.UserEngMinValue = "0";
            this.dig3offtimeTextBox.UserInternalMaxValue = 0;
            this.dig3offtimeTextBox.UserInternalMinValue = 0;
            // 
            // dig3ontimeTextBox
            // 
            this.dig3ontimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.dig3ontimeTextBox, "dig3ontimeTextBox");
            this.dig3ontimeTextBox.Name = "dig3ontimeTextBox";
            this.dig3ontimeTextBox.OverrideParameterBounds = false;
            this.dig3ontimeTextBox.ParameterNumber = ((short)(390));
            this.dig3ontimeTextBox.PortNumber = ((short)(0));
            this.dig3ontimeTextBox.UserEngMaxValue = "0";
            this.dig3ontimeTextBox.UserEngMinValue = "0";
            this.dig3ontimeTextBox.UserInternalMaxValue = 0;
            this.dig3ontimeTextBox.UserInternalMinValue = 0;
            // 
            // dig3Panel
            // 
            resources.ApplyResources(this.dig3Panel, "dig3Panel");
            this.dig3Panel.Controls.Add(this.DigOut3Indicator);
            this.dig3Panel.Controls.Add(this.PictureBox2);
            this.dig3Panel.Controls.Add(this.Label6);
            this.dig3Panel.Controls.Add(this.PictureBox4);
            this.dig3Panel.Controls.Add(this.Label7);
            this.dig3Panel.Controls.Add(this.PictureBox5);
            this.dig3Panel.Controls.Add(this.digout3Label);
            this.dig3Panel.Controls.Add(this.digout3levelTextBox);
            this.dig3Panel.Controls.Add(this.digout3ComboBox);
            this.dig3Panel.Controls.Add(this.Units3Label);
            this.dig3Panel.Controls.Add(this.offtime3Label2);
            this.dig3Panel.Controls.Add(this.ontime3Label2);
            this.dig3Panel.Controls.Add(this.offtime3Label);
            this.dig3Panel.Controls.Add(this.ontime3Label);
            this.dig3Panel.Controls.Add(this.dig3offtimeTextBox);
            this.dig3Panel.Controls.Add(this.dig3ontimeTextBox);
            this.dig3Panel.Controls.Add(this.digout3levelLabel);
            this.dig3Panel.Controls.Add(this.GroupBox1);
            this.dig3Panel.Name = "dig3Panel";
            // 
            // DigOut3Indicator
            // 
            this.DigOut3Indicator.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.DigOut3Indicator, "DigOut3Indicator");
            this.DigOut3Indicator.Name = "DigOut3Indicator";
            this.DigOut3Indicator.TabStop = false;
            // 
            // PF700H_DigitalOut_Page
            // 
            this.Controls.Add(this.dig2Panel);
            this.Controls.Add(this.dig1Panel);
            this.Controls.Add(this.dig3Panel);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF700H_DigitalOut_Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.line1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.line2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.line3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.line5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.line4)).EndInit();
            this.dig1Panel.ResumeLayout(false);
            this.dig1Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigOut1Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox6)).EndInit();
            this.dig2Panel.ResumeLayout(false);
            this.dig2Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigOut2Indicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox5)).EndInit();
            this.dig3Panel.ResumeLayout(false);
            this.dig3Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigOut3Indicator)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		
		#region Overrides
		protected override void OnLoad(System.EventArgs e)
		{
            // In the designer there is no wizard or cached parameters, so all the runtime setup
            // below is skipped.
            if (DesignMode)
			{
				base.OnLoad(e);
			}
			
			else
			{
				// Terminal labels for the first two channels are filled in here; the third
				// channel's panel keeps its resource texts.
				this.dig1no.Text = "23";
				this.dig1nc.Text = "21";
				this.dig1com.Text = "22";
                 
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.digout3Label, "[P388 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 388).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.digout3levelLabel, "[P389 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 389).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.ontime3Label, "[P390 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 390).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.offtime3Label, "[P391 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 391).pi.strName + "]");

				this.dig2no.Text = "25";
				this.dig2com.Text = "24";

				// Shrinks the bordered picture boxes to 2 pixels so they draw as thin rules.
				this.line1.Height = 2;			
				this.line2.Height = 2;			
				this.line3.Height = 2;			
				this.line4.Height = 2;			
				this.line5.Height = 2;

				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.digout1Label, "[P380 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 380).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.digout1levelLabel, "[P381 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 381).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.digout2Label, "[P384 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 384).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.digout2levelLabel, "[P385 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 385).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.ontimeLabel, "[P382 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 382).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.offtimeLabel, "[P383 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 383).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.ontime2Label, "[P386 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 386).pi.strName + "]");
				((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.offtime2Label, "[P387 - " + ((RADrvWizardControls.RADrvAPIForm)(this.Wizard)).GetCachedParameter(portNumber, 387).pi.strName + "]");

				// Cleared just before base.OnLoad so the setup above does not count as a user
				// edit.
				this.Dirty = false;
				base.OnLoad(e);
			}
		}
		
		public override WriteResult ApplyChanges()
		{
			WriteResult result = null;
			
			// If the page was never loaded, its controls hold no edited values, so an empty result
			// is returned and nothing is written.
			if (!this.WizardPageLoaded)
			{
				result = new WriteResult();
				return result;
			}
			
			result = base.ApplyChanges();

			// A failed base write stops here, so the extra P380 write below only follows a base
			// write without major errors.
			if (result.HasMajorErrors)
			{
				return result;
			}

            // When dig1Panel is disabled, internal value 4 is written to P380 on this page's port.
            // The `+=` merges that write's outcome into the base result.
            if (!this.dig1Panel.Enabled)
            {
                result += base.Wizard.WriteInternalValueToParameter(4, 380, this.portNumber, false);
            }
			
			return result;
		}

        public override System.Collections.ArrayList GetPendingChanges()
        {
            ArrayList Results = new ArrayList();
		
			// Mirrors ApplyChanges: the same disabled-panel condition adds the P380 entry with the
			// text "Run", placed ahead of the base list.
			if(!this.dig1Panel.Enabled)		
				Results.AddRange(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetPendingChangesForParameter(380, "Run", this.portNumber));

			Results.AddRange(base.GetPendingChanges());

			return Results;

		}
		
        public override void InitializePageParameters()
        {
            // The handlers are called directly with null arguments, which they never read. This
            // sets each level box's enabled state and units label from the cached values before
            // the base initialisation runs.
            this.digout1ComboBox_SelectedIndexChanged(this, null);
            this.digout2ComboBox_SelectedIndexChanged(this, null);
            this.digout3ComboBox_SelectedIndexChanged(this, null);
            base.InitializePageParameters();
        }
		
		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// Signature used by SetBackColorPicBox to re-invoke itself on the UI thread.
		/// </summary>
		protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);
		
		/// <summary>
		/// Runs on the worker thread until IndicatorUpdate is cleared. Only the last three
		/// characters of the P217 string are used: the last drives DigOut1, the one before it
		/// DigOut2, and the third from last DigOut3. Example: a value ending in "101" turns outputs
		/// 1 and 3 LimeGreen and output 2 Silver.
		/// </summary>
		protected void IndicatorUpdater()
		{
			string Value = "";
			while (this.IndicatorUpdate)
			{
				// A return of 0 means the read succeeded; any other return ends the loop.
				if (base.DeviceAccessObj.GetParameterEngineerValueString(this.portNumber, 217, out Value) == 0)
				{
					// Any character other than "0" counts as on, not just "1".
					if (Operators.CompareString(Conversions.ToString(Value[Value.Length - 1]), "0", false) == 0)
					{
						// The field is copied into a local, passed by ref, then stored back into
						// the field.
						PictureBox indicator = this.DigOut1Indicator;
						SetBackColorPicBox(ref indicator, Color.Silver);
						this.DigOut1Indicator = indicator;
					}
					else
					{
						PictureBox indicator = this.DigOut1Indicator;
						SetBackColorPicBox(ref indicator, Color.LimeGreen);
						this.DigOut1Indicator = indicator;
					}

					if (Operators.CompareString(Conversions.ToString(Value[Value.Length - 2]), "0", false) == 0)
					{
						PictureBox indicator = this.DigOut2Indicator;
						SetBackColorPicBox(ref indicator, Color.Silver);
						this.DigOut2Indicator = indicator;
					}
					else
					{
						PictureBox indicator = this.DigOut2Indicator;
						SetBackColorPicBox(ref indicator, Color.LimeGreen);
						this.DigOut2Indicator = indicator;
					}

					if (Operators.CompareString(Conversions.ToString(Value[Value.Length - 3]), "0", false) == 0)
					{
						PictureBox indicator = this.DigOut3Indicator;
						SetBackColorPicBox(ref indicator, Color.Silver);
						this.DigOut3Indicator = indicator;
					}
					else
					{
						PictureBox indicator = this.DigOut3Indicator;
						SetBackColorPicBox(ref indicator, Color.LimeGreen);
						this.DigOut3Indicator = indicator;
					}
					// Sleeping only after a good read sets the poll rate at about twice a second,
					// and it keeps the loop short enough for CloseThread's one-second join.
					System.Threading.Thread.Sleep(500);
				}
				else
				{
					// After a failed read the worker stops itself and reports LastError only if it
					// is non-empty. It is not restarted until CloseThread clears IndicatorThread.
					this.IndicatorUpdate = false;
					if (this.DeviceAccessObj.LastError.Length > 0)
					{
						Interaction.MsgBox(this.DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
					}
				}
			}
		}

        protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
        {
            // Control access must happen on the thread that owns the handle, so a call from the
            // worker is re-sent through this page's Invoke. Invoke blocks the worker until the UI
            // thread has applied the colour.
            if (pic.InvokeRequired)
            {
                // Without a created handle, Invoke cannot run, so the colour change is silently
                // dropped.
                if (this.IsHandleCreated)
                {
                    this.Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), new object[] { pic, ToColor });
                }
            }
            else
            {
                pic.BackColor = ToColor;
            }
        }
		
		#endregion
		
		#region Page event handlers
		
		public override void OnPageShow()
		{
			// The flag is set even when a worker already exists, so a worker that is still running
			// keeps looping.
			this.IndicatorUpdate = true;
			if (this.IndicatorThread == null)
			{
				this.IndicatorThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.IndicatorUpdater));
				// The worker takes the showing thread's UI culture, so any text it localises
				// matches the page.
				this.IndicatorThread.CurrentUICulture = CultureInfo.CurrentUICulture;
				IndicatorThread.Start();
			}
		}
		
		public override void OnPageUnshow()
		{
			this.CloseThread();
		}
		
		public void CloseThread()
		{
			this.IndicatorUpdate = false;
			if (this.IndicatorThread != null)
			{
				// Waits up to 1000 ms for the loop to see the cleared flag, then aborts the
				// thread. Exceptions from Abort are recorded and cleared, then discarded.
				if (!this.IndicatorThread.Join(1000))
				{
					try
					{
						this.IndicatorThread.Abort();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						Exception tpfError = ex;
						ProjectData.ClearProjectError();
					}
				}
				// Resetting to null lets the next OnPageShow start a fresh worker.
				this.IndicatorThread = null;
			}
		}
		#endregion
		
		#region Other Methods
		
		protected void digout1ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The decision uses the cached P380 value, not the combo's SelectedIndex. Example:
			// InternalValue 10 gives 9, which is in the range 9 to 14, so the level box is
			// enabled; InternalValue 1 gives 0, so it is disabled.
			int cachedParameterValue = (((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 380).InternalValue - 1);
			
			if (cachedParameterValue >= 9 & cachedParameterValue <= 14)
			{
                ((Control)this.digout1levelTextBox).Enabled = true;
				this.digout1levelLabel.Enabled = true;
			}
			else
			{
                ((Control)this.digout1levelTextBox).Enabled = false;
				this.digout1levelLabel.Enabled = false;
			}
			
			// Units follow SelectedIndex through UnitsofIndex. Outside 9 to 14, including -1 when
			// nothing is selected, the label is cleared.
			this.Units1Label.Text = this.UnitsofIndex(this.digout1ComboBox.SelectedIndex);
		}

        protected void digout2ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same rule as the first channel, applied to cached P384.
            int cachedParameterValue = (((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 384).InternalValue - 1);
			
			if (cachedParameterValue >= 9 & cachedParameterValue <= 14)
			{
                ((Control)this.digout2levelTextBox).Enabled = true;
				this.digout2levelLabel.Enabled = true;
			}
			else
			{
                ((Control)this.digout2levelTextBox).Enabled = false;
				this.digout2levelLabel.Enabled = false;
			}
			
			this.Units2Label.Text = this.UnitsofIndex(this.digout2ComboBox.SelectedIndex);
        }

		private void digout3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same rule again, applied to cached P388; this handler is private, unlike the other
			// two.
			int cachedParameterValue = (((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 388).InternalValue - 1);
			
			if (cachedParameterValue >= 9 & cachedParameterValue <= 14)
			{
                ((Control)this.digout3levelTextBox).Enabled = true;
				this.digout3levelLabel.Enabled = true;
			}
			else
			{
                ((Control)this.digout3levelTextBox).Enabled = false;
				this.digout3levelLabel.Enabled = false;
			}
			
			this.Units3Label.Text = this.UnitsofIndex(this.digout3ComboBox.SelectedIndex);
			
		}

		/// <summary>
		/// Maps the combo indexes 9 to 14 to unit texts; indexes 10 and 11 both return Amps.
		/// Example: index 12 returns DegC, and index 8 or 15 returns an empty string.
		/// </summary>
		protected string UnitsofIndex(int index)
		{
			string hzText = global::PF700HStartupWizard.My.Resources.PF700H_DigitalOut_Page2.Hz;
			string ampsText = global::PF700HStartupWizard.My.Resources.PF700H_DigitalOut_Page2.Amps;
			string amps2Text = global::PF700HStartupWizard.My.Resources.PF700H_DigitalOut_Page2.Amps;
			string degCText = global::PF700HStartupWizard.My.Resources.PF700H_DigitalOut_Page2.DegC;
			string voltsText = global::PF700HStartupWizard.My.Resources.PF700H_DigitalOut_Page2.Volts;
			string percentText = global::PF700HStartupWizard.My.Resources.PF700H_DigitalOut_Page2.Percent;
			if (index == 9)
			{
				return hzText;
			}
			if (index == 10)
			{
				return ampsText;
			}
			if (index == 11)
			{
				return amps2Text;
			}
			if (index == 12)
			{
				return degCText;
			}
			if (index == 13)
			{
				return voltsText;
			}
			// Every index not matched above, and not 14, falls through to an empty units text.
			if (index != 14)
			{
				return "";
			}
			return percentText;
		}
		
		#endregion
	}
	
}

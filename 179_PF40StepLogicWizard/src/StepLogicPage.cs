/*
 * Edits one drive step of a step-logic program. A 16-character binary string in StepLogicParamEdit
 * is split into four 4-bit fields that drive the combo boxes, and each combo change writes its
 * field back. The speed and time editors and the combos feed a StepInfo list owned by the wizard,
 * from which ramp times and graph points are computed. Every StepLogicPage holds its own
 * GraphControl showing all steps, so each change is pushed to the graphs of all step pages. OnLoad
 * must finish and set init_done before the change handlers act, and the page's Tag minus 2 is used
 * as its step index.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RADrvWizardControls;
using ZenmeTro;

namespace PF40StepLogicWizard
{
	public class StepLogicPage : RADrvWizardControls.WizardPage
	{
		private System.Windows.Forms.Label StepLogicLbl;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label5;
		private RADrvWizardControls.ParameterTextBox TimeParamEdit;
		private RADrvWizardControls.ParameterTextBox SpeedParamEdit;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ComboBox LogicOutPutStateComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox AccelDecelComboBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox OutPutCmndComboBox;
		private System.Windows.Forms.Label label1;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Stays false until OnLoad completes. While it is false, the handlers ignore selections
		/// made during loading, so those selections do not rewrite the step-logic string or
		/// recalculate times.
		/// </summary>
		private bool init_done = false;

		/// <summary>
		/// Drive parameter numbers for this step's speed, time and step-logic word. Subtracting the
		/// wizard's Step0 parameter numbers from them gives the step index.
		/// </summary>
		private int m_nSpeedParam = -1;
		private int m_nTimeParam = -1;
		private int m_nStpLogicParam = -1;

		private RADrvWizardControls.ParameterTextBox StepLogicParamEdit;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox MoveNextComboBox;
		private System.Windows.Forms.ComboBox WatchSpecialComboBox;
		private System.Windows.Forms.ComboBox MoveSpecialComboBox;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label GoToLbl;
		private System.Windows.Forms.Label WatchSpecialLbl;
		private System.Windows.Forms.Label MoveNextLbl;

		/// <summary>
		/// Owning wizard. It holds the shared StepInfo array, the port, the accel/decel rates and
		/// MaxFreq used by every calculation here.
		/// </summary>
		private PF40StepLogicWizard m_Wizard;

		private enum WhatAccel
		{
			Accel1 = 0,
			Accel2 = 1,
		}

		/// <summary>
		/// These values equal 1 minus the OutPutCmndComboBox index: index 0 gives 1, index 1 gives
		/// 0 and index 2 gives -1.
		/// </summary>
		private enum Direction
		{
			Reverse = 0,
			Forward = 1,
			NoOutput = -1,
		}

		/// <summary>
		/// Column positions within a StepLogicParameters row.
		/// </summary>
		private enum StepLogicParamPos
		{
			LogicOutPos = 0,
			AccelPos = 1,
			OutPutPos = 2,
		}
		
		/// <summary>
		/// Indexed by the first four bits of the step-logic string (0..15). Each row gives the
		/// LogicOutPutState, AccelDecel and OutPutCmnd combo indexes. Rows 12 to 15 repeat row 0,
		/// so those values load as row 0's selections. Example: bits "0101" are 5, which gives
		/// {0,0,2}.
		/// </summary>
		private static readonly int [,] StepLogicParameters =   { {1,0,0}, 
														 {1,0,1}, 
														 {1,0,2}, 
														 {0,0,0}, 
														 {0,0,1}, 
														 {0,0,2}, 
														 {1,1,0}, 
														 {1,1,1}, 
														 {1,1,2}, 
														 {0,1,0}, 
														 {0,1,1}, 
														 {0,1,2}, 
														 {1,0,0},
														 {1,0,0},
														 {1,0,0},
														 {1,0,0}
													   };

		/// <summary>
		/// One row per MoveNext or WatchSpecial combo index, each holding three (icon index, icon
		/// value) pairs for an IconLogicControl. The last row starts with Index_Line, which OnLoad
		/// and SetWatchSpecial test to decide whether to append a jump or stop icon.
		/// </summary>
		protected static int [,,] StepLogicInfo = { 
													  //Stop and Hold
													  {{IconLogicControl.Index_Arrow,0}, {IconLogicControl.Index_Empty,0}, {IconLogicControl.Index_Empty, 0}},

													  //Go to Cam
													  {{IconLogicControl.Index_Time,0}, {IconLogicControl.Index_Empty,0}, {IconLogicControl.Index_Empty, 0}},
													  
													  //Go when in
													  {{IconLogicControl.Index_LogicIn,2}, {IconLogicControl.Index_Empty,0}, {IconLogicControl.Index_Empty, 0}},
													  {{IconLogicControl.Index_LogicIn,3}, {IconLogicControl.Index_Empty,0}, {IconLogicControl.Index_Empty, 0}},
													  {{IconLogicControl.Index_LogicIn,0}, {IconLogicControl.Index_Empty,0}, {IconLogicControl.Index_Empty, 0}},
													  {{IconLogicControl.Index_LogicIn,1}, {IconLogicControl.Index_Empty,0}, {IconLogicControl.Index_Empty, 0}},

													  //Go when not in
													  {{IconLogicControl.Index_LogicIn,2}, {IconLogicControl.Index_Conjugate,1}, {IconLogicControl.Index_LogicIn, 3}},
													  {{IconLogicControl.Index_LogicIn,2}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 3}},
													  {{IconLogicControl.Index_LogicIn,0}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 1}},
													  {{IconLogicControl.Index_LogicIn,2}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 1}},
													  {{IconLogicControl.Index_LogicIn,0}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 3}},

													  //Wait for
													  {{IconLogicControl.Index_Time,0}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 2}},
													  {{IconLogicControl.Index_Time,0}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 3}},
													  {{IconLogicControl.Index_Time,0}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 0}},
													  {{IconLogicControl.Index_Time,0}, {IconLogicControl.Index_Conjugate,0}, {IconLogicControl.Index_LogicIn, 1}},
  
													  //No Watch Special
													  {{IconLogicControl.Index_Line,0}, {IconLogicControl.Index_Empty,0}, {IconLogicControl.Index_Empty, 0}},
												  };

		/// <summary>
		/// Inverse of StepLogicParameters rows 0..11, indexed as [LogicOutPutState, AccelDecel,
		/// OutPutCmnd]. Example: [1,1,2] gives 8, and row 8 of StepLogicParameters is {1,1,2}.
		/// SetDigit3Value writes this number back into the first four bits.
		/// </summary>
		private static readonly int [,,] StepLogicParamRev = { { {3, 4, 5},
											 {9, 10, 11} },
											 { {0, 1, 2},
											 {6, 7, 8} } };

		protected System.Windows.Forms.ToolTip DrawPanelToolTip;

		private Point Panel_Point;
		private RADrvWizardControls.GraphControl m_StepGraph;
		private RADrvWizardControls.IconLogicControl MoveNextPanel;
		private RADrvWizardControls.IconLogicControl WatchSpecialPanel;
		private System.Windows.Forms.Label label12;
		private Button m_FreqToAll;
		private Button m_TimeToAll;

		/// <summary>
		/// Each ParameterTextBox is bound to its parameter number and to the wizard's port, so the
		/// editors read and write this step's drive parameters.
		/// </summary>
		public StepLogicPage(TreeWizardForm parent, string StpLogicText, int SpeedParam, int TimeParam, int StpLogicParam)
			{
			InitializeComponent();
			StepLogicLbl.Text = StpLogicText;
			m_nSpeedParam = SpeedParam;
			m_nTimeParam = TimeParam;
			m_nStpLogicParam = StpLogicParam;

            // The cast through object compiles for any TreeWizardForm. It throws
            // InvalidCastException at run time if parent is not a PF40StepLogicWizard.
            m_Wizard = (PF40StepLogicWizard)(object)parent;

			StepLogicParamEdit.ParameterNumber = m_nStpLogicParam;
			StepLogicParamEdit.PortNumber = m_Wizard.m_Port;
			
			SpeedParamEdit.ParameterNumber = m_nSpeedParam;
			SpeedParamEdit.PortNumber = m_Wizard.m_Port;
			
			TimeParamEdit.ParameterNumber = m_nTimeParam;
			TimeParamEdit.PortNumber = m_Wizard.m_Port;

			Panel_Point = new Point(0,0);
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the tooltip created in InitializeComponent, so it is disposed with
			// the page.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepLogicPage));
			this.StepLogicLbl = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.TimeParamEdit = new RADrvWizardControls.ParameterTextBox();
			this.SpeedParamEdit = new RADrvWizardControls.ParameterTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.LogicOutPutStateComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.AccelDecelComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.OutPutCmndComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.label12 = new System.Windows.Forms.Label();
			this.MoveNextPanel = new RADrvWizardControls.IconLogicControl();
			this.WatchSpecialComboBox = new System.Windows.Forms.ComboBox();
			this.MoveSpecialComboBox = new System.Windows.Forms.ComboBox();
			this.WatchSpecialLbl = new System.Windows.Forms.Label();
			this.MoveNextLbl = new System.Windows.Forms.Label();
			this.GoToLbl = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.MoveNextComboBox = new System.Windows.Forms.ComboBox();
			this.WatchSpecialPanel = new RADrvWizardControls.IconLogicControl();
			this.StepLogicParamEdit = new RADrvWizardControls.ParameterTextBox();
			this.DrawPanelToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_StepGraph = new RADrvWizardControls.GraphControl();
			this.m_FreqToAll = new System.Windows.Forms.Button();
			this.m_TimeToAll = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// StepLogicLbl
			// 
			resources.ApplyResources(this.StepLogicLbl, "StepLogicLbl");
			this.StepLogicLbl.Name = "StepLogicLbl";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// TimeParamEdit
			// 
			this.TimeParamEdit.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.TimeParamEdit, "TimeParamEdit");
			this.TimeParamEdit.Name = "TimeParamEdit";
			this.TimeParamEdit.OverrideParameterBounds = false;
			this.TimeParamEdit.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.TimeParamEdit.PortNumber = 0;
			this.TimeParamEdit.UserEngMaxValue = "0";
			this.TimeParamEdit.UserEngMinValue = "0";
			this.TimeParamEdit.UserInternalMaxValue = 0;
			this.TimeParamEdit.UserInternalMinValue = 0;
			this.TimeParamEdit.TextChanged += new System.EventHandler(this.TimeParamEdit_TextChanged);
			// 
			// SpeedParamEdit
			// 
			this.SpeedParamEdit.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.SpeedParamEdit, "SpeedParamEdit");
			this.SpeedParamEdit.Name = "SpeedParamEdit";
			this.SpeedParamEdit.OverrideParameterBounds = false;
			this.SpeedParamEdit.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.SpeedParamEdit.PortNumber = 0;
			this.SpeedParamEdit.UserEngMaxValue = "0";
			this.SpeedParamEdit.UserEngMinValue = "0";
			this.SpeedParamEdit.UserInternalMaxValue = 0;
			this.SpeedParamEdit.UserInternalMinValue = 0;
			this.SpeedParamEdit.TextChanged += new System.EventHandler(this.SpeedParamEdit_TextChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.LogicOutPutStateComboBox);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.AccelDecelComboBox);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.OutPutCmndComboBox);
			this.tabPage1.Controls.Add(this.label1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			// 
			// LogicOutPutStateComboBox
			// 
			this.LogicOutPutStateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LogicOutPutStateComboBox.Items.AddRange(new object[] {
																		  resources.GetString("LogicOutPutStateComboBox.Items"),
																		  resources.GetString("LogicOutPutStateComboBox.Items1")});
			resources.ApplyResources(this.LogicOutPutStateComboBox, "LogicOutPutStateComboBox");
			this.LogicOutPutStateComboBox.Name = "LogicOutPutStateComboBox";
			this.LogicOutPutStateComboBox.SelectedIndexChanged += new System.EventHandler(this.LogicOutPutStateComboBox_SelectedIndexChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label3.Name = "label3";
			// 
			// AccelDecelComboBox
			// 
			this.AccelDecelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AccelDecelComboBox.Items.AddRange(new object[] {
																	resources.GetString("AccelDecelComboBox.Items"),
																	resources.GetString("AccelDecelComboBox.Items1")});
			resources.ApplyResources(this.AccelDecelComboBox, "AccelDecelComboBox");
			this.AccelDecelComboBox.Name = "AccelDecelComboBox";
			this.AccelDecelComboBox.SelectedIndexChanged += new System.EventHandler(this.AccelDecelComboBox_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label2.Name = "label2";
			// 
			// OutPutCmndComboBox
			// 
			this.OutPutCmndComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.OutPutCmndComboBox, "OutPutCmndComboBox");
			this.OutPutCmndComboBox.Items.AddRange(new object[] {
																	resources.GetString("OutPutCmndComboBox.Items"),
																	resources.GetString("OutPutCmndComboBox.Items1"),
																	resources.GetString("OutPutCmndComboBox.Items2")});
			this.OutPutCmndComboBox.Name = "OutPutCmndComboBox";
			this.OutPutCmndComboBox.SelectedIndexChanged += new System.EventHandler(this.OutPutCmndComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label1.Name = "label1";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.label12);
			this.tabPage2.Controls.Add(this.MoveNextPanel);
			this.tabPage2.Controls.Add(this.WatchSpecialComboBox);
			this.tabPage2.Controls.Add(this.MoveSpecialComboBox);
			this.tabPage2.Controls.Add(this.WatchSpecialLbl);
			this.tabPage2.Controls.Add(this.MoveNextLbl);
			this.tabPage2.Controls.Add(this.GoToLbl);
			this.tabPage2.Controls.Add(this.groupBox1);
			this.tabPage2.Controls.Add(this.label11);
			this.tabPage2.Controls.Add(this.label9);
			this.tabPage2.Controls.Add(this.MoveNextComboBox);
			this.tabPage2.Controls.Add(this.WatchSpecialPanel);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label12.Name = "label12";
			// 
			// MoveNextPanel
			// 
			resources.ApplyResources(this.MoveNextPanel, "MoveNextPanel");
			this.MoveNextPanel.IconInfo = ((System.Collections.ArrayList)(resources.GetObject("MoveNextPanel.IconInfo")));
			this.MoveNextPanel.Name = "MoveNextPanel";
			// 
			// WatchSpecialComboBox
			// 
			this.WatchSpecialComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.WatchSpecialComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.WatchSpecialComboBox, "WatchSpecialComboBox");
			this.WatchSpecialComboBox.Items.AddRange(new object[] {
																	  resources.GetString("WatchSpecialComboBox.Items"),
																	  resources.GetString("WatchSpecialComboBox.Items1"),
																	  resources.GetString("WatchSpecialComboBox.Items2"),
																	  resources.GetString("WatchSpecialComboBox.Items3"),
																	  resources.GetString("WatchSpecialComboBox.Items4"),
																	  resources.GetString("WatchSpecialComboBox.Items5"),
																	  resources.GetString("WatchSpecialComboBox.Items6"),
																	  resources.GetString("WatchSpecialComboBox.Items7"),
																	  resources.GetString("WatchSpecialComboBox.Items8"),
																	  resources.GetString("WatchSpecialComboBox.Items9"),
																	  resources.GetString("WatchSpecialComboBox.Items10"),
																	  resources.GetString("WatchSpecialComboBox.Items11"),
																	  resources.GetString("WatchSpecialComboBox.Items12"),
																	  resources.GetString("WatchSpecialComboBox.Items13"),
																	  resources.GetString("WatchSpecialComboBox.Items14"),
																	  resources.GetString("WatchSpecialComboBox.Items15")});
			this.WatchSpecialComboBox.Name = "WatchSpecialComboBox";
			this.WatchSpecialComboBox.SelectedIndexChanged += new System.EventHandler(this.WatchSpecialComboBox_SelectedIndexChanged);
			// 
			// MoveSpecialComboBox
			// 
			this.MoveSpecialComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MoveSpecialComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.MoveSpecialComboBox, "MoveSpecialComboBox");
			this.MoveSpecialComboBox.Items.AddRange(new object[] {
																	 resources.GetString("MoveSpecialComboBox.Items"),
																	 resources.GetString("MoveSpecialComboBox.Items1"),
																	 resources.GetString("MoveSpecialComboBox.Items2"),
																	 resources.GetString("MoveSpecialComboBox.Items3"),
																	 resources.GetString("MoveSpecialComboBox.Items4"),
																	 resources.GetString("MoveSpecialComboBox.Items5"),
																	 resources.GetString("MoveSpecialComboBox.Items6"),
																	 resources.GetString("MoveSpecialComboBox.Items7"),
																	 resources.GetString("MoveSpecialComboBox.Items8"),
																	 resources.GetString("MoveSpecialComboBox.Items9"),
																	 resources.GetString("MoveSpecialComboBox.Items10")});
			this.MoveSpecialComboBox.Name = "MoveSpecialComboBox";
			this.MoveSpecialComboBox.SelectedIndexChanged += new System.EventHandler(this.MoveSpecialComboBox_SelectedIndexChanged);
			// 
			// WatchSpecialLbl
			// 
			resources.ApplyResources(this.WatchSpecialLbl, "WatchSpecialLbl");
			this.WatchSpecialLbl.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.WatchSpecialLbl.Name = "WatchSpecialLbl";
			// 
			// MoveNextLbl
			// 
			resources.ApplyResources(this.MoveNextLbl, "MoveNextLbl");
			this.MoveNextLbl.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.MoveNextLbl.Name = "MoveNextLbl";
			// 
			// GoToLbl
			// 
			resources.ApplyResources(this.GoToLbl, "GoToLbl");
			this.GoToLbl.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.GoToLbl.Name = "GoToLbl";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label11.Name = "label11";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label9.Name = "label9";
			// 
			// MoveNextComboBox
			// 
			this.MoveNextComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MoveNextComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.MoveNextComboBox, "MoveNextComboBox");
			this.MoveNextComboBox.Items.AddRange(new object[] {
																  resources.GetString("MoveNextComboBox.Items"),
																  resources.GetString("MoveNextComboBox.Items1"),
																  resources.GetString("MoveNextComboBox.Items2"),
																  resources.GetString("MoveNextComboBox.Items3"),
																  resources.GetString("MoveNextComboBox.Items4"),
																  resources.GetString("MoveNextComboBox.Items5"),
																  resources.GetString("MoveNextComboBox.Items6"),
																  resources.GetString("MoveNextComboBox.Items7"),
																  resources.GetString("MoveNextComboBox.Items8"),
																  resources.GetString("MoveNextComboBox.Items9"),
																  resources.GetString("MoveNextComboBox.Items10"),
																  resources.GetString("MoveNextComboBox.Items11"),
																  resources.GetString("MoveNextComboBox.Items12"),
																  resources.GetString("MoveNextComboBox.Items13"),
																  resources.GetString("MoveNextComboBox.Items14"),
																  resources.GetString("MoveNextComboBox.Items15")});
			this.MoveNextComboBox.Name = "MoveNextComboBox";
			this.MoveNextComboBox.SelectedIndexChanged += new System.EventHandler(this.MoveNextComboBox_SelectedIndexChanged);
			// 
			// WatchSpecialPanel
			// 
			resources.ApplyResources(this.WatchSpecialPanel, "WatchSpecialPanel");
			this.WatchSpecialPanel.IconInfo = ((System.Collections.ArrayList)(resources.GetObject("WatchSpecialPanel.IconInfo")));
			this.WatchSpecialPanel.Name = "WatchSpecialPanel";
			// 
			// StepLogicParamEdit
			// 
			this.StepLogicParamEdit.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.StepLogicParamEdit, "StepLogicParamEdit");
			this.StepLogicParamEdit.Name = "StepLogicParamEdit";
			this.StepLogicParamEdit.OverrideParameterBounds = false;
			this.StepLogicParamEdit.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.StepLogicParamEdit.PortNumber = 0;
			this.StepLogicParamEdit.UserEngMaxValue = "0";
			this.StepLogicParamEdit.UserEngMinValue = "0";
			this.StepLogicParamEdit.UserInternalMaxValue = 0;
			this.StepLogicParamEdit.UserInternalMinValue = 0;
			// 
			// DrawPanelToolTip
			// 
			this.DrawPanelToolTip.AutomaticDelay = 300;
			// 
			// m_StepGraph
			// 
			resources.ApplyResources(this.m_StepGraph, "m_StepGraph");
			this.m_StepGraph.BackColor = System.Drawing.Color.White;
			this.m_StepGraph.CurrentStep = 0;
			this.m_StepGraph.MinStepInfoWidth = 0;
			this.m_StepGraph.Name = "m_StepGraph";
			this.m_StepGraph.Override_X_Max_Global = float.NaN;
			this.m_StepGraph.Override_X_Max_View = float.NaN;
			this.m_StepGraph.Override_X_Min_Global = float.NaN;
			this.m_StepGraph.Override_X_Min_View = float.NaN;
			this.m_StepGraph.Override_Y_Max_Global = float.NaN;
			this.m_StepGraph.Override_Y_Max_View = float.NaN;
			this.m_StepGraph.Override_Y_Min_Global = float.NaN;
			this.m_StepGraph.Override_Y_Min_View = float.NaN;
			this.m_StepGraph.ShowNon0Y_Values = true;
			this.m_StepGraph.ShowToolTip_Drag = false;
			this.m_StepGraph.ShowToolTip_XY = false;
			this.m_StepGraph.Starting_Y_Value = 0;
			this.m_StepGraph.StartingTime = 0;
			this.m_StepGraph.X_DigPostDec_Disp = 2;
			this.m_StepGraph.X_SigDig_Disp = 4;
			this.m_StepGraph.Y_DigPostDec_Disp = 2;
			this.m_StepGraph.Y_SigDig_Disp = 4;
			this.m_StepGraph.StepChangeEvent += new RADrvWizardControls.StepChangeEventHandler(this.m_StepGraph_StepChangeEvent);
			this.m_StepGraph.Y_ChangeEvent += new RADrvWizardControls.Y_ChangeEventHandler(this.m_StepGraph_Y_ChangeEvent);
			this.m_StepGraph.TimeChangeEvent += new RADrvWizardControls.TimeChangeEventHandler(this.m_StepGraph_TimeChangeEvent);
			this.m_StepGraph.SubControlEvent += new RADrvWizardControls.SubControlEventHandler(this.m_StepGraph_SubControlEvent);
			// 
			// m_FreqToAll
			// 
			resources.ApplyResources(this.m_FreqToAll, "m_FreqToAll");
			this.m_FreqToAll.Name = "m_FreqToAll";
			this.m_FreqToAll.Click += new System.EventHandler(this.m_FreqToAll_Click);
			// 
			// m_TimeToAll
			// 
			resources.ApplyResources(this.m_TimeToAll, "m_TimeToAll");
			this.m_TimeToAll.Name = "m_TimeToAll";
			this.m_TimeToAll.Click += new System.EventHandler(this.m_TimeToAll_Click);
			// 
			// StepLogicPage
			// 
			this.Controls.Add(this.m_TimeToAll);
			this.Controls.Add(this.m_FreqToAll);
			this.Controls.Add(this.m_StepGraph);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.TimeParamEdit);
			this.Controls.Add(this.SpeedParamEdit);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.StepLogicLbl);
			this.Controls.Add(this.StepLogicParamEdit);
			this.Name = "StepLogicPage";
			resources.ApplyResources(this, "$this");
			this.Enter += new System.EventHandler(this.StepLogicPage_Enter);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
	
		/// <summary>
		/// Decodes the step-logic string into the combos and adds a StepInfo for this step. It then
		/// builds the icon and checkbox rows on the graph and exchanges step rows with earlier step
		/// pages.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			if(DesignMode)
			{
				base.OnLoad (e);
			}
			else
			{
				base.OnLoad (e);
				
				// With an empty step-logic string the page returns before init_done is set, so
				// every handler stays inactive.
				if(StepLogicParamEdit.Text.Length == 0)
				{	
					return;
				}
				int ParamNumber	= m_nTimeParam - m_Wizard.Step0TimeParam+1;

				// The string must hold at least 16 characters. Each Substring takes a 4-digit
				// base-2 field, e.g. "0011" converts to 3.
				string x	= StepLogicParamEdit.Text.Substring(0,4);
				int nLayoutNo = Convert.ToInt32(x,2);

				LogicOutPutStateComboBox.SelectedIndex		= StepLogicParameters[nLayoutNo,(int)StepLogicParamPos.LogicOutPos];
				AccelDecelComboBox.SelectedIndex			= StepLogicParameters[nLayoutNo,(int)StepLogicParamPos.AccelPos];
				OutPutCmndComboBox.SelectedIndex			= StepLogicParameters[nLayoutNo,(int)StepLogicParamPos.OutPutPos];
				// Setting SelectedIndex fires the change handler. MoveNextComboBox's handler
				// rebuilds the MoveNextPanel icons even before init_done, and MN_arrayList below
				// reads those icons.
				MoveNextComboBox.SelectedIndex				= Convert.ToInt32(StepLogicParamEdit.Text.Substring(12,4),2);
				WatchSpecialComboBox.SelectedIndex			= Convert.ToInt32(StepLogicParamEdit.Text.Substring(8,4),2);
				int nMoveSpecial							= Convert.ToInt32(StepLogicParamEdit.Text.Substring(4,4),2);
				// Codes beyond the eleven MoveSpecial items fall back to index 8, which the icon
				// logic below renders as a stop icon.
				if(nMoveSpecial >= MoveSpecialComboBox.Items.Count)
					MoveSpecialComboBox.SelectedIndex = 8;
				else
					MoveSpecialComboBox.SelectedIndex = nMoveSpecial;

				// If the speed or time text is missing, no StepInfo is added and init_done stays
				// false.
				if(SpeedParamEdit.Text.Length == 0 || TimeParamEdit.Text.Length == 0)
				{
					return;
				}

				double dSpeed = Convert.ToDouble(SpeedParamEdit.Text);
				double dTime  = Convert.ToDouble(TimeParamEdit.Text);
				double dAccelI = m_Wizard.Accel1;
				double dDecelI = m_Wizard.Decel1;
				double dAccelII = m_Wizard.Accel2;
				double dDecelII = m_Wizard.Decel2;
				
				// Maps combo index 0, 1 or 2 to 1, 0 or -1, the Direction values.
				int nStepForward = 1 - OutPutCmndComboBox.SelectedIndex;
				bool bStepOutputState = (LogicOutPutStateComboBox.SelectedIndex == 0);
				int nStepAccelNumber = AccelDecelComboBox.SelectedIndex;
	
				StepInfo info = new StepInfo(dSpeed, dTime, nStepForward,  nStepAccelNumber, bStepOutputState); 
				// The entry is appended, while the lines below read the array by step index
				// nStepNo.
				m_Wizard.m_StepInfoArray.Add(info);
				info.JumpTo = MoveSpecialComboBox.SelectedIndex;

				int nStepNo  = m_nTimeParam - m_Wizard.Step0TimeParam;
				StepInfo copy_info = (StepInfo)m_Wizard.m_StepInfoArray[nStepNo];
				copy_info.Wizard = m_Wizard;
				
				// CalcAccelDecelTime reads the previous step's speed, so entry nStepNo-1 must
				// already be in the array.
				CalcAccelDecelTime(info,nStepNo);

				this.CheckFreqTimeValid();

				this.m_StepGraph.CurrentStep = nStepNo;
				
				ArrayList MN_arrayList = MoveNextPanel.IconInfo;

				ArrayList _WS_arrayList = new ArrayList();
				bool TimeIndependant = false;

				// Copies the three icon pairs of the selected WatchSpecial row.
				for(int i = 0; i < 3; i++)
				{
					IconLogicControl.IconParameters IP = new IconLogicControl.IconParameters(StepLogicInfo[WatchSpecialComboBox.SelectedIndex,i,0],StepLogicInfo[WatchSpecialComboBox.SelectedIndex,i,1]);
					_WS_arrayList.Add(IP);
				}

				// Any row other than the Index_Line one gets a fourth icon. It is JumpTo carrying
				// the MoveSpecial index for 0..7, otherwise Stop.
				if(((IconLogicControl.IconParameters)(_WS_arrayList[0])).IconIndex != IconLogicControl.Index_Line)
				{
					IconLogicControl.IconParameters IP;

					if(MoveSpecialComboBox.SelectedIndex <= 7)
						IP = new IconLogicControl.IconParameters(IconLogicControl.Index_JumpTo, MoveSpecialComboBox.SelectedIndex);
					else // Stop
						IP = new IconLogicControl.IconParameters(IconLogicControl.Index_Stop,0);
					
					_WS_arrayList.Add(IP);
				}
				
				this.WatchSpecialPanel.IconInfo = _WS_arrayList;

				// A step is time-independent only when neither its MoveNext row nor its
				// WatchSpecial row begins with a time icon. Such steps get their duration from
				// ReCalcAccelDecelTime instead of the time parameter.
				if(StepLogicInfo[MoveNextComboBox.SelectedIndex,0,0] != IconLogicControl.Index_Time && StepLogicInfo[WatchSpecialComboBox.SelectedIndex,0,0] != IconLogicControl.Index_Time)
					TimeIndependant = true;

				(((StepInfo)m_Wizard.m_StepInfoArray[(int)this.Tag-2])).TimeIndependent = TimeIndependant;

				// Adds three rows under the graph: MoveNext icons, WatchSpecial icons and an
				// output-state checkbox. Row height is 1.125 font heights plus one, e.g. a
				// 16-pixel font gives 19.
				this.m_StepGraph.AddLineOfControls(typeof(IconLogicControl),My.Resources.StepLogicPage2.Next, (int)(this.Font.Height * 1.125 + 1));
				this.m_StepGraph.AddLineOfControls(typeof(IconLogicControl),My.Resources.StepLogicPage2.Jump, (int)(this.Font.Height * 1.125 + 1));
				this.m_StepGraph.AddLineOfControls(typeof(System.Windows.Forms.CheckBox),My.Resources.StepLogicPage2.OutputOn, (int)(this.Font.Height * 1.125 + 1));

				this.m_StepGraph.EditControl(-1,0,"CenterJustify",System.Reflection.BindingFlags.SetProperty,new object[] {true});
				// EditControl sets a property by reflection on one row's control. Here it targets
				// step Tag-2 and row 0, and sets IconInfo to this step's MoveNext icons.
				this.m_StepGraph.EditControl((int)this.Tag-2,0,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {MN_arrayList});


				this.m_StepGraph.EditControl(-1,1,"CenterJustify",System.Reflection.BindingFlags.SetProperty,new object[] {true});
				this.m_StepGraph.EditControl((int)this.Tag-2,1,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {_WS_arrayList});

				this.m_StepGraph.EditControl(-1,2,"Text",System.Reflection.BindingFlags.SetProperty,new object[] {""});
				this.m_StepGraph.EditControl(-1,2,"CheckAlign",System.Reflection.BindingFlags.SetProperty,new object[] {ContentAlignment.MiddleCenter});
				this.m_StepGraph.EditControl((int)this.Tag-2,2,"Checked",System.Reflection.BindingFlags.SetProperty,new object[] {copy_info.IsStepOutputState});
				// Subscribes the checkbox row so its changes can reach
				// m_StepGraph_SubControlEvent, which handles row 2.
				this.m_StepGraph.AddEventHandler(2,"CheckedChanged");

				this.m_StepGraph.SetStepTimeIndependant((int)(this.Tag)-2,TimeIndependant);
				
				// nIndex counts the StepLogicPages before this one and is used as their step
				// index, so earlier step pages are taken to be in step order.
				int nIndex = 0;
				// The loop stops at this page. Pages after it receive this step's rows when their
				// own OnLoad runs the same exchange.
				for(int i = 0; this.m_Wizard.GetPage(i) != this; i++)
				{
					if(this.m_Wizard.GetPage(i).GetType() == typeof(StepLogicPage))
					{	
						StepLogicPage StepPage = (StepLogicPage)this.m_Wizard.GetPage(i);
						// Pushes this step's time-independence, icons and checkbox state into the
						// earlier page's graph.
						StepPage.m_StepGraph.SetStepTimeIndependant((int)(this.Tag)-2,TimeIndependant);
						
						StepPage.m_StepGraph.EditControl((int)this.Tag-2,0,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {MN_arrayList});
						StepPage.m_StepGraph.EditControl((int)this.Tag-2,1,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {_WS_arrayList});
						StepPage.m_StepGraph.EditControl((int)this.Tag-2,2,"Checked",System.Reflection.BindingFlags.SetProperty,new object[] {copy_info.IsStepOutputState});
						
						
						// Then pulls that earlier step's rows from its page's graph into this
						// page's graph.
						this.m_StepGraph.SetStepTimeIndependant(nIndex,((StepInfo)this.m_Wizard.m_StepInfoArray[nIndex]).TimeIndependent);
						
						
						//Update all previous pages
						object tempdata =  StepPage.m_StepGraph.EditControl(nIndex,0,"IconInfo",System.Reflection.BindingFlags.GetProperty,null);
						this.m_StepGraph.EditControl(nIndex,0,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {tempdata});
						
						tempdata =  StepPage.m_StepGraph.EditControl(nIndex,1,"IconInfo",System.Reflection.BindingFlags.GetProperty,null);
						this.m_StepGraph.EditControl(nIndex,1,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {tempdata});

						bool Checked =(bool)StepPage.m_StepGraph.EditControl(nIndex,2,"Checked",System.Reflection.BindingFlags.GetProperty,null);
						this.m_StepGraph.EditControl(nIndex,2,"Checked",System.Reflection.BindingFlags.SetProperty,new object[] {Checked});

						nIndex++;
					}
				}
				// From here on, handlers write back to the step-logic string and recalculate
				// times.
				init_done = true;
				
			}
		}	
		/// <summary>
		/// This function verifies the speed.
		/// </summary>
		public void VerifyStepSpeed()
		{
			// Invalid text gets an empty error message but red text. Valid text defers to
			// CheckFreqTimeValid for the range and ramp errors.
			if(!SpeedParamEdit.IsValid())
			{
				this.WizardInfoProvider.SetError(SpeedParamEdit,"");
				SpeedParamEdit.ForeColor = Color.Red;
			}
			else
			{
				CheckFreqTimeValid();
			}
		}

		/// <summary>
		/// This function verifies the time.
		/// </summary>
		public void VerifyStepTime()
		{
			// Same pattern as VerifyStepSpeed, applied to the time editor.
			if(!TimeParamEdit.IsValid())
			{
				this.WizardInfoProvider.SetError(TimeParamEdit,"");
				TimeParamEdit.ForeColor = Color.Red;
			}
			else
			{
				this.CheckFreqTimeValid();
			}
		}
    
		/// <summary>
		/// This functions re-calculates the step acceleration times when the step speed or time is changed for any step.
		/// </summary>
		protected void ReCalcAccelDecelTime()
		{
			StepInfo info;
			double CommandTime = 0.00;
			double MaxTime = 0.00;
			double PeakTime = 0.00;

			ArrayList timeIndependant = new ArrayList();
            
			int i;
			// Steps are recomputed in order because each step's ramp depends on the previous
			// step's speed.
			for(i=0; i< m_Wizard.m_StepInfoArray.Count; i++)
			{
				info = (StepInfo)(m_Wizard.m_StepInfoArray[i]);
				CalcAccelDecelTime(info,i);

				// Time-dependent steps add their time to CommandTime. Time-independent ones are
				// collected so they can all be given one common time afterwards.
				if(info.TimeIndependent)
					timeIndependant.Add(i);
				else
					CommandTime += info.StepTime;

				MaxTime = System.Math.Max(MaxTime,info.StepAccDecTime[0]+info.StepAccDecTime[1]);
			}
			
			// Averages over the time-dependent steps out of eight. Example: 2 independent steps
			// and dependent times totalling 12 give 12/6 = 2. When all eight are independent,
			// CommandTime stays 0.
			if(timeIndependant.Count != 8)
				CommandTime /= (8-timeIndependant.Count);
            
			// This gives a 15% head room when calculating times
			MaxTime *= 1.15;

			// A MaxTime of 0 (no ramps at all) becomes 1.0, so independent steps never get zero
			// length.
			if(MaxTime == 0)
				MaxTime = 1.00;
            
			// Example: CommandTime 2 and a longest ramp of 2 give MaxTime 2.3, so each independent
			// step lasts 2.3.
			CommandTime = System.Math.Max(CommandTime,MaxTime);
			
			for(i=0;i < timeIndependant.Count;i++)
			{
				int nStep = (int)(timeIndependant[i]);
				info = (StepInfo)(m_Wizard.m_StepInfoArray[nStep]);
				PeakTime = info.StepAccDecTime[0]+info.StepAccDecTime[1];
				info.StepTime = CommandTime;

				// Rebuilds the graph points with the new time, in the same shape as
				// CalcAccelDecelTime, for every step page's graph.
				ArrayList _Points = new ArrayList();

				if(info.StepAccDecTime[0] != 0)
					_Points.Add(new PointF(System.Convert.ToSingle(info.StepAccDecTime[0]),System.Convert.ToSingle(0)));

				_Points.Add(new PointF(System.Convert.ToSingle(info.StepAccDecTime[0]+info.StepAccDecTime[1]),System.Convert.ToSingle(info.StepSpeed)));
				_Points.Add(new PointF(System.Convert.ToSingle(info.StepTime),System.Convert.ToSingle(info.StepSpeed)));
				
				for(int j = 0; j < m_Wizard.PageCount; j++)
				{
					if(m_Wizard.GetPage(j).GetType() == typeof(StepLogicPage))
					{
						StepLogicPage _Page = (StepLogicPage)m_Wizard.GetPage(j);
						_Page.m_StepGraph.SetStepValues(nStep,_Points);
					}
				}
			}

			this.CheckFreqTimeValid();
		}


		/// <summary>
		/// Works out step i's ramp times from the previous step's speed (0 for step 0) and the
		/// step's rate pair. It stores them in StepAccDecTime, sets StepTime and StepError, pushes
		/// the step's points to every step page's graph and returns the total ramp time.
		/// </summary>
		protected double CalcAccelDecelTime(StepInfo info, int i)
		{
			StepInfo PreviousStep;
			double OldSpeed = 0.0;
			if(i > 0)
			{
				PreviousStep = (StepInfo)m_Wizard.m_StepInfoArray[i-1];
				OldSpeed = PreviousStep.StepSpeed;
			}
			double NewSpeed = info.StepSpeed;
			double AccelTime = 0.00;
			double DecelTime = 0.00;
			double Accel = 0.00; 
			double Decel = 0.00;

			// AccelNumber 0 uses Accel1/Decel1; any other value uses Accel2/Decel2.
			if(info.AccelNumber == 0 )
			{
				Accel = m_Wizard.Accel1;
				Decel = m_Wizard.Decel1;
			}
			else
			{
				Accel = m_Wizard.Accel2;
				Decel = m_Wizard.Decel2;
			}

			// Time-dependent steps reload StepTime from the cached parameter Step0TimeParam + i,
			// which drops any value raised by an earlier call.
			if(!info.TimeIndependent)
				info.StepTime = System.Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(m_Wizard.m_Port,m_Wizard.Step0TimeParam+i).piEng.strEngValue);
			
			// A rising speed magnitude uses the accel rate; a falling or equal one uses the decel
			// rate.
			double Last_Accel = ((System.Math.Abs(NewSpeed) > System.Math.Abs(OldSpeed)) ? Accel : Decel); 
			
			// CASE 1 - OldSpeed is positive and NewSpeed is negative, or vice versa
			if(System.Math.Abs(System.Math.Sign(OldSpeed) - System.Math.Sign(NewSpeed)) == 2)
			{
				// The sign difference is 2 only for +1 against -1, so a zero speed never takes
				// this branch. A zero rate leaves the time at 0 and avoids the division.
				if(Decel != 0)
				{
					// Ramp time is |speed| * rate / MaxFreq. Example: MaxFreq 60, Decel 10 and
					// OldSpeed 30 give 60/10 = 6 and 30/6 = 5.
					double dMaxAccTime = m_Wizard.MaxFreq/Decel;
					
					if(dMaxAccTime != 0)
					{
						AccelTime = System.Math.Abs((OldSpeed - 0.0)/dMaxAccTime);
					}
				}
				info.StepAccDecTime[0] = AccelTime;

				// Change OldSpeed to 0, because we need a rest before changing the direction we move
				OldSpeed = 0;

				// Goto 0 before ramping to next speed
				Last_Accel = Accel;	
			}
			else
				info.StepAccDecTime[0] = 0;

			// Second ramp, from OldSpeed (0 after a reversal) to NewSpeed. Continuing the example
			// with Accel 5 and NewSpeed -20: 60/5 = 12, 20/12 ≈ 1.67, total about 6.67.
			if(Last_Accel != 0)
			{
				double dMaxAccTime = m_Wizard.MaxFreq/Last_Accel;
				
				if(dMaxAccTime != 0)
				{
					DecelTime = System.Math.Abs((OldSpeed - NewSpeed)/dMaxAccTime);
				}
			}
			info.StepAccDecTime[1] = DecelTime;

			// CASE 2 - If time due to acc/dec is greater than step time then Display Error 
			// CASE 3 - if time independent
			if(!info.TimeIndependent)
			{
				// A step too short for its ramps is marked and lengthened. Example: a time of 4
				// with ramps totalling 6.67 becomes 6.67, with StepError set.
				if(((double)(AccelTime + DecelTime)) > info.StepTime)
				{
					info.StepError = true;
					info.StepTime = ((double)(AccelTime + DecelTime));
				}
				else
					info.StepError =false;
			}
			else
			{
				info.StepError = false;
				// For time-independent steps this value is provisional; ReCalcAccelDecelTime
				// overwrites it with the common CommandTime.
				info.StepTime = ((double)(AccelTime + DecelTime));
			}

			// The points are an optional (AccelTime, 0) when the step stops before reversing, then
			// the ramp end at full speed, then the step end at full speed.
			ArrayList _Points = new ArrayList();

			if(info.StepAccDecTime[0] != 0)
				_Points.Add(new PointF(System.Convert.ToSingle(AccelTime),System.Convert.ToSingle(0)));

			_Points.Add(new PointF(System.Convert.ToSingle(AccelTime+DecelTime),System.Convert.ToSingle(info.StepSpeed)));
			_Points.Add(new PointF(System.Convert.ToSingle(info.StepTime),System.Convert.ToSingle(info.StepSpeed)));
			
			// Every step page holds its own graph, so each one receives the new points.
			for(int j = 0; j < m_Wizard.PageCount; j++)
			{
				if(m_Wizard.GetPage(j).GetType() == typeof(StepLogicPage))
				{
					StepLogicPage _Page = (StepLogicPage)m_Wizard.GetPage(j);
					_Page.m_StepGraph.SetStepValues(i,_Points);
				}
			}

			return(AccelTime + DecelTime);
		}

		/// <summary>
		/// Writes the MoveNext index into characters 12..15 and keeps the first twelve. It returns
		/// false and changes nothing when no item is selected.
		/// </summary>
		private bool SetDigit0Value()
		{
			int nMoveNextPos = MoveNextComboBox.SelectedIndex;
			if(nMoveNextPos < 0)
			{
				return false;
			}

			int nStepNo  = m_nTimeParam - m_Wizard.Step0TimeParam;
			StepInfo copy = (StepInfo)m_Wizard.m_StepInfoArray[nStepNo];
			
			// Example: index 3 becomes "0011".
			string Digit0Result = IntToFourDigitBoolString(nMoveNextPos);
			string Digit1_3 = StepLogicParamEdit.Text.Substring(0,12);
			StepLogicParamEdit.Text =   Digit1_3 + Digit0Result;

			return true;
		}

		/// <summary>
		/// Writes the WatchSpecial index into characters 8..11 and keeps 0..7 and 12..15.
		/// </summary>
		private bool SetDigit1Value()
		{
			int nWatchSpecialPos = WatchSpecialComboBox.SelectedIndex;
			if(nWatchSpecialPos < 0)
				return false;

			int nStepNo  = m_nTimeParam - m_Wizard.Step0TimeParam;
			StepInfo copy = (StepInfo)m_Wizard.m_StepInfoArray[nStepNo];
			
			string Digit1Result = IntToFourDigitBoolString(nWatchSpecialPos);
			string Digit2 = StepLogicParamEdit.Text.Substring(12,4);
			string Digit0 = StepLogicParamEdit.Text.Substring(0,8);
			StepLogicParamEdit.Text = Digit0 + Digit1Result + Digit2;
			
			return true;
		}
		/// <summary>
		/// Writes the MoveSpecial index into characters 4..7 and keeps the rest.
		/// </summary>
		private bool SetDigit2Value()
		{
			int nMoveSpecialPos = MoveSpecialComboBox.SelectedIndex;
			if(nMoveSpecialPos < 0)
				return false;
	
			int nStepNo  = m_nTimeParam - m_Wizard.Step0TimeParam;
			
			string Digit2Result = IntToFourDigitBoolString(nMoveSpecialPos);
			string Digit0 = StepLogicParamEdit.Text.Substring(0,4);
			string Digit3  = StepLogicParamEdit.Text.Substring(8,8);
			StepLogicParamEdit.Text =   Digit0 + Digit2Result + Digit3;

			return true;
		}

		/// <summary>
		/// Combines the three tab-one combos through StepLogicParamRev into characters 0..3. Any
		/// unselected combo aborts with no change. Example: output state 0, accel 0, command 1
		/// gives 4, written as "0100".
		/// </summary>
		private bool SetDigit3Value()
		{
			int ns = AccelDecelComboBox.SelectedIndex;
			if(ns < 0)
				return false;

			int nd = OutPutCmndComboBox.SelectedIndex;
			if(nd < 0)
				return false;

			int mo = LogicOutPutStateComboBox.SelectedIndex;
			if(mo < 0)
				return false;

			string Digit3Result = IntToFourDigitBoolString(StepLogicParamRev[mo,ns,nd]);

			string _Text = StepLogicParamEdit.Text;
			string SubStringDigit4 = _Text.Substring(4);
			StepLogicParamEdit.Text =  Digit3Result + SubStringDigit4;

			return true;
		}


		private void OutPutCmndComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(init_done)
			{
				if(SetDigit3Value() == true)
				{
					Dirty = true;
	
					int nStep = m_nTimeParam - m_Wizard.Step0TimeParam;
					StepInfo info = (StepInfo)m_Wizard.m_StepInfoArray[nStep];
					// StepForward is 1 minus the index, matching the Direction values.
					// Recalculation runs only when the time text is valid.
					info.StepForward = 1 - OutPutCmndComboBox.SelectedIndex;				
	
					if(TimeParamEdit.IsValid() == true)
					{
						this.ReCalcAccelDecelTime();
						this.CheckFreqTimeValid();
					}
				}
			}
		}
		

		private void AccelDecelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if(init_done)
			{
				if(SetDigit3Value() == true)
				{
					Dirty = true;

					int nStep = m_nTimeParam - m_Wizard.Step0TimeParam;
					StepInfo info = (StepInfo)m_Wizard.m_StepInfoArray[nStep];
					// AccelNumber selects the rate pair used by CalcAccelDecelTime.
					info.AccelNumber = AccelDecelComboBox.SelectedIndex;				
	
					if(TimeParamEdit.IsValid() == true)
					{
						this.ReCalcAccelDecelTime();
						this.CheckFreqTimeValid();
					}
				}
			}
		}





		private void LogicOutPutStateComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(init_done)
			{
					
				if(SetDigit3Value() == true)
				{
					StepInfo info = (StepInfo)m_Wizard.m_StepInfoArray[m_nTimeParam - m_Wizard.Step0TimeParam];
					// Index 0 means the output is on. The new state is mirrored into this page's
					// graph checkbox on row 2.
					info.IsStepOutputState = (LogicOutPutStateComboBox.SelectedIndex == 0);
					Dirty = true;

					this.m_StepGraph.EditControl((int)this.Tag-2,2,"Checked",System.Reflection.BindingFlags.SetProperty,new object[] {info.IsStepOutputState});

				}
			}
		}

		private void SpeedParamEdit_TextChanged(object sender, System.EventArgs e)
		{
			if(init_done == false)
				return;
			else if(!SpeedParamEdit.IsValid())
			{
				WizardInfoProvider.SetError(SpeedParamEdit,"");
				SpeedParamEdit.ForeColor = Color.Red;
			}
			else
			{
				// The step index comes from the speed parameter numbers rather than the time ones.
				int nStep = m_nSpeedParam - m_Wizard.Step0SpeedParam;
				StepInfo info = (StepInfo)m_Wizard.m_StepInfoArray[nStep];
				double increaseSpeed = Convert.ToDouble(SpeedParamEdit.Text);
				// Rounds to one decimal place, e.g. 12.34 becomes 12.3.
				increaseSpeed = System.Math.Round(increaseSpeed, 1);
				info.StepSpeed = increaseSpeed;
				// Every step is recomputed because the next step's ramp depends on this speed.
				this.ReCalcAccelDecelTime();
				this.CheckFreqTimeValid();
			}
		}

		private void TimeParamEdit_TextChanged(object sender, System.EventArgs e)
		{
			if(init_done == false)
				return;
			else if(!TimeParamEdit.IsValid())
			{
				WizardInfoProvider.SetError(TimeParamEdit,"");
				TimeParamEdit.ForeColor = Color.Red;
			}
			else
			{
				double dTime = System.Convert.ToDouble(TimeParamEdit.Text);
				int nStep = m_nTimeParam - m_Wizard.Step0TimeParam;
				
				((RADrvAPIForm)m_Wizard).SetCachedParameter(m_Wizard.m_Port,m_nTimeParam,TimeParamEdit.Text);

				StepInfo info = (StepInfo)m_Wizard.m_StepInfoArray[nStep];
    
				this.ReCalcAccelDecelTime();
				this.CheckFreqTimeValid();
			}
		}

		private void MoveNextComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Icons are rebuilt on every selection change, including those made during OnLoad
			// before init_done.
			ArrayList _MN_arrayList= new ArrayList();

			for(int i = 0; i < 3; i++)
			{
				IconLogicControl.IconParameters IP = new IconLogicControl.IconParameters(StepLogicInfo[MoveNextComboBox.SelectedIndex,i,0],StepLogicInfo[MoveNextComboBox.SelectedIndex,i,1]);
				_MN_arrayList.Add(IP);
			}

			this.MoveNextPanel.IconInfo = _MN_arrayList;

   			if(init_done)
			{
				if(SetDigit0Value() == true)
				{
					bool TimeIndependant = false;

					// Uses the same time-independence rule as OnLoad. X dragging is turned off for
					// time-independent steps because their time is computed.
					if(StepLogicInfo[MoveNextComboBox.SelectedIndex,0,0] != IconLogicControl.Index_Time && StepLogicInfo[WatchSpecialComboBox.SelectedIndex,0,0] != IconLogicControl.Index_Time)
					{
						TimeIndependant = true;
						this.m_StepGraph.Allow_X_Dragging = false; 
					}
					else
					{
						this.m_StepGraph.Allow_X_Dragging = true; 
					}

					(((StepInfo)m_Wizard.m_StepInfoArray[(int)this.Tag-2])).TimeIndependent = TimeIndependant;

					// Pushes the new time-independence and icons to every step page's graph, this
					// one included.
					for(int i = 0; i  < m_Wizard.PageCount; i++)
					{
						if(m_Wizard.GetPage(i).GetType() == typeof(StepLogicPage))
						{	
							((StepLogicPage)m_Wizard.GetPage(i)).m_StepGraph.SetStepTimeIndependant((int)this.Tag-2,TimeIndependant);
							((StepLogicPage)m_Wizard.GetPage(i)).m_StepGraph.EditControl((int)this.Tag-2,0,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {_MN_arrayList});
						}
					}
						
					
					ReCalcAccelDecelTime();
					CheckFreqTimeValid();

					Dirty = true;
				}
			}
		}	

		private void WatchSpecialComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(init_done)
			{
				if(SetDigit1Value() == true)
				{
					// SetWatchSpecial also recomputes time independence and all ramps.
					SetWatchSpecial();
					Dirty = true;
				}
			}
		}

		private void MoveSpecialComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(init_done)
			{
				if(SetDigit2Value() == true)
				{
					SetWatchSpecial();
					(((StepInfo)m_Wizard.m_StepInfoArray[(int)this.Tag-2])).JumpTo = MoveSpecialComboBox.SelectedIndex;
					Dirty = true;
				}
			}
		}

		/// <summary>
		/// Rebuilds the watch-special icons and appends a jump or stop icon from MoveSpecial. It
		/// then recomputes time independence, pushes the result to all step graphs and recalculates
		/// every step.
		/// </summary>
		private void SetWatchSpecial()
		{
			ArrayList _WS_arrayList = new ArrayList();
			bool TimeIndependant;

			for(int i = 0; i < 3; i++)
			{
				IconLogicControl.IconParameters IP = new IconLogicControl.IconParameters(StepLogicInfo[WatchSpecialComboBox.SelectedIndex,i,0],StepLogicInfo[WatchSpecialComboBox.SelectedIndex,i,1]);
				_WS_arrayList.Add(IP);
			}

			if(((IconLogicControl.IconParameters)(_WS_arrayList[0])).IconIndex != IconLogicControl.Index_Line)
			{
				IconLogicControl.IconParameters IP;

				if(MoveSpecialComboBox.SelectedIndex <= 7)
					IP = new IconLogicControl.IconParameters(IconLogicControl.Index_JumpTo, MoveSpecialComboBox.SelectedIndex);
				else // Stop
					IP = new IconLogicControl.IconParameters(IconLogicControl.Index_Stop,0);
					
				_WS_arrayList.Add(IP);
			}
				
			this.WatchSpecialPanel.IconInfo = _WS_arrayList;

			TimeIndependant = false;

			if(StepLogicInfo[MoveNextComboBox.SelectedIndex,0,0] != IconLogicControl.Index_Time && StepLogicInfo[WatchSpecialComboBox.SelectedIndex,0,0] != IconLogicControl.Index_Time)
			{
				TimeIndependant = true;
				this.m_StepGraph.Allow_X_Dragging = false; 
			}
			else
			{
				this.m_StepGraph.Allow_X_Dragging = true; 
			}

			(((StepInfo)m_Wizard.m_StepInfoArray[(int)this.Tag-2])).TimeIndependent = TimeIndependant;

			for(int i = 0; i  < m_Wizard.PageCount; i++)
			{
				if(m_Wizard.GetPage(i).GetType() == typeof(StepLogicPage))
				{
					((StepLogicPage)m_Wizard.GetPage(i)).m_StepGraph.SetStepTimeIndependant((int)this.Tag-2,TimeIndependant); 
					((StepLogicPage)m_Wizard.GetPage(i)).m_StepGraph.EditControl((int)this.Tag-2,1,"IconInfo",System.Reflection.BindingFlags.SetProperty,new object[] {_WS_arrayList});
				}
			}
						
			ReCalcAccelDecelTime();
			CheckFreqTimeValid();
		}

		public int ActiveTab
		{
			get  { return tabControl1.SelectedIndex; }
			set 
			{  
				// Out-of-range values are ignored.
				if( value >=0 && value < tabControl1.TabCount)
				tabControl1.SelectedTab = tabControl1.TabPages[value];
			}
		}

		private void StepLogicPage_Enter(object sender, System.EventArgs e)
		{
			// Recomputes on entry so the times reflect changes made on other pages.
			ReCalcAccelDecelTime();
		}

		private string IntToFourDigitBoolString(int input)
		{
			// Get input in form bxxxx. this is 4 digits of boolean.
			int i;
			// Left-pads the base-2 form to four digits, e.g. 5 becomes "101" and then "0101".
			// Inputs of 16 or more give longer strings; the callers' indexes stay within 0..15.
			string result = System.Convert.ToString(input,2);
			string temp = ""; 
			for (i=0;i<4-result.Length;i++)
			{
				temp = temp + "0";
			}

			temp = temp + result;

			return temp;
		}

		//This Function checks that the frequency (in pulses per second) will be
		//reached in time for stepping or rolling, and that the speed is within
		//the maximum frequency, and marks the edit boxes with errors otherwise.
		private void CheckFreqTimeValid()
		{
			// Does nothing until OnLoad has finished.
			if(!init_done)
				return;

			int nIndex = (int)this.Tag - 2;
			StepInfo s = (StepInfo)m_Wizard.m_StepInfoArray[nIndex];
			
			// StepError was set by CalcAccelDecelTime, and the message is formatted with the
			// lengthened StepTime.
			if(s.StepError)
			{
				TimeParamEdit.ForeColor = Color.Red;
				string i = string.Format(My.Resources.StepLogicPage2.CannotReachPresetFreq, s.StepTime);
				WizardInfoProvider.SetError(TimeParamEdit, i);
			}
			else
			{
				WizardInfoProvider.SetError(TimeParamEdit,"");
				TimeParamEdit.ForeColor = SystemColors.ControlText;
			}

			// A speed above MaxFreq is flagged. Empty text skips the check and clears the error.
			if((SpeedParamEdit.Text.Length != 0) && (Convert.ToDouble(SpeedParamEdit.Text) > this.m_Wizard.MaxFreq))
			{
				string i = string.Format(My.Resources.StepLogicPage2.CannotReachSpeed, this.m_Wizard.MaxFreq, this.m_Wizard.MaxFreq);
                WizardInfoProvider.SetError(SpeedParamEdit, i);
				SpeedParamEdit.ForeColor = Color.Red;
			}
			else
			{
				SpeedParamEdit.ForeColor = SystemColors.ControlText;
				WizardInfoProvider.SetError(SpeedParamEdit,"");
			}
		}

		//Graph Function Slot
		private void m_StepGraph_StepChangeEvent(object sender, CurrentStepChange e)
		{
			// Graph step numbers map to page numbers by adding 2, the inverse of Tag - 2.
			m_Wizard.SetCurrentPage(e.NewStep + 2);
		}

		private void m_StepGraph_TimeChangeEvent(object sender, TimeChange e)
		{
			// Dragging the time of a time-independent step leaves the editor alone. Otherwise
			// setting Text runs TimeParamEdit_TextChanged.
			if(!((StepInfo)m_Wizard.m_StepInfoArray[(int)this.Tag-2]).TimeIndependent)
				this.TimeParamEdit.Text = e.TimeValue.ToString();
		}

		private void m_StepGraph_Y_ChangeEvent(object sender, Y_Change e)
		{
			// A negative Y selects OutPutCmnd index 1 and stores the magnitude as the speed. Each
			// assignment fires its own handler, direction first and then speed.
			if(e.Y_Value < 0)
			{
				this.OutPutCmndComboBox.SelectedIndex = 1;
				this.SpeedParamEdit.Text = (-e.Y_Value).ToString();
			}
			else
			{
				this.OutPutCmndComboBox.SelectedIndex = 0;
				this.SpeedParamEdit.Text = (e.Y_Value).ToString();
			}
		}

		private void m_StepGraph_SubControlEvent(object sender, SubControlChange e)
		{
			// Only this page's own step and only the checkbox row (2) are handled. A checked box
			// maps to LogicOutPutState index 0.
			if(e.WhichStep == (int)this.Tag-2)
			{
				if(init_done && e.WhichLine == 2)
				{
					int _LogicOutPutStateComboBox;
                    if(((System.Windows.Forms.CheckBox)e.SubControl).CheckState == System.Windows.Forms.CheckState.Checked)
						_LogicOutPutStateComboBox = 0;
					else
						_LogicOutPutStateComboBox = 1;

					// This fires the LogicOutPutStateComboBox handler, which rewrites the bits and
					// this page's checkbox. The other pages' graphs are updated below.
					this.LogicOutPutStateComboBox.SelectedIndex = _LogicOutPutStateComboBox;
					
					for(int i = 0; i < m_Wizard.PageCount; i++)
					{
						if(m_Wizard.GetPage(i).GetType() == typeof(StepLogicPage))
						{
							if(m_Wizard.GetPage(i) != this)
							{
								((StepLogicPage)m_Wizard.GetPage(i)).m_StepGraph.EditControl((int)this.Tag-2,2,"Checked",System.Reflection.BindingFlags.SetProperty,new object[] {_LogicOutPutStateComboBox == 0});
							}
						}
					}
				}
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Records the selected tab on the wizard.
			m_Wizard.LastActiveTab = this.tabControl1.SelectedIndex;
		}

        private void m_TimeToAll_Click(object sender, EventArgs e)
        {
            // Copies this page's time text to every step page, this one included. Each page's
            // TextChanged then updates its own step.
            foreach (WizardPage p in m_Wizard.Pages)
            {
                StepLogicPage page = p as StepLogicPage;

                if (page != null)
                {
                    page.TimeParamEdit.Text = TimeParamEdit.Text;
                }
            }
        }

        private void m_FreqToAll_Click(object sender, EventArgs e)
        {
            // Copies this page's speed text to every step page, whose TextChanged handlers then
            // recalculate.
            foreach (WizardPage p in m_Wizard.Pages)
            {
                StepLogicPage page = p as StepLogicPage;

                if (page != null)
                {
                    page.SpeedParamEdit.Text = SpeedParamEdit.Text;
                }
            }
        }
	}
}
